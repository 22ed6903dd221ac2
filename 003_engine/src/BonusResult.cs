/*
 * Holds the rewards that BonusController adds up for one bonus: granted items, amounts per artikul
 * id, amounts per money type, nested bonus ids and exp. Apply writes these to user storage inside
 * transactions, GetDropList merges artikuls and money into one dictionary, and ToString formats
 * the result for logs.
 */
using System.Text;
using System.Collections.Generic;
using engine.data;

public sealed class BonusResult
{
    public BonusResult(int bonusId)
    {
        this.bonusId = bonusId;

        this.items = new List<BonusItemData>();
        this.artikuls = new Dictionary<int, int>();
        this.money = new Dictionary<MoneyType, int>();
        this.bonuses = new List<int>();

        this.exp = 0;
    }


    public int bonusId
    {
        get;
        private set;
    }

    public List<BonusItemData> items
    {
        get;
        private set;
    }
    public Dictionary<int, int> artikuls
    {
        get;
        private set;
    }
    public Dictionary<MoneyType, int> money
    {
        get;
        private set;
    }
    public List<int> bonuses
    {
        get;
        private set;
    }

    public int exp
    {
        get;
        set;
    }

    public override string ToString()
    {
        // Produces a line like "[BonusResult > bonusId: 5 | artikuls: [artikul_id: 10, amount: 2]
        // | money: ... | bonuses:  -  | exp: 0]".
        var sb = new StringBuilder(string.Format("[BonusResult > bonusId: {0} | ", bonusId));

        sb.Append("artikuls: ");
        foreach(var pair in this.artikuls)
        {
            sb.AppendFormat("[artikul_id: {0}, amount: {1}]", pair.Key, pair.Value);
        };
        sb.Append(" | ");

        sb.Append("money: ");
        foreach(var pair in this.money)
        {
            sb.AppendFormat("[money_type: {0}, amount: {1}]", pair.Key, pair.Value);
        };
        sb.Append(" | ");

        sb.Append("bonuses: ");
        if(this.bonuses.Count == 0)
        {
            sb.Append(" - ");
        }
        foreach(var bonus in this.bonuses)
        {
            sb.AppendFormat("[bonus_id: {0}]", bonus);
        };
        sb.Append(" | ");

        sb.AppendFormat("exp: {0}", this.exp);

        sb.Append("]");

        return sb.ToString();
    }

    public void Print()
    {
    }

    /// <summary>
    /// The user transaction opens first and commits last, so the artikul transaction sits inside
    /// it. All grants in ApplyInternal happen between the begin and commit calls.
    /// </summary>
    public BonusResult Apply()
    {
        UserStorageData.Get.BeginTransaction();
        UserArtikulStorageData.Get.BeginTransaction();

        this.ApplyInternal();

        UserArtikulStorageData.Get.CommitTransaction();
        UserStorageData.Get.CommitTransaction();

        return this;
    }

    /// <summary>
    /// Merges both reward kinds into one dictionary. Entries with zero or negative amounts are
    /// skipped.
    /// </summary>
    public Dictionary<int, int> GetDropList()
    {
        var dropList = new Dictionary<int, int>();

        foreach(var pair in this.artikuls)
        {
            if(pair.Value <= 0)
            {
                continue;
            }

            if(dropList.ContainsKey(pair.Key))
            {
                dropList[pair.Key] = dropList[pair.Key] + pair.Value;
            }
            else
            {
                dropList.Add(pair.Key, pair.Value);
            }
        };

        foreach(var pair in this.money)
        {
            if(pair.Value <= 0)
            {
                continue;
            }

            // Money keys are stored as the negated enum value, so money type 2 becomes key -2. Add
            // throws if that key is already present in dropList.
            dropList.Add(-(int)pair.Key, pair.Value);
        };

        return dropList;
    }


    /// <summary>
    /// Grants are applied in a fixed order: artikuls, money, skills, exp.
    /// </summary>
    private void ApplyInternal()
    {
        this.GiveArtikuls();
        this.GiveMoneys();
        this.GiveSkills();
        this.GiveExp();
    }
    private void GiveArtikuls()
    {
        foreach(var pair in this.artikuls)
        {
            UserArtikulController.Get.AddUserArtikulByArtikulId(pair.Key, pair.Value);
        };
    }
    private void GiveMoneys()
    {
        foreach(var pair in this.money)
        {
            // Passes the rolled amount for each money type collected during processing.
            UserController.Get.SetUserMoney(pair.Key, pair.Value);
        };
    }
    private void GiveSkills()
    {
    }
    private void GiveExp()
    {
        // Called even when exp is 0.
        UserController.Get.SetUserExp(this.exp);
    }

}
