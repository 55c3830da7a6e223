// The host's part of Unity for this game: the three scenes, built from the real classes of src/
// with their serialized fields set as Unity's loader would. Unity's scene files are not written;
// art is blank named sprites and sounds are named clips with a length.
using System.Collections.Generic;
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("Title", BuildTitle);
        Engine.RegisterScene("Tutorial", BuildTutorial);
        Engine.RegisterScene("Dev_Alvelio", BuildGame);
        Engine.SetAxis("Horizontal Boy", KeyCode.A, KeyCode.D);
        Engine.SetAxis("Vertical Boy", KeyCode.S, KeyCode.W);
        Engine.SetAxis("Horizontal Evil", KeyCode.LeftArrow, KeyCode.RightArrow);
        Engine.SetAxis("Vertical Evil", KeyCode.DownArrow, KeyCode.UpArrow);
    }

    static void BuildTitle()
    {
        var canvas = Go("Canvas");
        var title = Add<Title>(Go("Title"));
        var menu = Go("Menu", canvas);
        title.StartButton = Add<Button>(Label("StartButton", menu, "Start"));
        title.StartButton.onClick.AddListener(title.GameStart);
        var face = Art("Face", canvas);
        title.escapeTip = Label("EscapeTip", canvas, "Hold Esc to skip", false);
        var cg = Go("CG", canvas, active: false);
        var titleCg = Add<TitleCg>(Art("TitleCg", cg), "sceneName", "Tutorial");
        Add<Button>(Label("EnterButton", cg, "Enter")).onClick.AddListener(titleCg.EnterGame);
        var winner = Label("Winner", canvas, "Winner", false);
        title.Set("faceGo", face).Set("uiGo", menu).Set("cgGo", cg).Set("winnerGo", winner)
            .Set("winnerBoyGo", Label("WinnerBoy", winner, "The boy wins!", false))
            .Set("winnerEvilGo", Label("WinnerEvil", winner, "The evil wins!", false));
    }

    static void BuildTutorial()
    {
        Add<TutorialSceneManager>(Go("TutorialSceneManager"));
        Label("Tip", null, "Press 1, 2 or 3 for a round of 90, 120 or 150 s");
    }

    static void BuildGame()
    {
        var main = Add<Main>(Go("Main"));
        var keySprites = new Sprite[10];
        for (int i = 0; i < 10; i++) keySprites[i] = new Sprite("Key" + i);
        Add<GlobalConfig>(Go("GlobalConfig"), "sprites", keySprites);

        var sound = Go("SoundManager");
        var audioPlayers = new List<AUDIOPlayer>();
        for (int i = 0; i < 8; i++)
        {
            var player = Go("AudioPlayer" + i, sound);
            Add<AudioSource>(player);
            audioPlayers.Add(Add<AUDIOPlayer>(player));
        }
        var playing = Clip("playing", 0.5f);
        Add<SoundManager>(sound, "hitSound", Clip("hit"), "ExplodesSound", Clip("explode"), "playedSound", Clip("played"),
            "PickupSound", Clip("pickup"), "ThrowSound", Clip("throw"), "playingSound", playing, "pressedSound", Clip("pressed"),
            "LaughSound", Clip("laugh"), "TransformSound", Clip("transform"), "aUDIOPlayers", audioPlayers,
            "thisAudioPlayer", Add<AudioSource>(sound, "clip", playing));

        var prefabs = Go("Prefabs", active: false);
        Add<FXManager>(Go("FXManager"), "hitEffectPrefab", Art("HitFx", prefabs), "explosionEffectPrefab", Art("ExplosionFx", prefabs));
        var bgm = Go("BGM");
        Add<AudioSource>(bgm);
        Add<ChangeBGM>(bgm, "normalBGM", Clip("bgm", 200f), "laughBGM", Clip("laughBgm", 200f));
        Add<RoundManager>(Go("RoundManager"));

        var ui = Go("UI");
        var transforming = Add<TransformingUIController>(Go("TransformingUI", ui), "UIToHide", new List<GameObject> { Art("CalmFace", ui) },
            "UIToShow", new List<GameObject> { Art("LaughFace", ui) }, "colorToRed", Add<Image>(Go("Frame", ui)));
        Add<UIManager>(ui, "transformingUIController", transforming, "monsterHappySlider", Add<Slider>(Go("HappySlider", ui), "maxValue", 100f),
            "timeText", Add<Text>(Go("TimeText", ui)));
        var itemBox = Go("ItemBox", ui);
        Add<SpriteRenderer>(itemBox);
        Add<ItemImageUIController2>(Go("ItemImageUI", ui), "itemImage", Add<ItemImage>(itemBox));

        var boy = Player<PlayerBoy>("Boy", -2f, KeyCode.Q);
        var picked = Go("PickedItem", boy.gameObject, 0f, 0.6f);
        Add<SpriteRenderer>(picked);
        boy.Set("pickKey", KeyCode.E).Set("pickedItemImage", Add<ItemImage>(picked));
        var evil = Player<PlayerEvil>("Evil", 2f, KeyCode.RightControl);
        evil.sr = evil.GetComponentInChildren<SpriteRenderer>();
        evil.smileSprite = new Sprite("EvilSmile");
        evil.maxHappyProgress = 100;
        evil.Set("PlayToyDistance", 2f);
        Add<EvilWinToggler>(evil.gameObject).enabled = false;

        var giddy = ScriptableObject.CreateInstance<SkillGiddy>();
        var slow = ScriptableObject.CreateInstance<SkillSlow>();
        var repel = ScriptableObject.CreateInstance<SkillRepel>().Set("duration", 1f).Set("forceTowardRelative", true)
            .Set("powerCurve", new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 0f)));
        var pickables = new[]
        {
            Item(prefabs, 1, "Rock", "skillEffects", new HitSkillConfigBase[] { giddy }),
            Item(prefabs, 2, "Glue", "skillEffects", new HitSkillConfigBase[] { slow }),
            Item(prefabs, 3, "Bomb", "skillEffects", new HitSkillConfigBase[] { repel }, "canHitWall", true, "destoryOnStill", true, "regardHitOnStill", true),
            Item(prefabs, 4, "Smile", "skillEffects", new HitSkillConfigBase[] { giddy }, "cantHitSelf", true, "destoryOnStill", true),
        };
        var toys = new[] { ToyPrefab(prefabs, 5, ToyType.controller), ToyPrefab(prefabs, 6, ToyType.basketball), ToyPrefab(prefabs, 7, ToyType.spinner) };

        var items = Go("Items");
        var pickableConfig = Config("pickableItems", (1, 3), (2, 2), (3, 1));
        var toyConfig = Config("toyItems", (5, 1), (6, 1), (7, 1));
        var genPoints = new List<ItemGenPoint>();
        foreach (var (x, y, config) in new[] { (-3f, 1f, pickableConfig), (-3f, -1f, pickableConfig), (-4.5f, 0f, pickableConfig), (3f, 1f, toyConfig), (3f, -1f, toyConfig) })
            genPoints.Add(Add<ItemGenPoint>(Go("GenPoint", items, x, y), "itemConfig", config, "genAreaSize", new Vector2(0.5f, 0.5f)));

        foreach (var (x, y) in new[] { (-7.5f, 0f), (7.5f, 0f), (-7.5f, 3f), (7.5f, 3f), (-7.5f, -3f), (7.5f, -3f), (0f, 4.5f), (0f, -4.5f), (-4f, -4.5f), (4f, -4.5f) })
            Circle(Art("Wall", null, x, y, tag: "Wall"), 1f);

        Switch<WallSwitch>("WallSwitch", 0f, -2f, 1);
        Machine<TriggerMachineBase>("Gate", 0f, 2.5f, 1);
        Machine<FistMachine>("Fist", 0f, -3f, 1, "skillEffects", new HitSkillConfigBase[] { giddy, repel }, "impactDir", new Vector2(0f, 1f), "reach", 2.5f);
        Switch<ToiletSwitch>("ToiletSwitch", 4.5f, -2.5f, 2);
        Machine<ToiletMachine>("Toilet", 5.5f, 2f, 2);

        var linePrefab = Add<LineRenderer>(Go("Line", prefabs));
        var lines = Go("Lines");
        Add<Camera>(Go("Main Camera", tag: "MainCamera"));
        var vcam = Go("CM vcam");
        Add<CinemachineVirtualCamera>(vcam);
        Add<CameraAdapt>(vcam);

        main.Set("playerBoy", boy).Set("playerEvil", evil).Set("prefabsTf", prefabs.transform).Set("pickableItemPrefabs", pickables)
            .Set("toyItemPrefabs", toys).Set("itemsTf", items.transform).Set("itemGenPoints", genPoints)
            .Set("linePrefab", linePrefab).Set("linesTf", lines.transform);
    }

    // A player with its body (walking bob), child colliders, throw arrow and effects.
    static T Player<T>(string name, float x, KeyCode throwKey) where T : PlayerBase, new()
    {
        var go = Go(name, null, x, 0f);
        var rb = Add<Rigidbody2D>(go);
        var body = Art(name + "Body", go);
        Circle(Go("Hit", go, tag: "PlayerHit"), 0.5f);
        Circle(Go("Foot", go, 0f, -0.4f, "PlayerFoot"), 0.2f);
        var pick = Circle(Go("Pick", go, tag: "PickCollider"), 1f);
        var player = Add<T>(go, "rb2d", rb, "walkShake", Add<walkShake>(body), "pickCollider2d", pick, "playerAxisName", name,
            "throwDirTf", Art("ThrowArrow", go, 0.6f).transform, "throwKey", throwKey, "characterGo", body);
        player.giddyEffect = Art("Giddy", go, 0f, 0.8f);
        player.SlowFx = Art("Slow", go, 0f, -0.6f);
        return player;
    }

    // A pickable item: its image for each state, pick area (layer 9), hit area and highlights.
    static Pickable Item(GameObject prefabs, int id, string name, params object[] fields)
    {
        var go = Go(name, prefabs);
        var rb = Add<Rigidbody2D>(go, "drag", 1f);
        var image = Go("Image", go);
        Add<SpriteRenderer>(image);
        var sprites = new[] { null, new Sprite(name), new Sprite(name + "Held"), new Sprite(name + "Flying") };
        return Add<Pickable>(go, fields).Set("itemId", id).Set("rb2d", rb).Set("itemImage", Add<ItemImage>(image, "stateSprites", sprites))
            .Set("pickableCollider", Circle(Go("PickArea", go, layer: 9), 0.3f)).Set("throwingCollider", Circle(Go("HitArea", go), 0.3f))
            .Set("playerHighlightGo1", Art("BoyHighlight", go, active: false)).Set("playerHighlightGo2", Art("EvilHighlight", go, active: false));
    }

    static Toy ToyPrefab(GameObject prefabs, int id, ToyType type)
    {
        var go = Art(type.ToString(), prefabs);
        var tip = Go("KeyTip", go, 0f, 0.8f);
        Add<TipArrowShake>(tip);
        Add<toyTipManager>(tip, "sr", Add<SpriteRenderer>(tip));
        return Add<Toy>(go, "itemId", id, "type", type, "maxProgress", 3);
    }

    static ItemGenConfig Config(string listName, params (int id, int weight)[] entries)
    {
        var list = new List<ItemGenConfig.ItemWeightSt>();
        foreach (var (id, weight) in entries) list.Add(new ItemGenConfig.ItemWeightSt { itemId = id, weight = weight });
        return ScriptableObject.CreateInstance<ItemGenConfig>().Set(listName, list);
    }

    static T Switch<T>(string name, float x, float y, int id) where T : WallSwitch, new()
    {
        var go = Go(name, null, x, y, "Hitable");
        Circle(go, 0.5f);
        return Add<T>(go, "switchId", id, "linePosTf", go.transform, "stateTf1", Art(name + "Off", go).transform, "stateTf2", Art(name + "On", go).transform);
    }

    static T Machine<T>(string name, float x, float y, int id, params object[] fields) where T : MachineBase, new()
    {
        var go = Go(name, null, x, y);
        return Add<T>(go, fields).Set("machineId", id).Set("linePosTf", go.transform)
            .Set("stateTf1", Art(name + "Off", go).transform).Set("stateTf2", Art(name + "On", go).transform);
    }

    static GameObject Go(string name, GameObject parent = null, float x = 0f, float y = 0f, string tag = "Untagged", int layer = 0, bool active = true)
    {
        var go = new GameObject(name) { tag = tag, layer = layer };
        if (parent != null) go.transform.SetParent(parent.transform);
        go.transform.localPosition = new Vector3(x, y);
        go.SetActive(active);
        return go;
    }

    static T Add<T>(GameObject go, params object[] fields) where T : Component, new()
    {
        var component = go.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2) component.Set((string)fields[i], fields[i + 1]);
        return component;
    }

    static GameObject Art(string name, GameObject parent, float x = 0f, float y = 0f, string tag = "Untagged", bool active = true)
    {
        var go = Go(name, parent, x, y, tag, active: active);
        Add<SpriteRenderer>(go, "sprite", new Sprite(name));
        return go;
    }

    static GameObject Label(string name, GameObject parent, string text, bool active = true)
    {
        var go = Go(name, parent, active: active);
        Add<Text>(go, "text", text);
        return go;
    }

    static CircleCollider2D Circle(GameObject go, float radius) => Add<CircleCollider2D>(go, "radius", radius, "isTrigger", true);

    static AudioClip Clip(string name, float length = 0.3f) => new AudioClip(name, length);
}
