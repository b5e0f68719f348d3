/// <summary>
/// The game mode. FreeRide is the older name of Story and has the same value.
/// </summary>
public enum GameRegime
{
    Story,
    Career,
    FreeRide = Story
}
