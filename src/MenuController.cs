/*
 * Runs the level menu. The regime buttons set story or career mode, and OnSceneChonsen keeps the
 * chosen scene name and unlocks that mode's level buttons up to the saved highest level.
 * LoadLevel(int) only records which level was picked. OnLevelButtonClick then opens the garage:
 * story mode picks the level's fixed car and hides the garage UI, while career mode shows it.
 * StartGame saves the mode and level and loads the scene, so LoadLevel(int) and OnSceneChonsen
 * have to run before it.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuController : MonoBehaviour
{
    public Sprite lvl_opened;
    public Sprite lvl_completed;
    public Sprite lvl_blocked;
    public Button[] lvl_buttons;
    public GameObject levelsContainer;
    public GameObject garage;
    public GameObject[] garageUI;
    public GarageMenu gm;
    /// <summary>
    /// Set only by the public LoadLevel(int), and read by OnLevelButtonClick and StartGame.
    /// </summary>
    private int currentLevel;
    public CarType carType;
    public GameRegime gameRegime;
    public string levelName = string.Empty;

    /// <summary>
    /// Maps the car type to its garage index, 0 for UAZ through 4 for Maz; any other type leaves
    /// the garage selection unchanged.
    /// </summary>
    private void ForGarage()
    {
        switch (this.carType)
        {
            case CarType.UAZ:
                this.gm.numberCar = 0;
                this.gm.ShowSelectCar();
                return;
            case CarType.Zil:
                this.gm.numberCar = 1;
                this.gm.ShowSelectCar();
                return;
            case CarType.Ural:
                this.gm.numberCar = 2;
                this.gm.ShowSelectCar();
                return;
            case CarType.Kraz:
                this.gm.numberCar = 3;
                this.gm.ShowSelectCar();
                return;
            case CarType.Maz:
                this.gm.numberCar = 4;
                this.gm.ShowSelectCar();
                return;
            default:
                return;
        }
    }

    public void OnLevelButtonClick()
    {
        if (this.gameRegime == GameRegime.Story)
        {
            // Each story level has a fixed car, e.g. level 8 gives Maz and garage index 4; a level
            // outside 1 to 20 keeps the previous carType.
            switch (this.currentLevel)
            {
                case 1:
                    this.SetCarType("UAZ");
                    break;
                case 2:
                    this.SetCarType("Zil");
                    break;
                case 3:
                    this.SetCarType("Zil");
                    break;
                case 4:
                    this.SetCarType("Ural");
                    break;
                case 5:
                    this.SetCarType("Kraz");
                    break;
                case 6:
                    this.SetCarType("UAZ");
                    break;
                case 7:
                    this.SetCarType("UAZ");
                    break;
                case 8:
                    this.SetCarType("Maz");
                    break;
                case 9:
                    this.SetCarType("Maz");
                    break;
                case 10:
                    this.SetCarType("Zil");
                    break;
                case 11:
                    this.SetCarType("Ural");
                    break;
                case 12:
                    this.SetCarType("UAZ");
                    break;
                case 13:
                    this.SetCarType("Maz");
                    break;
                case 14:
                    this.SetCarType("Maz");
                    break;
                case 15:
                    this.SetCarType("Kraz");
                    break;
                case 16:
                    this.SetCarType("Kraz");
                    break;
                case 17:
                    this.SetCarType("Ural");
                    break;
                case 18:
                    this.SetCarType("UAZ");
                    break;
                case 19:
                    this.SetCarType("Maz");
                    break;
                case 20:
                    this.SetCarType("Zil");
                    break;
            }
            this.garage.SetActive(true);
            // Story mode hides every garageUI object; career mode below shows them all.
            for (int i = 0; i < this.garageUI.Length; i++)
            {
                this.garageUI[i].SetActive(false);
            }
            this.ForGarage();
            return;
        }
        this.garage.SetActive(true);
        for (int j = 0; j < this.garageUI.Length; j++)
        {
            this.garageUI[j].SetActive(true);
        }
    }

    public void SetGameRegimeCareer()
    {
        this.gameRegime = GameRegime.Career;
        PlayerData.GameRegime = this.gameRegime;
    }

    public void SetGameRegimeStory()
    {
        this.gameRegime = GameRegime.Story;
        PlayerData.GameRegime = this.gameRegime;
    }

    private void Start()
    {
        // Loads saved progress before any level buttons are unlocked from it.
        PlayerData.instance.LoadData();
    }

    public void OnSceneChonsen(string sceneName)
    {
        this.levelName = sceneName;
        if (this.gameRegime == GameRegime.Story)
        {
            this.OpenLevelsStory();
            return;
        }
        if (this.gameRegime == GameRegime.Career)
        {
            this.OpenLevelsCareer();
        }
    }

    public void OpenLevelsCareer()
    {
        int openedLevels;
        // Debug builds unlock 30 buttons, so lvl_buttons needs at least 30 entries there.
        if (Debug.isDebugBuild)
        {
            openedLevels = 30;
        }
        else
        {
            openedLevels = PlayerData.highestLevelCareer;
        }
        // Unlocking a button hides the Image on its second child and shows its Text; with
        // highestLevelCareer 3, buttons 0 to 2 unlock and button 2 gets the lvl_opened sprite.
        for (int i = 0; i < openedLevels; i++)
        {
            this.lvl_buttons[i].interactable = true;
            this.lvl_buttons[i].gameObject.transform.GetChild(1).GetComponent<Image>().enabled = false;
            this.lvl_buttons[i].GetComponentInChildren<Text>().enabled = true;
        }
        // A stored 0 is raised to 1 in PlayerData, so the index below is at least 0.
        if (PlayerData.highestLevelCareer - 1 < 0)
        {
            PlayerData.highestLevelCareer++;
        }
        this.lvl_buttons[PlayerData.highestLevelCareer - 1].interactable = true;
        this.lvl_buttons[PlayerData.highestLevelCareer - 1].GetComponent<Image>().sprite = this.lvl_opened;
        // Button 0's second-child Image is hidden and its Text shown in every case.
        this.lvl_buttons[0].gameObject.transform.GetChild(1).GetComponent<Image>().enabled = false;
        this.lvl_buttons[0].GetComponentInChildren<Text>().enabled = true;
    }

    /// <summary>
    /// Same steps as OpenLevelsCareer, driven by highestLevelStory.
    /// </summary>
    public void OpenLevelsStory()
    {
        int openedLevels;
        if (Debug.isDebugBuild)
        {
            openedLevels = 30;
        }
        else
        {
            openedLevels = PlayerData.highestLevelStory;
        }
        for (int i = 0; i < openedLevels; i++)
        {
            this.lvl_buttons[i].interactable = true;
            this.lvl_buttons[i].gameObject.transform.GetChild(1).GetComponent<Image>().enabled = false;
            this.lvl_buttons[i].GetComponentInChildren<Text>().enabled = true;
        }
        if (PlayerData.highestLevelStory - 1 < 0)
        {
            PlayerData.highestLevelStory++;
        }
        this.lvl_buttons[PlayerData.highestLevelStory - 1].interactable = true;
        this.lvl_buttons[PlayerData.highestLevelStory - 1].GetComponent<Image>().sprite = this.lvl_opened;
        this.lvl_buttons[0].gameObject.transform.GetChild(1).GetComponent<Image>().enabled = false;
        this.lvl_buttons[0].GetComponentInChildren<Text>().enabled = true;
    }

    public void SetCarType(string type)
    {
        // Enum.Parse is case-sensitive here and throws ArgumentException for a name that is not a
        // CarType member.
        this.carType = (CarType)Enum.Parse(typeof(CarType), type);
    }

    public void StartGame()
    {
        // Uses the currentLevel and levelName left by earlier calls to LoadLevel(int) and
        // OnSceneChonsen.
        this.LoadLevel(this.currentLevel, this.levelName);
    }

    public void LoadLevel(int lvl)
    {
        this.currentLevel = lvl;
    }

    /// <summary>
    /// Writes the mode and level into PlayerData and saves before the scene load replaces this
    /// menu.
    /// </summary>
    private void LoadLevel(int lvl, string scene)
    {
        PlayerData.GameRegime = this.gameRegime;
        PlayerData.missionLevel = lvl;
        PlayerData.instance.SaveData();
        SceneManager.LoadScene(scene);
    }

    /// <summary>
    /// Reachable from the component's context menu in the inspector; it deletes every PlayerPrefs
    /// key, not only the ones this menu uses.
    /// </summary>
    [ContextMenu("Clear")]
    public void ClearData()
    {
        PlayerPrefs.DeleteAll();
    }
}
