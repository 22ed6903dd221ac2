/*
 * Holds scene references for the catch screen; on Start it scales the background to screen height.
 */
using UnityEngine;
using UnityEngine.UI;

public class PokemonCatchField : MonoBehaviour
{
	public PokemonCatchPokeball pokeball;

	public GameObject bkg;

	public GameObject cameraCaptureUI;

	public GameObject pokemonCatchAnimationSuccess;

	public GameObject pokemonCatchAnimationFail;

	public Camera myCamera;

	public GameObject fakeCamera;

	public GameObject pokemonContainer;

	public GameObject testSphere;

	public RawImage photo;

	public GameObject GreenCircle;

	public GameObject WhiteCircle;

	public Canvas circleCanvas;

	public GameObject pokemonEscapeAnimation;

	public GameObject appleAnimation;

	public GameObject pike;

	public GameObject goldBarDestroyAnim;

	private void Start()
	{
		// 1920 pixels is scale 1, so a 1080-pixel screen gives 0.5625.
		float scale = Screen.height / 1920f;
		bkg.transform.localScale = Vector3.one * scale;
	}
}
