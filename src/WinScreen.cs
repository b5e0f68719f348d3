using UnityEngine;
using UnityEngine.UI;

public class WinScreen : MonoBehaviour
{
    public Text rewardText;

    /// <summary>
    /// Shows the win panel with the reward.
    /// </summary>
    public void Show(int reward)
    {
        gameObject.SetActive(true);
        rewardText.text = reward.ToString();
    }
}
