/*
 * Runs a per-level countdown in career mode and ends the game if it runs out before the mission
 * completes. Start looks up the mission level in levels and starts the countdown with the entry of
 * time at the same index. Other components may change residualTime directly, and the countdown
 * picks that up on its next tick.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class Timer : MonoBehaviour {
	public Text timerText;
	public GameObject timerObj;
	public float residualTime;
	public bool timerActive;
	public int[] levels;
	public float[] time;
	private bool missionComplete;

    public event Action TimeRunOut;

	// Use this for initialization
	void Start () 
	{
		timerText.gameObject.SetActive (false);
		timerObj.SetActive (false);
		timerActive = false;
		// If several entries match, the last one wins and OnTimeRunOut is subscribed once per
		// match.
		int index = -1;
		for (int i = 0; i < levels.Length; i++) 
		{
			if( PlayerData.missionLevel == levels[i] && PlayerData.GameRegime == GameRegime.Career)
			{
				index = i;	
				timerText.gameObject.SetActive (true);
				timerObj.SetActive (true);
				timerActive = true;
                TimeRunOut += OnTimeRunOut;
			}

		}
		if(index != -1)
		{
			StartCountDown (time [index]);

		}

        GameManager.instance.taskController.MissionCompleted += PlayerCompletedMission;

	}

    private void PlayerCompletedMission()
    {
        missionComplete = true;
    }

    private void OnTimeRunOut()
    {
        // A run-out after the mission is finished only hides the timer object.
        if (!missionComplete)
            GameManager.instance.GameOver();
        else
            gameObject.SetActive(false);
    }
	
	public void StartCountDown(float seconds)
	{
		residualTime = seconds;
		TimeSpan timespan = TimeSpan.FromSeconds (residualTime);
		timerText.text = string.Format ("{0:D2}:{1:D2}", timespan.Minutes, timespan.Seconds);
		StartCoroutine (CountDown ());
	}

	IEnumerator CountDown()
	{
		// Counts down one per second, so 2.5 runs 1.5, 0.5, then -0.5, which UpdateText clamps to
		// 0 before the loop ends and TimeRunOut fires.
		while ( residualTime > 0 ) 
		{
			yield return new  WaitForSeconds (1.0f);	
			residualTime--;
			UpdateText ();
		}
        TimeRunOut();

	}

	void UpdateText()
	{
		if (residualTime < 0)
			residualTime = 0;
		TimeSpan timespan = TimeSpan.FromSeconds (residualTime);
		timerText.text = string.Format ("{0:D2}:{1:D2}", timespan.Minutes, timespan.Seconds);
	}

	public void AddTime(float amountOfTime)
	{
		residualTime += amountOfTime;
	}
}
