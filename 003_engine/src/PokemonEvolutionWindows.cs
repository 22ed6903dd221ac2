/*
 * Shows the evolution window for a pokemon as a single instance at a time, found through the
 * static Get and IsShowWindow. Show loads the prefab, sets its window options and hands the
 * parameters to InternalShow. OnShow then subscribes to user money changes, records the instance
 * and runs Init. Init reads the show parameters, refreshes money and fills each section of the
 * window in a fixed order. OnHide removes the subscription and clears the instance.
 */
using System;
using UnityEngine;
using engine.unity;

[GameWindowParams (BaseGameWindowType.GWT_POKEMON_EVOLUTION)]
public partial class PokemonEvolutionWindow : BaseGameWindow
{
	/// <summary>
	/// Labels for the player's essential and candy amounts, refreshed by UpdateMoneys.
	/// </summary>
	[Header("Money")]
	public UILabel essentialLabel;
	public UILabel candyLabel;
	
	[Header("From pokemon parameters")]
	public UILabel							pokemonFromTitleLabel;
	public UILabel							pokemonFromRarityTitleLabel;
	public UILabel							pokemonFromRarityLevelLabel;
	public UISprite							pokemonFromRariryCubeSprite;
	public UILabel							pokemonFromCountLabel;
	public UITexture						pokemonFromTexture;
	public UISprite							pokemonFromElementSprite;
	
	[Header("To pokemon parameters")]
	public UILabel 							pokemonTitleLabel;
	public UILabel 							pokemonRarityTitleLabel;
	public UILabel 							pokemonRarityLevelLabel;
	public UISprite							pokemonRariryCubeSprite;
	public UITexture						pokemonTexture;
	public UISprite							pokemonElementSprite;
	
	[Header("Pokemon evolution parameters")]
	public UILabel 							pokemonHealthParamTitleLabel;
	public UILabel 							pokemonHealthParamCurrValueLabel;
	public UILabel 							pokemonHealthParamEvolValueLabel;

	public UILabel 							pokemonDamageParamTitleLabel;
	public UILabel 							pokemonDamageParamCurrValueLabel;
	public UILabel 							pokemonDamageParamEvolValueLabel;

	public UISprite							pokemonAbilityParamSprite;
	public UILabel 							pokemonAbilityParamTitleLabel;
	public UILabel 							pokemonAbilityParamCurrValueLabel;
	public UILabel 							pokemonAbilityParamEvolValueLabel;
	
	[Header("Evolution button")]
	public UILabel 							evolButtonTitleLabel;
	public UILabel 							evolButtonCandyLabel;
	public UILabel 							evolButtonEssentialLabel;
	
	[Header("Close button")]
	public UILabel							closeButtonTitle;

	/// <summary>
	/// Show parameters cast in Init; null if Show was given another parameter type.
	/// </summary>
	private PokemonEvolutionWindowParams _prms;

	/// <summary>
	/// Set in OnShow and cleared in OnHide, so it is non-null only while the window is shown.
	/// </summary>
	private static PokemonEvolutionWindow _instance = null;
	//-------------------------------------------------------------------------

	public static PokemonEvolutionWindow Get
	{
		get {
			return _instance;
		}
	}

	public static bool IsShowWindow
	{
		get {
			// The instance may exist while IsShow is false, so both checks are needed.
			return _instance != null && _instance.IsShow;
		}
	}

	//-------------------------------------------------------------------------
	public static void Show(PokemonEvolutionWindowParams param)
	{
		// Unity's object-to-bool test: true while a live instance is recorded, so a second call
		// shows nothing.
		if (_instance)
		{
			return;
		}

		PokemonEvolutionWindow wnd = BaseWindow.Load<PokemonEvolutionWindow>("PokemonEvolutionWindow");

		// No fader behind the window and no closing by a touch outside it; the window opens in a
		// new queue.
		wnd.Params.needFader = false;
		wnd.Params.allowTouchOutside = false;
		wnd.Params.queueType = WindowQueue.Type.New;

		wnd.InternalShow(param);
	}

	/// <summary>
	/// Does nothing unless the window is both recorded and currently shown.
	/// </summary>
	public static void HideWindow()
	{
		if (!IsShowWindow)
		{
			return;
		}

		_instance.Hide();
	}

	//-------------------------------------------------------------------------
	public override void OnShow()
	{
		// Pairs with the Unsubscribe in OnHide so the money handler is not left registered after
		// the window hides.
		UserController.Subscribe<UserController.EventType>(UserController.EventType.USER_MONEY_CHANGED, UpdateMoneys);
		
		base.OnShow();
		
		// Recorded before Init, so code reached through Init already sees Get and IsShowWindow for
		// this window.
		_instance = this;

		Init();
	}
	//-------------------------------------------------------------------------
	
	public override void OnHide()
	{
		UserController.Unsubscribe<UserController.EventType>(UserController.EventType.USER_MONEY_CHANGED, UpdateMoneys);
		
		_instance = null;
		
		base.OnHide();
	}

	//-------------------------------------------------------------------------
	private void Init()
	{
		// Must run before the Init calls below, since they follow this read of the parameters.
		_prms = ShowParams as PokemonEvolutionWindowParams;

		UpdateMoneys();

		InitFromPokemonParameters();
		InitToPokemonParameters();
		InitEvolutionPokemonParameters();
		InitEvolutionButton();
		InitCloseButton();
	}

	//-------------------------------------------------------------------------
	private void UpdateMoneys(UserController.EventData args = null)
	{

	}
}
