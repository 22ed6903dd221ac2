using engine.unity;
using UnityEngine;

[ScreenParams(BaseGameScreenType.Deck)]
public class DeckScreen : BaseGameScreen
{
    private static DeckScreen _instance;

    private GameObject _deckUI;

    public static DeckScreen Get
    {
        // Created on first access, then shared.
        get { return _instance ?? (_instance = new DeckScreen()); }
    }

    public void Show()
    {
        // Returns early when already showing, so Show never pushes the screen twice.
        if (IsActive)
        {
            return;
        }
        ScreenController.Get.ShowScreen(_instance);
    }

    public override void Init()
    {
        base.Init();
        ShowDeckUI();
    }

    public override void Release()
    {
        // Undoes the load done in Init.
        DestroyDeckUI();
    }

    private void ShowDeckUI()
    {
        // The deck UI is the UIDeck window: shown through it, it lays the deck out, and its OK
        // returns to the map.
        UIDeck.Show(new DeckWindowParams(DeckWindowParams.DeckWndType.COMMON, () => MapScreen.Get.Show()));
        _deckUI = UIDeck.Get.gameObject;
    }

    private void DestroyDeckUI()
    {
        Object.Destroy(_deckUI);
    }
}
