/*
 * In development builds only, reveals two labels showing the current mission level and game mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestUI : MonoBehaviour
{

    public Text lvl;
    public Text regime;

    public void Start()
    {
        if (Debug.isDebugBuild)
        {
            lvl.gameObject.SetActive(true);
            regime.gameObject.SetActive(true);

            lvl.text = "LEVEL:" + PlayerData.missionLevel;
            regime.text = "REGIME:" + PlayerData.GameRegime;
        }
    }
}
