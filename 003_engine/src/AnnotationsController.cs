/*
 * Shows one annotation from a UI window. Show loads the window and enables the child at index
 * step, Awake hides every listed annotation, and pressing the window destroys it.
 */
using UnityEngine;
using System.Collections.Generic;

public sealed class AnnotationsController : MonoBehaviour
{
	public List<GameObject> _annotations = new List<GameObject>();
	
	
	private void Awake ()
	{
		for (int i = 0; i < _annotations.Count; i++) {
			NGUITools.SetActive (_annotations[i].gameObject, false);
		}
	}


	private void OnPress (bool isPressed)
	{
		Destroy (gameObject);
	}


	public static void Show (int step)
	{
		GameObject window = engine.unity.ScreenController.Get.LoadUI ("UIAnnotations", true);
		window.GetComponent<AnnotationsController>().InitStep (step);
	}


	public void InitStep (int step)
	{
		// A step past the list's end, or a null entry, leaves every annotation hidden.
		if (step >= _annotations.Count || _annotations[step] == null) {
			return;
		}
		NGUITools.SetActive (_annotations[step].gameObject, true);
	}
}
