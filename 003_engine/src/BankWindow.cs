using System.Collections.Generic;
using engine.integrations;
using engine.unity;
using UnityEngine;

/// <summary>
/// The bank: one BankItem a position of the bank table, under the table in the table's order.
/// Opened by the bank button of the map.
/// </summary>
[GameWindowParams(BaseGameWindowType.BankWindow)]
public class BankWindow : BaseGameWindow
{
    public UITable table;
    public BankItem itemTemplate;

    private static BankWindow _instance = null;
    public static BankWindow Get
    {
        get { return _instance; }
    }

    /// <summary>
    /// Ignored while an instance exists.
    /// </summary>
    public static void Show()
    {
        if (_instance)
            return;

        BankWindow wnd = BaseWindow.Load<BankWindow>("BankWindow");
        wnd.Params.needFader = true;
        wnd.Params.allowTouchOutside = false;
        wnd.Params.queueType = WindowQueue.Type.New;
        wnd.InternalShow(null);
    }

    public override void OnShow()
    {
        base.OnShow();
        _instance = this;

        NGUITools.SetActive(itemTemplate.gameObject, false);
        List<BankData> positions = BankStorageData.Get.GetValues();
        for (int i = 0; i < positions.Count; i++)
        {
            GameObject go = NGUITools.AddChild(table.gameObject, itemTemplate.gameObject);
            NGUITools.SetActive(go, true);
            // Positions are numbered from 1; the last one has no separating line.
            BankItem item = go.GetComponent<BankItem>();
            item.SetData(positions[i], i + 1, i < positions.Count - 1);
            item.RefreshLine();
        }
        table.Reposition();
    }

    public void OnAdsClick()
    {
        AdsController.Get.ShowAd(IntegrationEventAdPlace.BANK);
    }

    public override void OnHide()
    {
        _instance = null;
        base.OnHide();
    }
}
