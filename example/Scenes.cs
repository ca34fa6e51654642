// The host's part, what Unity's scene and prefab files hold: builds each scene's objects when the
// scene loads (art as blank placeholders) and registers the stage prefabs the level files name.
// Shared by the example and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Objects built for the scene now loading. They stay inactive until Activate wakes them and
    /// empties this list, and BuildLoading walks the list to add DontDestroyOnload to each.
    /// </summary>
    static readonly List<GameObject> roots = new List<GameObject>();
    /// <summary>
    /// How many items Wire makes for an array or list field, looked up by field name; any other
    /// collection gets three. For example, starBtns gets five children named starBtns0 to
    /// starBtns4.
    /// </summary>
    static readonly Dictionary<string, int> counts = new Dictionary<string, int> { ["starBtns"] = 5, ["characterSkins"] = 4 };
    /// <summary>
    /// Set by the first Launch, so a later Launch does not add a second sceneLoaded handler, which
    /// would build every scene twice.
    /// </summary>
    static bool installed;

    /// <summary>Registers the prefabs and loads LoadingScene, as Unity does at launch.</summary>
    public static void Launch()
    {
        Stage("Stages/Normal", "Stage", false);
        Stage("Stages/Bonus", "BonusStage", true);
        // LoadingScene is built by BuildLoading and every other scene by BuildMain. The cast gives
        // the conditional a delegate type so the result can be called in place.
        if (!installed) SceneManager.sceneLoaded += (scene, mode) => (scene.name == SceneName.LOADING_SCENE ? (Action)BuildLoading : BuildMain)();
        installed = true;
        // Once this load completes, the handler above builds LoadingScene's objects.
        SceneManager.LoadScene(SceneName.LOADING_SCENE);
    }

    /// <summary>A stage prefab: registered, it is an asset that runs nothing, so it is made active as its clones must be.</summary>
    static void Stage(string path, string name, bool isBonus)
    {
        var stage = new GameObject(name);
        // Kept inactive while the script is added and wired, so it does not wake with empty
        // references.
        stage.SetActive(false);
        var script = Wire(stage.AddComponent<StageScript>());
        // isBonusStage is private, so reflection sets it: Normal gets false and Bonus gets true.
        Set(script, "isBonusStage", isBonus);
        Resources.Register(path, stage);
        stage.SetActive(true);
    }

    static void BuildLoading()
    {
        var manager = Root<GameManager>("GameManager");
        var loading = Root<LoadingScreen>("LoadingCanvas");
        Set(loading, "timeToChangeTxt", 0.25f, "loadingTime", 1.5f, "loadingMaxTime", 5f);
        Set(manager, "loadingScreen", loading.gameObject);
        Root<FirebaseRemoteConfig>("FirebaseRemoteConfig");
        Set(Root<AppsFlyerInit>("AppsFlyer"), "appsFlyerKey", "appsflyer-dev-key", "iosAppId", "0");
        Root<Notifications>("Notifications");
        // Added before Activate, so each root already carries it when it wakes.
        foreach (var root in roots) root.AddComponent<DontDestroyOnload>();
        // Roots wake in build order, so GameManager comes first.
        Activate();
    }

    static void BuildMain()
    {
        var camera = Root<Camera>("Main Camera");
        camera.gameObject.AddComponent<Transition>();
        // Wire skips Camera fields, so the camera is handed over here.
        Set(Root<InputController>("InputController"), "_camera", camera);
        Root<SceneController>("SceneController");
        // Wire already filled the public clickSound with Resources.Load("clickSound0"); this Set
        // replaces it with Sounds/Click.
        Set(Root<SoundManager>("SoundManager"), "clickSound", Resources.Load<AudioClip>("Sounds/Click"));
        Root<MapReward>("MapReward");
        Set(Root<MapController>("Map"), "zStart", 10f, "showBonusFxCount", 3, "scaleSizeFx", 1.2f);
        var vfx = Root<VfxController>("Vfx");
        Set(vfx, "timeMoveTrailMoney", 0.5f);
        // fxCollectMoney and trailMoney are children that Wire made when Root built the
        // VfxController; Get reads them back so components can be added to them.
        Get<ParticleSystem>(vfx, "fxCollectMoney").gameObject.AddComponent<AutoDisableItem>().timeExist = 1;
        Get<GameObject>(vfx, "trailMoney").AddComponent<PoolItem>();

        var ui = Root<UIController>("Canvas");
        // gamePlay and the other panels already exist, because Wire made each one as a child of
        // Canvas and wired it in turn.
        var hud = ui.gamePlay;
        hud.moneyTime = 0.5f;
        // progressLevelIms holds the items Wire made for it. Each item gets an Icon child and a
        // Number child with text.
        foreach (var icon in hud.progressLevelIms)
        {
            Child(icon, "Icon");
            Child(icon, "Number").AddComponent<TextMeshProUGUI>();
        }
        var bar = Child(hud, "ProgressBar");
        // Moves the progress image under the bar; SetParent keeps its world position.
        hud.gameProgressIm.transform.SetParent(bar.transform);
        ui.shop.timeBuy = 0.5f;
        ui.shop.skinData = Resources.Load<ShopSkinData>("ShopSkinData");
        ui.revive.timeRevive = 5;
        // Two five-entry lists; rangeValues climbs from 0 to maxBorder 400 in steps of 100.
        ui.rewardPanel.multiplyValues = new() { 2, 3, 5, 3, 2 };
        ui.rewardPanel.rangeValues = new() { 0, 100, 200, 300, 400 };
        ui.rewardPanel.maxBorder = 400;
        ui.rewardPanel.moveTime = 1;
        ui.rewardPanel.timeShowSkipBtn = 2;
        ui.endGame.timeFillProgress = 1;
        ui.endGame.rewardBonusCoinValue = 100;
        // When the Animator's OpenBox state reaches its end, the Animator sends OnAnimationEnd to
        // the callBack object.
        ui.endGame.callBack.gameObject.AddComponent<Animator>().endEvents[Animator.StringToHash("OpenBox")] = "OnAnimationEnd";
        ui.toast.timeIdle = 1;
        ui.toast.spawnPosY = -100;
        // Every popup starts hidden, while Canvas and its gameplay HUD are awake once Activate
        // runs.
        foreach (var popup in new MonoBehaviour[] { ui.shop, ui.endGame, ui.setting, ui.revive, ui.rewardPanel, ui.toast, ui.uiAdmin, ui.uiTutorial, ui.uiRating })
            popup.gameObject.SetActive(false);
        Activate();
    }

    /// <summary>Sets serialized fields, private ones too: name, value, name, value...</summary>
    public static void Set(object target, params object[] namesAndValues)
    {
        // Names and values are read two at a time. A name without a value throws
        // IndexOutOfRangeException, and a value of the wrong type makes SetValue throw.
        for (int i = 0; i < namesAndValues.Length; i += 2)
            Field(target.GetType(), (string)namesAndValues[i]).SetValue(target, namesAndValues[i + 1]);
    }

    public static T Get<T>(object target, string name) => (T)Field(target.GetType(), name).GetValue(target);

    /// <summary>
    /// Searches the type and then each base type. A name found nowhere ends with a null type and a
    /// NullReferenceException.
    /// </summary>
    static FieldInfo Field(Type type, string name) =>
        type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) ?? Field(type.BaseType, name);

    /// <summary>A new scene root, inactive until Activate, with its references wired.</summary>
    static T Root<T>(string name) where T : Component
    {
        // Every root gets a RectTransform, whether it is UI or not.
        var go = new GameObject(name, typeof(RectTransform));
        go.SetActive(false);
        roots.Add(go);
        // Wired while still inactive, so its fields are filled before Activate wakes it.
        return Wire(go.AddComponent<T>());
    }

    /// <summary>Wakes the roots built for this scene, in the order they were built.</summary>
    static void Activate()
    {
        foreach (var root in roots) root.SetActive(true);
        // Cleared so the next scene's build starts from an empty list.
        roots.Clear();
    }

    static GameObject Child(Component parent, string name)
    {
        var go = new GameObject(name, typeof(RectTransform));
        // Passing false for worldPositionStays keeps the child's local position at zero under its
        // parent.
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>Fills each empty serialized reference with a new child object (three for an array or
    /// list), or a placeholder asset; managers are found by their Ins, stages come from the levels.</summary>
    static T Wire<T>(T component) where T : Component
    {
        // Walks from the concrete type up through its base classes. It stops at MonoBehaviour or
        // at any type from Component's own assembly, so those engine base classes are never
        // filled.
        for (var type = component.GetType(); type != typeof(MonoBehaviour) && type.Assembly != typeof(Component).Assembly; type = type.BaseType)
            foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                // Only public or [SerializeField] fields that are still null get filled;
                // references already set and value-type fields are left alone.
                if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.GetValue(component) != null) continue;
                // The type to create is the array element, a generic field's first type argument
                // (as in List<T>), or the field type itself.
                var element = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.IsGenericType ? f.FieldType.GetGenericArguments()[0] : f.FieldType;
                // Skipped: types that are not UnityEngine.Object, StageScript, Camera, and any
                // Singleton<> subclass, since managers are reached through Ins.
                if (!typeof(UnityEngine.Object).IsAssignableFrom(element) || element == typeof(StageScript) || element == typeof(Camera) || IsManager(element)) continue;
                // A single reference gets one item, and a collection gets its counts entry or
                // three. Items are named after the field plus an index, such as clickSound0.
                var items = Enumerable.Range(0, element == f.FieldType ? 1 : counts.TryGetValue(f.Name, out var n) ? n : 3)
                    .Select(i => Make(component, f.Name + i, element)).ToList();
                object value = items[0];
                if (f.FieldType.IsArray)
                {
                    var array = Array.CreateInstance(element, items.Count);
                    for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
                    value = array;
                }
                else if (f.FieldType.IsGenericType)
                {
                    // The field type must have a public parameterless constructor and implement
                    // IList, as List<T> does.
                    var list = (IList)Activator.CreateInstance(f.FieldType);
                    items.ForEach(item => list.Add(item));
                    value = list;
                }
                f.SetValue(component, value);
            }
        // A Button also gets an Image on its object.
        if (component is Button) component.gameObject.AddComponent<Image>();
        return component;
    }

    static object Make(Component parent, string name, Type type)
    {
        if (type == typeof(GameObject)) return Child(parent, name);
        // A component field gets a new child carrying that component, wired in turn, so nested
        // references fill recursively.
        if (typeof(Component).IsAssignableFrom(type)) return Wire(Child(parent, name).AddComponent(type));
        // Any other asset is loaded from Resources under the generated name, such as clickSound0.
        return Resources.Load(name, type);
    }

    /// <summary>
    /// Climbs the base chain until it meets a constructed Singleton&lt;&gt; or the chain ends at
    /// null.
    /// </summary>
    static bool IsManager(Type type) =>
        type != null && (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Singleton<>) || IsManager(type.BaseType));
}
