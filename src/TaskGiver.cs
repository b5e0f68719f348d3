/*
 * Offers a task when the Player enters its trigger: Start hides the giver unless the current car
 * matches the task's car type, and TaskCanBeStarted fires while BlockMission is false.
 */
using UnityEngine;
using System.Collections;
using System;

public class TaskGiver : MonoBehaviour {

	public Task task;

	public event Action<TaskGiver> TaskCanBeStarted;

	public Boolean BlockMission {
		get;
		set;
	}

	void Start()
    {
        BlockMission = false;  
        
        if(PlayerData.instance.GetCurrentCar().type != task.carType)
        {
            gameObject.SetActive(false);
        }

    }

	void OnTriggerEnter(Collider col)
	{
		if (col.tag == "Player" && !BlockMission)
		{
			if (TaskCanBeStarted != null)
			{
				TaskCanBeStarted(this);
			}
		}
	}

    public void ResetTask()
    {
        StartCoroutine(SetBlockOff());
    }

    IEnumerator SetBlockOff()
    {
        // Clears the block five minutes after ResetTask is called.
        yield return new WaitForSeconds(300);
        BlockMission = false;
    }
}
