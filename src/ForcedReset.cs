using UnityEngine;

/// <summary>
/// Unity adds a GUITexture when this is attached and blocks its removal.
/// </summary>
[RequireComponent (typeof (GUITexture))]
public class ForcedReset : MonoBehaviour
{
	// This script is used to completely reset the current scene if the user presses
	// the Reset button.
	
	
	#region Unity event functions
	
	
	// Update is called once per frame
	private void Update()
	{
		// if the user has pressed reset, then reload the currently loaded level
		if (UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButtonDown("ResetObject")) {
			// The load is asynchronous, so another press can start a second reload.
			Application.LoadLevelAsync(Application.loadedLevelName);
		}
	}
	
	
	#endregion
}
