using System.Collections.Generic;
using engine.helpers;

/// <summary>
/// Checks requirement lists (NeedData) against the current user. A zero bound is an open end.
/// </summary>
public sealed class NeedsController
{
    #region Singletone
    private NeedsController() { }
    private static NeedsController _instance = null;
    public static NeedsController Get
    {
        get { return _instance ?? (_instance = new NeedsController()); }
    }
    #endregion

    /// <summary>
    /// True when every need is met (a null or empty list is); else false with the first failed need.
    /// </summary>
    public bool CheckNeeds(List<NeedData> needs, out NeedData failed)
    {
        failed = null;
        if (needs == null)
            return true;
        foreach (NeedData need in needs)
        {
            if (!CheckNeed(need))
            {
                failed = need;
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// SKILL and TIER carry no field to compare and pass.
    /// </summary>
    private bool CheckNeed(NeedData need)
    {
        switch (need.type)
        {
            case NeedTypes.LEVEL:
                return InRange(UserController.Get.GetUserLevel(), need.levelMin, need.levelMax);
            case NeedTypes.ARTIKUL:
                return UserArtikulController.Get.GetUserArtikulCount(need.artikulId) >= need.count;
            case NeedTypes.BLOCK_ARTIKUL:
                return UserArtikulController.Get.GetUserArtikulCount(need.artikulId) == 0;
            case NeedTypes.DATA:
                return InRange(Utility.Time, need.fromDateTime, need.toDateTime);
            case NeedTypes.DATA_REGISTRATION:
                return InRange(UserController.Get.CurrentUser.user.timeRegistered, need.fromRegTime, need.toRegTime);
            case NeedTypes.PAYMENT_USER:
                return UserController.Get.CurrentUser.user.isPayment == need.payFlag;
            default:
                return true;
        }
    }

    private static bool InRange(double value, double min, double max)
    {
        return (min == 0 || value >= min) && (max == 0 || value <= max);
    }
}
