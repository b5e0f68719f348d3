/*
 * Keeps a single MIBEVO_Show across scene loads and, in debug builds, passes interstitial and
 * incentivized requests to ShowFakeAd with a label. Awake claims the static Instance, resets the
 * countdown, and finds AdCanvas with its FakeMessageText and CloseButton children. It then wires
 * the button to CloseFakeAd and hides the canvas. With show_on_timer set, Update counts down and
 * calls ShowNow, which restarts the countdown. OnEnable can request one show on the first run.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

public class MIBEVO_Show : MonoBehaviour
{

    public static MIBEVO_Show Instance;

    public bool show_on_timer;
    /// <summary>
    /// Seconds of scaled time between timed shows, copied into timer_val in Awake and after each
    /// show.
    /// </summary>
    public float timer = 240;

	float timer_val;
    bool isPause = false;


    GameObject adCanvasGO;
    Button fakeAdevertButton;
    Text fakeAdevertText;


    /// <summary>
    /// Static, so the first-run show happens at most once per application run, across all
    /// instances.
    /// </summary>
    static bool first_time_shown;
    public bool show_on_first_run;

    public static event Action IncentivizedComplited;
    public static event Action IncentivizedIncomplited;
    
    public static bool IncentivizedAvailable
    {
        get { return false; }
    }

    void Awake()
    {
        if (Instance == null)
        {
            // Later copies destroy their own GameObject and return before any setup.
            DontDestroyOnLoad(this.gameObject);
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(this.gameObject);
            return;
        }

        InitializeInterstitial();
        InitializeIncentivized();

        timer_val = timer;

        var eventSystem = EventSystem.current;
        if (eventSystem == null)
        {
            Debug.LogError("It seems that the scene doesn't have EventSystem.");
        }
        
        // transform.Find searches direct children only, so a missing AdCanvas throws on
        // .gameObject.
        adCanvasGO = transform.Find("AdCanvas").gameObject;

        fakeAdevertText = adCanvasGO.transform.Find("FakeMessageText").GetComponent<Text>();
        fakeAdevertButton = adCanvasGO.transform.Find("CloseButton").GetComponent<Button>();

        fakeAdevertButton.onClick.AddListener(CloseFakeAd);

        CloseFakeAd();

    }

    void ShowFakeAd(string message)
    {
			
    }

    void CloseFakeAd()
    {
        adCanvasGO.SetActive(false);
    }

    static void InitializeIncentivized()
    {

    }

    void InitializeInterstitial()
    {
               
    }

    void OnEnable()
    {
        if (show_on_first_run && !first_time_shown)
        {
            ShowNow();
            first_time_shown = true;
        }
    }

    void PauseOn()
    {
        // Records a pause that was already in effect, so PauseOff puts timeScale back to 0 instead
        // of 1.
        if (Time.timeScale == 0f)
        {
            isPause = true;
        }
        Time.timeScale = 0f;
        AudioListener.volume = 0f;
    }

    void PauseOff()
    {

        Time.timeScale = 1f;

        if (isPause == true)
        {
            Time.timeScale = 0f;
            isPause = false;
        }      

        AudioListener.volume = 1f;
    }

    void Update()
    {
        if (show_on_timer == false)
        {
            return;
        }

        // deltaTime is scaled, so the countdown stops while timeScale is 0.
        timer_val -= Time.deltaTime;

        if (timer_val <= 0)
        {
            ShowNow();

        }
    }

    public void ShowNow()
    {
        if (show_on_timer == true)
        {
            timer_val = timer;
        }

        if (Debug.isDebugBuild)
        {
            ShowFakeAd("Interstitial");
            return;
        }
    }
    
    public void ShowIncentivized()
    {
        if (Debug.isDebugBuild)
        {
            ShowFakeAd("Incentivized");
            return;
        }

    }

}
