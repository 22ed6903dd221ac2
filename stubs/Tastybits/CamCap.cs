// Stand-in for Tastybits.CamCap (the device camera capture: CameraCaptureUI, CameraCaptureController):
// called members only. There is no camera here: starting a capture answers false (no camera started).
using System;
using UnityEngine;

namespace Tastybits.CamCap
{
	/// <summary>The capture's settings; all 0 while no camera runs.</summary>
	public class CameraCaptureController : MonoBehaviour
	{
		public int cameraFPS;
		public int cameraWidth;
		public int cameraHeight;
	}

	public class CameraCaptureUI : MonoBehaviour
	{
		public static CameraCaptureUI instance;

		public CameraCaptureController controller { get; private set; }

		/// <summary>Public: the game calls it by hand as well as Unity does.</summary>
		public void Awake()
		{
			instance = this;
			controller = GetComponent<CameraCaptureController>();
			if (controller == null) controller = gameObject.AddComponent<CameraCaptureController>();
		}

		/// <summary>Shows the capture and starts the camera; the callback gets false: no camera.</summary>
		public void SetActiveAndStartCapture(bool frontFacing, Action<bool> callback)
		{
			gameObject.SetActive(true);
			if (callback != null) callback(false);
		}

		/// <summary>Stops the camera; none is running.</summary>
		public void StopCamera() { }
	}
}
