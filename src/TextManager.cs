/*
 * Shows a message by switching on the text object and writing the string into its first child
 * Text; a null or empty string leaves the display as it is.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextManager : MonoBehaviour
{
    [SerializeField]
    private GameObject textObject;
    private Text textMessage;

    void Start()
    {
        textMessage = textObject.GetComponentInChildren<Text>();   
    }

    public void ShowText(string text)
    {
        if (string.IsNullOrEmpty(text))
            return;
        textObject.SetActive(true);
        textObject.GetComponentInChildren<Text>().text = text;
    }

}
