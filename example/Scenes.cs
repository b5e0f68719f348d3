// The engine's part: the builders of the "menu" and "game" scenes stand where the scene files would.
// They create the objects and set the fields that the scripts read; art is a blank placeholder and
// prefabs are made inactive. A button's listener is added as the scene would hold it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TalroDor.VSRATE;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// SceneManager builds each scene by calling its builder when the scene is loaded by name, so
/// Register must run before the first LoadScene.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// bots.layer_mask is built from this as 1 &lt;&lt; 8 = 256, so the mask has only the road's
    /// layer bit set.
    /// </summary>
    const int RoadLayer = 8;

    /// <summary>
    /// The truck of story levels 1 to 20, as the menu's level buttons pick it.
    /// </summary>
    static readonly string[] storyCars = "UAZ Zil Zil Ural Kraz UAZ UAZ Maz Maz Zil Ural UAZ Maz Maz Kraz Kraz Ural UAZ Maz Zil".Split(' ');

    public static void Register()
    {
        SceneManager.Register("menu", BuildMenu);
        SceneManager.Register("game", BuildGame);
    }

    public static void BuildMenu()
    {
        MenuController menu = Add<MenuController>("Menu");
        menu.lvl_opened = new Sprite();
        // Both mode buttons set the mode before calling OnSceneChonsen("game"), so the mode is
        // already in place when the scene changes.
        MakeButton("Story", null, () => { menu.SetGameRegimeStory(); menu.OnSceneChonsen("game"); });
        MakeButton("Career", null, () => { menu.SetGameRegimeCareer(); menu.OnSceneChonsen("game"); });
        MakeButton("Clear", null, menu.ClearData);
        // There are thirty buttons, Level1 to Level30, and every one starts locked. Only the
        // menu's own code makes a button interactable.
        menu.lvl_buttons = new Button[30];
        for (int i = 0; i < menu.lvl_buttons.Length; i++)
        {
            // The loop variable is copied here so that each listener keeps its own level number.
            // Capturing i directly would give every listener the value i has after the loop ends.
            int level = i + 1;
            Button button = MakeButton("Level" + level, null, () => { menu.LoadLevel(level); menu.OnLevelButtonClick(); });
            button.interactable = false;
            button.gameObject.AddComponent<Image>();
            Text label = Add<Text>("Label", button.transform);
            label.text = level.ToString();
            label.enabled = false;
            Add<Image>("Lock", button.transform);
            menu.lvl_buttons[i] = button;
        }

        GameObject garage = Make("Garage");
        GarageMenu gm = garage.AddComponent<GarageMenu>();
        menu.garage = garage;
        menu.gm = gm;
        gm.MoneyText = Add<Text>("GarageMoney", garage.transform);
        gm.CostText = Add<Text>("Cost", garage.transform);
        gm.EngineText = Add<Text>("Speed", garage.transform);
        gm.BreaksText = Add<Text>("Breaks", garage.transform);
        gm.TiresText = Add<Text>("Tires", garage.transform);
        gm.CoinSpriteImage = Add<Image>("Coin", garage.transform);
        gm.LeftButton = MakeButton("Left", garage.transform, () => gm.ClickButtonArrow(0));
        gm.RightButton = MakeButton("Right", garage.transform, () => gm.ClickButtonArrow(1));
        menu.garageUI = new[] { gm.LeftButton.gameObject, gm.RightButton.gameObject };
        gm.cheatButton = MakeButton("Cheat", garage.transform, gm.ClickButtonCheat).gameObject;
        MakeButton("Buy", garage.transform, gm.ClickButtonBuy);
        MakeButton("WatchAd", garage.transform, gm.WacthAd);
        // One model object is made per CarType name, in enum order, so a model's index equals its
        // CarType value; for example, index 2 is Ural.
        gm.CarList = Enum.GetNames(typeof(CarType)).Select(car => Make(car + "Model", garage.transform)).ToList();
        // Each list has five entries, as many as CarType has names.
        gm.SpeedList = new List<float> { 60, 70, 80, 90, 100 };
        gm.KList = new List<float> { 1, 1.5f, 2, 2.5f, 3 };
        // The garage is built hidden. It is shown only when something activates it again.
        garage.SetActive(false);
    }

    public static void BuildGame()
    {
        GameManager manager = Add<GameManager>("GameManager");
        Make("EventSystem").AddComponent<EventSystem>();
        GameObject camera = Make("Main Camera");
        // The tag lets the camera be found as the main camera.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<RCCCarCamera>();

        manager.commonGUI = Make("CommonGUI");
        manager.moneyText = Add<Text>("Money", manager.commonGUI.transform);
        manager.commonCarGUI = Make("CommonCarGUI");
        manager.loggingTruckSwitchButton = Add<Button>("LoggingTruckSwitch", manager.commonCarGUI.transform);
        manager.lowOnButton = Make("LowOn", manager.commonCarGUI.transform);
        manager.lowOffButton = Make("LowOff", manager.commonCarGUI.transform);
        manager.diffLockOnButton = Make("DiffLockOn", manager.commonCarGUI.transform);
        manager.diffLockOffButton = Make("DiffLockOff", manager.commonCarGUI.transform);
        // Inactive returns the object it hides, so one line both deactivates the object and stores
        // it.
        manager.lose_screen = Inactive(Make("LoseScreen"));
        manager.lostLogMessage = Inactive(Make("LostLogMessage"));
        manager.winMenu = Add<WinScreen>("WinScreen");
        manager.winMenu.rewardText = Add<Text>("Reward", manager.winMenu.transform);
        // The win screen is deactivated only after its reward text exists. WinScreen.Show
        // reactivates it and fills that text.
        Inactive(manager.winMenu.gameObject);

        TaskController tasks = manager.taskController = Add<TaskController>("TaskController");
        tasks.win_screen = manager.winMenu;
        tasks.gameGUI = Make("GameGUI");
        tasks.arrow = Make("Arrow", tasks.gameGUI.transform).transform;
        tasks.textManager = Add<TextManager>("TextManager");
        GameObject textObject = Make("TaskPanel");
        Add<Text>("TaskText", textObject.transform);
        // textObject is a private field of TextManager, so it is set through reflection. The panel
        // it points to starts inactive.
        Set(tasks.textManager, "textObject", Inactive(textObject));
        Transform start = Make("Start").transform;
        Transform goal = Make("Goal").transform;
        // The goal is 100 units along z from Start, which stays at the origin. With a task radius
        // of 10, the goal zone begins at z = 90.
        goal.position = new Vector3(0, 0, 100);
        Add<FinishMission>("Finish", goal).gameObject.AddComponent<BoxCollider>();
        // Story and career tasks share the same start and goal transforms.
        tasks.story = Tasks("Story", start, goal);
        tasks.career = Tasks("Career", start, goal);
        // GetValues yields the types in enum order, so cars[i] is the CarView of type (CarType)i.
        manager.cars = Enum.GetValues<CarType>().Select(Car).ToArray();

        manager.pull = Add<MonoPull>("Pool");
        InGamePopup popup = Add<InGamePopup>("Popup");
        popup.text = Add<TextMesh>("PopupText", popup.transform);
        popup.text.gameObject.AddComponent<MeshRenderer>();
        popup.TTL = 2;
        popup.speed = 1;
        // MonoPull.Pop finds a prefab by its object name, so the key "BotCar" copies the BotCar
        // object. Both prefabs are inactive, and Pop activates each object it hands out.
        manager.pull.prefabs = new[] { Inactive(popup.gameObject), Inactive(Add<CarAI>("BotCar").gameObject) };

        BotController bots = manager.botController = Add<BotController>("Bots");
        GameObject road = Make("Road");
        road.layer = RoadLayer;
        road.transform.position = new Vector3(0, -0.5f, 0);
        // The box is 1000 by 1000 and 1 unit tall, centred at y = -0.5, so its top face lies at y
        // = 0.
        road.AddComponent<BoxCollider>().size = new Vector3(1000, 1, 1000);
        for (int i = 0; i < 4; i++)
        {
            GameObject node = Make("Node" + i);
            node.tag = "Node";
            // Rotating (50, 0, 50) by 90° steps about y places the four Node-tagged objects at
            // (50,0,50), (50,0,-50), (-50,0,-50) and (-50,0,50).
            node.transform.position = Quaternion.Euler(0, 90 * i, 0) * new Vector3(50, 0, 50);
        }
        bots.max_spawn_radius = 100;
        bots.min_spawn_radius = 20;
        // The radius is stored squared: 150 * 150 = 22500.
        bots.destroy_radius_sqr = 150 * 150;
        bots.max_objects = 3;
        bots.respawn_cd = 1;
        bots.layer_mask = 1 << RoadLayer;
        // The bot set's key "BotCar" matches the name of the pool prefab above.
        // objectWithAllowedLayer is the road.
        bots.setOfBot = new[] { new BotSet { objectWithAllowedLayer = road, keys = new[] { "BotCar" } } };

        MIBEVO_Show ads = Add<MIBEVO_Show>("Ads");
        GameObject adCanvas = Make("AdCanvas", ads.transform);
        Add<Text>("FakeMessageText", adCanvas.transform);
        Add<Button>("CloseButton", adCanvas.transform);

        AudioManager audio = Add<AudioManager>("Audio");
        audio.source = audio.gameObject.AddComponent<AudioSource>();
        // The order of the clips is win, then fail.
        audio.clips = new[] { Clip("win"), Clip("fail") };
        audio.sawSource = Add<AudioSource>("Saw", audio.transform);
        audio.sawSource.clip = Clip("saw");
        audio.logFallSource = Add<AudioSource>("LogFall", audio.transform);
        audio.logFallSource.clip = Clip("logFall");

        RateUsManager rateUs = Add<RateUsManager>("RateUs");
        rateUs.window = Inactive(Make("RateUsWindow", rateUs.transform));
        // The store address is built from Application.identifier, so it follows that value.
        rateUs.storeURL = "market://details?id=" + Application.identifier;
        rateUs.email = "support@example.com";

        Timer timer = Add<Timer>("Timer");
        timer.timerText = Add<Text>("TimerText", timer.transform);
        timer.timerObj = Make("TimerClock", timer.transform);
        // There is one entry each: levels[0] = 2 sits beside time[0] = 90 seconds. The story timer
        // below is given the same pair.
        timer.levels = new[] { 2 };
        timer.time = new[] { 90f };
        StoryTimer storyTimer = Add<StoryTimer>("StoryTimer");
        storyTimer.timerText = Add<Text>("StoryTimerText", storyTimer.transform);
        storyTimer.timerObj = Make("StoryTimerClock", storyTimer.transform);
        storyTimer.levels = new[] { 2 };
        storyTimer.time = new[] { 90f };
    }

    /// <summary>
    /// The tasks of levels 0 to 30: reach the goal; level 2 carries logs and level 3 barrels.
    /// </summary>
    static Task[] Tasks(string mode, Transform start, Transform goal)
    {
        // There are 31 entries, so the array index equals the level number, from 0 to 30.
        Task[] tasks = new Task[31];
        for (int level = 0; level < tasks.Length; level++)
        {
            // The reward grows by 100 per level: level 1 gives 100, level 2 gives 200 and level 0
            // gives 0. The car index is the level clamped to 1..20, minus 1. Levels 0 and 1 both
            // take index 0, and level 25 takes index 19.
            tasks[level] = new Task
            {
                description = mode + " level " + level + "\\nDrive to the goal",
                position = goal,
                radius = 10,
                startPosition = start,
                reward = 100 * level,
                carType = Enum.Parse<CarType>(storyCars[Math.Clamp(level, 1, 20) - 1]),
                actionRequired = level == 2 ? ItemType.LogDelivery : level == 3 ? ItemType.BarrelDelivery : ItemType.No
            };
        }
        return tasks;
    }

    static CarView Car(CarType type)
    {
        CarView car = Add<CarView>(type.ToString());
        // The Player tag marks each car object as the player's.
        car.tag = "Player";
        car.view = car.gameObject;
        car.type = type;
        car.logs = Inactive(Make("Logs", car.transform));
        car.barrels = Inactive(Make("Barrels", car.transform));
        car.gameObject.AddComponent<BoxCollider>();
        RCCCarControllerV2 rcc = car.gameObject.AddComponent<RCCCarControllerV2>();
        rcc.engineTorque = 100;
        rcc.maxspeed = 80;
        rcc.brake = 50;
        Transform dirt = Make("DirtParticles", car.transform).transform;
        // Three inactive particle objects are made under DirtParticles, named Dirt0 to Dirt2.
        for (int i = 0; i < 3; i++)
        {
            Inactive(Make("Dirt" + i, dirt)).AddComponent<ParticleSystem>();
        }
        return car;
    }

    static AudioClip Clip(string name)
    {
        // This clip is 44100 mono samples at 44100 Hz, which is one second of sound.
        return AudioClip.Create(name, 44100, 1, 44100, false);
    }

    public static GameObject Make(string name, Transform parent = null)
    {
        GameObject obj = new GameObject(name);
        // A null parent leaves the object at the scene root.
        obj.transform.parent = parent;
        return obj;
    }

    public static T Add<T>(string name, Transform parent = null) where T : Component
    {
        return Make(name, parent).AddComponent<T>();
    }

    public static GameObject Inactive(GameObject obj)
    {
        obj.SetActive(false);
        return obj;
    }

    static Button MakeButton(string name, Transform parent, Action onClick)
    {
        Button button = Add<Button>(name, parent);
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// Sets a private serialized field, as the scene file would.
    /// </summary>
    public static void Set(object target, string field, object value)
    {
        // Instance | NonPublic finds only non-public instance fields of the runtime type. An
        // unknown name makes GetField return null, and SetValue on that null then throws.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>
    /// The active component of that name.
    /// </summary>
    public static T Find<T>(string name) where T : Component
    {
        // First throws when no component of type T has this name. When several do, the first in
        // FindObjectsOfType's order is returned.
        return UnityEngine.Object.FindObjectsOfType<T>().First(c => c.name == name);
    }

    /// <summary>
    /// A player's click: only an interactable button answers.
    /// </summary>
    public static void Click(string name)
    {
        Button button = Find<Button>(name);
        // A locked button is ignored without an error, so the caller cannot tell whether its
        // listener ran.
        if (button.interactable)
        {
            button.onClick.Invoke();
        }
    }
}
