/*
 * Holds inspector help data; a context menu item clears the Locked flag.
 */
using UnityEngine;

public class CFX_InspectorHelp : MonoBehaviour {
    [ContextMenu ("Unlock editing")]
    void Unlock() {
        Locked = false;
    }

    public string Title;
    public string HelpText;
    public int MsgType;
    public bool Locked;
}
