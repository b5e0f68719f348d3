/// <summary>
/// In garage order: the index of a car in the garage is its value.
/// </summary>
public enum CarType
{
    UAZ,
    Zil,
    Ural,
    Kraz,
    Maz
}
