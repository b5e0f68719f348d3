/// <summary>
/// What a task asks to be carried.
/// </summary>
public enum ItemType
{
    No,
    Tree,
    LogDelivery,
    BarrelDelivery
}
