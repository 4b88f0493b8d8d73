// Stands in for the game's Unity scene files and its prefabs under Resources/Prefabs, which are not in the project:
// builds, for each scene index and each prefab name the game loads, the objects its scripts' public fields reference.
// Plain fields are filled by reflection (a child object named after the field, holding a component of the field's
// type); the tables and Custom below hold what the scripts need beyond that (list sizes, where a field's object sits,
// sibling components, row templates, tween and button wiring).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace StandIn
{
    public static class Scenes
    {
        // The scene scripts under "UI Root", by eSceneType: StartMenu, Opening, Loading, GameMain, GameMain_Major.
        // UIBottom is GameMain's sibling unless a GameMain field already holds it.
        static readonly string[][] s_scripts = { new[] { "StartMenu" }, new string[0], new[] { "Loading" },
            new[] { "GameMain", "UIBottom" }, new string[0] };

        public static void Build(int sceneIndex)
        {
            // SoundManager keeps itself across scenes (DontDestroyOnLoad), so it is built only once.
            if (sceneIndex == 0 && SoundManager.instance == null)
            {
                EngineLoop.BeginBuild();
                GameObject sound = new GameObject("SoundManager");
                for (int i = 0; i < 10; i++)
                    sound.AddComponent<AudioSource>();
                sound.AddComponent<SoundManager>();
                EngineLoop.EndBuild(sound);
            }

            EngineLoop.BeginBuild();
            GameObject root = new GameObject("UI Root");
            Builder.s_made.Clear();
            foreach (string script in sceneIndex >= 0 && sceneIndex < s_scripts.Length ? s_scripts[sceneIndex] : new string[0])
            {
                Type t = Builder.Find(script);
                if (t != null && !Builder.s_made.Contains(t))
                    Builder.Make(t, script, root.transform);
            }
            EngineLoop.EndBuild(root);
        }
    }

    public static class Prefabs
    {
        // "Work" or any component type of the game, e.g. "CommonPopup"; null for other names.
        public static GameObject Build(string name)
        {
            Type t = Builder.Find(name);
            if (t == null || t.IsAbstract || !typeof(Component).IsAssignableFrom(t))
                return null;
            return Builder.Make(t, name, null).gameObject;
        }
    }

    static class Builder
    {
        static readonly Assembly s_game = typeof(Builder).Assembly;

        // List sizes ("Class.field"); CollectionViewItem's lists hold 3, ChangeLanguagePopup's one per language,
        // a list of desks 12, any other list 1.
        static readonly Dictionary<string, int> s_sizes = new Dictionary<string, int> {
            { "CharacterBase.expAniList", 3 }, { "CharacterBase.moneyAniList", 3 }, { "CharacterBase.hardWorkAniList", 2 },
            { "CollectionPopup.goodIconList", 5 }, { "GameEndPopup.endIconList", 3 }, { "GameEndPopup.endTextList", 5 },
            { "SkyBackground.backList", 3 }, { "TutorialPopup.tutorialObjList", (int)eTutorialType.Count - 1 } };

        // Where a field's object sits: "field" = a child of that field's object, "=field" = on that object itself,
        // "=" = on the script's own object.
        static readonly Dictionary<string, string> s_places = new Dictionary<string, string> {
            { "AdventureConfirmPopup.descLabel", "oneGroup" }, { "AdventureConfirmPopup.descLable2", "twoGroup" },
            { "AdventureConfirmPopup.subDescLabel", "twoGroup" },
            { "CollectionDetailPopup.descriptionLabel", "oneGroup" }, { "CollectionDetailPopup.descriptionLabel2", "twoGroup" },
            { "CollectionDetailPopup.subDescLabel", "twoGroup" },
            { "CommonPopup.okLabel", "btnOne" }, { "CommonPopup.okLabel2", "btnTwo" }, { "CommonPopup.cancelLabel", "btnTwo" },
            { "PromotionPopup.standByLabel", "standByObj" },
            { "PromotionFailPopup.titleLabel", "popupGroup" }, { "PromotionFailPopup.descLabel", "popupGroup" },
            { "PromotionSuccessPopup.titleLabel", "popupGroup" }, { "PromotionSuccessPopup.descLabel", "popupGroup" },
            { "PromotionSuccessPopup.charInfoLabel", "popupGroup" }, { "PromotionSuccessPopup.character", "popupGroup" },
            { "EventStoryPopup.m_btnOkAlertTP", "=btnOkAlert" }, { "EventStoryPopup.m_btnOkAlertTA", "=btnOkAlert" },
            { "EventStoryPopup.buttonOkAlertLabel", "btnOkAlert" },
            { "EventStoryPopup.m_btnCancelAlertTP", "=btnCancelAlert" }, { "EventStoryPopup.buttonCancelAlertLabel", "btnCancelAlert" },
            { "FeverTimePopup.m_tp", "=m_img" },
            { "UITop.levelLabel", "otherCompany" }, { "UITop.levelTextLabel", "otherCompany" },
            { "UITop.myCompanyLabel", "myCompany" }, { "UITop.myCompanyShadowLabel", "myCompany" },
            { "EmployerCharacter.m_sprite", "=" }, { "EmployerCharacter.m_ch", "=" },
            { "Desk.deskBtn", "=" }, { "Desk.deskBoxCollider", "=" },
            { "TutorialViewItem.btnOpenLabel", "btnOpen" }, { "UpgradeViewItem.buyLabel", "btnBuy" },
            { "RankingPopup.btnLeaderBoardLabel", "m_btnLeaderBoard" }, { "RankingPopup.btnAchievementLabel", "m_btnAchievement" },
            { "RankingPopup.btnLogOutLabel", "m_btnLogin" } };

        // Buttons whose tap handler can be refused (the handler's script and method).
        static readonly Dictionary<string, string> s_clicks = new Dictionary<string, string> {
            { "ShopPopupItem.btnBuy", "OnClickScrollViewItem" }, { "UpgradeViewItem.btnBuy", "OnClickScrollViewItem" },
            { "TutorialViewItem.btnOpen", "OnClickScrollViewItem" }, { "GameEndPopup.button", "OnClickSkip" },
            { "Desk.deskBtn", "OnClickMyDesk" } };

        // A scroll view popup's scrollViewItem: the row prefab it instantiates.
        static readonly Dictionary<string, string> s_rows = new Dictionary<string, string> {
            { "CollectionViewPopup", "CollectionViewItem" }, { "SettingDetailPopup", "SettingDetailItem" },
            { "TutorialViewPopup", "TutorialViewItem" }, { "UpgradeViewPopup", "UpgradeViewItem" }, { "ShopPopup", "ShopPopupItem" } };

        // The script types made since the last Clear.
        public static readonly HashSet<Type> s_made = new HashSet<Type>();

        public static Type Find(string name)
        {
            return s_game.GetType(name);
        }

        public static Component Make(Type t, string name, Transform parent)
        {
            return Put(Child(name, parent), t, 0);
        }

        static GameObject Child(string name, Transform parent)
        {
            GameObject go = new GameObject(name);
            if (parent != null)
                go.transform.parent = parent;
            return go;
        }

        static T Add<T>(GameObject go) where T : Component
        {
            return (T)Add(go, typeof(T));
        }

        static Component Add(GameObject go, Type t)
        {
            Component c = go.GetComponent(t);
            return c != null ? c : go.AddComponent(t);
        }

        static bool IsScript(Type t)
        {
            return t.Assembly == s_game && t.Namespace == null && !t.IsDefined(typeof(StandInComponentAttribute), true);
        }

        static bool IsCharacter(Type t)
        {
            return typeof(CharacterBase).IsAssignableFrom(t) || t == typeof(EmployerCharacter) || t == typeof(SecretaryCharacter);
        }

        static bool Buildable(Type t)
        {
            return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t) && !t.IsAbstract
                && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour);
        }

        static GameObject Obj(object v)
        {
            GameObject go = v as GameObject;
            Component c = v as Component;
            return go != null ? go : (c != null ? c.gameObject : null);
        }

        // Adds t to go with what stands beside it in the game's scenes, then fills a script's public fields.
        static Component Put(GameObject go, Type t, int depth = 9)
        {
            if (t == typeof(UIButton))
            {
                Add<UISprite>(go);
                Add<BoxCollider>(go);
                Add<UIButtonScale>(go);
            }
            if (t == typeof(Work))
                Add<UISprite>(go);
            if (IsCharacter(t))
            {
                Add<UISprite>(go);
                Type anim = Find("CharacterAnimation");
                if (anim != null)
                    Add(go, anim);
            }
            Component c = Add(go, t);
            if (IsScript(t) && depth < 6)
            {
                s_made.Add(t);
                Custom(c, true);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (IsScript(f.DeclaringType))
                        Ensure(c, f, depth);
                }
                Custom(c, false);
            }
            return c;
        }

        static Type ElementType(Type t)
        {
            if (t.IsArray)
                return t.GetElementType();
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
        }

        // The value of a GameObject/component field (or list of them), made and set when it is still empty.
        static object Ensure(Component c, FieldInfo f, int depth)
        {
            Type ft = f.FieldType;
            Type et = ElementType(ft);
            object v = f.GetValue(c);
            IList have = v as IList;
            if (!Buildable(et ?? ft) || (have != null ? have.Count > 0 : v != null))
                return v;

            if (et == null)
            {
                v = Create(c, f, ft, f.Name, depth);
            }
            else
            {
                int n = Size(f, et);
                IList list = ft.IsArray ? Array.CreateInstance(et, n) : (IList)Activator.CreateInstance(ft);
                for (int i = 0; i < n; i++)
                {
                    object e = Create(c, f, et, f.Name + (i + 1).ToString("00"), depth);
                    Desk desk = e as Desk;
                    if (desk != null)
                    {
                        desk.ownerGrade = (eGrade)(i + 1);
                        desk.transform.localPosition = new Vector3((i % 3) * 250f - 250f, 300f - (i / 3) * 180f, 0f);
                    }
                    if (ft.IsArray)
                        list[i] = e;
                    else
                        list.Add(e);
                }
                v = list;
            }
            f.SetValue(c, v);
            return v;
        }

        static int Size(FieldInfo f, Type element)
        {
            int n;
            if (s_sizes.TryGetValue(f.DeclaringType.Name + "." + f.Name, out n))
                return n;
            if (f.DeclaringType == typeof(CollectionViewItem))
                return 3;
            if (f.DeclaringType == typeof(ChangeLanguagePopup))
                return (int)LocalizeManager.eLanguageType.Count;
            return element == typeof(Desk) ? 12 : 1;
        }

        static object Create(Component c, FieldInfo f, Type t, string name, int depth)
        {
            string key = f.DeclaringType.Name + "." + f.Name;
            string place, row, click;
            Transform parent = c.transform;
            GameObject go = null;
            if (s_places.TryGetValue(key, out place))
            {
                GameObject at = place == "=" ? c.gameObject : Obj(Ensure(c, c.GetType().GetField(place.TrimStart('=')), depth));
                if (place.StartsWith("="))
                    go = at;
                else
                    parent = at.transform;
            }
            if (f.Name == "scrollViewItem" && s_rows.TryGetValue(c.GetType().Name, out row))
                return Resources.Load("Prefabs/" + row) as GameObject;

            if (go == null)
                go = Child(name, parent);
            if (t == typeof(Transform))
                return go.transform;
            if (t == typeof(GameObject))
            {
                // A button object (btnOne, m_btnLogin...) has its sprite, collider and UIButton.
                if ((name.StartsWith("btn") || name.StartsWith("m_btn")) && !name.Contains("Alert"))
                    Put(go, typeof(UIButton));
                return go;
            }
            Component made = Put(go, t, depth + 1);
            if (made is UIButton && s_clicks.TryGetValue(key, out click))
                ((UIButton)made).onClick.Add(new EventDelegate((MonoBehaviour)c, click));
            return made;
        }

        // What a script needs beyond its plain fields: before (pre) or after its fields are filled.
        static void Custom(Component c, bool pre)
        {
            if (pre)
            {
                UITop top = c as UITop;
                if (top != null)
                {
                    // Tweens of the top buttons in btnTPList order: setting, gold plus, retirement, ranking, camera.
                    top.btnTPList = new List<TweenPosition>();
                    foreach (string n in new[] { "Setting", "GoldPlus", "Volunteer", "Ranking", "Camera" })
                    {
                        GameObject b = n == "Volunteer" ? Obj(Ensure(c, typeof(UITop).GetField("btnVolunteer"), 0))
                            : Put(Child("btn" + n, c.transform), typeof(UIButton)).gameObject;
                        b.GetComponent<UIButton>().onClick.Add(new EventDelegate(top, "OnClick" + n));
                        TweenPosition tp = b.AddComponent<TweenPosition>();
                        tp.enabled = false;
                        tp.onFinished.Add(new EventDelegate(top, "OnFinishedClick" + n));
                        top.btnTPList.Add(tp);
                    }
                }
                return;
            }

            CharacterBase character = c as CharacterBase;
            if (character != null)
            {
                // Gain pop-ups: a slot with TweenPosition, an icon and a number that fade.
                foreach (GameObject slot in character.expAniList.Concat(character.moneyAniList))
                {
                    slot.AddComponent<TweenPosition>();
                    Put(Child("Icon", slot.transform), typeof(UISprite)).gameObject.AddComponent<TweenAlpha>();
                    Put(Child("Number", slot.transform), typeof(UILabel)).gameObject.AddComponent<TweenAlpha>();
                    slot.SetActive(false);
                }
                foreach (UISprite sprite in character.hardWorkAniList)
                {
                    TweenAlpha ta = sprite.gameObject.AddComponent<TweenAlpha>();
                    ta.enabled = false;
                    sprite.gameObject.AddComponent<TweenPosition>().enabled = false;
                    sprite.gameObject.SetActive(false);
                    if (sprite == character.hardWorkAniList[0])
                        ta.onFinished.Add(new EventDelegate(character, "OnFinishedHardWorkAni"));
                }
            }

            switch (c.GetType().Name)
            {
                case "MyCharacter":
                    ((MyCharacter)c).fireEffectSprite.gameObject.SetActive(false);
                    ((MyCharacter)c).eventSprite.gameObject.SetActive(false);
                    break;
                case "EmployerCharacter":
                    c.GetComponent<UISprite>().spriteName = "Character_01_09_1";
                    AddTweens(((EmployerCharacter)c).m_text.gameObject);
                    break;
                case "SecretaryCharacter":
                    AddTweens(((SecretaryCharacter)c).m_text.gameObject);
                    ((SecretaryCharacter)c).m_text.gameObject.SetActive(false);
                    break;
                case "SkyBackground":
                    List<GameObject> backs = ((SkyBackground)c).backList;
                    for (int i = 0; i < backs.Count; i++)
                        backs[i].transform.localPosition = new Vector3(i * 2980f - 2980f, 0f, 0f);
                    break;
                case "CommonPopup":
                    Put(Child("Desc", ((CommonPopup)c).descOne.transform), typeof(UILabel));
                    Put(Child("Desc", ((CommonPopup)c).descTwo.transform), typeof(UILabel));
                    Put(Child("SubDesc", ((CommonPopup)c).descTwo.transform), typeof(UILabel));
                    break;
                case "TutorialPopup":
                    BuildTutorialPages((TutorialPopup)c);
                    break;
                case "GameEndPopup":
                    foreach (UISprite text in ((GameEndPopup)c).endTextList)
                        text.gameObject.AddComponent<TweenScale>();
                    break;
                case "EventStoryPopup":
                    ((EventStoryPopup)c).btnOkAlert.SetActive(false);
                    ((EventStoryPopup)c).btnCancelAlert.SetActive(false);
                    break;
                case "ShopPopupItem":
                    Put(Child("Label", ((ShopPopupItem)c).btnBuy.transform), typeof(UILabel));
                    break;
                case "CollectionViewItem":
                    CollectionViewItem item = (CollectionViewItem)c;
                    for (int i = 0; i < item.buttonList.Count; i++)
                    {
                        item.buttonList[i].onClick.Add(new EventDelegate(item, "OnClickItem0" + (i + 1)));
                        Put(Child("Label", item.numberList[i].transform), typeof(UILabel));
                    }
                    break;
                case "ChangeLanguagePopup":
                    // One button per language in eLanguageType order, its name and "selected" labels inside it.
                    ChangeLanguagePopup popup = (ChangeLanguagePopup)c;
                    for (int i = 0; i < popup.btnLanguageArr.Length; i++)
                    {
                        UIButton btn = popup.btnLanguageArr[i];
                        btn.onClick.Add(new EventDelegate(popup, "OnClick" + (LocalizeManager.eLanguageType)i));
                        popup.btnLanguageLabelArr[i].transform.parent = btn.transform;
                        popup.btnLanguageSelectedArr[i].transform.parent = btn.transform;
                    }
                    break;
            }
        }

        static void AddTweens(GameObject go)
        {
            go.AddComponent<TweenPosition>();
            go.AddComponent<TweenAlpha>();
        }

        // One page per eTutorialType with four text labels; the game-end pages also hold a picture and the
        // EndText01..05 sprites. The paging object holds a numbered sprite and collider per page button.
        static void BuildTutorialPages(TutorialPopup popup)
        {
            for (int i = 0; i < popup.tutorialObjList.Count; i++)
            {
                Transform page = popup.tutorialObjList[i].transform;
                for (int k = 1; k <= 4; k++)
                    Put(Child("Text0" + k, page), typeof(UILabel));
                if (i + 1 == (int)eTutorialType.FirstGameEnd || i + 1 == (int)eTutorialType.FirstRetirement)
                {
                    Put(Child("Picture", page), typeof(UISprite));
                    for (int k = 1; k <= 5; k++)
                        Put(Child("EndText0" + k, page), typeof(UISprite));
                }
            }
            for (int k = 1; k <= 8; k++)
            {
                GameObject num = Child("Num0" + k, popup.pagingObj.transform);
                Add<UISprite>(num);
                Add<BoxCollider>(num);
            }
        }
    }
}
