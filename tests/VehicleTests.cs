/*
 * Exercises the in-game truck controls and the scene scripts around them on a loaded level: diff
 * lock, low gear and steering switches, gearbox and pedal input, horn and lights, two crane types,
 * the harvester hand, towing, hard collisions, cargo triggers and several body helpers. Each test
 * starts a level, builds the components a scene would otherwise hold, wires their public fields by
 * hand, and steps the scene before checking. The player truck is read through
 * GameManager.instance, so Truck and TowTruck only work after Level has loaded a scene. Timed
 * checks depend on the step lengths passed to Step.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class VehicleTests : GameTest
{
    static RCCCarControllerV2 Truck
    {
        // Read fresh on each use rather than cached, so it follows whichever truck the current
        // level's GameManager holds, even after a second Level call.
        get { return GameManager.instance.playerTransform.GetComponent<RCCCarControllerV2>(); }
    }

    static void LoggingCrane(LoggingTruckManipulator crane)
    {
        // Sensitivity 1 is the base that the upgrade test expects to see raised to 1.1.
        crane.sensitivity = 1;
        crane.hydSound = crane.gameObject.AddComponent<AudioSource>();
        // Gives the hydraulic source a one-second mono clip so isPlaying can be checked; the loop
        // flag keeps it playing while the crane moves.
        crane.hydSound.clip = AudioClip.Create("hydraulic", 44100, 1, 44100, false);
        crane.hydSound.loop = true;
        // The scrollbars are named Scroll1 to Scroll4, and each carries both a Scrollbar and the
        // crane's own scrollbar script. They go to unit1Scroll through unit4Scroll in that order.
        LoggingTruckManipulatorScrollbar[] scrolls = Enumerable.Range(1, 4).Select(i =>
        {
            GameObject bar = Scenes.Make("Scroll" + i);
            bar.AddComponent<Scrollbar>();
            return bar.AddComponent<LoggingTruckManipulatorScrollbar>();
        }).ToArray();
        crane.unit1Scroll = scrolls[0];
        crane.unit2Scroll = scrolls[1];
        crane.unit3Scroll = scrolls[2];
        crane.unit4Scroll = scrolls[3];
        Arm(crane);
    }

    /// <summary>
    /// The swing base, each arm unit under the one before, and both jaws under the last unit.
    /// </summary>
    static void Arm(Component crane)
    {
        Transform parent = crane.transform;
        foreach (string part in new[] { "rotTransform", "unit1", "unit2", "unit3", "unit4_top", "unit4_bottom" })
        {
            // Each part is parented to the one made before it, except unit4_bottom, which goes
            // under unit4_top's parent (unit3). The two jaws are therefore siblings. The chain
            // runs crane, rotTransform, unit1, unit2, unit3, then unit4_top and unit4_bottom.
            Transform unit = Scenes.Make(part, part == "unit4_bottom" ? parent.parent : parent).transform;
            // Fields are set by name through reflection, so the same helper serves both crane
            // types. Each must declare public fields with exactly these names.
            crane.GetType().GetField(part).SetValue(crane, unit);
            parent = unit;
        }
    }

    /// <summary>
    /// The player's truck fitted as a tow truck, as its scene would hold it, with a car to take.
    /// </summary>
    static TowController TowTruck(string towedName, out Rigidbody towed)
    {
        GameObject dashboard = Scenes.Make("TowDashboard");
        RCCUIDashboardButton towButton = dashboard.AddComponent<RCCUIDashboardButton>();
        // The dashboard script's OnClicked is hooked to a real Button, so Scenes.Click on
        // TowDashboard reaches it.
        dashboard.AddComponent<Button>().onClick.AddListener(towButton.OnClicked);
        TowController tow = GameManager.instance.playerCar.gameObject.AddComponent<TowController>();
        tow.carHand = Scenes.Make("Hand", GameManager.instance.playerTransform);
        tow.attachCar = Scenes.Add<Button>("Attach");
        Scenes.Add<Text>("AttachText", tow.attachCar.transform);
        tow.towTipLeft = Scenes.Add<Tow>("TipLeft");
        tow.towTipRight = Scenes.Add<Tow>("TipRight");
        // towObject and timer are set by name through Scenes.Set rather than by direct assignment,
        // and the timer comes from the loaded level.
        Scenes.Set(tow, "towObject", dashboard);
        Scenes.Set(tow, "timer", Scenes.Find<Timer>("Timer"));
        // The car to take starts kinematic and carries a CarEvacuation; the coupling test expects
        // attaching to turn kinematics off and block evacuation.
        towed = Body(towedName, "CarToEvacuate").gameObject.AddComponent<Rigidbody>();
        towed.isKinematic = true;
        towed.gameObject.AddComponent<CarEvacuation>();
        Step();
        // Both tow tips report the car, which the tests then treat as a car within reach of the
        // hand.
        Send(tow.towTipLeft, "OnTriggerEnter", towed.GetComponent<Collider>());
        Send(tow.towTipRight, "OnTriggerEnter", towed.GetComponent<Collider>());
        return tow;
    }

    [Fact]
    public void DiffLockLowGearAndSteeringSetTheTruck()
    {
        GameManager game = Level(GameRegime.Story, 1);
        RCCCarControllerV2 rcc = Truck;
        // DiffLock toggles. On, it locks the differential and turns automatic gears off. Off, it
        // restores automatic gears. Each state shows its own button.
        game.DiffLock();
        Assert.True(rcc.difflock);
        Assert.False(rcc.automaticGear);
        Assert.True(game.diffLockOnButton.activeSelf);
        game.DiffLock();
        Assert.False(rcc.difflock);
        Assert.True(rcc.automaticGear);
        Assert.True(game.diffLockOffButton.activeSelf);

        // From gear 3, LowGear sets torque 200 and top speed 40 and drops to gear 0. A second
        // press gives 100 and 80. In reverse, the gear is left at 3.
        rcc.currentGear = 3;
        game.LowGear();
        Assert.Equal(new[] { 200f, 40f }, new[] { rcc.engineTorque, rcc.maxspeed });
        Assert.Equal(0, rcc.currentGear);
        Assert.True(game.lowOnButton.activeSelf);
        game.LowGear();
        Assert.Equal(new[] { 100f, 80f }, new[] { rcc.engineTorque, rcc.maxspeed });
        rcc.reverseGear = true;
        rcc.currentGear = 3;
        game.LowGear();
        Assert.Equal(3, rcc.currentGear);

        // Type 1 steers with the wheel, and type 3 uses neither wheel nor tilt. The choice is
        // saved, since LoadData brings back 3.
        game.SetStereringType(1);
        Assert.True(rcc.steeringWheelControl);
        Assert.False(rcc.useAccelerometerForSteer);
        game.SetStereringType(3);
        Assert.False(rcc.steeringWheelControl || rcc.useAccelerometerForSteer);
        PlayerData.instance.LoadData();
        Assert.Equal(3, PlayerData.steeringType);
    }

    [Fact]
    public void GearBoxButtonAndPedalDriveTheTruck()
    {
        Level(GameRegime.Story, 1);
        TowGear gearBox = Build<TowGear>("GearBox", g =>
        {
            g.gearBoxScrollbar = g.gameObject.AddComponent<Scrollbar>();
            g.gearBoxButton = g.gameObject.AddComponent<Button>();
        });
        RCCUIController pedal = Build<RCCUIController>("Gas", p => p.key = KeyCode.W);
        Step();
        // The button flips between reverse (scrollbar 1, manual, gear 1) and forward automatic
        // (scrollbar 0). When the truck is in gear 2, the press leaves the scrollbar at 0.
        gearBox.gearBoxButton.onClick.Invoke();
        Assert.Equal(1, gearBox.gearBoxScrollbar.value);
        Assert.True(Truck.reverseGear);
        Assert.False(Truck.automaticGear);
        Assert.Equal(1, Truck.currentGear);
        gearBox.gearBoxButton.onClick.Invoke();
        Assert.Equal(0, gearBox.gearBoxScrollbar.value);
        Assert.True(Truck.automaticGear);
        Assert.False(Truck.reverseGear);
        Truck.currentGear = 2;
        gearBox.gearBoxButton.onClick.Invoke();
        Assert.Equal(0, gearBox.gearBoxScrollbar.value);

        // Pedal input ramps rather than jumping: 0.5 after 0.1 s held, back to 0 after 0.1 s
        // released, capped at 1 after 0.3 s on W, then 0.5 after 0.1 s off. That matches a rate of
        // 5 per second clamped to the range 0 to 1.
        pedal.OnPointerDown(new PointerEventData());
        Step(0.1f);
        Assert.Equal(0.5f, pedal.input, 3);
        pedal.OnPointerExit(new PointerEventData());
        Step(0.1f);
        Assert.Equal(0, pedal.input, 3);
        Input.PressKey(KeyCode.W);
        Step(0.3f);
        Assert.Equal(1, pedal.input, 3);
        Input.ReleaseKey(KeyCode.W);
        Step(0.1f);
        Assert.Equal(0.5f, pedal.input, 3);
    }

    [Fact]
    public void HornLightsAndWheelIconFollowTheirButtons()
    {
        Level(GameRegime.Story, 1);
        HornButton horn = Build<HornButton>("Horn", h => h.gameObject.AddComponent<AudioSource>().clip = AudioClip.Create("horn", 4410, 1, 44100, false));
        HeadLights lights = Build<HeadLights>("Lights", h =>
        {
            Light lamp = Scenes.Add<Light>("Lamp");
            lamp.gameObject.AddComponent<LensFlare>();
            h.lights = new[] { lamp };
            h.lightOff = Scenes.Make("Off");
            h.lightNear = Scenes.Make("Near");
            h.lightFar = Scenes.Make("Far");
        });
        Step();
        // The horn plays while the pointer is held and stops within one step of release.
        horn.OnPointerDown(new PointerEventData());
        Step(0.2f, 2);
        Assert.True(horn.GetComponent<AudioSource>().isPlaying);
        horn.OnPointerUp(new PointerEventData());
        Step();
        Assert.False(horn.GetComponent<AudioSource>().isPlaying);

        // ChangeLight cycles off, near (range 30, intensity 3, flare 0.4), far (range 50,
        // intensity 8, flare 0.6) and back to off. Off disables both the light and its flare, and
        // the matching icon object follows each state.
        Light light = lights.lights[0];
        Assert.True(lights.lightOff.activeSelf);
        Assert.False(light.enabled);
        lights.ChangeLight();
        Assert.Equal(new[] { 30f, 3f, 0.4f }, new[] { light.range, light.intensity, light.GetComponent<LensFlare>().brightness });
        Assert.True(light.enabled && lights.lightNear.activeSelf && !lights.lightOff.activeSelf);
        lights.ChangeLight();
        Assert.Equal(new[] { 50f, 8f, 0.6f }, new[] { light.range, light.intensity, light.GetComponent<LensFlare>().brightness });
        Assert.True(lights.lightFar.activeSelf);
        lights.ChangeLight();
        Assert.False(light.enabled || light.GetComponent<LensFlare>().enabled);

        HideSteeringWheel wheel = Scenes.Add<HideSteeringWheel>("Wheel");
        wheel.steeringWheelImage = Scenes.Add<Image>("WheelIcon");
        // SetInactive and SetActive only toggle the wheel icon's Image.
        wheel.SetInactive();
        Assert.False(wheel.steeringWheelImage.enabled);
        wheel.SetActive();
        Assert.True(wheel.steeringWheelImage.enabled);
    }

    [Fact]
    public void CraneTrucksApplyTheCurrentCarsUpgrades()
    {
        // Upgrades are saved on car 0 before the level loads, so the modification scripts read
        // them from the current car when they start.
        PlayerCar car = PlayerData.instance.playerCars[0];
        car.EngineUpgrade = 4;
        car.BrakeUpgrade = 2;
        car.SteerUpgrade = 5;
        PlayerData.instance.SaveData();
        Level(GameRegime.Story, 1);
        LoggingTruckModification logging = Build<LoggingTruckModification>("LoggingTruck", m =>
        {
            m.GetComponent<RCCCarControllerV2>().engineTorque = 100;
            m.GetComponent<RCCCarControllerV2>().brake = 50;
            LoggingCrane(m.GetComponent<LoggingTruckManipulator>());
        });
        TimberTruckModification timber = Build<TimberTruckModification>("TimberTruck", m =>
        {
            m.GetComponent<RCCCarControllerV2>().engineTorque = 200;
            Arm(m.GetComponent<TimberTruckManipulator>());
        });
        Step();
        RCCCarControllerV2 rcc = logging.GetComponent<RCCCarControllerV2>();
        // On the logging truck, torque 100 becomes 120 and brake 50 becomes 55, and crane
        // sensitivity 1 becomes 1.1. On the timber truck, torque 200 becomes 240, a 20 percent
        // gain like the logging truck, and its crane ends at 0.1.
        Assert.Equal(new[] { 120f, 55f }, new[] { rcc.engineTorque, rcc.brake });
        Assert.Equal(1.1f, logging.GetComponent<LoggingTruckManipulator>().sensitivity, 4);
        Assert.Equal(240f, timber.GetComponent<RCCCarControllerV2>().engineTorque);
        Assert.Equal(0.1f, timber.GetComponent<TimberTruckManipulator>().sensitivity, 4);
    }

    [Fact]
    public void LoggingCraneFollowsStickAndScrollbarsAndReleases()
    {
        Level(GameRegime.Story, 2);
        LoggingTruckManipulator crane = Build<LoggingTruckManipulator>("Crane", LoggingCrane);
        Step();
        // Holding the horizontal axis of the third rotation stick at 1 for a 0.1 s step turns the
        // base 3 degrees and starts the hydraulic sound. With the axis back at 0, one more step
        // stops it.
        CrossPlatformInputManager.SetAxis("RotationStickHor3", 1);
        Step(0.1f);
        CrossPlatformInputManager.SetAxis("RotationStickHor3", 0);
        Assert.Equal(3, crane.rotTransform.localEulerAngles.y, 3);
        Assert.True(crane.hydSound.isPlaying);
        Step();
        Assert.False(crane.hydSound.isPlaying);

        // Holding unit1's scrollbar at 0 through Step(0.1f, 3) lowers the unit to about 352.457.
        // Releasing the pointer springs both the Scrollbar and the script's value back to the 0.5
        // centre.
        crane.unit1Scroll.OnPointerDown(new PointerEventData());
        crane.unit1Scroll.GetComponent<Scrollbar>().value = 0;
        Step(0.1f, 3);
        Assert.Equal(352.457f, crane.unit1.localEulerAngles.x, 2);
        crane.unit1Scroll.OnPointerUp(new PointerEventData());
        Assert.Equal(0.5f, crane.unit1Scroll.GetComponent<Scrollbar>().value);
        Assert.Equal(0.5f, crane.unit1Scroll.value);

        // ReleaseAll sets unit1 to 0 and the bottom jaw to 326. ReleaseUp sets unit3 to 20.9 and
        // the bottom jaw to 356.
        crane.ReleaseAll();
        Assert.Equal(0, crane.unit1.localEulerAngles.x, 3);
        Assert.Equal(326, crane.unit4_bottom.localEulerAngles.x, 3);
        crane.ReleaseUp();
        Assert.Equal(20.9f, crane.unit3.localEulerAngles.x, 3);
        Assert.Equal(356, crane.unit4_bottom.localEulerAngles.x, 3);
        // ReleaseSmoothAll eases the base toward 0 along the shorter way. From 30 it ends between
        // 0 and 1 after Step(0.5f, 8). From 350 it stays between 350 and 360 after half a second,
        // so it turns up through 360 rather than back down.
        crane.rotTransform.localEulerAngles = new Vector3(0, 30, 0);
        crane.ReleaseSmoothAll();
        Step(0.5f, 8);
        Assert.InRange(crane.rotTransform.localEulerAngles.y, 0, 1);
        crane.rotTransform.localEulerAngles = new Vector3(0, 350, 0);
        crane.ReleaseSmoothAll();
        Step(0.5f);
        Assert.InRange(crane.rotTransform.localEulerAngles.y, 350, 360);
    }

    [Fact]
    public void TimberCraneReleasePosesAndScrollbarsSpringBack()
    {
        Level(GameRegime.Story, 1);
        TimberTruckManipulator crane = Build<TimberTruckManipulator>("Crane", Arm);
        // Timber ReleaseAll keeps the base turn of 40 while posing unit1 at 44.7 and unit2 at
        // (56.5, 180, 180). ReleaseUp also zeroes the base.
        crane.rotTransform.localEulerAngles = new Vector3(0, 40, 0);
        crane.ReleaseAll();
        Assert.Equal(40, crane.rotTransform.localEulerAngles.y, 3);
        Assert.Equal(44.7f, crane.unit1.localEulerAngles.x, 3);
        // Angles are rounded to three places so that tiny float differences from the Euler
        // readback do not fail the exact comparison.
        Assert.Equal(new[] { 56.5f, 180, 180 }, new[] { crane.unit2.localEulerAngles.x, crane.unit2.localEulerAngles.y, crane.unit2.localEulerAngles.z }.Select(a => (float)System.Math.Round(a, 3)));
        crane.ReleaseUp();
        Assert.Equal(0, crane.rotTransform.localEulerAngles.y, 3);
        Assert.Equal(20.9f, crane.unit3.localEulerAngles.x, 3);

        // ManipulatorScrollbar copies the bar's value while the pointer is down, snaps both back
        // to 0.5 on release, and still reads 0.5 after its object is disabled.
        ManipulatorScrollbar scroll = Build<ManipulatorScrollbar>("Scroll", s => s.gameObject.AddComponent<Scrollbar>());
        Scrollbar bar = scroll.GetComponent<Scrollbar>();
        scroll.OnPointerDown(new PointerEventData());
        bar.value = 0.9f;
        Step();
        Assert.Equal(0.9f, scroll.value);
        scroll.OnPointerUp(new PointerEventData());
        Assert.Equal(0.5f, bar.value);
        Assert.Equal(0.5f, scroll.value);
        scroll.gameObject.SetActive(false);
        Assert.Equal(0.5f, scroll.value);
    }

    [Fact]
    public void HarvesterGrabsSawsAndReleasesATree()
    {
        Level(GameRegime.Story, 1);
        // The tree sits under a heap with a bark sibling and a hidden renderer, so the test can
        // see the saw hide the bark and show the log.
        Transform heap = Scenes.Make("Heap").transform;
        GameObject bark = Scenes.Make("Bark", heap);
        Collider tree = Body("Log1", "Tree");
        tree.transform.parent = heap;
        tree.gameObject.AddComponent<MeshRenderer>().enabled = false;
        HarvesterHandHandler harvester = Build<HarvesterHandHandler>("Harvester", h =>
        {
            h.hands = new[] { Scenes.Add<HarvesterHand>("Hand0"), Scenes.Add<HarvesterHand>("Hand1") };
            h.buttonSaw = Scenes.Add<Button>("Saw");
            h.treesContainer = Scenes.Make("Trees").transform;
        });
        Step();
        // The saw button turns interactable only once both hands touch the tree; one hand is not
        // enough.
        Send(harvester.hands[0], "OnTriggerEnter", tree);
        Assert.False(harvester.buttonSaw.interactable);
        Send(harvester.hands[1], "OnTriggerEnter", tree);
        Assert.True(harvester.buttonSaw.interactable);

        // Sawing adds a Rigidbody of mass 50 without gravity, parents the tree to hand 0, renames
        // it Cargo, hides the bark, shows the mesh and plays the saw sound.
        harvester.ButtonSawClicked();
        Rigidbody log = tree.GetComponent<Rigidbody>();
        Assert.False(log.useGravity);
        Assert.Equal(50, log.mass);
        Assert.Same(harvester.hands[0].transform, tree.transform.parent);
        Assert.Equal("Cargo", tree.name);
        Assert.False(bark.activeSelf);
        Assert.True(tree.GetComponent<MeshRenderer>().enabled);
        Assert.True(AudioManager.instance.sawSource.isPlaying);
        // A second tree entering and leaving hand 1 does not drop the held log.
        Collider other = Body("Log2", "Tree");
        Send(harvester.hands[1], "OnTriggerEnter", other);
        Send(harvester.hands[1], "OnTriggerExit", other);
        Assert.Same(harvester.hands[0].transform, tree.transform.parent);

        // Only the held tree leaving hand 1 releases it, restoring gravity, moving it under
        // treesContainer and disabling the saw.
        Send(harvester.hands[1], "OnTriggerExit", tree);
        Assert.True(log.useGravity);
        Assert.Same(harvester.treesContainer, tree.transform.parent);
        Assert.False(harvester.buttonSaw.interactable);
    }

    [Fact]
    public void TowTruckCouplesAndDecouplesACar()
    {
        Level(GameRegime.Story, 4);
        Truck.towOn = true;
        TowController tow = TowTruck("FullUral", out Rigidbody towed);
        CarEvacuation evacuation = towed.GetComponent<CarEvacuation>();
        Step();
        Assert.True(tow.attachCar.interactable);
        Assert.Equal("ATTACH", tow.attachCar.GetComponentInChildren<Text>().text);

        // Attaching adds a ConfigurableJoint on the hand, connected to the car, and makes the car
        // non-kinematic. The car is anchored 8.96 along z with limited vertical motion. The truck
        // is flagged as coupled and evacuation as blocked, and the label reads DETACH one step
        // later.
        tow.ClickedAttach();
        Step();
        ConfigurableJoint joint = tow.carHand.GetComponent<ConfigurableJoint>();
        Assert.Same(towed, joint.connectedBody);
        Assert.False(towed.isKinematic);
        Assert.Equal(8.96f, joint.connectedAnchor.z);
        Assert.Equal(ConfigurableJointMotion.Limited, joint.yMotion);
        Assert.True(Truck.towCoupled);
        Assert.True(evacuation.block);
        Step();
        Assert.Equal("DETACH", tow.attachCar.GetComponentInChildren<Text>().text);

        // Clicking the dashboard button unblocks evacuation. With towOn cleared, the next step
        // removes the joint and the truck is no longer coupled.
        Scenes.Click("TowDashboard");
        Assert.False(evacuation.block);
        Truck.towOn = false;
        Step();
        Assert.Null(tow.carHand.GetComponent<ConfigurableJoint>());
        Assert.False(Truck.towCoupled);

        // After Step(1, 4) with towOn still false, attaching again blocks evacuation for one step.
        // The next step clears tow.car and unblocks it again.
        Step(1, 4);
        tow.ClickedAttach();
        Step();
        Assert.True(evacuation.block);
        Step();
        Assert.Null(tow.car);
        Assert.False(evacuation.block);
    }

    [Fact]
    public void TowJointFitsTheTowedBody()
    {
        Level(GameRegime.Story, 4);
        Truck.towOn = true;
        TowController tow = TowTruck("HarvesterTow", out Rigidbody harvester);
        tow.ClickedAttach();
        Step();
        // Joint settings depend on the towed body. HarvesterTow gets anchor (0, 2.34, 8.2) and a
        // low angular X limit of -60.
        Assert.Equal(new Vector3(0, 2.34f, 8.2f), tow.carHand.GetComponent<ConfigurableJoint>().connectedAnchor);
        Assert.Equal(-60, tow.carHand.GetComponent<ConfigurableJoint>().lowAngularXLimit.limit);

        // A second Level call starts a clean scene, so the sedan gets its own truck and joint.
        Level(GameRegime.Story, 4);
        Truck.towOn = true;
        tow = TowTruck("Sedan", out Rigidbody sedan);
        tow.ClickedAttach();
        Step();
        ConfigurableJoint ball = tow.carHand.GetComponent<ConfigurableJoint>();
        // A sedan is held at anchor (0.993, 3.4, 7.2), with vertical motion locked but free
        // rotation about X.
        Assert.Equal(new Vector3(0.993f, 3.4f, 7.2f), ball.connectedAnchor);
        Assert.Equal(ConfigurableJointMotion.Locked, ball.yMotion);
        Assert.Equal(ConfigurableJointMotion.Free, ball.angularXMotion);
    }

    [Fact]
    public void HardCollisionCostsThirtySecondsOnceEveryFiveSeconds()
    {
        Level(GameRegime.Career, 2);
        TowController tow = TowTruck("FullUral", out _);
        Timer timer = Scenes.Find<Timer>("Timer");
        // The two collisions differ only in relative z speed. At 5 the timer is untouched, and at
        // 8 it loses 30 seconds.
        Collision soft = new Collision { contacts = new ContactPoint[1], relativeVelocity = new Vector3(0, 0, 5) };
        Collision hard = new Collision { contacts = new ContactPoint[1], relativeVelocity = new Vector3(0, 0, 8) };
        timer.residualTime = 20;
        Send(tow, "OnCollisionEnter", soft);
        Assert.Equal(20, timer.residualTime);
        Send(tow, "OnCollisionEnter", hard);
        // From 20 seconds, the penalty floors the timer at 0 and shows a -30 sec popup.
        Assert.Equal(0, timer.residualTime);
        Assert.Equal("-30 sec", Object.FindObjectOfType<InGamePopup>().text.text);
        timer.residualTime = 100;
        // A second hard hit straight away is ignored. After Step(5.1f), another hit takes the
        // timer from 100 to 69.
        Send(tow, "OnCollisionEnter", hard);
        Assert.Equal(100, timer.residualTime);
        Step(5.1f);
        Send(tow, "OnCollisionEnter", hard);
        Assert.Equal(69, timer.residualTime);
    }

    [Fact]
    public void CargoTriggersCarryAndSoundTheLogs()
    {
        GameManager game = Level(GameRegime.Story, 2);
        // The bed trigger sits under the player truck, so cargo parented to it rides along.
        LogTrigger bed = Scenes.Add<LogTrigger>("Bed", game.playerTransform);
        LogsLoadTrigger load = Scenes.Add<LogsLoadTrigger>("Load");
        load.fallSound = AudioClip.Create("fall", 44100, 1, 44100, false);
        LoggingTruckLog log = Build<LoggingTruckLog>("Log", l => l.gameObject.AddComponent<Rigidbody>());
        Collider cargo = log.gameObject.AddComponent<BoxCollider>();
        cargo.tag = "Cargo";
        Rope rope = Build<Rope>("Rope", r =>
        {
            r.startPosition = bed.transform;
            r.endPosition = log.transform;
        });
        LogDestroy chip = Scenes.Add<LogDestroy>("Chip");
        Step();
        // At start, the log's Rigidbody gets a sleep threshold of 0.1, and the rope's line
        // renderer is on between the bed and the log.
        Assert.Equal(0.1f, log.GetComponent<Rigidbody>().sleepThreshold);
        Assert.True(rope.lr.enabled);
        // Cargo entering the bed is parented to it, and leaving clears the parent.
        Send(bed, "OnTriggerEnter", cargo);
        Assert.Same(bed.transform, log.transform.parent);
        Send(bed, "OnTriggerExit", cargo);
        Assert.True(log.transform.parent == null);
        // The load trigger plays its fall sound only for the collider tagged Cargo, not for an
        // untagged Stone body.
        Send(load, "OnTriggerEnter", Body("Stone"));
        Assert.False(load.GetComponent<AudioSource>().isPlaying);
        Send(load, "OnTriggerEnter", cargo);
        Assert.True(load.GetComponent<AudioSource>().isPlaying);

        // After the log moves to z 6 and a step passes, the rope line is off. The deactivated
        // LogDestroy is gone, which Unity's overloaded == reports as null.
        log.transform.position = new Vector3(0, 0, 6);
        chip.gameObject.SetActive(false);
        Step();
        Assert.False(rope.lr.enabled);
        Assert.True(chip == null);
    }

    [Fact]
    public void BodyHelpersSteadyBreakAlignAndMarkDirt()
    {
        GameManager game = Level(GameRegime.Story, 1);
        // Starting at z velocity 10.7 against a previous 10, the body is slowed to 9, and its
        // angular velocity of 1 to 0.1.
        KostilBody body = Build<KostilBody>("Towed", k =>
        {
            Rigidbody rigidbody = k.gameObject.AddComponent<Rigidbody>();
            rigidbody.velocity = new Vector3(0, 0, 10.7f);
            rigidbody.angularVelocity = new Vector3(0, 1, 0);
            k.oldVelosVector3 = new Vector3(0, 0, 10);
        });
        Rigidbody tractor = Scenes.Add<Rigidbody>("Tractor");
        tractor.velocity = new Vector3(0, 0, 0.004f);
        TimberTruckKostilBody trailer = Build<TimberTruckKostilBody>("Trailer", t =>
        {
            t.SelfRigidbody = t.gameObject.AddComponent<Rigidbody>();
            t.SelfRigidbody.velocity = new Vector3(0, 0, 3.2f);
            t.oldVelosVector3 = new Vector3(0, 0, 2);
            t.isTrailer = true;
            t.carRigidbody = tractor;
        });
        BreakableObject fence = Scenes.Add<BreakableObject>("Fence");
        fence.destrucitonForce = 500;
        game.playerTransform.position = new Vector3(3, 0, 4);
        Step();
        Assert.Equal(9, body.SelfRigidbody.velocity.z, 3);
        Assert.Equal(0.1f, body.SelfRigidbody.angularVelocity.y, 3);
        // The trailer, at 3.2 against a previous 2, ends at 2 × 0.81 = 1.62 with rotation frozen
        // while the tractor barely moves at 0.004.
        Assert.Equal(2 * 0.81f, trailer.SelfRigidbody.velocity.z, 3);
        Assert.True(trailer.SelfRigidbody.freezeRotation);
        // Once the tractor faces 90 degrees and moves at 5 along x, the trailer's rotation is
        // unfrozen after two frames.
        tractor.transform.rotation = Quaternion.Euler(0, 90, 0);
        tractor.velocity = new Vector3(5, 0, 0);
        Step(Frame, 2);
        Assert.False(trailer.SelfRigidbody.freezeRotation);

        // A Bot body leaves the fence whole. The player entering twice still yields a single
        // Rigidbody of mass 100. Its x and z velocity of -3 and -4 are the negatives of the
        // player's x and z position.
        Send(fence, "OnTriggerEnter", Body("Bot"));
        Assert.Null(fence.GetComponent<Rigidbody>());
        Send(fence, "OnTriggerEnter", Player);
        Send(fence, "OnTriggerEnter", Player);
        Rigidbody broken = fence.GetComponent<Rigidbody>();
        Assert.Single(fence.GetComponentsInChildren<Rigidbody>());
        Assert.Equal(100, broken.mass);
        Assert.Equal(-3, broken.velocity.x, 3);
        Assert.Equal(-4, broken.velocity.z, 3);

        // AlignCar moves its object back to the origin by the time Build returns, undoing the
        // callback's (5, 5, 5).
        AlignCar align = Build<AlignCar>("Aligned", a => a.transform.position = new Vector3(5, 5, 5));
        Assert.Equal(Vector3.zero, align.transform.position);

        // Mud and snow set inDirt when the player enters and clear it when the player exits.
        // OnTriggerStay sets it again, and another body leaving does not clear it. The final exit
        // resets the flag for the next zone.
        foreach (Component zone in new Component[] { Scenes.Add<DirtTrigger>("Mud"), Scenes.Add<SnowTrigger>("Snow") })
        {
            Send(zone, "OnTriggerEnter", Player);
            Assert.True(game.inDirt);
            Send(zone, "OnTriggerExit", Player);
            Assert.False(game.inDirt);
            Send(zone, "OnTriggerStay", Player);
            Send(zone, "OnTriggerExit", Body("Bot"));
            Assert.True(game.inDirt);
            Send(zone, "OnTriggerExit", Player);
        }
    }
}
