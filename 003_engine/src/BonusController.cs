/*
 * Rolls a reward bundle for a bonus id. It loads the bonus record, checks the bonus needs, and
 * keeps only items whose own needs pass. Items with a positive weight are drawn without
 * replacement, and all other items are added as they are. Each chosen item then passes a
 * percentage chance before its artikul, money, exp or nested bonus is added to a single
 * BonusResult. Nested bonuses recurse into that same result object. The singleton is created on
 * the first read of Get.
 */
using UnityEngine;
using System.Collections.Generic;

using engine.helpers;

public sealed class BonusController
{
    private BonusController()
    {
    }


    private static BonusController _instance = null;
    public static BonusController Get
    {
        get
        {
            return _instance ?? (_instance = new BonusController());
        }
    }


    public BonusData GetBonusData(int bonusId)
    {
        return BonusStorageData.Get.GetObjectByKey(bonusId);
    }


    /// <summary>
    /// Public entry point; starts the recursion with no result, so a fresh BonusResult is created
    /// for this bonus id.
    /// </summary>
    public BonusResult ProcessBonus(int bonusId)
    {
        return this.ProcessBonus(bonusId, null);
    }

    /// <summary>
    /// Shared by the public call and by AddBonus recursion. It returns the result unchanged (empty
    /// when new) if the bonus record is missing, has no items, or its needs fail.
    /// </summary>
    private BonusResult ProcessBonus(int bonusId, BonusResult processResult)
    {
        processResult = processResult ?? new BonusResult(bonusId);

        var bonusData = this.GetBonusData(bonusId);
        if(bonusData == null)
        {
            return processResult;
        }

        if(bonusData.items == null || bonusData.items.Count == 0)
        {
            return processResult;
        }

        NeedData notFittedNeedData = null;
        if(NeedsController.Get.CheckNeeds(bonusData.needs, out notFittedNeedData) == false)
        {
            return processResult;
        }

        var weightedItems = new List<BonusItemData>();
        var notWeightedItems = new List<BonusItemData>();

        var allWeight = 0;
        foreach(var itemData in bonusData.items)
        {
            NeedData inNotFittedNeedData = null;
            // An item whose needs fail is left out of both pools, so it can never be granted.
            if(NeedsController.Get.CheckNeeds(itemData.needs, out inNotFittedNeedData) == false)
            {
                continue;
            }

            // A weight of zero or below puts the item in the unweighted pool, which skips the draw
            // and goes straight to the probability check.
            if(itemData.weight > 0)
            {
                weightedItems.Add(itemData);
                allWeight += itemData.weight;
            }
            else
            {
                notWeightedItems.Add(itemData);
            }
        };

        var processedItems = new List<BonusItemData>();
        this.ProcessWeighted(bonusData, weightedItems, allWeight, processedItems);
        this.ProcessNotWeighted(notWeightedItems, processedItems);

        this.ProcessProb(processedItems, processResult);

        return processResult;
    }

    private void ProcessWeighted(BonusData bonusData, List<BonusItemData> bonusItems, int allWeight, List<BonusItemData> processedItems)
    {
        if(bonusItems.Count == 0)
        {
            return;
        }

        if(allWeight == 0)
        {
            return;
        }

        // Unity's integer Random.Range excludes its upper bound, so the +1 makes maxAmount
        // inclusive; for example, min 1 and max 3 draws 1, 2 or 3 items.
        var bonusAmount = Random.Range(bonusData.minAmount, bonusData.maxAmount + 1);

        var stockWeight = 0;
        var rnd = 0;
        BonusItemData touchedItemData = null;

        // Each pass picks one item without replacement. If bonusAmount is larger than the pool,
        // allWeight reaches 0 once the pool is empty and the method returns early.
        for(int itemIndex = 0; itemIndex < bonusAmount; itemIndex++)
        {
            if(allWeight == 0)
            {
                return;
            }

            stockWeight = 0;
            rnd = Random.Range(0, allWeight);
            touchedItemData = null;

            // Cumulative walk: with weights 5, 3 and 2, allWeight is 10 and rnd is 0..9. For rnd 6
            // the running sum is 5, then 8 > 6, so the second item is picked.
            for(int bonusItemIndex = 0; bonusItemIndex < bonusItems.Count; bonusItemIndex++)
            {
                var itemData = bonusItems[bonusItemIndex];

                stockWeight += itemData.weight;
                if(stockWeight > rnd)
                {
                    touchedItemData = itemData;
                    break;
                }
            }

            // Removing the pick and subtracting its weight keeps allWeight equal to the sum of the
            // remaining items, so the next rnd always lands on a remaining item. This changes the
            // caller's weightedItems list.
            bonusItems.Remove(touchedItemData);
            allWeight -= touchedItemData.weight;

            processedItems.Add(touchedItemData);
        }
    }
    private void ProcessNotWeighted(List<BonusItemData> bonusItems, List<BonusItemData> processedItems)
    {
        if(bonusItems.Count == 0)
        {
            return;
        }

        foreach(var itemData in bonusItems)
        {
            processedItems.Add(itemData);
        };
    }

    private void ProcessProb(List<BonusItemData> processedItems, BonusResult processResult)
    {
        var rnd = 0;
        foreach(var itemData in processedItems)
        {
            // A prob of 100 or more always grants the item. Otherwise rnd is 1..100 and the item
            // is granted when rnd <= prob; for example, prob 30 passes for 30 of the 100 values.
            if(itemData.prob < 100)
            {
                rnd = Random.Range(1, 101);
                if(itemData.prob < rnd)
                {
                    continue;
                }
            }

            // The item is recorded even when its type handler adds nothing, as with TYPE_SKILL.
            processResult.items.Add(itemData);

            switch(itemData.type)
            {
                case BonusItemType.TYPE_ARTIKUL:
                    this.AddArtikul(itemData, processResult);
                    break;

                case BonusItemType.TYPE_MONEY:
                    this.AddMoney(itemData, processResult);
                    break;

                case BonusItemType.TYPE_BONUS:
                    this.AddBonus(itemData, processResult);
                    break;

                case BonusItemType.TYPE_SKILL:
                    this.AddSkill(itemData, processResult);
                    break;

                case BonusItemType.TYPE_EXP:
                    this.AddExp(itemData, processResult);
                    break;
            }
        };
    }

    private void AddArtikul(BonusItemData itemData, BonusResult processResult)
    {
        var amount = Random.Range(itemData.minAmount, itemData.maxAmount + 1);
        // Several items with the same artikul id are summed into one entry.
        if(processResult.artikuls.ContainsKey(itemData.artikulId))
        {
            processResult.artikuls[itemData.artikulId] += amount;
        }
        else
        {
            processResult.artikuls.Add(itemData.artikulId, amount);
        }
    }
    private void AddMoney(BonusItemData itemData, BonusResult processResult)
    {
        var amount = Random.Range(itemData.minAmount, itemData.maxAmount + 1);
        if(processResult.money.ContainsKey(itemData.moneyType))
        {
            processResult.money[itemData.moneyType] += amount;
        }
        else
        {
            processResult.money.Add(itemData.moneyType, amount);
        }
    }
    private void AddBonus(BonusItemData itemData, BonusResult processResult)
    {
        // Only an item pointing back at the outermost result's bonusId is skipped. Other nested
        // ids are recorded, and their rolls merge into this same result.
        if(processResult.bonusId == itemData.bonusId)
        {
            return;
        }

        processResult.bonuses.Add(itemData.bonusId);
        // The return value is not needed because the recursion fills processResult in place.
        this.ProcessBonus(itemData.bonusId, processResult);
    }
    private void AddSkill(BonusItemData itemData, BonusResult processResult)
    {
    }
    private void AddExp(BonusItemData itemData, BonusResult processResult)
    {
        // Exp from every exp item is added to one running total, with maxAmount inclusive.
        var amount = Random.Range(itemData.minAmount, itemData.maxAmount + 1);
        processResult.exp += amount;
    }
}
