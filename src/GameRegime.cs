/// <summary>
/// The game mode. FreeRide has Story's value, because GameManager.ChooseCar and
/// GarageMenu.ClickButtonBuy test FreeRide where the menu only ever sets Story.
/// </summary>
public enum GameRegime
{
    Story,
    Career,
    FreeRide = Story
}
