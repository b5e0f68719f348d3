/// <summary>
/// One car of the garage as the save keeps it.
/// </summary>
[System.Serializable]
public class PlayerCar
{
    public CarType type;
    public int price;
    public bool bought;
    public bool current;

    public int EngineUpgrade;
    public int BrakeUpgrade;
    public int SteerUpgrade;
}
