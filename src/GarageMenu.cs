/*
 * Runs the garage screen, where the player browses cars, reads their stats, and buys or picks one.
 * OnEnable switches to the garage camera, finds the saved current car and shows it. The arrow
 * buttons change numberCar, and ShowSelectCar redraws the screen. ShowSelectCar also calls
 * SetCurrentCar, so whichever car is being viewed becomes the current car in
 * PlayerData.playerCars. ClickButtonBuy either spends gold to buy the car, or saves and starts the
 * game. CarList, SpeedList and KList are indexed by the same number as playerCars.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GarageMenu : MonoBehaviour
{
    public Text MoneyText;
    public Text CostText;
    public Text EngineText; //Скорость
    public Text BreaksText; //Тормоза
    public Text TiresText;  //Сцепление

    /// <summary>
    /// Стрелки для перемещения между автомобилями.
    /// </summary>
    public Button LeftButton;
    public Button RightButton;
    public GameObject cheatButton;

    public Image CoinSpriteImage;

    public GameObject CameraGameObject; //Камера на самом прогоне
    public GameObject MainCamera; //Основная камера

    /// <summary>
    /// Список моделек автомобилей.
    /// </summary>
    public List<GameObject> CarList;
    
    /// <summary>
    /// Настройки параметров мащин.
    /// </summary>
    public List<float> SpeedList;
    public List<float> KList;
    public List<int> CostList;

    /// <summary>
    /// An index into playerCars, CarList, SpeedList and KList at the same time.
    /// </summary>
    public int numberCar;   //Текущий автомобиль
    /// <summary>
    /// OnEnable runs before Start on the first activation, so the value set in OnEnable is the one
    /// ShowSelectCar uses first.
    /// </summary>
    private int countCar;   //Общее количество автомобилей
    /// <summary>
    /// Reset by SetCurrentCar. It is null when the index matches no car.
    /// </summary>
    private PlayerCar playerCurrentCar;
    private MenuController menu;

    void Start()
    {
        countCar = PlayerData.instance.playerCars.Length;
        // May be null; ClickButtonBuy checks it before starting the game.
        menu = FindObjectOfType<MenuController>();
    }   

    private void OnEnable()
    {
        Debug.Log("enable");
        // The gold cheat button is visible only in debug builds.
        cheatButton.SetActive(Debug.isDebugBuild);
        if (CameraGameObject != null)
        {
            CameraGameObject.SetActive(true);
        }

        if (MainCamera != null)
        {
            MainCamera.SetActive(false);
        }
        countCar = PlayerData.instance.playerCars.Length;
        // Restores the saved selection before drawing, so the garage opens on the car used last.
        SetInitialCarNumber();
        SetCurrentCar(numberCar);
        ShowSelectCar();
    }
   

    private void OnDisable()
    {
        if (MainCamera != null)
        {
            MainCamera.SetActive(true);
        }

        if (CameraGameObject != null)
        {
            CameraGameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Переключает автомобиль
    /// </summary>
    public void ClickButtonArrow(int direction)
    {
        // 0 moves left and any other value moves right. No bounds check is done here; the arrow
        // buttons being disabled at each end keeps the index in range.
        if (direction == 0)
        {
            numberCar--;
        }
        else
        {
            numberCar++;
        }

        ShowSelectCar();
    }

    /// <summary>
    /// Выводит все данные про автомобиль на экран
    /// </summary>
    public void ShowSelectCar()
    {
        // For example, with 3 cars, index 0 disables the left arrow and index 2 disables the right
        // arrow.
        LeftButton.interactable = numberCar > 0;
        RightButton.interactable = numberCar < countCar - 1;

        // Just browsing to a car makes it the current car in memory. That is written to disk only
        // when ClickButtonBuy saves.
        SetCurrentCar(numberCar);
        foreach (var car in CarList)
        {
            car.SetActive(false);
        }

        CarList[numberCar].SetActive(true);

        MoneyText.text = PlayerData.Gold.ToString();
        // A price is shown only for an unbought car in Career; otherwise the button reads "GO",
        // and FreeRide always shows "GO".
        if (!playerCurrentCar.bought && PlayerData.GameRegime == GameRegime.Career)
        {
            CostText.text = playerCurrentCar.price.ToString();
            CoinSpriteImage.enabled = true;
        }
        else
        {
            CostText.text = "GO     ";
            CoinSpriteImage.enabled = false;
        }

        // For example, base speed 100, K 5 and EngineUpgrade 2 show 100 + 2·5·2 = 120.
        // BrakeUpgrade 1 shows (1+1)·5 = 10.
        EngineText.text = "SPEED: " + (SpeedList[numberCar] + playerCurrentCar.EngineUpgrade * KList[numberCar] * 2);
        BreaksText.text = "BREAKS: " + (playerCurrentCar.BrakeUpgrade + 1) * KList[numberCar];
        TiresText.text = "TIRES " + (playerCurrentCar.SteerUpgrade + 1) * KList[numberCar];
    }

    /// <summary>
    /// только при загрузке - выбирает автомобиль из сохранения или устанавливает стартовый автомобиль (№0)
    /// </summary>
    private void SetInitialCarNumber()
    {
        // -1 means not found. If several cars are flagged current, the first one wins. If none is,
        // car 0 becomes current, so playerCars must not be empty.
        numberCar = -1;

        for (int i = 0; i < PlayerData.instance.playerCars.Length; i++)
        {
            if (PlayerData.instance.playerCars[i].current)
            {
                numberCar = i; //this car is the current one
                break;
            }
        }

        if (numberCar == -1)
        {
            numberCar = 0;
            PlayerData.instance.playerCars[0].current = true; //the base car becomes current
        }
    }

    /// <summary>
    /// Определяем автомобиль и его характеристики
    /// </summary>
    /// <param name="carNumber"></param>
    public void SetCurrentCar(int carNumber)
    {
        // For an index in range, exactly one car ends up flagged current. For an index out of
        // range, every flag is cleared and playerCurrentCar stays null.
        playerCurrentCar = null;
        for (int i = 0; i < PlayerData.instance.playerCars.Length; i++)
        {
            if (i == carNumber)
            {
                playerCurrentCar = PlayerData.instance.playerCars[i];
                PlayerData.instance.playerCars[i].current = true;
            }
            else
            {
                PlayerData.instance.playerCars[i].current = false;
            }
        }
    }

    /// <summary>
    /// Кнопка EnterButton, кнопка для покупки/выбора автомобиля
    /// </summary>
    public void ClickButtonBuy()
    {
        // FreeRide lets any car be driven. Saving first keeps the chosen car's current flag for
        // the game scene.
        if (playerCurrentCar.bought || PlayerData.GameRegime == GameRegime.FreeRide)
        {
            if (menu)
            {
                PlayerData.instance.SaveData();
                menu.StartGame();
            }
        }
        else
        {
            // When there is not enough gold, nothing happens. After a purchase, the redraw shows
            // "GO" and the new balance; the purchase is not saved here.
            if (PlayerData.Gold >= playerCurrentCar.price)
            {
                playerCurrentCar.bought = true;
                PlayerData.Gold -= playerCurrentCar.price;
                ShowSelectCar();
            }
        }
    }

    /// <summary>
    /// Cheat button to gain a big amount of gold
    /// </summary>
    public void ClickButtonCheat()
    {
        PlayerData.Gold += 10000;
        MoneyText.text = PlayerData.Gold.ToString();
    }
    
    public void WacthAd()
    {
        // Passes Free as the callback that grants 1000 gold.
        SochoSdk.ShowVideoAd(Free);
    }

    public void Free()
    {
        PlayerData.Gold += 1000;
        MoneyText.text = PlayerData.Gold.ToString();
    }
}
