// The scenes of the build list and the effect prefabs, built in code as the editor would hold them.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;
using zFrame.UI;

public static class Scenes
{
    /// <summary>
    /// The scenes are added in this order, and Level2 differs from Level1 only in the final flag
    /// passed to the tower.
    /// </summary>
    public static void Register()
    {
        Host.AddScene("Menu", Menu);
        Host.AddScene("Level1", () => Level(false));
        Host.AddScene("Level2", () => Level(true));
        // Each prefab is built once, with prefab mode on, so it stays out of the live objects and
        // is reached by Resources.Load("Prefabs/" + name).
        Host.AddPrefab("BigSplash", () => new GameObject("BigSplash", typeof(ParticleSystem), typeof(ForVFX)));
        // Each pass gets its own effect variable, so each lambda builds a root with that name. Obj
        // returns the child "Particles", and .transform.parent.gameObject gives back the root that
        // becomes the prefab.
        foreach (string effect in new[] { "GhostShow", "GhostHide", "PowerVFX" })
        {
            // These effects keep their ParticleSystem on the first child.
            Host.AddPrefab(effect, () => Obj("Particles", new GameObject(effect, typeof(ForVFX)).transform, 0, 0, typeof(ParticleSystem)).transform.parent.gameObject);
        }
    }

    /// <summary>
    /// The parent is set before localPosition, so x and z are relative to the parent; with a null
    /// parent they are world coordinates. The height is always 0.
    /// </summary>
    static GameObject Obj(string name, Transform parent, float x, float z, params Type[] types)
    {
        GameObject g = new GameObject(name, types);
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, 0, z);
        return g;
    }

    /// <summary>
    /// The layer comes from its name through LayerMask.NameToLayer; without a name it is "Default".
    /// </summary>
    static GameObject Tag(this GameObject g, string tag, string layer = "Default")
    {
        g.tag = tag;
        g.layer = LayerMask.NameToLayer(layer);
        return g;
    }

    /// <summary>
    /// Returns the same object for chaining. An object hidden during a scene build is not activated
    /// when the build ends.
    /// </summary>
    static GameObject Hidden(this GameObject g)
    {
        g.SetActive(false);
        return g;
    }

    /// <summary>
    /// Fields are set by name right after the component is added. During a scene build, scripts are
    /// woken only once the build finishes, so these values are in place before Awake.
    /// </summary>
    static T Add<T>(GameObject g, params (string, object)[] fields) where T : Component => Host.Set(g.AddComponent<T>(), fields);

    /// <summary>
    /// Sprites named by index, for example Pictures("count", 3) gives count0, count1 and count2.
    /// </summary>
    static Sprite[] Pictures(string name, int count) => Enumerable.Range(0, count).Select(i => new Sprite { name = name + i }).ToArray();

    static Button Button(string name, Transform parent, UnityAction onClick)
    {
        Button b = Obj(name, parent, 0, 0, typeof(Button)).GetComponent<Button>();
        b.onClick.AddListener(onClick);
        return b;
    }

    /// <summary>
    /// Pairs a responder with the output type a switch sends it.
    /// </summary>
    static Transmit Drive(Responder responder, OutputType outputType) => new Transmit { responder = responder, outputType = outputType };

    /// <summary>
    /// Only the Welcome panel starts shown; the level list and the back button start hidden and are
    /// passed to the data manager. The Level1 and Level2 buttons get no listener here.
    /// </summary>
    static void Menu()
    {
        GameObject welcome = Obj("Welcome", null, 0, 0);
        GameObject levels = Obj("Levels", null, 0, 0);
        Obj("Level1", levels.transform, 0, 0, typeof(Button)).Hidden();
        Obj("Level2", levels.transform, 0, 0, typeof(Button)).Hidden();
        GameObject back = Obj("Back", null, 0, 0, typeof(Button));
        Sprite[] progress = Pictures("progress", 3);
        // The progress picture starts on the first of the three sprites.
        Image image = Add<Image>(Obj("Progress", null, 0, 0), ("sprite", progress[0]));
        SJDataManagger data = Add<SJDataManagger>(Obj("DataManager", null, 0, 0), ("sprites", progress), ("welcome", welcome), ("scenes", levels.Hidden()), ("sceneBack", back.Hidden()), ("image", image));
        Button("Start", welcome.transform, data.ChoseScene);
        Button("Quit", welcome.transform, data.QuitGame);
        back.GetComponent<Button>().onClick.AddListener(data.QuitToWelcome);
    }

    static void Level(bool final)
    {
        Transform ui = Obj("Canvas", null, 0, 0).transform;
        RawImage fade = Obj("Fade", ui, 0, 0, typeof(RawImage)).Hidden().GetComponent<RawImage>();
        // The camera ends at (0, 10, -10), pitched 45° down. It carries the MainCamera tag, which
        // Camera.main looks up, so Program can turn world positions into screen points.
        GameObject camera = Obj("Camera", null, 0, -10, typeof(Camera)).Tag("MainCamera");
        // Obj always sets the height to 0, so the height is added afterwards; with no parent,
        // position and local position are the same.
        camera.transform.position += Vector3.up * 10;
        camera.transform.localRotation = Quaternion.Euler(45, 0, 0);
        Add<SJCamera>(camera, ("rawImage", fade));
        Volume volume = Obj("PostProcess", null, 0, 0, typeof(Volume)).Tag("Post-precessing").GetComponent<Volume>();
        volume.profile = new VolumeProfile();
        volume.profile.Add<ColorCurves>();
        // The tag lets SJCharacter.Start and Program find the joystick; the arrow sits under it as
        // a child.
        GameObject joystick = Obj("Joystick", ui, 0, 0, typeof(Joystick)).Tag("Joystick");
        Obj("Arrow", joystick.transform, 0, 0, typeof(zFrame.UI.DirectionArrow));

        Transform players = Obj("PlayerParent", null, 0, 0).Tag("PlayerParent").transform;
        // Player and Ghost share one parent; only the Player has an Animator and SJCharacterAnim,
        // and the Ghost starts hidden.
        Obj("Player", players, 0, 0, typeof(SJCharacter), typeof(Rigidbody), typeof(Collider), typeof(Animator), typeof(SJCharacterAnim)).Tag("Player");
        Obj("Ghost", players, 0, 0, typeof(SJCharacter), typeof(Rigidbody), typeof(Collider)).Tag("Ghost").Hidden();

        // The normal UI, the completion screen and the example picture.
        GameObject normal = Obj("NormalUI", ui, 0, 0);
        GameObject complete = Obj("Complete", ui, 0, 0).Hidden();
        RawImage example = Obj("ExamplePic", ui, 0, 0, typeof(RawImage)).Hidden().GetComponent<RawImage>();
        // The change button starts hidden, and clicking it calls ChangeCharacter on its own
        // CharacterUI.
        GameObject change = Obj("Change", normal.transform, 0, 0, typeof(Button), typeof(CharacterUI)).Hidden();
        change.GetComponent<Button>().onClick.AddListener(change.GetComponent<CharacterUI>().ChangeCharacter);
        Sprite[] characters = Pictures("character", 2);
        Add<Image>(change, ("sprite", characters[0]));
        Image count = Obj("Count", normal.transform, 0, 0, typeof(Image)).GetComponent<Image>();
        GameObject powerUI = Obj("PowerUI", normal.transform, 0, 0).Hidden();
        GameObject next = Obj("Next", complete.transform, 0, 0, typeof(Button));
        // The scene manager gets the normal UI, the completion screen, its Next button and the
        // example picture; the buttons below call its methods.
        SJSceneManager scene = Add<SJSceneManager>(Obj("SceneManager", null, 0, 0), ("normalUI", normal), ("compImages", complete), ("gonext", next), ("example", example));
        next.GetComponent<Button>().onClick.AddListener(scene.GoNextScene);
        Button("Menu", complete.transform, scene.QuitScene);
        Button("Restart", normal.transform, scene.ReStart);
        Button("Example", normal.transform, scene.ShowExample);
        Button("Close", example.transform, scene.CloseExample);

        // The game manager and its item slot, which holds one balloon.
        GameObject manager = Obj("GameManager", null, 0, 0, typeof(AudioSource));
        // The audio clips are empty, and the VFX names match the GhostShow and GhostHide prefabs
        // added in Register.
        Add<SJGameManager>(manager, ("characterChangeUISprits", characters), ("characterChangeUI", change.GetComponent<Image>()), ("ghostShow", new AudioClip()), ("ghostHide", new AudioClip()), ("ghostShowVFXName", "GhostShow"), ("ghostHideVFXName", "GhostHide"));
        // Built directly rather than through Obj, so that RectTransform becomes its transform; its
        // local position (700, 50, 0) is where Drag starts.
        GameObject slot = new GameObject("UGrad", typeof(RectTransform), typeof(AudioSource)).Tag("UGrad");
        slot.transform.parent = manager.transform;
        slot.transform.localPosition = new Vector3(700, 50, 0);
        // The slot shows its count on the Count image, using three numbered sprites.
        Add<UGrad>(slot, ("number", count), ("numbers", Pictures("count", 3)));
        // The slot's balloon starts hidden.
        Obj("Balloon", slot.transform, 0, 0, typeof(SJBalloon)).Hidden();

        // South: the candy, the save point, the ghost floor and the power pickup, one after another.
        Add<PlayerEnterCandy>(Obj("Candy", null, 0, -2, typeof(Collider))).changeButton = change;
        // Along the south, the objects sit at z = -2, -4, -6 and -8 from the origin, where the
        // Player starts.
        Obj("SavePoint", null, 0, -4, typeof(Collider), typeof(SJSavePoint));
        Obj("GhostFloor", null, 0, -6, typeof(Collider), typeof(ForGhostS));
        GameObject power = Obj("Power", null, 0, -8, typeof(Collider), typeof(AudioSource));
        // PowerMesh is a child of Power, and the effect name matches the PowerVFX prefab.
        Add<OpenPower>(power, ("powerOpenUI", powerUI.transform), ("meshRender", Obj("PowerMesh", power.transform, 0, 0)), ("effectName", "PowerVFX"));

        // East: a pressure button drives the bridge, a platform that carries its riders.
        GameObject bridge = Obj("Bridge", null, 4, 0, typeof(Collider), typeof(AudioSource), typeof(MechainPlatform)).Tag("Mechanism");
        // The bridge moves toward BridgeEnd at (4, 0, 4) over one second.
        TranslateResponder bridgeMove = Add<TranslateResponder>(bridge, ("otherPoint", Obj("BridgeEnd", null, 4, 4).transform), ("moveTime", 1f));
        // The pressure button at (4, 0, -2) drives the bridge with Double output.
        Add<ButtonSwitch>(Obj("Button", null, 4, -2, typeof(Collider)), ("responders", new[] { Drive(bridgeMove, OutputType.Double) }));

        // West: water; north: the tower.
        Obj("Water", null, -4, 0, typeof(Collider), typeof(AudioSource), typeof(OnCharacterEnter));
        // final is true only when Register builds Level2.
        Add<SJTower>(Obj("Tower", null, 0, 4, typeof(Collider), typeof(AudioSource)), ("final", final));

        // Further north: a mechanism with a balloon turns the windmill and raises the lift; an empty one opens the gate.
        GameObject windmill = Obj("Windmill", null, -4, 10);
        // The blades turn in 90° steps around the forward axis, with rotateParent set.
        RotateResponder blades = Add<RotateResponder>(Obj("Blades", windmill.transform, 0, 0), ("normal", Vector3.forward), ("angelStep", 90f), ("rotateParent", true), ("moveTime", 1f));
        ForwardResponder lift = Add<ForwardResponder>(Obj("Lift", null, -2, 10), ("direction", Vector3.up), ("distance", 2f), ("moveTime", 1f));
        // Both mechanisms are tagged Mechanism and put on the Drag3D layer.
        GameObject mechanismA = Obj("MechA", null, -4, 6, typeof(Collider)).Tag("Mechanism", "Drag3D");
        // The two mounts sit 0.5 either side of MechA's centre, at world x -4.5 and -3.5.
        Obj("MountA1", mechanismA.transform, -0.5f, 0);
        Obj("MountA2", mechanismA.transform, 0.5f, 0);
        MountSwitch switchA = Add<MountSwitch>(mechanismA, ("responders", new[] { Drive(blades, OutputType.Double), Drive(lift, OutputType.Double) }));
        // reference and normal are assigned directly rather than by name through Set.
        switchA.reference = mechanismA.transform;
        switchA.normal = Vector3.right;
        GameObject gate = Obj("Gate", null, 4, 10, typeof(Rigidbody));
        TranslateResponder gateMove = Add<TranslateResponder>(gate, ("otherPoint", Obj("GateEnd", null, 4, 12).transform), ("moveTime", 1f));
        GameObject mechanismB = Obj("MechB", null, 4, 6, typeof(Collider)).Tag("Mechanism", "Drag3D");
        Obj("MountB", mechanismB.transform, 0, 0);
        // MechB has a single mount and sends Single output to the gate.
        Add<MountSwitch>(mechanismB, ("responders", new[] { Drive(gateMove, OutputType.Single) }));
        // BalloonA is placed 0.1 from MountA2, which is at world (-3.5, 0, 6).
        SJBalloon balloon = Obj("BalloonA", null, -3.6f, 6, typeof(SJBalloon)).GetComponent<SJBalloon>();
        // At start, the scene config pairs MechA's switch with BalloonA.
        Add<SJSceneConfig>(Obj("SceneConfig", null, 0, 0), ("mountConfigs", new[] { new StartConfig { mount = switchA, ballon = balloon } }));
    }
}
