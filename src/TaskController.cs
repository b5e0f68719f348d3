/*
 * Drives the current mission: SetMission, called through Init, picks a task from the story or
 * career list by mission level, moves this object's sphere trigger to the target, sizes it by the
 * task radius, and shows the description. While the radius is non-zero a coroutine turns the arrow
 * toward this object, and the Player entering or leaving the trigger toggles correct_zone and the
 * arrow. CompleteMission raises MissionCompleted, unlocks the next level when needed, and shows
 * the win screen with the reward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

[RequireComponent(typeof(SphereCollider))]
public class TaskController : MonoBehaviour
{

    public WinScreen win_screen;
    public GameObject lose_screen;
    public TextManager textManager;
    public GameObject gameGUI;

    public Transform arrow;

    public DamageController damage;

    public bool correct_zone;

    public Task[] career;
	public Task[] story;
    
    public Task currentTask;

	public Action MissionCompleted;

	public Action<ItemType> ItemIncremented;

	int ID;

    private Vector3 tmpVect3 = new Vector3();

    /// <summary>
    /// Chosen by the game mode on every access, so the mode must be set before SetMission indexes
    /// it.
    /// </summary>
    private Task[] tasks
    {
        get
        {
            return PlayerData.GameRegime == GameRegime.Story ? story : career;                
        }
    }

    private int currentTreesChoped;
    private int currentTreeDelivered;
    private int currentLogInCar;

    public int CurrentTreesChoped
    {
        get
        {
            return currentTreesChoped;
        }
        set
        {
            currentTreesChoped = value;
        }
    }
    public int CurrentTreeDelivered
    {
        get
        {
            return currentTreeDelivered;
        }
        set
        {
            currentTreeDelivered = value;
        }
    }

    public int CurrentLogInCar
    {
        get
        {
            return currentLogInCar;
        }
        set
        {
            currentLogInCar = value;
        }
    }

    public void Init()
    {
        SetMission(PlayerData.missionLevel);
		// The arrow coroutine only starts for a task with both a target and a non-zero radius.
		if (currentTask.position != null && currentTask.radius != 0)
		{
			StartCoroutine (CrUpdateArrow ());
		}

    }

    public void SetNewTarget(Transform target)
    {
        transform.position = target.position;
    }

    /// <summary>
    /// Loops every frame while the task radius stays non-zero, pointing the arrow at this trigger
    /// and then forcing its X angle to 60 degrees.
    /// </summary>
    IEnumerator CrUpdateArrow()
    {
        while(currentTask.radius!=0)
        {
            arrow.LookAt(transform);
            tmpVect3 = arrow.eulerAngles;
            tmpVect3.x = 60;
            arrow.eulerAngles = tmpVect3;
            yield return null;
        }
    }

    public void SetMission(int id)
    {
       
        currentTask = tasks[id];
		ID = id;
        

        // A zero radius means the task has no destination: the trigger is disabled and the player
        // counts as already in the correct zone.
        if (currentTask.radius == 0)
        {
            GetComponent<SphereCollider>().enabled = false;
            correct_zone = true;

			if (arrow != null) {
				arrow.gameObject.SetActive (false);
			}
        } else
        {
            GetComponent<SphereCollider>().enabled = true;
            arrow.gameObject.SetActive(true);

			if (currentTask.position != null) {
				transform.position = currentTask.position.position;
			}
            GetComponent<SphereCollider>().radius = currentTask.radius;

            Debug.Log(currentTask.radius);
            correct_zone = false;
        }

		// Turns literal backslash-n pairs typed in the description into real line breaks.
		textManager.ShowText ( currentTask.description.Replace("\\n","\n") );
    }

    public void AddGold(int reward)
    {
        PlayerData.Gold += reward;
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag != "Player")
            return;

        correct_zone = true;

        arrow.gameObject.SetActive(false);
    }

    void OnTriggerExit(Collider col)
    {
        if (col.tag != "Player")
            return;

        correct_zone = false;
        arrow.gameObject.SetActive(true);
    }

    void OnDrawGizmos()
    {
        Gizmos.color = new Color(1f, 0f, 0f, 0.5f);
        Gizmos.DrawSphere(transform.position, currentTask.radius);
    }

    public void CompleteMission()
    {
		MissionCompleted ();      
		// HighestLevel only advances when the player beat the newest unlocked level and that level
		// is below 30; the progress is then saved.
		if (PlayerData.missionLevel == PlayerData.HighestLevel && PlayerData.missionLevel < 30)
		{
			PlayerData.HighestLevel++;
			PlayerData.instance.SaveData();
		}
        AudioManager.instance.PlaySound("win");
        GameManager.instance.commonGUI.SetActive(false);
        win_screen.Show(currentTask.reward);

    }

    public void ResetTaskCounters()
    {
        CurrentLogInCar = 0;
        CurrentTreeDelivered = 0;
        CurrentTreesChoped = 0;
    }

    #region Resource Managing

    public void IncrementItem(ItemType item, int quantity = 1)
    {
        if (item == ItemType.Tree || item == ItemType.No)
        {
            return;
        }
    }
    #endregion



}
