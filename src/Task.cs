/*
 * Serializable data for one mission: the target point and its trigger radius, reward, text,
 * required car type and item action, weather flags, and object sets toggled before and after the
 * task.
 */
using UnityEngine;

[System.Serializable]
public class Task
{
	public Transform position;
    public float radius;

    public int reward;

    public string special_name;
    public string description;

    public Transform startPosition;

	public CarType carType;

    public ItemType actionRequired;
    public int quantityActionRequired = 0;

    public bool rain;
    public bool night;

    public ObjectSet setObjectsActiveForTask;
    public ObjectSet setObjectsInactiveForTask;
    public ObjectSet setObjectsInactiveAfterTask;
    public ObjectSet setObjectsActiveAfterTask;

}
