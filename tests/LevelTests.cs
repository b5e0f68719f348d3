/*
 * Plays whole levels. Level loads a story or career level from the saved PlayerData, Step advances
 * simulated time, Send delivers trigger and collision messages, and Output captures printed lines.
 * The tests check tasks and goal zones, winning and losing, scene changes, timers, the popup and
 * bot pools, audio, level-dependent objects, task givers and the ad object that survives reloads.
 * PlayerData, GameManager.instance and Time.timeScale are static, so a test sets and saves what it
 * needs before loading its level.
 */
using System.Linq;
using System.Reflection;
using FyberPlugin;
using TalroDor.VSRATE;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// Looked up on every read, so after a reload it gives the label of the scene now loaded.
    /// </summary>
    static string TaskText
    {
        get { return Scenes.Find<Text>("TaskText").text; }
    }

    [Fact]
    public void StoryLevelStartsWithItsTaskAndTruck()
    {
        // These values are saved before Level so the loaded game reads them. Steering type 2 gives
        // accelerometer steering, and the 40 gold shows as the money text.
        PlayerData.steeringType = 2;
        PlayerData.Gold = 40;
        PlayerData.instance.SaveData();
        GameManager game = Level(GameRegime.Story, 2);
        Assert.Equal("Story level 2\nDrive to the goal", TaskText);
        Assert.Equal(CarType.Zil, game.playerCar.type);
        Assert.Equal(new[] { game.playerCar }, game.cars.Where(c => c.view.activeSelf));
        Assert.Same(game.playerTransform, Object.FindObjectOfType<RCCCarCamera>().playerCar);
        Assert.Equal(3, game.playerTransform.Find("DirtParticles").GetComponentsInChildren<ParticleSystem>().Length);
        Assert.Equal("40", game.moneyText.text);
        RCCCarControllerV2 rcc = game.playerCar.GetComponent<RCCCarControllerV2>();
        Assert.True(rcc.useAccelerometerForSteer);
        Assert.False(rcc.steeringWheelControl);
        Assert.True(game.playerCar.logs.activeSelf);
        Assert.False(game.loggingTruckSwitchButton.interactable);
        // The goal sits at z 100 with a 10 unit trigger radius, and the arrow shows while the
        // player is outside it.
        Assert.Equal(100, game.taskController.transform.position.z);
        Assert.Equal(10, game.taskController.GetComponent<SphereCollider>().radius);
        Assert.True(game.taskController.arrow.gameObject.activeSelf);
    }

    [Fact]
    public void CareerLevelDrivesTheCurrentCar()
    {
        // Moving the current flag from car 0 to car 3 and saving makes the career level drive the
        // Kraz and hide car 0.
        PlayerData.instance.playerCars[0].current = false;
        PlayerData.instance.playerCars[3].current = true;
        PlayerData.instance.SaveData();
        GameManager game = Level(GameRegime.Career, 3);
        Assert.Equal(CarType.Kraz, game.playerCar.type);
        Assert.False(game.cars[0].view.activeSelf);
        Assert.True(game.playerCar.barrels.activeSelf);
        Assert.Equal("Career level 3\nDrive to the goal", TaskText);
    }

    [Fact]
    public void GoalZoneTracksThePlayerAndAimsTheArrow()
    {
        TaskController tasks = Level(GameRegime.Story, 1).taskController;
        Transform target = Scenes.Make("Target").transform;
        target.position = new Vector3(100, 0, 0);
        tasks.SetNewTarget(target);
        Step();
        Assert.Equal(60, tasks.arrow.eulerAngles.x, 3);
        // A yaw of 90 degrees points the arrow's forward axis along world +x, toward the target at
        // x 100.
        Assert.Equal(90, tasks.arrow.eulerAngles.y, 3);
        Send(tasks, "OnTriggerEnter", Body("Bot"));
        Assert.False(tasks.correct_zone);
        Send(tasks, "OnTriggerEnter", Player);
        Assert.True(tasks.correct_zone);
        Assert.False(tasks.arrow.gameObject.activeSelf);
        // Only the player's body sets correct_zone. Inside the zone the arrow hides; leaving
        // clears the flag and shows the arrow again.
        Send(tasks, "OnTriggerExit", Player);
        Assert.False(tasks.correct_zone);
        Assert.True(tasks.arrow.gameObject.activeSelf);
    }

    [Fact]
    public void TaskWithoutRadiusHasNoZone()
    {
        TaskController tasks = Level(GameRegime.Story, 1).taskController;
        // With radius 0 the mission has no zone: its trigger is disabled and it counts as reached
        // at once, so the arrow stays hidden.
        tasks.story[4].radius = 0;
        tasks.SetMission(4);
        Assert.False(tasks.GetComponent<SphereCollider>().enabled);
        Assert.True(tasks.correct_zone);
        Assert.False(tasks.arrow.gameObject.activeSelf);
    }

    [Fact]
    public void FinishWinsTheMission()
    {
        // A saved record of 1 makes level 1 the highest reached, so winning it raises the record
        // to 2.
        PlayerData.highestLevelStory = 1;
        PlayerData.instance.SaveData();
        GameManager game = Level(GameRegime.Story, 1);
        string log = Output(() => Send(Scenes.Find<FinishMission>("Finish"), "OnTriggerEnter", Player));
        Assert.True(game.winMenu.gameObject.activeSelf);
        Assert.Equal("100", game.winMenu.rewardText.text);
        Assert.Equal(2, PlayerData.highestLevelStory);
        Assert.True(RateUsManager.RateUsIsVisible());
        Assert.Contains("interstitial", log);
        Assert.Equal(0, Time.timeScale);
        Assert.False(game.commonGUI.activeSelf);
        // LoadData reads the save back, so gold of 100 shows the reward was written, not only held
        // in memory.
        PlayerData.instance.LoadData();
        Assert.Equal(100, PlayerData.Gold);
    }

    [Fact]
    public void HighestLevelRisesOnlyFromTheHighestAndNotPastThirty()
    {
        TaskController tasks = Level(GameRegime.Career, 2).taskController;
        // With the record at 5, completing level 2 changes nothing and shows no rate-us window.
        // Only completing the level equal to the record adds one, and 30 is the ceiling.
        PlayerData.highestLevelCareer = 5;
        tasks.CompleteMission();
        Assert.Equal(5, PlayerData.highestLevelCareer);
        Assert.False(RateUsManager.RateUsIsVisible());
        PlayerData.missionLevel = 5;
        tasks.CompleteMission();
        Assert.Equal(6, PlayerData.highestLevelCareer);
        PlayerData.missionLevel = PlayerData.highestLevelCareer = 30;
        tasks.CompleteMission();
        Assert.Equal(30, PlayerData.highestLevelCareer);
    }

    [Fact]
    public void GameOverZoneEndsTheGame()
    {
        GameManager game = Level(GameRegime.Story, 1);
        Send(Scenes.Add<GameOver>("Cliff"), "OnTriggerEnter", Player);
        Assert.True(game.lose_screen.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.False(game.commonGUI.activeSelf);
        Assert.False(game.taskController.gameGUI.activeSelf);
        Assert.True(AudioManager.instance.source.isPlaying);
    }

    [Fact]
    public void LoseTriggerAndLogOnTerrainEndTheGameOnlyOnTheirContacts()
    {
        GameManager game = Level(GameRegime.Story, 1);
        LoseTrigger water = Scenes.Add<LoseTrigger>("Water");
        // A barrel entering the water is ignored; only the player's body loses the game.
        Send(water, "OnTriggerEnter", Body("Barrel"));
        Assert.False(game.lose_screen.activeSelf);
        Send(water, "OnTriggerEnter", Player);
        Assert.True(game.lose_screen.activeSelf);

        // The lose screen is hidden again so the log's own effect can be seen.
        game.lose_screen.SetActive(false);
        Rope rope = Build<Rope>("Rope", r => r.startPosition = r.endPosition = r.transform);
        Step();
        Log log = Scenes.Add<Log>("Log");
        Send(log, "OnCollisionEnter", new Collision { collider = Body("Rock") });
        Assert.False(game.lose_screen.activeSelf);
        // Only contact with the body named Terrain loses. The log loss also shows its own message
        // and turns off the rope's line.
        Send(log, "OnCollisionEnter", new Collision { collider = Body("Terrain") });
        Assert.True(game.lose_screen.activeSelf);
        Assert.True(game.lostLogMessage.activeSelf);
        Assert.False(rope.lr.enabled);
    }

    [Fact]
    public void NavigationMovesBetweenScenes()
    {
        GameManager game = Level(GameRegime.Story, 1);
        game.Pause();
        Assert.Equal(0, Time.timeScale);
        game.Play();
        Assert.Equal(1, Time.timeScale);
        // Restart reloads the scene; after one Step a new GameManager holds the static instance.
        game.Restart();
        Step();
        Assert.NotSame(game, GameManager.instance);
        GameManager.instance.NextLevel();
        Step();
        Assert.Equal("Story level 2\nDrive to the goal", TaskText);
        GameManager.instance.Menu();
        Step();
        Assert.Equal("menu", Application.loadedLevelName);
    }

    [Fact]
    public void NextLevelEndsAtTwentyLoadLastAndResetReload()
    {
        // NextLevel from level 20 returns to the menu and leaves missionLevel at 20 rather than
        // 21.
        Level(GameRegime.Story, 20).NextLevel();
        Step();
        Assert.Equal("menu", Application.loadedLevelName);
        Assert.Equal(20, PlayerData.missionLevel);

        Level(GameRegime.Story, 1);
        PlayerData.highestLevelStory = 7;
        // LoadLast loads the highest story level reached, here 7, which also becomes missionLevel;
        // the test steps twice before reading the new task text.
        GameManager.instance.LoadLast();
        Step();
        Step();
        Assert.Equal("Story level 7\nDrive to the goal", TaskText);
        Assert.Equal(7, PlayerData.missionLevel);

        GameManager before = GameManager.instance;
        Scenes.Add<ForcedReset>("Reset");
        // ForcedReset reloads the game scene when the ResetObject button goes down, which creates
        // a new GameManager.
        CrossPlatformInputManager.SetButtonDown("ResetObject");
        Step();
        Assert.NotSame(before, GameManager.instance);
        Assert.Equal("game", Application.loadedLevelName);
    }

    [Fact]
    public void CareerTimerCountsDownAndEndsTheGame()
    {
        GameManager game = Level(GameRegime.Career, 2);
        Timer timer = Scenes.Find<Timer>("Timer");
        Assert.True(timer.timerActive);
        // The timer starts at 90 s. After 1 s it reads 89; AddTime(10) and another second give 89
        // + 10 - 1 = 98, shown as 01:38.
        Assert.Equal("01:30", timer.timerText.text);
        Step(1);
        Assert.Equal("01:29", timer.timerText.text);
        timer.AddTime(10);
        Step(1);
        Assert.Equal("01:38", timer.timerText.text);
        timer.residualTime = 1;
        Step(1);
        Assert.Equal("00:00", timer.timerText.text);
        Assert.True(game.lose_screen.activeSelf);
    }

    [Fact]
    public void StoryTimerRunsOnItsLevelsOnlyAndSparesAWonMission()
    {
        GameManager game = Level(GameRegime.Story, 2);
        Timer career = Scenes.Find<Timer>("Timer");
        StoryTimer story = Scenes.Find<StoryTimer>("StoryTimer");
        // On story level 2 the career timer is off and its text hidden, and the story timer runs
        // instead.
        Assert.False(career.timerActive);
        Assert.False(career.timerText.gameObject.activeSelf);
        Assert.True(story.timerActive);
        Step(1);
        Assert.Equal("01:29", story.timerText.text);
        game.taskController.CompleteMission();
        // Play sets the time scale back to 1, so the timer's last second can pass after the win.
        // Running out after a won mission only hides the timer, with no loss.
        game.Play();
        story.residualTime = 1;
        Step(1);
        Assert.False(story.gameObject.activeSelf);
        Assert.False(game.lose_screen.activeSelf);
    }

    [Fact]
    public void PopupFloatsFadesAndGoesBackToThePool()
    {
        GameManager game = Level(GameRegime.Story, 1);
        game.Popup("-30 sec");
        InGamePopup popup = Object.FindObjectOfType<InGamePopup>();
        Assert.Equal("-30 sec", popup.text.text);
        // The popup appears at height 0.2. Step(0.5f, 3) runs 1.5 s, which lifts it to 1.7 at one
        // unit per second and halves its alpha.
        Assert.Equal(0.2f, popup.transform.position.y, 3);
        Assert.Equal(10, popup.text.GetComponent<Renderer>().sortingOrder);
        Step(0.5f, 3);
        Assert.Equal(0.5f, popup.text.color.a, 3);
        Assert.Equal(1.7f, popup.transform.position.y, 3);
        Step(0.5f);
        // Half a second later it is switched off, not destroyed, and the next popup reuses the
        // same object.
        Assert.False(popup.gameObject.activeSelf);
        game.Popup("again");
        Assert.Same(popup, Object.FindObjectOfType<InGamePopup>());
    }

    [Fact]
    public void BotsSpawnOnTheRoadAroundThePlayerAndAreRecycled()
    {
        GameManager game = Level(GameRegime.Story, 1);
        BotController bots = game.botController;
        int inits = 0, spawns = 0, deaths = 0, eaten = 0;
        bots.OnInit += car => inits++;
        bots.OnSpawn += car => spawns++;
        bots.OnDeath += car => deaths++;
        bots.OnEated += car => eaten++;

        CarAI first = bots.GetSpawnedObjects().Single();
        // After 0.5 s the first bot has closed 5 units on its nearest node, a speed of 10 units
        // per second. The expected distance is floored at 0 in case it arrives.
        Transform node = GameObject.FindGameObjectsWithTag("Node").Select(n => n.transform).OrderBy(n => Vector3.Distance(n.position, first.transform.position)).First();
        float distance = Vector3.Distance(node.position, first.transform.position);
        Step(0.5f);
        Assert.Equal(System.Math.Max(0, distance - 5), Vector3.Distance(node.position, first.transform.position), 2);

        Step(1, 2);
        Assert.Equal(3, bots.GetSpawnedObjects().Count);
        Assert.All(bots.GetSpawnedObjects(), car => Assert.InRange(car.transform.position.y, -0.01f, 0.01f));
        bots.OnNPCDie(first);
        bots.OnNPCEaten(first);
        // Dying and being eaten each raise their event once; eating the same bot a second time
        // adds nothing.
        bots.OnNPCEaten(first);
        Assert.Equal(new[] { 1, 1 }, new[] { deaths, eaten });
        Assert.False(first.gameObject.activeSelf);

        // Moving the player 400 units recycles the bots left behind. New ones then appear within
        // 150 units of the player.
        game.playerTransform.position = new Vector3(0, 0, 400);
        Step(1);
        Assert.Single(bots.GetSpawnedObjects());
        Step(1, 2);
        Assert.Equal(3, bots.GetSpawnedObjects().Count);
        Assert.All(bots.GetSpawnedObjects(), car => Assert.True(Vector3.Distance(car.transform.position, game.playerTransform.position) < 150));
        // The counters were subscribed after the first bot spawned, and only two Init events
        // occur, so respawned bots are not initialised again.
        Assert.Equal(2, inits);
    }

    [Fact]
    public void AudioManagerPlaysAndStopsClips()
    {
        Level(GameRegime.Story, 1);
        AudioManager audio = AudioManager.instance;
        audio.PlaySoundClip("fail", true);
        Assert.Equal("fail", audio.source.clip.name);
        Assert.True(audio.source.loop);
        Assert.True(audio.source.isPlaying);
        audio.StopSoundClip();
        Assert.False(audio.source.isPlaying);
        Assert.False(audio.source.loop);
        audio.PlaySound("win");
        Assert.True(audio.source.isPlaying);
        // A one-shot sound stops by itself within 1.5 s. The saw and log-fall sounds have separate
        // sources, so both play together.
        Step(1.5f);
        Assert.False(audio.source.isPlaying);
        audio.PlaySawClip();
        audio.PlayLogFallClip();
        Assert.True(audio.sawSource.isPlaying);
        Assert.True(audio.logFallSource.isPlaying);
    }

    [Fact]
    public void LevelObjectsAndTextsFollowModeAndLevel()
    {
        Level(GameRegime.Story, 2);
        GameObject bridge = Scenes.Inactive(Scenes.Make("Bridge")), rocks = Scenes.Make("Rocks"), ramp = Scenes.Inactive(Scenes.Make("Ramp"));
        Build<SetObjActiveOnLevel>("StoryObjects", s =>
        {
            s.story = true;
            // Entries are indexed by level, so index 2 applies on level 2 and indices 0 and 1 stay
            // null.
            s.setActiveObj = new[] { null, null, bridge };
            s.setInactiveObj = new[] { null, null, new SetObjActiveOnLevel.InactiveObjects { objects = new[] { rocks } } };
        });
        // This object is not marked story, so its ramp stays hidden in a story level.
        Build<SetObjActiveOnLevel>("CareerObjects", s => s.setActiveObj = new[] { null, null, ramp });
        // In a debug build the test UI shows its level label, even though that object started
        // inactive.
        Debug.isDebugBuild = true;
        TestUI ui = Build<TestUI>("TestUI", t =>
        {
            t.lvl = Scenes.Inactive(Scenes.Make("Level")).AddComponent<Text>();
            t.regime = Scenes.Make("Regime").AddComponent<Text>();
        });
        Step();
        Assert.True(bridge.activeSelf);
        Assert.False(rocks.activeSelf);
        Assert.False(ramp.activeSelf);
        Assert.True(ui.lvl.gameObject.activeSelf);
        Assert.Equal("LEVEL:2", ui.lvl.text);
        Assert.StartsWith("REGIME:", ui.regime.text);

        TextManager texts = GameManager.instance.taskController.textManager;
        // An empty string falls back to the task text; any other text replaces it.
        texts.ShowText("");
        Assert.Equal("Story level 2\nDrive to the goal", TaskText);
        texts.ShowText("Hello");
        Assert.Equal("Hello", TaskText);
    }

    [Fact]
    public void TaskGiverOffersItsTaskToItsCarType()
    {
        GameManager game = Level(GameRegime.Story, 1);
        // The Maz giver turns itself off because its car type is not the player's, while the UAZ
        // giver offers its task.
        TaskGiver other = Build<TaskGiver>("MazGiver", g => g.task = new Task { carType = CarType.Maz });
        TaskGiver giver = Build<TaskGiver>("UazGiver", g => g.task = new Task { carType = CarType.UAZ });
        int offers = 0;
        giver.TaskCanBeStarted += g => offers++;
        Step();
        Assert.False(other.gameObject.activeSelf);
        Send(giver, "OnTriggerEnter", Player);
        giver.BlockMission = true;
        // While BlockMission is set, entering offers nothing, so the count stays at 1. After
        // ResetTask, 300 seconds clear the block.
        Send(giver, "OnTriggerEnter", Player);
        Assert.Equal(1, offers);
        giver.ResetTask();
        Step(300);
        Assert.False(giver.BlockMission);

        game.TutorialCompleted();
        PlayerData.tutorialCompleted = 0;
        // The flag is cleared in memory only; LoadData brings back the 1 that TutorialCompleted
        // saved.
        PlayerData.instance.LoadData();
        Assert.Equal(1, PlayerData.tutorialCompleted);
    }

    [Fact]
    public void AdsObjectIsKeptAcrossScenesAndItsTimerRunsInScaledTime()
    {
        GameManager game = Level(GameRegime.Story, 1);
        MIBEVO_Show ads = MIBEVO_Show.Instance;
        // The ad object survives the reload: after Restart and two steps it is the same single
        // instance, with its canvas hidden.
        game.Restart();
        Step();
        Step();
        Assert.Same(ads, MIBEVO_Show.Instance);
        Assert.Single(Object.FindObjectsOfType<MIBEVO_Show>());
        Assert.False(ads.transform.Find("AdCanvas").gameObject.activeSelf);

        FieldInfo timerValue = typeof(MIBEVO_Show).GetField("timer_val", BindingFlags.Instance | BindingFlags.NonPublic);
        ads.show_on_timer = true;
        ads.ShowNow();
        Step(1, 2);
        // ShowNow restarts the private countdown, read here by reflection, at timer. Two 1 s steps
        // take off 2, and with timeScale 0 nothing is taken; a new ShowNow restores the full
        // value.
        Assert.Equal(ads.timer - 2, (float)timerValue.GetValue(ads), 3);
        Time.timeScale = 0;
        Step(1);
        Assert.Equal(ads.timer - 2, (float)timerValue.GetValue(ads), 3);
        ads.ShowNow();
        Assert.Equal(ads.timer, (float)timerValue.GetValue(ads));
        Assert.Contains("interstitial", Output(GameManager.instance.Pause));

        IPluginBridge bridge = new PluginBridgeComponent();
        // This bridge answers false to caching and an empty string for settings.
        Assert.False(bridge.Cache("video"));
        Assert.Equal("", bridge.Settings("{}"));
    }
}
