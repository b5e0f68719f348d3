/*
 * On start, when the game mode matches the story flag, enables one object and disables a group of
 * objects; both arrays are indexed directly by the current mission level, so each needs an entry
 * for it.
 */
using UnityEngine;

public class SetObjActiveOnLevel : MonoBehaviour
{
	public GameObject[] setActiveObj;

	public InactiveObjects[] setInactiveObj;

	public bool story;



	[System.Serializable]
	public class InactiveObjects
	{
		public GameObject[] objects;
	}
	
	void Start()
	{
		if(  (PlayerData.GameRegime == GameRegime.Story && story ) || (PlayerData.GameRegime == GameRegime.Career && !story))
		{


		if (setActiveObj[PlayerData.missionLevel] != null)
		{
			setActiveObj[PlayerData.missionLevel].SetActive(true);
		}
		if (setInactiveObj [PlayerData.missionLevel] != null)
		{
			foreach (GameObject obj in setInactiveObj [PlayerData.missionLevel].objects)
			{
				obj.SetActive (false);
			}
		}
		}
	}
}
