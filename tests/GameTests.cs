/*
 * Starts the game with Game.Begin, feeds it text actions through Game.Act and checks the objects
 * that Host.Find returns by name. The actions press, stick, wait, send, drag and tap run in the
 * order given, so a test reads as the player's moves with checks between them. The constructor
 * clears ObjectPool's static instance by reflection before each start. Parallel runs are switched
 * off for the assembly, so no two tests use the static scene manager or pool at once. Most tests
 * first enter Level1 through Level(), and their stick times and waits fit that scene.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as the example does and plays the player's actions in its scenes.
public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance of the class for every test, so this setup runs before each one.
    /// </summary>
    public GameTests()
    {
        // A new play session: the pool's static instance goes with the old one.
        typeof(ObjectPool).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Game.Begin();
    }

    static void Play(params string[] actions) => Array.ForEach(actions, Game.Act);
    static GameObject Find(string name) => Host.Find(name);
    static T Get<T>(string name) => Host.Find(name).GetComponent<T>();
    /// <summary>
    /// This uses activeInHierarchy, so a child of an inactive object counts as hidden even if it is
    /// active itself.
    /// </summary>
    static bool Shown(string name) => Host.Find(name).activeInHierarchy;
    static string Picture(string name) => Get<Image>(name).sprite.name;
    /// <summary>
    /// The last wait lets the chosen scene load, because LoadScene only marks it as pending.
    /// </summary>
    static void Level() => Play("press Start", "press Level1", "wait 0.1");

    static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.05f, $"{actual} is not {expected}");

    // Job 1
    [Fact]
    public void MenuShowsTheUnlockedLevels()
    {
        // A fresh session has 1 saved under Scene, so the level page offers Level1 only.
        Assert.Equal(1, PlayerPrefs.GetInt("Scene"));
        Play("press Start");
        Assert.False(Shown("Welcome") || Shown("Level2"));
        Assert.True(Shown("Level1") && Shown("Back"));
        Assert.Equal("progress1", Picture("Progress"));
        Play("press Back");
        Assert.True(Shown("Welcome"));
        // This checks activeSelf: going back turns the Level1 button itself off, not just one of
        // its parents.
        Assert.False(Shown("Back") || Find("Level1").activeSelf);
        Assert.Equal("progress0", Picture("Progress"));
        Play("press Quit");
        Assert.True(Host.Quit);
    }

    // Job 2
    [Fact]
    public void LevelButtonLoadsTheSceneOfItsName()
    {
        Level();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.True(Find("Player"));
    }

    // Job 3
    [Fact]
    public void StickWalksTheCharacterAndTurnsTheArrow()
    {
        Level();
        Assert.False(Shown("Arrow"));
        Play("stick 0 -1", "wait 0.5");
        Assert.True(Shown("Arrow"));
        // Stick (0, -1) lies 270 degrees from the right. The third argument rounds both values to
        // one decimal place; it is not a tolerance.
        Assert.Equal(270, Find("Arrow").transform.localEulerAngles.z, 1);
        Play("stick 0 0", "wait 0.5");
        // Half a second of stick down, then a stop, leaves the player at (0, 0, -1), so down on
        // the stick is -z in the world.
        Near(new Vector3(0, 0, -1), Find("Player").transform.position);
        Assert.False(Shown("Arrow"));
    }

    // Job 4
    [Fact]
    public void CameraKeepsItsOffsetAndGlidesToANewTarget()
    {
        Level();
        Transform camera = Find("Camera").transform, player = Find("Player").transform;
        Vector3 offset = camera.position - player.position;
        Play("stick 1 1", "wait 0.5", "stick 0 0");
        // It follows once the player drifts seeangle off its view, a step behind at most.
        Assert.True(Vector3.Distance(player.position + offset, camera.position) < 0.1f);
        Get<SJCamera>("Camera").ChangeTarget(Get<SJCharacter>("Ghost"));
        Play("wait 0.3");
        Assert.True(Get<SJCamera>("Camera").moveTotarget);
        Play("wait 0.4");
        // Ending at the offset itself puts the glide's end at the ghost's position plus the
        // offset, with the ghost at the origin.
        Near(offset, camera.position);
    }

    // Job 5: the second press falls in the camera's glide and is ignored.
    [Fact]
    public void ChangeButtonSummonsTheGhostAndSwapsControl()
    {
        Level();
        // Walking down for 0.6 s reaches the candy that shows Change, so the first press summons
        // the ghost.
        Play("stick 0 -1", "wait 0.6", "stick 0 0", "press Change", "press Change");
        Vector3 captain = Find("Player").transform.position;
        Assert.True(Shown("Ghost"));
        Near(captain, Find("Ghost").transform.position);
        Assert.True(Find("GhostShow").transform.GetChild(0).GetComponent<ParticleSystem>().isPlaying);
        Assert.True(Get<AudioSource>("GameManager").isPlaying);
        Assert.Equal("character1", Picture("Change"));
        Assert.Same(Find("Ghost").transform, Get<SJCamera>("Camera").target);
        // Once the glide is over, the stick drives the ghost, so the player has not moved.
        Play("wait 1", "stick 1 0", "wait 0.5", "stick 0 0");
        Near(captain, Find("Player").transform.position);
        Play("press Change", "wait 1", "stick -1 0", "wait 0.5", "stick 0 0");
        // After changing back, half a second of stick to the left moves the player exactly one
        // unit in -x.
        Near(captain - Vector3.right, Find("Player").transform.position);
        Assert.Equal("character0", Picture("Change"));
    }

    // Job 6: together at first, the ghost merges only after it has been apart.
    [Fact]
    public void GhostMergesBackAfterBeingApart()
    {
        Level();
        Play("stick 0 -1", "wait 0.6", "stick 0 0", "press Change", "wait 1");
        Assert.True(Shown("Ghost"));
        // The ghost walks off until it leaves the player, then walks back until they touch again.
        // Only this touch merges it, not the one at the summons.
        Play("stick 1 0", "wait 0.6", "stick -1 0", "wait 0.2", "stick 0 0");
        Assert.False(Shown("Ghost"));
        Assert.True(Find("GhostHide").transform.GetChild(0).GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal("character0", Picture("Change"));
        Assert.Same(Find("Player").transform, Get<SJCamera>("Camera").target);
        float x = Find("Player").transform.position.x;
        Play("wait 1", "stick 1 0", "wait 0.5", "stick 0 0");
        // Control is back with the player: half a second of stick moves it one unit, checked to
        // one decimal place.
        Assert.Equal(x + 1, Find("Player").transform.position.x, 1);
    }

    // Job 7
    [Fact]
    public void CharacterDeadFadesToBlackAndBack()
    {
        Level();
        // Sends CharacterDead straight to the GameManager object, and the camera starts its glide
        // at once.
        Play("send GameManager CharacterDead");
        Assert.True(Get<SJCamera>("Camera").moveTotarget);
        Play("wait 1");
        Assert.True(Get<RawImage>("Fade").color.a > 0.5f && Shown("Fade"));
        Play("wait 5");
        Assert.False(Shown("Fade"));
        Assert.Same(Find("Player").transform, Get<SJCamera>("Camera").target);
    }

    // Job 8
    [Fact]
    public void CharacterOnTheButtonMovesTheBridge()
    {
        Level();
        // Two seconds of stick at (1, -0.5) bring the player onto the Button, which switches to 1.
        Play("stick 1 -0.5", "wait 2", "stick 0 0");
        Assert.Equal(1, Get<ButtonSwitch>("Button").value);
        Play("wait 1");
        Near(Find("BridgeEnd").transform.position, Find("Bridge").transform.position);
    }

    [Fact]
    public void ButtonIgnoresPressesWhileTheBridgeMovesAndBeyondItsLimit()
    {
        Level();
        // Host.Set writes 2 into the button's canUseNumber and returns the button.
        ButtonSwitch button = Host.Set(Get<ButtonSwitch>("Button"), ("canUseNumber", 2));
        Transform player = Find("Player").transform;
        void Press(string wait)
        {
            player.position = new Vector3(4, 0, -5);
            Play("wait 0.1");
            player.position = button.transform.position;
            Play("wait 0.1", wait);
        }
        Press("wait 0.1");
        Press("wait 1");
        // The second press came about 0.3 s after the first, while the bridge was still moving,
        // and it was ignored.
        Assert.Equal(1, button.value);
        Press("wait 1");
        Press("wait 1");
        // The third press reverses the value to -1. The fourth goes past the two uses and changes
        // nothing.
        Assert.Equal(-1, button.value);
        Near(new Vector3(4, 0, 0), Find("Bridge").transform.position);
    }

    // Job 9
    [Fact]
    public void BalloonDraggedOntoAMechanismDrivesIt()
    {
        Level();
        Play("drag MechB");
        // Dragging the free balloon onto MechB mounts it under MountB, gives the value 1 and
        // starts the gate.
        Assert.Equal(1, Get<MountSwitch>("MechB").value);
        Assert.Same(Find("MountB").transform, Find("Balloon").transform.parent);
        Assert.True(Shown("Balloon"));
        Assert.Equal(ResponderState.Moving, Get<TranslateResponder>("Gate").state);
        Play("wait 1.2");
        Assert.Equal(new Vector3(700, 50, 0), Find("UGrad").transform.localPosition);
        Assert.Equal("count0", Picture("Count"));
    }

    [Fact]
    public void SingleResponderIgnoresTheReverseValue()
    {
        Level();
        // The tap gives -1, which the gate, as a single responder, does not act on, so it stays at
        // GateEnd.
        Play("drag MechB", "wait 1.2", "tap MechB", "wait 1.2");
        Assert.Equal(-1, Get<MountSwitch>("MechB").value);
        Near(Find("GateEnd").transform.position, Find("Gate").transform.position);
    }

    [Fact]
    public void DropOffEveryMechanismMountsNothing()
    {
        Level();
        // The Tower is not a mechanism, so the balloon stays under UGrad and the count shows
        // count1.
        Play("drag Tower", "wait 1.2");
        Assert.Same(Find("UGrad").transform, Find("Balloon").transform.parent);
        Assert.Equal("count1", Picture("Count"));
    }

    // Job 10
    [Fact]
    public void TappingAMechanismTakesItsBalloonBack()
    {
        Level();
        // The first 1.2 s let the start's responses finish before the tap takes BalloonA back.
        Play("wait 1.2", "tap MechA");
        Assert.Same(Find("UGrad").transform, Find("BalloonA").transform.parent);
        Assert.False(Find("BalloonA").activeSelf);
        Assert.Equal(-1, Get<MountSwitch>("MechA").value);
        Assert.True(Get<AudioSource>("UGrad").isPlaying);
        Play("wait 1.2");
        Assert.Equal("count2", Picture("Count"));
        // Both undo their start moves: the lift drops from y 2 back to 0, and the windmill's right
        // axis turns back from world up.
        Near(new Vector3(-2, 0, 10), Find("Lift").transform.position);
        Near(Vector3.right, Find("Windmill").transform.rotation * Vector3.right);
    }

    // Job 11: the balloon goes to the nearer of the two mounts.
    [Fact]
    public void SceneConfigMountsItsBalloonAtStart()
    {
        Level();
        Assert.Same(Find("MountA2").transform, Find("BalloonA").transform.parent);
        Assert.Equal(1, Get<MountSwitch>("MechA").value);
    }

    [Fact]
    public void MountValueFollowsTheBalloonsSideOfTheReference()
    {
        Level();
        MountSwitch a = Get<MountSwitch>("MechA");
        SJBalloon balloon = Get<SJBalloon>("BalloonA");
        Play("wait 1.2");
        // A mechanism that already holds a balloon keeps it, so mounting another leaves BalloonA
        // in place.
        a.MountBalloon(Get<SJBalloon>("Balloon"));
        Assert.Same(balloon, a.balloon);
        Play("tap MechA", "wait 1.2");
        balloon.transform.position = Find("MountA1").transform.position;
        // Mounted at MountA1, on the other side of the reference, the balloon gives -1.
        a.MountBalloon(balloon);
        Assert.Equal(-1, a.value);
        Play("wait 1.2", "tap MechA", "wait 1.2");
        // Taking back a balloon that gave -1 sends 1, just as taking back a balloon that gave 1
        // sent -1.
        Assert.Equal(1, a.value);
        a.systemAngle = 0.6f;
        a.MountBalloon(balloon);
        // With systemAngle at 0.6 the mount gives 0, and the lift stays Idle.
        Assert.Equal(0, a.value);
        Assert.Equal(ResponderState.Idle, Get<ForwardResponder>("Lift").state);
    }

    // Job 12: the windmill has turned twice, its rotateNumber, by the time of the last perform.
    [Fact]
    public void RespondersMoveAndTurnAsFarAsTheyMay()
    {
        Level();
        Play("wait 1.2");
        Transform windmill = Find("Windmill").transform;
        // The start turned the windmill's right axis to world up, while the blades' own local
        // rotation leaves right as it is.
        Near(Vector3.up, windmill.rotation * Vector3.right);
        Near(Vector3.right, Find("Blades").transform.localRotation * Vector3.right);
        Near(new Vector3(-2, 2, 10), Find("Lift").transform.position);
        TranslateResponder gate = Get<TranslateResponder>("Gate");
        gate.Perform(1);
        Play("wait 0.5");
        // Half a second into its move the gate is at (4, 0, 11), and by 1.1 s it has reached
        // GateEnd.
        Near(new Vector3(4, 0, 11), gate.transform.position);
        Play("wait 0.6");
        Near(Find("GateEnd").transform.position, gate.transform.position);
        Get<TranslateResponder>("Bridge").Perform(1);
        Assert.True(Get<AudioSource>("Bridge").isPlaying);
        Get<RotateResponder>("Blades").Perform(-1);
        Play("wait 1.1");
        // The first -1 turned the windmill's right axis back from up to right. This second -1
        // leaves it there.
        Get<RotateResponder>("Blades").Perform(-1);
        Play("wait 1.1");
        Near(Vector3.right, windmill.rotation * Vector3.right);
        Get<ForwardResponder>("Lift").Perform(-1);
        Play("wait 1.1");
        Near(new Vector3(-2, 0, 10), Find("Lift").transform.position);
    }

    // Job 13
    [Fact]
    public void BridgeCarriesItsRiderAndLetsItGo()
    {
        Level();
        Transform player = Find("Player").transform, parent = player.parent;
        Play("stick 1 0", "wait 2", "stick 0 0");
        // Two seconds of stick to the right put the player on the bridge, which becomes its parent
        // and later carries it to (4, 0, 4).
        Assert.Same(Find("Bridge").transform, player.parent);
        Get<TranslateResponder>("Bridge").Perform(1);
        Play("wait 1.1");
        Near(new Vector3(4, 0, 4), player.position);
        Play("stick 0 -1", "wait 1", "stick 0 0");
        // Walking off gives back the parent the player had before boarding.
        Assert.Same(parent, player.parent);
    }

    // Job 14
    [Fact]
    public void WaterSplashesAndRestartsTheLevel()
    {
        Level();
        GameObject player = Find("Player");
        Play("stick -1 0", "wait 1.56", "stick 0 0");
        Assert.True(Get<ParticleSystem>("BigSplash").isPlaying);
        Assert.True(Vector3.Distance(Find("Water").transform.position, Find("BigSplash").transform.position) < 1);
        Assert.True(Get<AudioSource>("Water").isPlaying);
        Assert.False(player.GetComponent<Rigidbody>().useGravity);
        Play("wait 0.1");
        // The old Player was destroyed, so its reference converts to false, and the restarted
        // level has a new one.
        Assert.False(player);
        Assert.True(Find("Player"));
    }

    [Fact]
    public void WaterOnlySplashesAnObjectOfTheOtherTag()
    {
        Level();
        // The Rigidbody makes the physics step test the drop against the water, since it only
        // pairs colliders where one has a Rigidbody.
        GameObject drop = new GameObject("Drop", typeof(Rigidbody), typeof(Collider)) { tag = "BigSplash" };
        drop.transform.position = Find("Water").transform.position;
        Play("wait 0.2");
        Assert.True(Get<ParticleSystem>("BigSplash").isPlaying);
        // The drop gets the splash but, unlike the player, is not destroyed.
        Assert.True(drop);
    }

    // Job 15
    [Fact]
    public void TowerCompletesTheLevelAndUnlocksTheNext()
    {
        Level();
        Play("stick 0 1", "wait 2", "stick 0 0");
        // Reaching the Tower saves 2 under Scene, which unlocks the next level.
        Assert.Equal(2, PlayerPrefs.GetInt("Scene"));
        Assert.True(Shown("Complete") && Shown("Next"));
        Assert.False(Shown("Joystick") || Shown("NormalUI"));
        Assert.True(Get<AudioSource>("Tower").isPlaying);
        Get<Volume>("PostProcess").profile.TryGet(out ColorCurves curves);
        Assert.True(curves.overrideState);
    }

    [Fact]
    public void TowerSavesOnlyOnTheSavedLevelAndTheFinalOneHasNoNext()
    {
        Level();
        PlayerPrefs.SetInt("Scene", 3);
        Play("stick 0 1", "wait 2", "stick 0 0", "press Next", "wait 0.1", "stick 0 1", "wait 2", "stick 0 0");
        // With 3 already saved, finishing index 1 and then index 2 leaves it at 3. The second
        // Complete screen has no Next button.
        Assert.Equal(3, PlayerPrefs.GetInt("Scene"));
        Assert.True(Shown("Complete"));
        Assert.False(Shown("Next"));
    }

    // Job 16
    [Fact]
    public void LevelButtonsReloadAdvanceAndShowTheExample()
    {
        Level();
        Play("press Example");
        Assert.True(Shown("ExamplePic"));
        Assert.False(Shown("NormalUI"));
        Play("press Close");
        Assert.False(Shown("ExamplePic"));
        Assert.True(Shown("NormalUI"));
        GameObject player = Find("Player");
        Play("press Restart", "wait 0.1");
        Assert.False(player);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        // These calls go through the static sceneManager: the next index after 1 is 2, and
        // quitting goes to 0.
        SJSceneManager.sceneManager.GoNextScene();
        Play("wait 0.1");
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        SJSceneManager.sceneManager.QuitScene();
        Play("wait 0.1");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    // Job 17
    [Fact]
    public void PowerPickupOpensOnce()
    {
        Level();
        Play("stick 0 -1", "wait 3.7", "stick 0 0");
        Assert.True(Shown("PowerUI"));
        // The pickup hides its mesh and disables its collider, so it cannot open a second time.
        Assert.False(Shown("PowerMesh") || Get<Collider>("Power").enabled);
        Assert.True(Get<AudioSource>("Power").isPlaying);
        Near(Find("Power").transform.position, Find("PowerVFX").transform.position);
        Assert.True(Find("PowerVFX").transform.GetChild(0).GetComponent<ParticleSystem>().isPlaying);
    }

    // Job 18
    [Fact]
    public void CandyShowsTheChangeButton()
    {
        Level();
        Assert.False(Shown("Change"));
        Play("stick 0 -1", "wait 0.6", "stick 0 0");
        Assert.True(Shown("Change"));
    }

    // Job 19: the ghost passes over both first and changes neither.
    [Fact]
    public void SavePointVanishesAndGhostFloorOpensForAllButTheGhost()
    {
        Level();
        Play("stick 0 -1", "wait 0.6", "stick 0 0", "press Change", "wait 1", "stick 0 -1", "wait 2.6", "stick 0 0");
        Assert.True(Shown("SavePoint") && Get<Collider>("GhostFloor").enabled);
        // The player then walks down for only 2.2 s, less than the ghost's 2.6 s, and still
        // reaches both.
        Play("press Change", "wait 1", "stick 0 -1", "wait 2.2", "stick 0 0");
        Assert.False(Shown("SavePoint") || Get<Collider>("GhostFloor").enabled);
    }

    // Job 20
    [Fact]
    public void PoolReusesRecycledEffectsAcrossSceneLoads()
    {
        Level();
        // With nothing recycled yet, two requests give two separate BigSplash objects.
        GameObject first = ObjectPool.GetInstance().GetObj("BigSplash"), second = ObjectPool.GetInstance().GetObj("BigSplash");
        Assert.NotSame(first, second);
        Play("press Restart", "wait 1.1");
        Assert.True(first);
        // Both outlive the restart's scene load, and by 1.1 s the first is back in the pool,
        // inactive.
        Assert.False(first.activeSelf);
        Assert.Same(first, ObjectPool.GetInstance().GetObj("BigSplash"));
        Assert.True(first.activeSelf);
        // After first, now active again, the next request returns second.
        Assert.Same(second, ObjectPool.GetInstance().GetObj("BigSplash"));
    }

    [Fact]
    public void ArrowWithoutAJoystickRefusesToStart()
    {
        // There is no Level() call here: the arrow joins the menu scene with no Joystick to use,
        // and the next frame throws.
        new GameObject("Arrow", typeof(zFrame.UI.DirectionArrow));
        Assert.Throws<InvalidOperationException>(Host.Frame);
    }
}
