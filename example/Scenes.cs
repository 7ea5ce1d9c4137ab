// The host's part, as the engine's scene and asset files would hold it: the assets (candy sets, stage and candy
// prefabs, blank sprites), the build list (Menu, one scene per level, the last level's being the Loads scene) and
// the serialized fields that the inspector would set.
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The loop in Start adds Level1 to Level3 at indices 1 to 3 and puts Loads at 4, so level n
    /// opens build index n.
    /// </summary>
    public const int Levels = 4;
    /// <summary>
    /// Program reads star and stage-marker state by comparing image colours with Gold and Green, so
    /// the active and completed fields must be set to exactly these values.
    /// </summary>
    public static readonly Color Gold = new Color(1, 0.8f, 0), Grey = new Color(0.5f, 0.5f, 0.5f), Green = new Color(0, 1, 0);

    /// <summary>
    /// Made anew on each Start and given to Settings; Program reads its Volume.
    /// </summary>
    public static AudioMixer Mixer;
    /// <summary>
    /// Prefab assets built once per Start; every later Menu or Level build points its fields at
    /// these same objects.
    /// </summary>
    static GameObject levelHolder, setHolder, stageMarker;

    /// <summary>Builds the assets and the build list and opens build index 0.</summary>
    public static void Start()
    {
        // Reset comes first: it clears the build list and resources that the lines below fill, and
        // drops every object of an earlier run.
        Host.Reset();
        Mixer = new AudioMixer { name = "Main" };
        CandySet("Sweets", true, true);
        CandySet("Fruits", true, false);
        CandySet("Jelly", false, false);
        Stage("Stage A");
        Stage("Stage B");
        levelHolder = Host.MakeAsset(LevelHolder());
        setHolder = Host.MakeAsset(SetHolder());
        stageMarker = Host.MakeAsset(StageMarker());

        // Every asset exists before Load(0) builds Menu, whose fields refer to them.
        Host.Scenes.Add(("Menu", Menu));
        for (int i = 1; i < Levels; i++) Host.Scenes.Add(("Level" + i, Level));
        Host.Scenes.Add(("Loads", () => Make("Loads").AddComponent<Loads>()));
        Host.Load(0);
    }

    static void Set(object target, params object[] fields)
    {
        // Fields come in name, value pairs, private ones included, as the inspector would set
        // them. An unknown name throws, and so does a value of the wrong type.
        for (int i = 0; i < fields.Length; i += 2)
            target.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, fields[i + 1]);
    }

    static T Add<T>(GameObject go, params object[] fields) where T : Component
    {
        var component = go.AddComponent<T>();
        Set(component, fields);
        return component;
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.parent = parent?.transform;
        // The object has only its Transform when SetActive runs, so nothing is woken here. Scripts
        // added later are woken by the host after a scene build; scripts on assets never are.
        go.SetActive(active);
        return go;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    static void CandySet(string name, bool preunlocked, bool preactive)
    {
        var candy = Make("Candy " + name);
        candy.AddComponent<Collider2D>();
        // The Rigidbody2D in the argument is added before Candy, which receives it in rb2D.
        Add<Candy>(candy, "rb2D", candy.AddComponent<Rigidbody2D>());

        var set = ScriptableObject.CreateInstance<CandySetDATA>();
        set.name = name;
        set.prefabs = new[] { Host.MakeAsset(candy) };
        set.icon = new Sprite { name = name };
        // Sweets is unlocked and active, Fruits is unlocked only, and Jelly is locked.
        Set(set, "isPreunlocked", preunlocked, "isPreactive", preactive);
        Host.AddResource("Candy Sets", set);
    }

    static void Stage(string name)
    {
        var stage = Make(name);
        var spawner = Make("Spawner", stage);
        spawner.AddComponent<Rigidbody2D>();
        // The spawn point is a child of the spawner itself.
        Add<Spawner>(spawner, "spawnPoint", Make("SpawnPoint", spawner).transform, "anim", spawner.AddComponent<Animator>());

        var line = Make("CheckLine", stage);
        line.AddComponent<CheckLine>();
        // Three marks under the line; Program settles candies on these and counts the covered ones
        // out of 3.
        for (int i = 0; i < 3; i++)
        {
            var mark = Make("CheckMark", line);
            var sprite = mark.AddComponent<SpriteRenderer>();
            sprite.color = Grey;
            // Starts grey, matching normalColor.
            Add<CheckMark>(mark, "sprite", sprite, "normalColor", Grey, "activeColor", Gold);
        }
        Host.AddResource("Stages", Host.MakeAsset(stage));
    }

    static UIStars Stars(GameObject parent)
    {
        var stars = Make("Stars", parent);
        var images = new Image[3];
        // Three images; Program counts the gold ones.
        for (int i = 0; i < 3; i++) images[i] = Make("Star", stars).AddComponent<Image>();
        return Add<UIStars>(stars, "stars", images, "activeColor", Gold, "inactiveColor", Grey);
    }

    static GameObject LevelHolder()
    {
        var holder = Make("Level");
        Add<UILevelHolder>(holder, "levelIDText", Make("Number", holder).AddComponent<Text>(), "uIStars", Stars(holder),
            "unlocked", Make("Unlocked", holder), "locked", Make("Locked", holder));
        return holder;
    }

    static GameObject SetHolder()
    {
        var holder = Make("CandySet");
        Add<UISkinSetHolder>(holder, "iconImage", Make("Icon", holder).AddComponent<Image>(), "selector", Make("Selector", holder),
            "locked", Make("Locked", holder), "unlocked", Make("Unlocked", holder));
        return holder;
    }

    static GameObject StageMarker()
    {
        var marker = Make("StageMarker");
        // The marker's own Image is its bgImage, whose colour Program reads.
        Add<UILevel>(marker, "bgImage", marker.AddComponent<Image>(), "levelText", Make("Number", marker).AddComponent<Text>(),
            "inactiveColor", Grey, "activeColor", Gold, "completedColor", Green);
        return marker;
    }

    static void Menu()
    {
        Add<LevelManager>(Make("LevelManager"), "levelsInTotal", Levels);
        Make("CandySetManager").AddComponent<CandySetManager>();
        var sound = Make("SoundManager");
        // This source is added before the SFX one, so it is the first AudioSource under
        // SoundManager, the one whose pitch Program reports.
        var spawnAudio = sound.AddComponent<AudioSource>();
        spawnAudio.clip = Clip("spawn");
        Add<SoundManager>(sound, "SFX", sound.AddComponent<AudioSource>(), "spawnAudio", spawnAudio, "wonSound", Clip("won"),
            "lostSound", Clip("lost"), "stageCompleteSound", Clip("stage complete"), "lostCandySound", Clip("lost candy"));
        // The object's name is what the ad stub's UnitySendMessage looks up.
        Add<WLSDKManager>(Make("WLSDKManager"), "isBaibao", false);

        var canvas = Make("Canvas");
        Add<Menu>(Make("Menu", canvas), "levelHolderPrefab", levelHolder, "levelHolderPanel", Make("Levels", canvas).transform,
            "setHolderPrefab", setHolder, "setPanel", Make("Shop", canvas).transform, "uis", Make("uis", canvas));
        var settings = Make("Settings", canvas);
        Add<Settings>(settings, "on", Make("SoundOn", settings), "off", Make("SoundOff", settings), "mainMixer", Mixer);
        var test = Make("Test", canvas);
        Make("ss", test).AddComponent<Button>();
        test.AddComponent<Test>();
    }

    static void Level()
    {
        var camera = Make("Main Camera");
        camera.AddComponent<Camera>();
        var player = Make("Player").AddComponent<Player>();
        Add<GameManager>(Make("GameManager"), "player", player, "cameraController", camera.AddComponent<CameraController>());
        // Program.Spill finds this object by name.
        Make("DeathZone").AddComponent<DeathZone>();
        var background = Make("Background");
        // A 20 by 30 tile for Parallax; Program prints the background's x.
        Make("Tile", background).AddComponent<SpriteRenderer>().bounds = new Bounds { size = new Vector3(20, 30, 0) };
        Add<Parallax>(background, "parallaxEffect", 0.5f);

        var canvas = Make("Canvas");
        var hud = Make("HUD", canvas);
        var timer = Make("Timer", hud);
        var fill = timer.AddComponent<Image>();
        // The timer starts empty.
        fill.fillAmount = 0;
        Add<UITimer>(timer, "fillImage", fill, "anim", timer.AddComponent<Animator>());
        // Made inactive, so Show leaves it out until a script activates it; the revive and lost
        // panels below are made the same way.
        var win = Make("WinPanel", canvas, false);
        Add<UIManager>(canvas, "currentLevelTextWin", Make("Level", win).AddComponent<Text>(), "starsWin", Stars(win),
            "currentLevelTextHUD", Make("Level", hud).AddComponent<Text>(), "levelProgressPanel", Make("Stages", hud).transform,
            "levelPrefab", stageMarker.GetComponent<UILevel>(), "stars", Stars(hud), "uITimer", timer.GetComponent<UITimer>(),
            "HUDPanel", hud, "revivePanel", Make("RevivePanel", canvas, false), "winPanel", win, "lostPanel", Make("LostPanel", canvas, false));
    }
}
