/*
 * Maps a player's cup count and league to gameplay numbers: which league a cup total falls in,
 * what level a newly rolled creature gets, and how many cups a win or loss changes. League rows
 * come from LeagueStorageData. The current league is read from the current user on each call, so
 * results follow the user's league as soon as it changes. Every range roll adds one to its max
 * because UnityEngine.Random.Range with int arguments excludes the upper bound.
 */
using engine.data;
using System.Collections.Generic;
using engine.unity;
using ActionStreetMap.Core;
using UnityEngine;

public sealed class LeagueController
{
    private static LeagueController _instance = null;
    public static LeagueController Get
    {
        get
        {
            // The instance is created lazily on first access with no locking.
            return _instance ?? (_instance = new LeagueController());
        }
    }

    public int MaxCups
    {
        get
        {
            // The cup ceiling is the needCupsMax of the league whose number is
            // LeagueStorageData.maxLeague.
            return MaxLeague.needCupsMax;
        }
    }

    public LeagueData MaxLeague
    {
        get
        {
            return GetLeague(LeagueStorageData.Get.maxLeague);
        }
    }

    public LeagueData CurrLeague
    {
        get
        {
            return GetLeague(UserController.Get.CurrentUser.user.league);
        }
    }

    public LeagueData GetLeague(int leagueNumber)
    {
        return LeagueStorageData.Get.SearchUnique<int>(0, leagueNumber);
    }

    public LeagueData GetLeagueByCups(int cups)
    {
        List<LeagueData> leagues = LeagueStorageData.Get.GetValues();

        // Leagues are checked in storage order, and the first one whose inclusive min..max range
        // holds cups is returned. A total above every range, or one that falls into a gap, falls
        // back to MaxLeague. For example, with ranges 0–99 and 100–199, a total of 100 cups lands
        // in the second league.
        foreach(LeagueData league in leagues)
        {
            if(cups >= league.needCupsMin && cups <= league.needCupsMax)
            {
                return league;
            }
        }

        return MaxLeague;
    }

    public PixelmonLevelData GetPixelmonLevelData(PixelMonData pixelmonData)
    {
        int pixelmonLevel = 1;
        LeagueData leagueData = CurrLeague;
    
        switch (pixelmonData.rarityType)
        {
            case RarityType.COMMON:
                // With commonMonLevelMin 2 and commonMonLevelMax 4, this calls Range(2, 5) and
                // yields 2, 3 or 4.
                pixelmonLevel = Random.Range(leagueData.commonMonLevelMin, leagueData.commonMonLevelMax + 1);
                break;
            case RarityType.RARE:
                pixelmonLevel = Random.Range(leagueData.rareMonLevelMin, leagueData.rareMonLevelMax + 1);
                break;
            case RarityType.EPIC:
                pixelmonLevel = Random.Range(leagueData.epicMonLevelMin, leagueData.epicMonLevelMax + 1);
                break;
            case RarityType.LEGENDARY:
                pixelmonLevel = Random.Range(leagueData.epicMonLevelMin, leagueData.epicMonLevelMax + 1);
                break;
        }

        // This stays null if neither the rolled level nor the user's own level has an entry in the
        // artikul's levels, so callers can receive null.
        PixelmonLevelData pixelmonLevelData = null;
        var pixelArtikul = ArtikulController.Get.GetPixelMonDataByArtikulId(pixelmonData.id);

        List<PixelmonLevelData> levels = pixelArtikul.levels;
        for (int i = 0; i < levels.Count; i++)
        {
            if (levels[i].level == pixelmonLevel)
            {
                pixelmonLevelData = levels[i];
                break;
            }
        }

        if (pixelmonLevelData == null)
        {
            // When the rolled level has no matching level row, the user's own level for this
            // artikul is tried instead.
            pixelmonLevel = UserArtikulController.Get.GetUserArtikulLevel(pixelmonData.id);

            for (int i = 0; i < levels.Count; i++)
            {
                if (levels[i].level == pixelmonLevel)
                {
                    pixelmonLevelData = levels[i];
                    break;
                }
            }
        }

        return pixelmonLevelData;
    }

    public int ProcessWin(bool onMap, out BonusResult bonusResult)
    {
        LeagueData leagueData = CurrLeague;
        // onMap selects the map-win bonus over the PvP-win one. The bonus is processed and applied
        // at once, and its result is handed back through the out parameter.
        bonusResult = BonusController.Get.ProcessBonus(onMap ? leagueData.winMapBonusId : leagueData.winPvpBonusId).Apply();

        int cups = Random.Range(leagueData.winCupsMin, leagueData.winCupsMax + 1);
        // The rolled amount is also returned, so the caller can show the same value that was
        // passed to the user.
        UserController.Get.SetUserCups(cups);

        return cups;
    }

    public int ProcessLose(bool onMap)
    {
        LeagueData leagueData = CurrLeague;
        // The roll is negated so SetUserCups receives a negative amount; loseCupsMin 5 and
        // loseCupsMax 10 give a value from -5 to -10.
        int cups = -Random.Range(leagueData.loseCupsMin, leagueData.loseCupsMax + 1);
        UserController.Get.SetUserCups(cups);

        return cups;
    }
}
