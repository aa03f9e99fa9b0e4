/*
 * Tests props that the built gameplay scene lacks, plus the zoom slider, crosshair, touch look and
 * tutorial. Play builds the scene and an inactive Props parent. Each test then adds components and
 * wires their fields under that parent, and activates it only after wiring, so the components'
 * start-up sees complete fields. Helpers place colliders, drive the slider and touch input, wait a
 * bounded number of frames, and compare facing directions.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class PropsTests : GameTest
{
    // Props the scene lacks: wired under p, then p activated.
    GameObject p;

    /// <summary>
    /// Leaves p inactive, so whatever a test attaches under it does not start until the test calls
    /// SetActive(true).
    /// </summary>
    Scenes.GamePlay Play(int level = 0)
    {
        MyGameConstants.currentLevel = level;
        var s = Scenes.BuildGamePlay();
        Engine.Frame();
        p = Off("Props", s.root);
        return s;
    }

    /// <summary>
    /// Runs at most 3000 frames, stopping early once the condition holds, then asserts it so a
    /// stuck wait fails instead of hanging.
    /// </summary>
    static void Until(System.Func<bool> done)
    {
        for (var i = 0; i < 3000 && !done(); i++)
        {
            Engine.Frame();
        }
        Assert.True(done());
    }

    static GameObject Off(string name, GameObject parent) => Scenes.Make(name, parent, false);

    static GameObject Anim(string name, GameObject parent) => Scenes.Add<Animation>(name, parent).gameObject;

    static Animation A(GameObject o) => o.GetComponent<Animation>();

    /// <summary>
    /// Creates a root object at (0, 0, z) with the given layer and tag and returns its collider,
    /// for use as a raycast target or trigger argument.
    /// </summary>
    static Collider Put(string name, float z, int layer = 0, string tag = "Untagged")
    {
        var o = Scenes.Make(name, null);
        o.transform.position = new Vector3(0, 0, z);
        o.layer = layer;
        o.tag = tag;
        return o.AddComponent<Collider>();
    }

    /// <summary>
    /// Begins a slider drag at height from and moves it to height to, with x kept at 0.
    /// </summary>
    static void Drag(Scenes.GamePlay s, float from, float to)
    {
        s.sliderTouches.OnBeginDrag(new PointerEventData { position = new Vector2(0, from) });
        s.sliderTouches.OnDrag(new PointerEventData { position = new Vector2(0, to) });
    }

    static void Finger(TouchPhase phase, float x, float y)
    {
        Input.SetTouches(new Touch { phase = phase, position = new Vector2(x, y) });
        Engine.Frame();
    }

    /// <summary>
    /// Rotates +Z by the given pitch and yaw and requires the transform's forward to match within
    /// 0.001.
    /// </summary>
    static void Facing(float pitch, float yaw, Transform t)
    {
        Assert.True((t.forward - Quaternion.Euler(pitch, yaw, 0) * new Vector3(0, 0, 1)).magnitude < 1e-3f);
    }

    /// <summary>
    /// Gun 4 on level 1 shows the zoom slider only while zoom is toggled on. Dragging up 90 units
    /// sets the field of view to 42.5 and the label to 0.5. A 500 unit drag stops at 30 and 1.
    /// </summary>
    [Fact]
    public void Job18_SniperZoomSlider()
    {
        MyGameConstants.gunNo = 4;
        var s = Play(1);
        var slider = s.ui.controls[13];
        Engine.Run(2.1f);
        s.ui.okButtonClicked();
        Assert.False(slider.activeSelf);
        s.input.zoom_toggle_Pressed();
        Assert.True(slider.activeSelf);
        Drag(s, 100, 190);
        Assert.Equal(42.5f, s.weapon.zoomFOV, 3);
        Assert.Equal("0.5", s.sliderLabel.sliderValueLabel.text);
        Drag(s, 0, 500);
        Assert.Equal(30f, s.weapon.zoomFOV);
        Assert.Equal("1", s.sliderLabel.sliderValueLabel.text);
        s.input.zoom_toggle_Pressed();
        Assert.False(slider.activeSelf);
    }

    [Fact]
    public void Job19_EnemyCrosshair()
    {
        var s = Play();
        // The criminal on layer 13 at z 10 is closer than the wall on layer 10 at z 20. Facing it
        // lights the enemy crosshair, and turning the camera 90 degrees clears it.
        Put("Wall", 20, 10);
        Put("Criminal", 10, 13);
        Engine.Frame();
        Assert.True(s.fpsPlayer.enemyCrosshair);
        s.camera.transform.eulerAngles = new Vector3(0, 90, 0);
        Engine.Frame();
        Assert.False(s.fpsPlayer.enemyCrosshair);
    }

    // The player (layer 28) off the ray.
    [Theory]
    [InlineData(27, "Criminal", true, true)]
    [InlineData(26, "Criminal", false, false)]
    [InlineData(10, "Wall", false, false)]
    [InlineData(19, "Wall", false, false)]
    [InlineData(13, "Wall", false, true)]
    [InlineData(4, "Criminal", false, true)]
    public void CrosshairLayerRules(int layer, string name, bool fromClear, bool fromEnemy)
    {
        var s = Play();
        s.player.transform.position = new Vector3(0, 10, 0);
        Put(name, 10, layer);
        foreach (var before in new[] { false, true })
        {
            s.crossHair.isEnemyDetected = before;
            Engine.Frame();
            Assert.Equal(before ? fromEnemy : fromClear, s.fpsPlayer.enemyCrosshair);
        }
    }

    /// <summary>
    /// A drag from the centre to (1440, 324) is expected to face pitch 50 and yaw 45. Moving on to
    /// (1920, 540) gives pitch 32 and yaw 90. A new touch at the top dragged to the bottom is
    /// expected to stop pitch at 85.
    /// </summary>
    [Fact]
    public void Job20_TouchLook()
    {
        var look = Play().mouseLook.transform;
        Finger(TouchPhase.Began, 960, 540);
        Finger(TouchPhase.Moved, 1440, 324);
        Facing(50, 45, look);
        Finger(TouchPhase.Moved, 1920, 540);
        Facing(32, 90, look);
        Finger(TouchPhase.Began, 1920, 1080);
        Finger(TouchPhase.Moved, 1920, 0);
        Facing(85, 90, look);
    }

    [Fact]
    public void ClampAngleKeepsSignThenClamps()
    {
        // -370 is expected to end at the lower bound 0 of the range 0 to 360 instead of wrapping
        // into the range.
        Assert.Equal(0, SmoothMouseLook.ClampAngle(-370, 0, 360), 3);
    }

    /// <summary>
    /// Dismisses the objective and closes the controls selection with the cross button, so the
    /// tutorial starts on the next frame.
    /// </summary>
    Scenes.GamePlay ToTutorial()
    {
        MyGameConstants.sceneToLoad = Scenes.GamePlayIndex;
        var s = Play();
        Engine.Run(2.1f);
        s.ui.okButtonClicked();
        s.controlsSettings.CrossButtonClicked();
        Engine.Frame();
        return s;
    }

    /// <summary>
    /// The four steps must appear in order: walk button, swipe hand, state button, then fire. Each
    /// step hides the one before, and the touch zone is on only during the swipe step. Afterwards
    /// the tutorial bar hides, the state and walk buttons and touch zone stay on, and the joystick
    /// and skip button stay off.
    /// </summary>
    [Fact]
    public void Job21_TutorialSteps()
    {
        var s = ToTutorial();
        var t = s.tutorial;
        var c = s.ui.controls;
        var shows = new[] { c[9], t.hand, c[3], c[1] };
        var texts = new[] { "Press to Move Around", "Swipe for Rotation", "Press to Change Player States", "Tap to Shoot" };
        for (var i = 0; i < 4; i++)
        {
            Until(() => shows[i].activeSelf);
            Assert.Equal(texts[i], t.tutorialText.text);
            Assert.True(i == 0 || !shows[i - 1].activeSelf);
            Assert.Equal(i == 1, s.touchZone.activeSelf);
        }
        Assert.Single(A(c[10]).played);
        Until(() => !t.tutorialBar.activeSelf);
        Assert.True(c[3].activeSelf && c[9].activeSelf && s.touchZone.activeSelf);
        Assert.False(c[0].activeSelf || t.tutorialSkipButton.activeSelf);
    }

    /// <summary>
    /// With the joystick selected, the first step is the joystick, control 0. Skipping it is
    /// expected within 10 seconds to leave fire, state button and touch zone on, and the walk
    /// button and tutorial bar off.
    /// </summary>
    [Fact]
    public void Job21_TutorialSkip()
    {
        PlayerPrefs.SetInt(MyPlayerPrefs.controlsSelected, 1);
        var s = ToTutorial();
        var c = s.ui.controls;
        Until(() => c[0].activeSelf);
        Assert.Equal("Use Joystick to Move", s.tutorial.tutorialText.text);
        s.tutorial.SkipButtonTutorialClicked();
        Engine.Run(10);
        Assert.True(c[1].activeSelf && c[3].activeSelf && s.touchZone.activeSelf);
        Assert.False(c[9].activeSelf || s.tutorial.tutorialBar.activeSelf);
    }

    /// <summary>
    /// Entering the trigger shows the grab image and leaving hides it. Clicking it plays the cut
    /// scene, pauses the music and hides the criminal, image and fire button. After the cut scene
    /// is turned off, a second entry and click leave the image shown and do not replay the cut
    /// scene.
    /// </summary>
    [Fact]
    public void Job22_NeckGrab()
    {
        var s = Play();
        var n = Scenes.Add<neckGrabHandler>("NeckGrab", p);
        var image = n.neckImage = Off("NeckImage", p);
        var cut = n.cutScene = Off("CutScene", p);
        n.criminal = Scenes.Make("Criminal", p);
        n.gameHandlerScript = s.gameHandler;
        n.soundHandler = s.sound;
        p.SetActive(true);
        var player = s.player.GetComponent<Collider>();
        n.SendMessage("OnTriggerEnter", player);
        Assert.True(image.activeSelf);
        n.SendMessage("OnTriggerExit", player);
        Assert.False(image.activeSelf);
        n.SendMessage("OnTriggerEnter", player);
        n.clickNeckGrabImage();
        Assert.True(cut.activeSelf && s.sound.gp.paused);
        Assert.False(n.criminal.activeSelf || image.activeSelf || s.ui.controls[1].activeSelf);
        cut.SetActive(false);
        n.SendMessage("OnTriggerEnter", player);
        n.clickNeckGrabImage();
        Assert.True(image.activeSelf && !cut.activeSelf);
    }

    /// <summary>
    /// The main camera is disabled first so the test can see the opening scene turn it back on.
    /// During the scene the crosshair and gameplay UI are off.
    /// </summary>
    [Fact]
    public void Job23_OpeningScene()
    {
        var s = Play();
        var ps = Scenes.Add<PanicScene>("PanicScene", p);
        ps.mainCamTransform = s.camera.transform;
        ps.fpsPlayerHandler = s.fpsPlayer;
        var camera = Scenes.Add<Camera>("Camera2", p);
        ps.animatedCamera = camera.transform;
        ps.explosionInCar = Off("Explosion", p);
        ps.fireInCar = Off("Fire", p);
        ps.smokeOfFire = Off("Smoke", p);
        var car = ps.copCar = Anim("CopCar", p);
        car.AddComponent<SWS.splineMove>().waypoints = new[] { Put("W1", 20).transform, Put("W2", 30).transform };
        ps.cop = Anim("Cop", p);
        ps.uiHandler = s.uiControls;
        var main = s.camera.GetComponent<Camera>();
        main.enabled = false;
        p.SetActive(true);
        Engine.Frame();
        var ui = new[] { s.uiControls.gpControls, s.touchZone };
        Assert.False(s.fpsPlayer.crosshairEnabled || ui[0].activeSelf || ui[1].activeSelf);
        // By 4.9 seconds the car has passed the first waypoint and nothing has exploded. By 5.2
        // seconds the explosion, fire and smoke are all on.
        Engine.Run(4.9f);
        Assert.True(car.transform.position.z > 20 && !ps.explosionInCar.activeSelf);
        Engine.Run(0.3f);
        Assert.True(ps.explosionInCar.activeSelf && ps.fireInCar.activeSelf && ps.smokeOfFire.activeSelf);
        Until(() => car.transform.position.z == 30);
        ps.CarReachedAtSPot();
        Assert.Single(A(car).played);
        Engine.Run(0.2f);
        Assert.Single(A(ps.cop).played);
        Assert.False(s.fpsPlayer.crosshairEnabled || ui[0].activeSelf);
        // Three seconds after the cop animation starts, the cop and the animated camera are off,
        // and the crosshair, controls, touch zone and main camera are back on.
        Engine.Run(3);
        Assert.False(ps.cop.activeSelf || camera.enabled);
        Assert.True(s.fpsPlayer.crosshairEnabled && ui[0].activeSelf && ui[1].activeSelf && main.enabled);
    }

    /// <summary>
    /// AlertTheEnvironment is expected to activate the bystanders and set each one's Animator flag
    /// only on levels 1, 5, 15 and 18, and to leave both off on levels 0, 6 and 14.
    /// </summary>
    [Theory]
    [InlineData(1, true)]
    [InlineData(5, true)]
    [InlineData(15, true)]
    [InlineData(18, true)]
    [InlineData(0, false)]
    [InlineData(6, false)]
    [InlineData(14, false)]
    public void Job24_BystandersAlerted(int level, bool alerted)
    {
        var s = Play(level);
        s.gameHandler.AlertTheEnvironment();
        var people = s.environmentPeople.transform;
        Assert.Equal(alerted, s.environmentPeople.activeSelf);
        for (var i = 0; i < people.childCount; i++)
        {
            Assert.Equal(alerted, people.GetChild(i).GetComponent<Animator>().GetBool("flag"));
        }
    }

    /// <summary>
    /// One trigger carries every handler. A crate shows the floor and hostages and hides the floor
    /// again on exit, but leaves rooms and doors alone. The player entering twice switches to room
    /// 2 and plays the door animation once per entry.
    /// </summary>
    [Fact]
    public void Job25_TriggerProps()
    {
        var s = Play();
        var t = Scenes.Make("Trigger", p);
        var room = t.AddComponent<roomHandler>();
        room.room1 = Off("Room1", p);
        room.room2 = Off("Room2", p);
        room.Room2 = true;
        // The assignment expression yields the assigned object, so otherRoom, floor and hostages
        // hold the objects that were just wired in.
        var otherRoom = t.AddComponent<otherRoomHandler>().room2 = Off("OtherRoom2", p);
        var floor = t.AddComponent<floorHandler>().floor = Off("Floor", p);
        var hostages = t.AddComponent<hostageHandler>().hostages = Off("Hostages", p);
        var door = t.AddComponent<DoorAnimation>();
        door.door1 = door.door2 = Anim("Doors", p);
        p.SetActive(true);
        Engine.Frame();
        var crate = Put("Crate", 50);
        t.SendMessage("OnTriggerEnter", crate);
        Assert.True(floor.activeSelf && hostages.activeSelf);
        Assert.False(room.room2.activeSelf || otherRoom.activeSelf || A(door.door1).isPlaying);
        t.SendMessage("OnTriggerExit", crate);
        Assert.False(floor.activeSelf);
        var player = s.player.GetComponent<Collider>();
        t.SendMessage("OnTriggerEnter", player);
        t.SendMessage("OnTriggerEnter", player);
        Assert.True(room.room2.activeSelf && otherRoom.activeSelf && !room.room1.activeSelf);
        Assert.Equal(2, A(door.door1).played.Count);
    }

    /// <summary>
    /// With openDoors set, the door plays once when it starts, and a later player entry must not
    /// play it again.
    /// </summary>
    [Fact]
    public void DoorOpenedAtStartPlaysOnce()
    {
        var s = Play();
        var door = Scenes.Add<DoorAnimation>("Door", p);
        door.door1 = Anim("Door1", p);
        door.openDoors = true;
        p.SetActive(true);
        Engine.Frame();
        Assert.Single(A(door.door1).played);
        door.SendMessage("OnTriggerEnter", s.player.GetComponent<Collider>());
        Assert.Single(A(door.door1).played);
    }

    /// <summary>
    /// On level 12, one prop carries many animation handlers that are driven by sending their event
    /// names. Bricks play twice, the ship stairs show, the child walks, and rotation at speed 90
    /// turns the prop to yaw 90 in one second.
    /// </summary>
    [Fact]
    public void Job26_AnimatedProps()
    {
        var s = Play(12);
        var o = Anim("Prop", p);
        var walker = Anim("Walker", o);
        var target = Anim("Target", p);
        o.AddComponent<kickDoor>().dooor = target;
        var locker = o.AddComponent<openLockerDoor>();
        locker.safe = target;
        locker.keys = Scenes.Make("Keys", p);
        var smoke = o.AddComponent<smokeHandler>();
        smoke.smoke1 = Off("Smoke1", p);
        smoke.smoke2 = Off("Smoke2", p);
        o.AddComponent<MeetingHandler>().otherPerson = target;
        var train = o.AddComponent<TrainMovingEffect>();
        train.brick1 = train.brick2 = Anim("Bricks", p);
        var ship = o.AddComponent<ChangeShipPosition>();
        ship.shipBackCollider = Scenes.Make("Back", p);
        ship.shipStairs = Off("Stairs", p);
        o.AddComponent<rotation>().speed = 90;
        o.AddComponent<Enemy_Hostage_Script>();
        p.SetActive(true);
        Engine.Run(1);
        Assert.Equal(2, A(train.brick1).played.Count);
        Assert.True(ship.shipStairs.activeSelf && !ship.shipBackCollider.activeSelf);
        Assert.Equal("walk", Assert.Single(A(walker).played));
        Facing(0, 90, o.transform);
        // The far clip plane of 40 is expected from the level 12 scene, not from any of the props
        // added here.
        Assert.Equal(40, s.camera.GetComponent<Camera>().farClipPlane);
        // Each name is sent as a message, in the way animation events call these handlers, and the
        // resulting queued and played clips are checked together below.
        foreach (var e in new[] { "openTheDoor", "openSafe", "pickUpItem", "hideKeys", "activeSmoke1", "activeSmoke2", "MeetingAnimEnd" })
        {
            o.SendMessage(e);
        }
        Assert.Equal(new[] { "doorOpenAnim", "lockerOpener" }, A(target).queued);
        Assert.Equal("Meeting", Assert.Single(A(target).played));
        Assert.Equal("pickKey", Assert.Single(A(o).queued));
        Assert.Equal("SittingIdle", Assert.Single(A(o).played));
        Assert.True(smoke.smoke1.activeSelf && smoke.smoke2.activeSelf && !locker.keys.activeSelf);
    }

    /// <summary>
    /// The follower starts 6 units away with a minimum running distance of 5, so it runs at first
    /// and walks by 0.5 seconds. After touching the PlayerPos trigger, it holds still until about 2
    /// seconds, then moves toward the player, and has stopped a second later.
    /// </summary>
    [Fact]
    public void Job27_FollowerAI()
    {
        var s = Play();
        var f = Scenes.Add<FollowPlayer>("Follower", p);
        var ai = f.gameObject.AddComponent<AI>();
        var t = f.transform;
        f.player_ = s.player.transform;
        f.minRunningDistance = 5;
        t.position = new Vector3(0, 0, 6);
        p.SetActive(true);
        Engine.Frame();
        Assert.Equal(ai.runSpeed, ai.speedAmt);
        Engine.Run(0.5f);
        Assert.Equal(ai.walkSpeed, ai.speedAmt);
        f.SendMessage("OnTriggerEnter", Put("PlayerPos", 0, 0, "PlayerPos"));
        Engine.Run(1.9f);
        var z = t.position.z;
        Engine.Run(0.2f);
        Assert.True(t.position.z < z);
        z = t.position.z;
        Engine.Run(1);
        Assert.Equal(z, t.position.z);
    }

    /// <summary>
    /// Damage of 30 sent to the lean collider must reach the player, leaving 70 hit points.
    /// </summary>
    [Fact]
    public void Job28_LeanDamage()
    {
        var s = Play();
        var lean = Scenes.Add<LeanColliderDamage>("LeanCollider", p);
        lean.cameraKickHandler = s.camera.GetComponent<CameraKick>();
        p.SetActive(true);
        Engine.Frame();
        lean.SendMessage("ApplyDamage", 30f);
        Assert.Equal(70, s.fpsPlayer.hitPoints);
    }
}
