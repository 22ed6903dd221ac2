/*
 * Button handler that starts camera capture through CameraCaptureUI and then hides its own game
 * object.
 */
using UnityEngine;
using Tastybits.CamCap;

public class StartCamera : MonoBehaviour
{
	private static System.Action<bool> bex;

	public void StartCameraClick () 
	{
		CameraCaptureUI.instance.SetActiveAndStartCapture(false, ok =>
		{
		});
		
		gameObject.SetActive(false);
	}

}
