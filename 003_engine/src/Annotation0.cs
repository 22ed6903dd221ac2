/*
 * Places one UI arrow over each creature in MapUnitsController's ListPixelmon. Awake clones a
 * hidden template once per creature and pairs each creature with its arrow, and Update moves every
 * arrow to its creature's projected screen point. The pairs are built only once, so creatures
 * listed later get no arrow.
 */
using UnityEngine;
using System.Collections.Generic;

public class Annotation0 : MonoBehaviour
{
	public GameObject arrowTemplate;
	
	private Camera _playerCamera;
	private float _screenAspect;
	private Vector3 _centerScreen;
	private List<KeyValuePair<Transform, Transform>> _monsAndArrows = new List<KeyValuePair<Transform, Transform>>(20);

	
	private void Awake ()
	{
		Init ();
	}
	
	
	private void OnDestroy ()
	{
		_monsAndArrows.Clear ();
	}
	
	
	private void Update ()
	{
		SynchronizationArrows ();
	}


	private void Init ()
	{
		PlayerComponents pComponents = engine.unity.MonoSingleton<MapUnitsController>.Get.MyPlayer.GetComponent<PlayerComponents>();
		this._playerCamera = pComponents.PlayerCameraController.PlayerCamera;
		this._screenAspect = pComponents.playerControlController.SharedData.screenAspect;
		this._centerScreen = pComponents.playerControlController.SharedData.centerScreen;
		// Hides the template itself so that only its clones appear.
		NGUITools.SetActive (arrowTemplate.gameObject, false);

		List<Transform> mons = engine.unity.MonoSingleton<MapUnitsController>.Get.ListPixelmon;
		for (int i = 0; i < mons.Count; i++) {
			Transform arrow = NGUITools.AddChild (gameObject, arrowTemplate).GetComponent<Transform>();
			NGUITools.SetActive (arrow.gameObject, true);
			_monsAndArrows.Add (new KeyValuePair<Transform, Transform>(mons[i], arrow));
		}
	}


	private void SynchronizationArrows ()
	{
		for (int i = 0; i < _monsAndArrows.Count; i++) {
			var kvp = _monsAndArrows[i];
			var mon = kvp.Key;
			var arrow = kvp.Value;
			var pos = _playerCamera.WorldToScreenPoint (mon.position);
			pos.z = 0f;
			pos *= _screenAspect; 
			// The point is scaled, then shifted. With aspect 1 and centerScreen (480,270,0),
			// screen point (480,270) lands at local (0,0).
			pos -= _centerScreen; 
			arrow.localPosition = pos;
		}
	}
}
