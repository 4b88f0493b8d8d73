// Stand-in for Unity's engine: UnityEngine.SceneManagement.SceneManager. LoadScene takes effect at the end of the
// frame (EngineLoop): the scene's objects go, DontDestroyOnLoad ones stay, StandIn.Scenes.Build makes the new scene.
using System;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Scene names are the game's eSceneType names.
        internal static string SceneName(int index)
        {
            Type t = Type.GetType("eSceneType");
            if (index < 0)
                return "";
            return t != null && Enum.IsDefined(t, index) ? Enum.GetName(t, index) : index.ToString();
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            EngineLoop.s_pendingScene = sceneBuildIndex;
        }
    }
}
