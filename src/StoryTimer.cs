/*
 * Runs a per-level countdown in story mode: Start looks up the current mission level in levels,
 * shows the timer and starts a coroutine with the matching entry of time. The coroutine lowers
 * residualTime once a second and updates the mm:ss text; at zero it raises TimeRunOut, which ends
 * the game unless the task controller has already reported the mission complete.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

public class StoryTimer : MonoBehaviour
{

    public Text timerText;
    public GameObject timerObj;
    
    public float residualTime;
	public bool timerActive;

    public int[] levels;
    public float[] time;

    private bool missionComplete = false;

    public event Action TimeRunOut;

    private void Start()
    {
        timerText.gameObject.SetActive(false);
        timerObj.SetActive(false);
		timerActive = false;
		// Stays -1 when the level is not listed or the mode is not story, and then no countdown
		// starts.
		int levelIndex = -1;

        for (int i = 0; i < levels.Length; ++i)
        {
			if (PlayerData.missionLevel == levels[i] && PlayerData.GameRegime == GameRegime.Story)
            {
				levelIndex = i;

                timerText.gameObject.SetActive(true);
                timerObj.SetActive(true);

				timerActive = true;

                TimeRunOut += OnTimeRunOut;
            }
        }

		if (levelIndex != -1) 
		{
			StartCountDown (time [levelIndex]);
		}
        GameManager.instance.taskController.MissionCompleted += PlayerCompletedMission;
    }

    void PlayerCompletedMission()
    {
        missionComplete = true;
    }

    void OnTimeRunOut()
    {
        if (!missionComplete)
        {
            GameManager.instance.GameOver();
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    public void StartCountDown(float seconds)
    {
        residualTime = seconds;

        var time = TimeSpan.FromSeconds(residualTime);
        // For example, 125 seconds shows as 02:05; totals of an hour or more wrap, because only
        // the Minutes component is shown.
        timerText.text = string.Format("{0:D2}:{1:D2}", time.Minutes, time.Seconds);

        StartCoroutine(CountDown());
    }

    IEnumerator CountDown()
    {
        while(residualTime > 0)
        {
            yield return new WaitForSeconds(1);
            residualTime--;
			UpdateText ();
        }
        TimeRunOut();
    }

    void UpdateText()
    {
        if (residualTime < 0)
        {
            residualTime = 0;
        }

        var time = TimeSpan.FromSeconds(residualTime);
        timerText.text = string.Format("{0:D2}:{1:D2}", time.Minutes, time.Seconds);
    }

    public void AddTime(float amountOfTime)
    {
        residualTime += amountOfTime;
    }
}
