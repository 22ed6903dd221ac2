/*
 * Modal deck window: static Show loads it once per opening with a fader and no outside touches.
 * OnShow runs Init to lay out the blocks and compute auto-scroll bounds, and OnHide clears the
 * shared static state before calling the OK callback. Move mode, started by SetMoveItem, turns the
 * OK button into cancel and shows only the first block; OnCloseDeck and CancelMove leave it.
 * ScrollTo sets a target that Update scrolls toward each frame until it lies between the bounds or
 * the user drags.
 */
using System;
using System.Collections.Generic;
using engine.unity;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Управление колодой покемонов - окно
/// </summary>
[GameWindowParams(BaseGameWindowType.UI_DECK)]
public class UIDeck : BaseGameWindow
{
    private static float TargetYTop;//верхняя граница экрана, для подвижки позиции покемона в колоде
    private static float TargetYBottom; //нижняя граница экрана, для подвижки позиции покемона в колоде
    public DeckItem moveItem;
    public UIScrollView scroll;
    public UITable Table;
    public GameObject[] tmpBlocks;
    public UIButton OkButton;
    public UILabel OkLabel;
        
    private Transform mTarget;//позиция покемона к которой идет подвижка

    private UIScrollOptimizator optimizator;

    private static UIDeck _instance;

    public static UIDeck Get
    {
        get { return _instance ?? (_instance = new UIDeck()); }
    }

    public static bool IsShowWindow
    {
        get { return _instance != null && _instance.IsShow; }
    }

    /// <summary>
    /// Static and cleared both when the window opens and when it hides, so it only lists items of
    /// the open window.
    /// </summary>
    public static List<DeckItem> monItems = new List<DeckItem>();
    public static DeckItem firstTrainItem = null;

    public static void Show(DeckWindowParams showParams)
    {
        // A second Show while a window exists is ignored.
        if (_instance != null)
        {
            return;
        }

        monItems.Clear();
        _instance = BaseWindow.Load("UIDeck") as UIDeck;
        _instance.Params.queueType = WindowQueue.Type.New;
        _instance.Params.needFader = true;
        _instance.Params.isModal = true;
        _instance.Params.allowTouchOutside = false;
        _instance.InternalShow(showParams);
    }

    public override void OnShow()
    {
        _instance = this;
        Init();
        base.OnShow();
    }

    public override void OnHide()
    {
        // Read before base.OnHide, and the callback runs last, after _instance is cleared, so the
        // callback can open the window again.
        var winParams = ShowParams as DeckWindowParams;
        base.OnHide();
        monItems.Clear();
        firstTrainItem = null;
        _instance = null;
        if (winParams.okBtnCallback != null) winParams.okBtnCallback();
    }

    protected override void Update()
    {
        if (mTarget != null)
        {
            var targetScreenPos = ScreenController.Get.UiCamera.WorldToScreenPoint(mTarget.position);
            // 1200 units per second, so 20 per frame at 60 fps. A target below the lower bound
            // moves the content up and one above the upper bound moves it down, while
            // DisableSpring keeps the scroll view from pulling back.
            var shift = 1200f * Time.deltaTime;
            if (targetScreenPos.y < TargetYBottom)
            {
                scroll.MoveRelative(new Vector3(0, shift));
                scroll.DisableSpring();
            }
            else if (targetScreenPos.y > TargetYTop)
            {
                scroll.MoveRelative(new Vector3(0, -shift));
                scroll.DisableSpring();
            }
            else
                mTarget = null;
            // Any user drag abandons the auto-scroll.
            if (scroll.isDragging) mTarget = null;
        }
    }

    //оптимизированные для скрола таблицы
    public void AddItem(GameObject go)
    {
        // Ignored until Init has found a UIScrollOptimizator child.
        if (optimizator == null) return;
        optimizator.Items.Add(go.transform);
    }

    //при нажатии на кнопку Ок закрывается окно или, если идет замена, она отменяется
    public void OnCloseDeck()
    {
        // An active moveItem means a move is in progress, so OK cancels it instead of closing.
        if (moveItem.gameObject.activeSelf) //идет процесс замены
            CancelMove();
        else
            Hide();
    }

    public void CloseMonMenus()
    {
        for (var i = 0; i < monItems.Count; i++)
        {
            monItems[i].menu.gameObject.SetActive(false);
        }
    }

    public void SetMoveItem(PixelMonData pxmData)
    {
        OkLabel.text = LocalizationManager.GetTranslate("ui.btn.cancel");
        OkButton.normalSprite = "yel_btn_bkg";
        moveItem.gameObject.SetActive(true);
        moveItem.SetData(pxmData, null, true);
        // The first block must carry ContainerBattleDeck; all blocks after it are hidden, then the
        // table is relaid and scrolled to the top.
        tmpBlocks[0].GetComponent<ContainerBattleDeck>().SetDrozhActive(true, pxmData);
        for (var i = 1; i < tmpBlocks.Count(); i++)
        {
            tmpBlocks[i].SetActive(false);
        }

        Table.Reposition();
        scroll.ResetPosition();
        scroll.verticalScrollBar.value = 0;
    }

    public void CancelMove()
    {
        var winSettings = ShowParams as DeckWindowParams;
        OkLabel.text = LocalizationManager.GetTranslate("ui.btn.ok");
        OkButton.normalSprite = "green_btn_bkg";
        tmpBlocks[0].GetComponent<ContainerBattleDeck>().SetDrozhActive(false, null);
        moveItem.gameObject.SetActive(false);
        for (var i = 0; i < tmpBlocks.Count(); i++)
        {
            // Restores the same visibility rule as Init: blocks with ContainerToBeFound stay
            // hidden in fight windows.
            tmpBlocks[i].SetActive(!(winSettings.wndType == DeckWindowParams.DeckWndType.FIGHT &&
                                     tmpBlocks[i].GetComponent<ContainerToBeFound>() != null));
        }
    }

    public void ReplacePixelmon(PixelMonData oldPxmData, PixelMonData newPxmData)
    {
        List<PixelMonData> deck = UserController.Get.GetSavedPixelmonDeck();
        // The new entry takes the old one's position, e.g. replacing B with D turns [A,B,C] into
        // [A,D,B,C], then [A,D,C]. If the old entry is not in the deck, FindIndex returns -1 and
        // Insert throws.
        deck.Insert(deck.FindIndex(data => data == oldPxmData), newPxmData);
        deck.Remove(oldPxmData);
        var ids = new List<int>();
        for (var i = 0; i < deck.Count; i++)
        {
            ids.Add(deck[i].id);
        }

        UserController.Get.SavePixelmonDeck(ids, true);
    }

    /// <summary>
    /// подвижка трансформ, ближе к экрану
    /// </summary>
    /// <param name="target"></param>
    public void ScrollTo(Transform target)
    {
        mTarget = target;
    }

    private void Init()
    {
        var winParams = ShowParams as DeckWindowParams;
        OkLabel.text = LocalizationManager.GetTranslate("ui.btn.ok");
        OkButton.normalSprite = "green_btn_bkg";
        
        //определение границ для движения объекта в колоде
        float rootHeight = ScreenController.Get.UiRoot.GetComponent<UIRoot>().activeHeight;
        float aspectRatio = Screen.height / rootHeight;
        // Screen-pixel y limits for auto-scroll, e.g. activeHeight 1280 on a 1920 pixel screen
        // gives ratio 1.5, top (1280-300)*1.5 = 1470 and bottom 660*1.5 = 990.
        TargetYTop = (rootHeight - 300) * aspectRatio;
        TargetYBottom = 660 * aspectRatio;

        //назначение оптимизатора
        optimizator = GetComponentInChildren<UIScrollOptimizator>();

        foreach (var tmpBlock in tmpBlocks)
        {
            if (winParams.wndType == DeckWindowParams.DeckWndType.FIGHT &&
                tmpBlock.GetComponent<ContainerToBeFound>() != null)
            {
                NGUITools.SetActive(tmpBlock, false);
            }
            else
            {
                // Only shown blocks are moved under the table, so Reposition lays out just those.
                tmpBlock.transform.SetParent(Table.gameObject.transform);
                NGUITools.SetActive(tmpBlock, true);
            }
        }
        Table.Reposition();
        scroll.ResetPosition();
        scroll.verticalScrollBar.value = 0;
        InitMoveItem(aspectRatio);
    }

    private void InitMoveItem(float aspectRatio)
    {
        moveItem.gameObject.SetActive(false);
        var widget = moveItem.GetComponent<UIWidget>();
        var isWideScreen = ScreenController.Get.IsWideScreen;
        // Pins the move item's vertical anchors, with different offsets for wide screens.
        widget.topAnchor.Set(0.0f, isWideScreen ? -147 : -300);
        widget.bottomAnchor.Set(0.0f, isWideScreen ? -567 : -599);
    }
}
