using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns off steering wheel icon in steering styles where no buttons seen
/// </summary>
public class HideSteeringWheel : MonoBehaviour
{
    public Image steeringWheelImage;

    /// <summary>
    /// Only the icon's Image is switched; the GameObject and its input stay active.
    /// </summary>
    public void SetActive()
    {
        steeringWheelImage.enabled = true;
        
    }

    public void SetInactive()
    {
        steeringWheelImage.enabled = false;
        
    }
}
