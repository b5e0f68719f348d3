/*
 * Serializable container whose public int fields and PlayerCar array can be stored by Unity's
 * serializer or JsonUtility.
 */
using UnityEngine;
using UnityEngine.AI;
using DG.Tweening;
using UnityStandardAssets.CrossPlatformInput;
using FyberPlugin;

/// <summary>
/// Without this attribute, Unity would not serialize GameData fields held by other objects.
/// </summary>
[System.Serializable]
public class GameData
{
	public int currentCar;

	public int playerLevel;
	public int missionLevel;
	public int highestLevelStory;
	public int highestLevelCareer;

	public int steeringType;

	public int tutorialCompleted;
	public int tutorialCompletedLogging;
	public int tutorialCompletedTow;

	public int menuSteeringChoose;
	
	public PlayerCar[] cars;
}
