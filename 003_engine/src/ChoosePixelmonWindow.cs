using System;
using System.Collections.Generic;
using engine.unity;
using UnityEngine;

/// <summary>
/// Who picks a fighter: the creatures already in the fight (they cannot be picked again) and what
/// to do with the pick.
/// </summary>
public class ChoosePixelmonWindowParams : WindowShowParameters
{
    public class FightData
    {
        public PixelMonData pixelMon;
    }

    public List<FightData> exceptionList = new List<FightData>();
    public Action<PixelMonData> onChoose;
}

/// <summary>
/// Picking a fighter: the user's creatures as deck cards in their fight mode; a tap on a card that
/// can fight hands its creature to onChoose and closes the window (DeckItem.OnMonClick).
/// </summary>
[GameWindowParams(BaseGameWindowType.ChoosePixelmonWindow)]
public class ChoosePixelmonWindow : BaseGameWindow
{
    public UITable Table;
    public GameObject deckItem;

    private static ChoosePixelmonWindow _instance = null;

    public static ChoosePixelmonWindow Get
    {
        get { return _instance; }
    }

    public static void Show(ChoosePixelmonWindowParams prms)
    {
        if (_instance != null)
        {
            return;
        }

        var window = BaseWindow.Load<ChoosePixelmonWindow>("ChoosePixelmonWindow");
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

        var prms = ShowParams as ChoosePixelmonWindowParams;
        NGUITools.SetActive(deckItem, false);
        foreach (var monData in UserPixelmonController.Get.GetUserPixelMons())
        {
            var item = NGUITools.AddChild(Table.gameObject, deckItem);
            NGUITools.SetActive(item, true);
            item.GetComponent<DeckItem>().SetData(monData, prms.onChoose, true);
        }
        Table.Reposition();
    }

    public override void OnHide()
    {
        _instance = null;
        base.OnHide();
    }

    public void OnCloseClick()
    {
        Hide();
    }
}
