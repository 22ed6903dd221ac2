/*
 * Shows the result of a catch in a single modal window. Show ignores a call while one is already
 * open. OnShow looks up the creature by the artikul id in the parameters and fills in the title,
 * icon, owned count and essential gained. OK hides the window and shows the map screen.
 */
using System.IO;
using engine.unity;
using UnityEngine;

public class CatchResultWindowParameters : WindowShowParameters
{
    /// <summary>
    /// An artikul id, used both to find the creature's data and to count the user's copies of that
    /// artikul.
    /// </summary>
    public int PokemonId;
    public int essentialCount;
}

/// <summary>
/// The caught creature and the essential it brought; OK goes back to the map.
/// </summary>
[GameWindowParams(BaseGameWindowType.CatchResultWindow)]
public class CatchResultWindow : BaseGameWindow
{
    public UILabel title;
    public UITexture icon;
    public UILabel countLabel;
    public UILabel essentialLabel;

    private static CatchResultWindow _instance = null;

    public static CatchResultWindow Get
    {
        get { return _instance; }
    }

    public static void Show(CatchResultWindowParameters prms)
    {
        if (_instance != null)
        {
            return;
        }

        var window = BaseWindow.Load<CatchResultWindow>("CatchResultWindow");
        window.Params.needFader = true;
        window.Params.allowTouchOutside = false;
        window.Params.isModal = true;
        window.Params.queueType = WindowQueue.Type.New;
        window.InternalShow(prms);
    }

    public override void OnShow()
    {
        base.OnShow();
        _instance = this;

        var prms = ShowParams as CatchResultWindowParameters;
        var monData = ArtikulController.Get.GetPixelMonDataByArtikulId(prms.PokemonId);
        title.text = LocalizationManager.GetTranslate(monData.title);
        // Loaded from Resources by iconName; if no such asset exists, Resources.Load returns null
        // and the icon has no texture.
        icon.mainTexture = Resources.Load(monData.iconName) as Texture;
        // The stored count at the time the window shows; for example, 3 owned gives "x3".
        countLabel.text = string.Format("x{0}", UserArtikulController.Get.GetUserArtikulCount(prms.PokemonId));
        essentialLabel.text = "+" + prms.essentialCount;
        SoundsController.Play(AudioEvent.POKEMON_RESULT_WINDOW);
    }

    public override void OnHide()
    {
        _instance = null;
        base.OnHide();
    }

    public void OnOkClick()
    {
        Hide();
        MapScreen.Get.Show();
    }
}
