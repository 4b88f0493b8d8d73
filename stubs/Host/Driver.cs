// Stand-in for the phone around the game: the host's driver. It starts the program (scene 0), lets game time pass,
// taps handlers as a touch on the button wired to them would, and prints the screen as text.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace StandIn
{
    public static class Driver
    {
        /// <summary>Length of one frame, in seconds of game time.</summary>
        public const float FrameTime = 0.05f;

        /// <summary>A fresh engine, scene 0 loaded and its first frame run.</summary>
        public static void Start()
        {
            EngineLoop.Reset();
            SceneManager.LoadScene(0);
            EngineLoop.Step(0f);            // the load happens at the end of this frame
            EngineLoop.Step(FrameTime);     // the scene's first frame: Start, Update
        }

        public static void Wait(float seconds)
        {
            EngineLoop.RunFor(seconds, FrameTime);
        }

        /// <summary>Taps the n-th (1-based) active object whose component of that type (or a base type) has that
        /// parameterless method; then runs one frame. False when there is no such target or its button is disabled.</summary>
        public static bool Tap(string typeDotMethod, int n = 1)
        {
            return TapResult(typeDotMethod, n) == "tapped";
        }

        /// <summary>As Tap, saying "tapped", "no such target" or "refused: disabled button".</summary>
        public static string TapResult(string typeDotMethod, int n = 1)
        {
            int dot = typeDotMethod.LastIndexOf('.');
            if (dot <= 0 || dot == typeDotMethod.Length - 1)
                return "no such target";
            string typeName = typeDotMethod.Substring(0, dot), method = typeDotMethod.Substring(dot + 1);
            foreach (GameObject g in ActiveObjects())
                foreach (Component c in g.GetComponents<Component>())
                {
                    if (!IsOfType(c.GetType(), typeName))
                        continue;
                    MethodInfo m = EngineLoop.FindMethod(c.GetType(), method);
                    if (m == null || --n > 0)
                        continue;
                    UIButton button = g.GetComponent<UIButton>();
                    BoxCollider col = g.GetComponent<BoxCollider>();
                    if ((button != null && !button.isEnabled) || (col != null && !col.enabled) || !WiredButtonTakesTap(c, method))
                        return "refused: disabled button";
                    try
                    {
                        m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
                    }
                    catch (Exception e)
                    {
                        EngineLoop.Errors.Add(e);
                        UnityEngine.Debug.LogException(e);
                    }
                    EngineLoop.Step(FrameTime);
                    return "tapped";
                }
            return "no such target";
        }

        // Where buttons are wired to this handler (UIButton.onClick naming the component and method), at least one of
        // them must be enabled and shown.
        static bool WiredButtonTakesTap(Component target, string method)
        {
            bool wired = false;
            foreach (GameObject g in EngineLoop.SceneObjects)
                foreach (UIButton b in g.GetComponents<UIButton>())
                    foreach (EventDelegate d in b.onClick)
                        if (d != null && (object)d.target == (object)target && d.methodName == method)
                        {
                            if (b.isEnabled && g.activeInHierarchy)
                                return true;
                            wired = true;
                        }
            return !wired;
        }

        static bool IsOfType(Type t, string name)
        {
            for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                if (t.Name == name || t.FullName == name)
                    return true;
            return false;
        }

        // Active scene objects in hierarchy order (roots in creation order, then depth first).
        static List<GameObject> ActiveObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject g in EngineLoop.SceneObjects)
                if ((object)g.transform.parent == null)
                    AddActive(g, list);
            return list;
        }

        static void AddActive(GameObject g, List<GameObject> list)
        {
            if (!g.activeInHierarchy)
                return;
            list.Add(g);
            foreach (Transform c in g.transform)
                AddActive(c.gameObject, list);
        }

        /// <summary>The screen as text: each active label's text and sprite's name; popups (objects with a UIBase
        /// under "UI Root") last, each under its own heading.</summary>
        public static string Show()
        {
            StringBuilder screen = new StringBuilder();
            StringBuilder popups = new StringBuilder();
            foreach (GameObject g in EngineLoop.SceneObjects)
                if ((object)g.transform.parent == null && g.activeInHierarchy)
                    Print(g, screen, popups, false);
            return "[screen]\n" + screen + popups;
        }

        static void Print(GameObject g, StringBuilder sb, StringBuilder popups, bool underRoot)
        {
            if (!g.activeInHierarchy)
                return;
            if (underRoot && g.GetComponent<UIBase>() != null)
            {
                popups.Append("[popup ").Append(g.GetComponent<UIBase>().GetType().Name).Append("]\n");
                PrintWidgets(g, popups);
                return;
            }
            PrintOwn(g, sb);
            bool isRoot = g.name == "UI Root";
            foreach (Transform c in g.transform)
                Print(c.gameObject, sb, popups, underRoot || isRoot);
        }

        // A popup's widgets, in hierarchy order (popups in UI Root's child order: the newest last).
        static void PrintWidgets(GameObject g, StringBuilder sb)
        {
            PrintOwn(g, sb);
            foreach (Transform c in g.transform)
                if (c.gameObject.activeInHierarchy)
                    PrintWidgets(c.gameObject, sb);
        }

        static void PrintOwn(GameObject g, StringBuilder sb)
        {
            foreach (UILabel l in g.GetComponents<UILabel>())
                if (l.enabled && !string.IsNullOrEmpty(l.text))
                    sb.Append("  label \"").Append(l.text.Replace("\n", "\\n")).Append("\"\n");
            foreach (UISprite s in g.GetComponents<UISprite>())
                if (s.enabled && !string.IsNullOrEmpty(s.spriteName))
                    sb.Append("  sprite ").Append(s.spriteName).Append('\n');
        }
    }
}
