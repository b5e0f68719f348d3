/*
 * Drives the menu scene through story and career modes, level buttons, the garage and saved data,
 * and checks what each click leaves on screen and in PlayerData. Menu writes the saved highest
 * levels before loading the scene, so the loaded menu starts from them. The garage only opens from
 * a level button, so garage tests click a mode, then a level, then Left, Right, Buy or GO. Gold,
 * cars and progress live in shared PlayerData state, so each test sets what it needs before
 * building the menu.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Saves the given highest levels first so the freshly loaded scene starts from them, and steps
    /// once before the controller is looked up by name.
    /// </summary>
    static MenuController Menu(int highestStory = 0, int highestCareer = 0)
    {
        PlayerData.highestLevelStory = highestStory;
        PlayerData.highestLevelCareer = highestCareer;
        PlayerData.instance.SaveData();
        Load("menu");
        Step();
        return Scenes.Find<MenuController>("Menu");
    }

    static bool[] Open(MenuController menu)
    {
        // A level counts as open when its button is interactable and the Image on its second child
        // is hidden; only the first four buttons are compared.
        return menu.lvl_buttons.Take(4).Select(b => b.interactable && !b.transform.GetChild(1).GetComponent<Image>().enabled).ToArray();
    }

    [Fact]
    public void ModeOpensLevelsUpToItsSavedHighestLevel()
    {
        // Story is saved as 0, yet the test expects level 1 open and highestLevelStory raised to
        // 1. Career at 3 opens exactly the first three buttons.
        MenuController menu = Menu(0, 3);
        Scenes.Click("Story");
        Assert.Equal(new[] { true, false, false, false }, Open(menu));
        Assert.Equal(1, PlayerData.highestLevelStory);
        Scenes.Click("Career");
        Assert.Equal(GameRegime.Career, PlayerData.GameRegime);
        Assert.Equal(new[] { true, true, true, false }, Open(menu));
        // An open level also shows the lvl_opened sprite and its number text.
        Assert.Same(menu.lvl_opened, menu.lvl_buttons[2].GetComponent<Image>().sprite);
        Assert.True(menu.lvl_buttons[2].GetComponentInChildren<Text>().enabled);
    }

    [Fact]
    public void DevelopmentBuildOpensThirtyLevels()
    {
        // With a debug build, every career button is interactable even though both saved levels
        // are 0.
        Debug.isDebugBuild = true;
        MenuController menu = Menu();
        Scenes.Click("Career");
        Assert.All(menu.lvl_buttons, b => Assert.True(b.interactable));
    }

    [Fact]
    public void StoryLevelFixesItsTruckAndHidesTheArrows()
    {
        // Story progress of 21 makes Level4 and Level21 clickable. Both pin the current car to one
        // type, so the garage hides its arrows and shows only that car.
        MenuController menu = Menu(21);
        Scenes.Click("Story");
        Scenes.Click("Level4");
        Assert.True(menu.garage.activeSelf);
        Assert.False(menu.gm.LeftButton.gameObject.activeSelf);
        Assert.False(menu.gm.RightButton.gameObject.activeSelf);
        Assert.True(menu.gm.CarList[(int)CarType.Ural].activeSelf);
        Assert.Equal(CarType.Ural, PlayerData.instance.GetCurrentCar().type);
        Scenes.Click("Level21");
        Assert.Equal(CarType.Ural, menu.carType);
        // SetCarType rejects a name that is not a CarType value with ArgumentException.
        Assert.Throws<ArgumentException>(() => menu.SetCarType("Volvo"));
    }

    [Fact]
    public void CareerLevelOpensTheFullGarage()
    {
        MenuController menu = Menu();
        Scenes.Click("Career");
        Scenes.Click("Level1");
        Assert.True(menu.gm.LeftButton.gameObject.activeSelf);
        Assert.True(menu.gm.RightButton.gameObject.activeSelf);
    }

    [Fact]
    public void GarageShowsEachCarAndMarksItCurrent()
    {
        // Car 2 is made current and car 1 upgraded before loading, so the garage must open on car
        // 2 and show car 1's stats when stepped to.
        PlayerData.instance.playerCars[0].current = false;
        PlayerData.instance.playerCars[2].current = true;
        PlayerData.instance.playerCars[1].EngineUpgrade = 3;
        PlayerData.instance.playerCars[1].BrakeUpgrade = 1;
        PlayerData.instance.playerCars[1].SteerUpgrade = 1;
        MenuController menu = Menu();
        GarageMenu garage = menu.gm;
        Scenes.Click("Career");
        Scenes.Click("Level1");
        Step();
        Assert.True(garage.CarList[2].activeSelf);
        Scenes.Click("Right");
        Assert.Equal(CarType.Kraz, PlayerData.instance.GetCurrentCar().type);
        Scenes.Click("Left");
        Scenes.Click("Left");
        // The path is Right to car 3, then Left twice back to car 1. Car 1 is unbought, so it
        // shows its 5000 price with the coin icon, yet it still becomes PlayerData.currentCar.
        Assert.Equal("5000", garage.CostText.text);
        Assert.True(garage.CoinSpriteImage.enabled);
        Assert.Equal("SPEED: 79", garage.EngineText.text);
        Assert.Equal("BREAKS: 3", garage.BreaksText.text);
        Assert.Equal("TIRES 3", garage.TiresText.text);
        Assert.True(garage.CarList[1].activeSelf);
        Assert.False(garage.CarList[2].activeSelf);
        Assert.Equal(1, PlayerData.currentCar);
        Scenes.Click("Left");
        // Car 0 is owned, so the cost label turns into the GO text with the coin hidden, and Left
        // is disabled at the first car. Five Rights stop at car 4 with Right disabled.
        Assert.Equal("GO     ", garage.CostText.text);
        Assert.False(garage.CoinSpriteImage.enabled);
        Assert.False(garage.LeftButton.interactable);
        Assert.Equal("SPEED: 60", garage.EngineText.text);
        for (int i = 0; i < 5; i++)
        {
            Scenes.Click("Right");
        }
        Assert.Equal(4, garage.numberCar);
        Assert.False(garage.RightButton.interactable);
    }

    [Fact]
    public void BuyingNeedsTheGoldThenGoStartsTheLevel()
    {
        Menu();
        Scenes.Click("Career");
        Scenes.Click("Level1");
        Step();
        Scenes.Click("Right");
        // With 0 gold, Buy changes nothing. With 6000, car 1 costs 5000 and leaves 1000. A third
        // press on the now owned car acts as GO and loads the game scene with mission 1 and that
        // car.
        Scenes.Click("Buy");
        Assert.False(PlayerData.instance.playerCars[1].bought);
        Assert.Equal(0, PlayerData.Gold);
        PlayerData.Gold = 6000;
        Scenes.Click("Buy");
        Assert.True(PlayerData.instance.playerCars[1].bought);
        Assert.Equal(1000, PlayerData.Gold);
        Scenes.Click("Buy");
        Step();
        Assert.Equal("game", Application.loadedLevelName);
        Assert.Equal(1, PlayerData.missionLevel);
        Assert.Equal(CarType.Zil, GameManager.instance.playerCar.type);
        // Reloading proves the purchase and the gold were written to storage, not only held in
        // memory.
        PlayerData.instance.LoadData();
        Assert.True(PlayerData.instance.playerCars[1].bought);
        Assert.Equal(1000, PlayerData.Gold);
    }

    [Fact]
    public void CheatInDevelopmentBuildsAndRewardedVideoAddGold()
    {
        MenuController menu = Menu();
        Scenes.Click("Career");
        Scenes.Click("Level1");
        // The cheat button stays hidden outside a debug build. After switching the flag, the
        // garage is toggled off and on so the check follows a fresh activation. Cheat plus the
        // rewarded video take gold from 0 to 11000, and MoneyText shows the same figure.
        Assert.False(menu.gm.cheatButton.activeSelf);
        Debug.isDebugBuild = true;
        menu.garage.SetActive(false);
        menu.garage.SetActive(true);
        Scenes.Click("Cheat");
        Scenes.Click("WatchAd");
        Assert.Equal(11000, PlayerData.Gold);
        Assert.Equal("11000", menu.gm.MoneyText.text);
    }

    [Fact]
    public void SaveKeepsProgressAndClearEmptiesIt()
    {
        PlayerData.Gold = 250;
        PlayerData.highestLevelStory = 4;
        PlayerData.highestLevelCareer = 2;
        PlayerData.steeringType = 3;
        PlayerData.instance.TutorialCompleted();
        PlayerData.instance.playerCars[2].bought = true;
        PlayerData.instance.SaveData();
        PlayerData.Gold = 0;
        // Zeroing everything before LoadData makes the asserts prove the values came back from
        // storage; TutorialCompleted is read back as 1.
        PlayerData.highestLevelStory = PlayerData.highestLevelCareer = PlayerData.steeringType = PlayerData.tutorialCompleted = 0;
        PlayerData.instance.LoadData();
        Assert.Equal(new[] { 250, 4, 2, 3, 1 }, new[] { PlayerData.Gold, PlayerData.highestLevelStory, PlayerData.highestLevelCareer, PlayerData.steeringType, PlayerData.tutorialCompleted });
        Assert.True(PlayerData.instance.playerCars[2].bought);

        // ClearData resets the saved data to defaults: no gold, no story progress, only car 0
        // owned, and CarType.UAZ current.
        Menu(4).ClearData();
        PlayerData.instance.LoadData();
        Assert.Equal(0, PlayerData.Gold);
        Assert.Equal(0, PlayerData.highestLevelStory);
        Assert.Equal(new[] { true, false, false, false, false }, PlayerData.instance.playerCars.Select(c => c.bought));
        Assert.Equal(CarType.UAZ, PlayerData.instance.GetCurrentCar().type);
    }
}
