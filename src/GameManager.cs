/*
 * Sets up and runs the game scene. On Awake it stores itself in the static instance, initializes
 * the pool and the task controller, picks and places the player car, and then initializes the
 * bots. Start loads the saved player data, subscribes to mission completion, shows the gold,
 * applies the steering type and loads cargo for delivery tasks. ChooseCar must run after
 * taskController.Init because it reads currentTask, and SetStereringType needs the playerTransform
 * that ChooseCar sets. Winning and losing both freeze time through Pause, so Restart, Menu and
 * NextLevel reset the time scale before loading a scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

//This is a base script of the game
//Manages scene, game and player states
//Keeps scripts and mechanics synchronized and handled properly 
    
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and read by other scripts, such as the GameOver trigger. It is overwritten each
    /// time a newly loaded scene's manager awakes.
    /// </summary>
    public static GameManager instance;
    public BotController botController;
    /// <summary>
    /// Initialized first in Awake. Popup takes "Popup" objects from it.
    /// </summary>
    public MonoPull pull;

    #region Menus
    [Tooltip("Mission regime win menu")]
    public WinScreen winMenu;

    [Tooltip("FreeRide regime win menu")]
    public WinScreen taskCompletionMenu;
    public TaskController taskController;
    public Text moneyText;

    public GameObject lose_screen;
    public GameObject lostLogMessage;
    public TextManager textManager;
    #endregion

    #region Tutorials
    [Header("Tutorials")]
    public GameObject tutorialObject;
    public GameObject tutorialLogging;
    public GameObject tutorialTow;
    #endregion

    #region GUIs
    [Header("GUIs")]
    [Tooltip("Shared between all cars GUI")]
    public GameObject commonGUI;
    [Tooltip("Shared between all cars car GUI")]
    public GameObject commonCarGUI;
    public Button loggingTruckSwitchButton;
    public GameObject lowOnButton;
    public GameObject lowOffButton;
    /// <summary>
    /// Tells LowGear whether its torque and speed change is in effect, so the next press undoes it.
    /// </summary>
    bool lowGear;
    public GameObject diffLockOnButton;
    public GameObject diffLockOffButton;
    public bool rain;
    /// <summary>
    /// Tells DiffLock which way to flip the controller and the pair of buttons.
    /// </summary>
    bool diffLock;
    #endregion

    public Transform playerTransform;
    /// <summary>
    /// The handler is stored in a field so OnDestroy can unsubscribe the same delegate.
    /// </summary>
    Action goldChanged;

    
    [Header("Offroad Settings")]
    public bool inDirt;
    public Image DirtImage;
    public AudioSource MudAudioSource; //Плюхающиеся звуки грязи
    public AudioSource SplashAudioSource; //Плюхающиеся звуки воды
    #region Car Data
    /// <summary>
    /// ChooseCar picks from these cars by type. LINQ First throws if no car has a matching type.
    /// </summary>
    public CarView[] cars;

    /// <summary>
    /// Set by ChooseCar. If the regime is neither FreeRide nor Career, it keeps the value set in
    /// the inspector.
    /// </summary>
    public CarView playerCar;
    #endregion

    [Tooltip("Respawn points")]
    public Transform[] resPoints;

    /// <summary>
    /// Initializing instance, task controller (parses player cars in game), cars (spawns the needed), on create
    /// </summary>
    private void Awake()
    {
        // Assigned before ChooseCar, because ChooseCar writes through instance.inDirt and
        // instance.playerTransform.
        instance = this;
        pull.Init();
        // Must come before ChooseCar, which reads taskController.currentTask for the car type,
        // night and start position.
        taskController.Init();
        ChooseCar();
        botController.Init();
    }

    /// <summary>
    /// Gets Money text, subscribes to the missionComplited and changes steering type, on start
    /// </summary>
    void Start()
    {
        MIBEVO_Show.Instance.ShowNow();
        taskController.MissionCompleted += ShowWinMenu;
        // Loads before any saved value is read: Gold, steeringType and the tutorial and level
        // flags.
        PlayerData.instance.LoadData();
        moneyText.text = PlayerData.Gold.ToString();
        // Kept so that OnDestroy takes it off the static event when the scene unloads.
        goldChanged = () =>
        {
            if (moneyText != null)
            {
                moneyText.text = PlayerData.Gold.ToString();
            }
        };
        PlayerData.GoldChanged += goldChanged;
        // Applies the saved steering mode to the car chosen in Awake; this call also saves the
        // data again.
        SetStereringType(PlayerData.steeringType);
        CheckTutorialComplition();

        // Log deliveries start with logs already on the truck, and the button to switch away from
        // the logging truck is disabled.
        if (taskController.currentTask.actionRequired == ItemType.LogDelivery)
        {
            playerCar.logs.SetActive(true);
            loggingTruckSwitchButton.interactable = false;
        }

        if (taskController.currentTask.actionRequired == ItemType.BarrelDelivery)
        {
            playerCar.barrels.SetActive(true);
        }

        // The timed display is on only when missionLevel is 0.
        MIBEVO_Show.Instance.show_on_timer = PlayerData.missionLevel == 0;
    }

    void OnDestroy()
    {
        PlayerData.GoldChanged -= goldChanged;
    }

    void ChooseCar()
    {
        // FreeRide takes the car type from the current task. Career takes it from the player's
        // saved current car, and also disables every car's controller and particle objects before
        // enabling just the chosen one.
        if (PlayerData.GameRegime == GameRegime.FreeRide)
        {
            foreach (var car in cars)
            {
                car.view.SetActive(false);
            }

            playerCar = cars.First(car => car.type == taskController.currentTask.carType);
        }
        else if (PlayerData.GameRegime == GameRegime.Career)
        {
            foreach (var car in cars)
            {
                car.view.SetActive(false);
                car.view.GetComponent<RCCCarControllerV2>().enabled = false;
                var particlesets = car.view.GetComponentsInChildren<ParticleSystem>();
                foreach (var item in particlesets)
                {
                    item.gameObject.SetActive(false);
                }
            }
            playerCar = cars.First(car => car.type == PlayerData.instance.GetCurrentCar().type);
        }

        // Only the chosen car's view and controller are switched back on.
        playerCar.view.SetActive(true);
        playerCar.view.GetComponent<RCCCarControllerV2>().enabled = true;
        if (taskController.currentTask.night)
        {
            playerCar.GetComponent<RCCCarControllerV2>().headLightsOn = true;
        }
        var particleSystems = playerCar.view.GetComponentsInChildren<ParticleSystem>();
        foreach (var item in particleSystems)
        {
            item.transform.gameObject.SetActive(true);
        }
        // The car must have a child named "DirtParticles"; otherwise Find returns null and reading
        // childCount throws.
        Transform dirtParticlesContainer = playerCar.transform.Find("DirtParticles");
        for (int i = 0; i < dirtParticlesContainer.childCount; i++)
        {
            dirtParticlesContainer.GetChild(i).gameObject.SetActive(true);
        }
        instance.inDirt = false;
        playerTransform = playerCar.transform;
        // Points the follow camera at the chosen car.
        FindObjectOfType<RCCCarCamera>().playerCar = playerTransform;

        commonGUI.SetActive(true);
        commonCarGUI.SetActive(true);
        // The start position is optional; without one, the car stays where it was placed in the
        // scene.
        if (taskController.currentTask.startPosition != null)
        {
            instance.playerTransform.transform.position = taskController.currentTask.startPosition.position;
            instance.playerTransform.transform.rotation = taskController.currentTask.startPosition.rotation;
        }
    }

    void CheckTutorialComplition()
    {
        if (PlayerData.tutorialCompleted == 0 && PlayerData.missionLevel == 1)
        {
        }
    }

    public void TutorialCompleted()
    {
        PlayerData.instance.TutorialCompleted();
        PlayerData.instance.SaveData();
    }

    /// <summary>
    /// Shows win menu, invokes show ad after level ended
    /// </summary>
    void ShowWinMenu()
    {
        // Mission-complete sequence: ad, a rating prompt on levels 1, 3 and 5, sound, and a pause
        // that freezes time before the win menu opens.
        SochoSdk.Instance.ShowInterstitial();
        Debug.Log(PlayerData.missionLevel);
        if (PlayerData.missionLevel == 1 || PlayerData.missionLevel == 3 || PlayerData.missionLevel == 5)
        {
            TalroDor.VSRATE.RateUsManager.ShowRateUsMessage();
        }
        AudioManager.instance.PlaySound("win");
        MIBEVO_Show.Instance.ShowNow();
        Pause();
        // The highest level goes up only when the player clears the highest unlocked level and it
        // is below 30. For example, clearing level 5 with HighestLevel 5 makes it 6, while
        // replaying level 3 leaves it unchanged.
        if (PlayerData.missionLevel == PlayerData.HighestLevel && PlayerData.missionLevel < 30) PlayerData.HighestLevel++;
        // The reward is granted and saved before the win menu opens, so it is kept even if the
        // player quits from that menu.
        taskController.AddGold(taskController.currentTask.reward);

        PlayerData.instance.SaveData();
        taskController.gameGUI.SetActive(false);

        winMenu.Show(taskController.currentTask.reward);

        instance.commonGUI.SetActive(false);
        PlayerData.instance.SaveData();
    }

    #region PlayerControls
    /// <summary>
    /// Player controller - difflock (tire traction control)
    /// </summary>
    public void DiffLock()
    {
        // The buttons are swapped according to the old state first; the second block then flips
        // that state.
        if (instance.diffLock)
        {
            diffLockOnButton.SetActive(false);
            diffLockOffButton.SetActive(true);
        }
        else
        {
            diffLockOnButton.SetActive(true);
            diffLockOffButton.SetActive(false);

        }

        var car = playerTransform.GetComponent<RCCCarControllerV2>();
        // Locking the differential turns automatic gearing off; unlocking it turns automatic
        // gearing back on.
        if (diffLock)
        {
            car.automaticGear = true;
            car.difflock = false;
            diffLock = false;
        }
        else
        {
            car.automaticGear = false;
            car.difflock = true;
            diffLock = true;
        }
    }

    /// <summary>
    /// Player controller - Low Gear
    /// </summary>
    public void LowGear()
    {
        if (instance.lowGear)
        {
            lowOnButton.SetActive(false);
            lowOffButton.SetActive(true);
        }
        else
        {
            lowOnButton.SetActive(true);
            lowOffButton.SetActive(false);

        }

        var car = playerTransform.GetComponent<RCCCarControllerV2>();
        // Leaving low gear undoes the change made on entering it. For example, torque 400 and max
        // speed 120 become 800 and 60 in low, then 400 and 120 again. This only holds if nothing
        // else changes those values in between.
        if (lowGear)
        {
            car.automaticGear = true;
            car.engineTorque /= 2;
            car.maxspeed *= 2;
           

            lowGear = false;
        }
        else
        {
            // When not in reverse, the gear is forced to index 0 before automatic shifting is
            // turned off, so the car stays in the lowest gear.
            if (!car.reverseGear)
            {
                car.currentGear = 0;
            }
            car.automaticGear = false;
            car.engineTorque *= 2;
            car.maxspeed /= 2;

            lowGear = true;
        }
    }
    #endregion

    /// <summary>
    /// Called when player loses
    /// Pauses the game and shows lose menu
    /// </summary>
    public void GameOver()
    {
        // Loss sequence: freeze time, hide both in-game GUIs, then show the lose screen, play the
        // sound and show the ads.
        Pause();

        taskController.gameGUI.SetActive(false);
        instance.commonGUI.SetActive(false);
        
        lose_screen.SetActive(true);
        AudioManager.instance.PlaySound("fail");
        MIBEVO_Show.Instance.ShowNow();
        SochoSdk.Instance.ShowInterstitial();
    }

    IEnumerator InvokeAdOnLevelEnded()
    {
        // Counts unscaledDeltaTime, so the two seconds still pass while Pause holds timeScale at
        // 0.
        var _timeElapsed = 0f;
        while (_timeElapsed < 2)
        {
            _timeElapsed += Time.unscaledDeltaTime;
            yield return null;
        }
        MIBEVO_Show.Instance.ShowNow();
    }
    /// <summary>
    /// Stop time
    /// </summary>
    public void Pause()
    {
        // Every caller of Pause, including the win and loss paths, also requests an interstitial
        // here.
        SochoSdk.Instance.ShowInterstitial();
        // A scale of 0 stops physics, and anything driven by Time.deltaTime, until Play sets it
        // back to 1.
        Time.timeScale = 0;
    }


    /// <summary>
    /// Start time
    /// </summary>
    public void Play()
    {
        Time.timeScale = 1;
    }

    /// <summary>
    /// Restarts the current level
    /// </summary>
    public void Restart()
    {
        // timeScale is global and survives a scene load, so without this the reloaded scene would
        // start frozen after a win or loss.
        Play();
        SceneManager.LoadScene("game");
    }

    /// <summary>
    /// Moves player to the mainscreen
    /// </summary>
    public void Menu()
    {
        Play();
        SceneManager.LoadScene("menu");
    }

    /// <summary>
    /// Moves to the next level
    /// </summary>
    public void NextLevel()
    {
        // From level 20 onward this goes to the menu instead, and missionLevel is not incremented.
        if (PlayerData.missionLevel >= 20)
        {
            Menu();
            return;
        }
        Play();
        // The new level is saved before the scene reloads.
        PlayerData.missionLevel = PlayerData.missionLevel + 1;
        PlayerData.instance.SaveData();
        SceneManager.LoadScene("game");
    }

    /// <summary>
    /// Moves to the last completed level (usefull for challenges, and for parient players)
    /// </summary>
    [ContextMenu("LoadHigest")]
    public void LoadLast()
    {
        // Sets the current level to the highest unlocked level and reloads the game scene; nothing
        // is saved here.
        PlayerData.missionLevel = PlayerData.HighestLevel;
        SceneManager.LoadScene("game");
    }

    /// <summary>
    /// Mode 1 uses the on-screen wheel, 2 uses the accelerometer and 3 turns both off. Any other
    /// value leaves the car's flags unchanged but is still stored and saved. A save failure is only
    /// logged.
    /// </summary>
    public void SetStereringType(int i)
    {
        PlayerData.steeringType = i;
        var car = instance.playerTransform.GetComponent<RCCCarControllerV2>();
        if (PlayerData.steeringType == 1)
        {
            car.steeringWheelControl = true;
            car.useAccelerometerForSteer = false;
        }
        if (PlayerData.steeringType == 2)
        {
            car.steeringWheelControl = false;
            car.useAccelerometerForSteer = true;
        }
        if (PlayerData.steeringType == 3)
        {
            car.useAccelerometerForSteer = false;
            car.steeringWheelControl = false;
        }
        try
        {
            PlayerData.instance.SaveData();
        }
        catch (Exception)
        {
            Debug.Log("SaveException");
        }
    }

    public void Popup(string message)
    {
        // Takes a pooled popup, shows it in white at the car's position, then moves it up 0.2
        // units along the car's local Y axis. InGamePopup returns the popup to the pool itself
        // when it finishes.
        InGamePopup popup = pull.Pop("Popup").GetComponent<InGamePopup>();
        popup.Show(playerTransform.position, Color.white, message);
        popup.transform.Translate(0, 0.2f, 0, playerTransform);
    }
}
