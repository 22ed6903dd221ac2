/*
 * Fills the evolution window from the creature id in the params. It uses the current and next
 * level data from UserPixelmonController and the creature's static data from ArtikulController for
 * the before and after cards, the stat comparison and the cost on the button. The properties look
 * the data up again on every read. The evolve button trains the creature and closes the window
 * only when training succeeds.
 */
using engine.unity;
using UnityEngine;

/// <summary>
/// The creature to evolve: its current level goes to the next one.
/// </summary>
public class PokemonEvolutionWindowParams : WindowShowParameters
{
	/// <summary>
	/// The artikul id used for every lookup in this window.
	/// </summary>
	public int id;
}

/// <summary>
/// The second half of the evolution window (the first is PokemonEvolutionWindows.cs): the creature
/// now, the creature after evolving, and what the evolution costs.
/// </summary>
public partial class PokemonEvolutionWindow
{
	private PixelmonLevelData FromLevel
	{
		get { return UserPixelmonController.Get.GetCurrentLevelPixelmon(_prms.id); }
	}

	private PixelmonLevelData ToLevel
	{
		// At the top level, where no next level exists, the current level is used, so both columns
		// show the same numbers.
		get { return UserPixelmonController.Get.GetPixelmonLevelByLevel(_prms.id, FromLevel.level + 1) ?? FromLevel; }
	}

	private PixelMonData MonData
	{
		get { return ArtikulController.Get.GetPixelMonDataByArtikulId(_prms.id); }
	}

	private void InitFromPokemonParameters()
	{
		var monData = MonData;
		pokemonFromTitleLabel.text = LocalizationManager.GetTranslate(monData.title);
		pokemonFromRarityTitleLabel.text = LocalizationManager.GetTranslate(string.Format("rarity_type_{0}", monData.rarityType));
		pokemonFromRarityLevelLabel.text = FromLevel.level.ToString();
		pokemonFromRariryCubeSprite.spriteName = RarityCubeSprite(monData.rarityType);
		// Shows the owned count against the count the current level needs, for example x7/10 with
		// 7 owned and 10 needed.
		pokemonFromCountLabel.text = string.Format("x{0}/{1}", UserArtikulController.Get.GetUserArtikulCount(_prms.id), FromLevel.monCount);
		pokemonFromTexture.mainTexture = Resources.Load(monData.iconName) as Texture;
		pokemonFromElementSprite.spriteName = monData.ElementType.ToString();
	}

	private void InitToPokemonParameters()
	{
		var monData = MonData;
		pokemonTitleLabel.text = LocalizationManager.GetTranslate(monData.title);
		// Copied from the before card, as are the texture and element sprite below, so
		// InitFromPokemonParameters must run first.
		pokemonRarityTitleLabel.text = pokemonFromRarityTitleLabel.text;
		pokemonRarityLevelLabel.text = ToLevel.level.ToString();
		pokemonRariryCubeSprite.spriteName = RarityCubeSprite(monData.rarityType);
		pokemonTexture.mainTexture = pokemonFromTexture.mainTexture;
		pokemonElementSprite.spriteName = pokemonFromElementSprite.spriteName;
	}

	private void InitEvolutionPokemonParameters()
	{
		pokemonHealthParamTitleLabel.text = LocalizationManager.GetTranslate("ui.evolution.health");
		pokemonHealthParamCurrValueLabel.text = FromLevel.hp.ToString();
		pokemonHealthParamEvolValueLabel.text = ToLevel.hp.ToString();

		pokemonDamageParamTitleLabel.text = LocalizationManager.GetTranslate("ui.evolution.cp");
		pokemonDamageParamCurrValueLabel.text = FromLevel.combatPower.ToString();
		pokemonDamageParamEvolValueLabel.text = ToLevel.combatPower.ToString();

		pokemonAbilityParamSprite.spriteName = MonData.ElementType.ToString();
		pokemonAbilityParamTitleLabel.text = LocalizationManager.GetTranslate("ui.evolution.level");
		pokemonAbilityParamCurrValueLabel.text = FromLevel.level.ToString();
		pokemonAbilityParamEvolValueLabel.text = ToLevel.level.ToString();
	}

	private void InitEvolutionButton()
	{
		evolButtonTitleLabel.text = LocalizationManager.GetTranslate("ui.btn.evolution");
		// The cost shown is the current level's monCount and essentialCount.
		evolButtonCandyLabel.text = FromLevel.monCount.ToString();
		evolButtonEssentialLabel.text = FromLevel.essentialCount.ToString();
	}

	private void InitCloseButton()
	{
		closeButtonTitle.text = LocalizationManager.GetTranslate("ui.btn.close");
	}

	public void OnEvolutionClick()
	{
		// When TrainPixelmon returns false, the window stays open.
		if (UserPixelmonController.Get.TrainPixelmon(_prms.id))
			Hide();
	}

	public void OnCloseClick()
	{
		Hide();
	}

	private static string RarityCubeSprite(RarityType rarityType)
	{
		// A rarity named Rare gives LVLcube_rare; ToLowerInvariant keeps the sprite name
		// independent of the device's culture.
		return string.Format("LVLcube_{0}", rarityType.ToString().ToLowerInvariant());
	}
}
