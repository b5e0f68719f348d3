using System;
using UnityEngine;

/// <summary>
/// The save: a GameData and the gold, kept in PlayerPrefs so that a restarted game reads them back.
/// LoadData leaves the mode and the mission level as they are: the menu sets them before each level,
/// and GameManager.LoadLast sets the level without saving it before the game scene loads the data.
/// </summary>
public class PlayerData
{
    public static PlayerData instance = new PlayerData();

    public static event Action GoldChanged;

    public static int missionLevel;
    public static GameRegime GameRegime;
    public static int highestLevelStory;
    public static int highestLevelCareer;
    public static int steeringType;
    public static int tutorialCompleted;

    static int gold;

    public PlayerCar[] playerCars;

    PlayerData()
    {
        LoadData();
    }

    public static int Gold
    {
        get
        {
            return gold;
        }
        set
        {
            gold = value;
            if (GoldChanged != null)
            {
                GoldChanged();
            }
        }
    }

    /// <summary>
    /// The highest level of the current mode.
    /// </summary>
    public static int HighestLevel
    {
        get
        {
            return GameRegime == GameRegime.Career ? highestLevelCareer : highestLevelStory;
        }
        set
        {
            if (GameRegime == GameRegime.Career)
            {
                highestLevelCareer = value;
            }
            else
            {
                highestLevelStory = value;
            }
        }
    }

    /// <summary>
    /// The index of the car marked current.
    /// </summary>
    public static int currentCar
    {
        get
        {
            return Array.FindIndex(instance.playerCars, car => car.current);
        }
    }

    public PlayerCar GetCurrentCar()
    {
        return playerCars[currentCar];
    }

    public void TutorialCompleted()
    {
        tutorialCompleted = 1;
    }

    public void LoadData()
    {
        GameData data = PlayerPrefs.HasKey("GameData") ? JsonUtility.FromJson<GameData>(PlayerPrefs.GetString("GameData")) : NewGame();
        highestLevelStory = data.highestLevelStory;
        highestLevelCareer = data.highestLevelCareer;
        steeringType = data.steeringType;
        tutorialCompleted = data.tutorialCompleted;
        playerCars = data.cars;
        Gold = PlayerPrefs.GetInt("Gold");
    }

    public void SaveData()
    {
        GameData data = new GameData();
        data.currentCar = currentCar;
        data.missionLevel = missionLevel;
        data.highestLevelStory = highestLevelStory;
        data.highestLevelCareer = highestLevelCareer;
        data.steeringType = steeringType;
        data.tutorialCompleted = tutorialCompleted;
        data.cars = playerCars;
        PlayerPrefs.SetString("GameData", JsonUtility.ToJson(data));
        PlayerPrefs.SetInt("Gold", Gold);
    }

    /// <summary>
    /// One car of each type in garage order, the first bought and current.
    /// </summary>
    static GameData NewGame()
    {
        GameData data = new GameData();
        data.cars = new PlayerCar[5];
        for (int i = 0; i < data.cars.Length; i++)
        {
            data.cars[i] = new PlayerCar();
            data.cars[i].type = (CarType)i;
            data.cars[i].price = i * 5000;
            data.cars[i].bought = i == 0;
            data.cars[i].current = i == 0;
        }
        return data;
    }
}
