using System;
using engine.unity;

/// <summary>
/// Show parameters for the deck window: the normal view or the fighter pick view.
/// </summary>
public class DeckWindowParams : WindowShowParameters
{
    public enum DeckWndType
    {
        COMMON,
        FIGHT
    }

    public DeckWindowParams.DeckWndType wndType;

    public System.Action okBtnCallback;

    public DeckWindowParams(DeckWindowParams.DeckWndType wndType_ = DeckWindowParams.DeckWndType.COMMON, System.Action okBtnCallback_ = null)
    {
        okBtnCallback = okBtnCallback_;
        wndType = wndType_;
    }
}
