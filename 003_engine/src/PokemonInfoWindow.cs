/*
 * Shows one creature card at a time, modal with a fader and with allowTouchOutside on. OnShow
 * fills it from the artikul id in the params, using static data, level data, saved HP and the
 * owned count. The upgrade button, shown only with canUpgrade, hides this card and opens the
 * evolution window for the same id.
 */
using engine.unity;
using UnityEngine;

/// <summary>
/// One creature's card in full: level, HP, combat power and the count toward training; with
/// canUpgrade the evolution window opens from here.
/// </summary>
[GameWindowParams(BaseGameWindowType.PokemonInfoWindow)]
public class PokemonInfoWindow : BaseGameWindow
{
    public UILabel title;
    public UITexture icon;
    public UILabel levelLabel;
    public UILabel hpLabel;
    public UILabel cpLabel;
    public UILabel countLabel;
    public UIButton upgradeBtn;

    private static PokemonInfoWindow _instance = null;

    public static PokemonInfoWindow Get
    {
        get { return _instance; }
    }

    public static void Show(PokemonInfoWindowParams prms)
    {
        if (_instance != null)
        {
            return;
        }

        var window = BaseWindow.Load<PokemonInfoWindow>("PokemonInfoWindow");
        window.Params.needFader = true;
        window.Params.allowTouchOutside = true;
        window.Params.isModal = true;
        window.Params.queueType = WindowQueue.Type.New;
        window.InternalShow(prms);
    }

    public override void OnShow()
    {
        base.OnShow();
        _instance = this;

        var prms = ShowParams as PokemonInfoWindowParams;
        var monData = ArtikulController.Get.GetPixelMonDataByArtikulId(prms.id);
        // Level data passed in the params is shown instead of the creature's current level.
        var levelData = prms.levelData ?? UserPixelmonController.Get.GetCurrentLevelPixelmon(prms.id);
        title.text = LocalizationManager.GetTranslate(monData.title);
        icon.mainTexture = Resources.Load(monData.iconName) as Texture;
        levelLabel.text = levelData.level.ToString();
        // Shows the saved HP against the level's HP, for example 35/50.
        hpLabel.text = string.Format("{0}/{1}", UserPixelmonController.Get.GetSavedPixelmonHP(prms.id), levelData.hp);
        cpLabel.text = levelData.combatPower.ToString();
        countLabel.text = string.Format("x{0}/{1}", UserArtikulController.Get.GetUserArtikulCount(prms.id), levelData.monCount);
        upgradeBtn.gameObject.SetActive(prms.canUpgrade);
    }

    public override void OnHide()
    {
        _instance = null;
        base.OnHide();
    }

    public void OnUpgradeClick()
    {
        // ShowParams is read before Hide, and the id then goes on to the evolution window.
        var prms = ShowParams as PokemonInfoWindowParams;
        Hide();
        PokemonEvolutionWindow.Show(new PokemonEvolutionWindowParams { id = prms.id });
    }

    public void OnCloseClick()
    {
        Hide();
    }
}
