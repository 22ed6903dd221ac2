using System;
using engine.unity;

/// <summary>
/// The rival that stepped out of a portal: the trainer, the rival's nick and cups, a fight button
/// (the race on a map of the data, unless the caller hands its own action) and a close button.
/// </summary>
public class FightWindowParams : WindowShowParameters
{
    public TrainerData trainerData;
    public Action onFight;
    public string nick;
    public int cups;

    public FightWindowParams(TrainerData trainerData_, Action onFight_, string nick_, int cups_)
    {
        trainerData = trainerData_;
        onFight = onFight_;
        nick = nick_;
        cups = cups_;
    }
}

[GameWindowParams(BaseGameWindowType.FightWindow)]
public class FightWindow : BaseGameWindow
{
    public UILabel titleLabel;
    public UILabel nickLabel;
    public UILabel cupsLabel;

    private static FightWindow _instance = null;

    public static void Show(FightWindowParams prms)
    {
        if (_instance)
        {
            return;
        }

        FightWindow wnd = BaseWindow.Load<FightWindow>("FightWindow");
        wnd.Params.needFader = true;
        wnd.Params.allowTouchOutside = false;
        wnd.Params.isModal = true;
        wnd.Params.queueType = WindowQueue.Type.New;

        wnd.InternalShow(prms);
    }

    public override void OnShow()
    {
        base.OnShow();
        _instance = this;

        FightWindowParams prms = ShowParams as FightWindowParams;
        titleLabel.text = prms.trainerData.title;
        nickLabel.text = prms.nick;
        cupsLabel.text = prms.cups.ToString();
    }

    public override void OnHide()
    {
        _instance = null;
        base.OnHide();
    }

    public void OnFightClick()
    {
        FightWindowParams prms = ShowParams as FightWindowParams;
        Hide();
        if (prms.onFight != null)
            prms.onFight();
        else
            FightScreen.Get.Show();
    }

    public void OnCloseClick()
    {
        Hide();
    }
}
