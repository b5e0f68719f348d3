using UnityEngine;

/// <summary>
/// One car of a level: the object shown when it is chosen, its type, and the cargo shown for
/// delivery tasks.
/// </summary>
public class CarView : MonoBehaviour
{
    public GameObject view;
    public CarType type;
    public GameObject logs;
    public GameObject barrels;
}
