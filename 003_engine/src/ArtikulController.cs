using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The item catalogue: artikuls and the type tables keyed by artikul id. The cube, the lure, the
/// bait and the astral twin are each the one record of their table.
/// </summary>
public sealed class ArtikulController
{
    #region Singletone
    private ArtikulController() { }
    private static ArtikulController _instance = null;
    public static ArtikulController Get
    {
        get { return _instance ?? (_instance = new ArtikulController()); }
    }
    #endregion

    #region Artikuls
    public ArtikulData GetArtikul(int artikulId)
    {
        return ArtikulStorageData.Get.GetObjectByKey(artikulId);
    }

    public List<ArtikulData> GetArtikuls(ArtikulType type)
    {
        return ArtikulStorageData.Get.GetValues().Where(artikul => artikul.artikulType == type).ToList();
    }

    public PixelMonData GetPixelMonDataByArtikulId(int artikulId)
    {
        return PixelMonStorageData.Get.GetObjectByKey(artikulId);
    }

    public TrainerData GetTrainerDataByArtikulId(int artikulId)
    {
        return TraineStorageData.Get.GetObjectByKey(artikulId);
    }

    public MiniGameData GetGameDataByArtikulId(int artikulId)
    {
        return MiniGameStorageData.Get.GetObjectByKey(artikulId);
    }

    public BonusOnMapData getBonusOnMapData(int bonusOnMapId)
    {
        return BonusOnMapStorageData.Get.GetObjectByKey(bonusOnMapId);
    }

    public CubeData GetCubeData()
    {
        return CubeStorageData.Get.GetValues().FirstOrDefault();
    }

    public LureData GetLureData()
    {
        return LureStorageData.Get.GetValues().FirstOrDefault();
    }

    public BaitData GetBaitData()
    {
        return BaitStorageData.Get.GetValues().FirstOrDefault();
    }

    public AstralTwinData GetAstralTwinConsumableData()
    {
        return AstralTwinStorageData.Get.GetValues().FirstOrDefault();
    }
    #endregion

    #region Pixelmons
    public ElementType GetPixelmonElementTypeByID(int artikulId)
    {
        return GetPixelMonDataByArtikulId(artikulId).ElementType;
    }

    public List<PixelMonData> GetPixelmonsByRarity(RarityType rarity)
    {
        return PixelMonStorageData.Get.GetValues().Where(mon => mon.rarityType == rarity).ToList();
    }
    #endregion

    #region Skills
    /// <summary>
    /// The artikul's skill, or null when the artikul or the skill is missing.
    /// </summary>
    public SkillData GetSkill(int artikulId, SkillId skillId)
    {
        ArtikulData artikul = GetArtikul(artikulId);
        SkillData skill = null;
        if (artikul != null && artikul.skills != null)
            artikul.skills.TryGetValue(skillId, out skill);
        return skill;
    }

    /// <summary>
    /// Adds the skills of the artikuls whose needs are met to the set. A skill already there is
    /// replaced by a new one holding both: sums added, multipliers multiplied.
    /// </summary>
    public void ApplySkillsForArtikuls(Dictionary<SkillId, SkillData> skills, int[] artikulIds)
    {
        NeedData failed;
        foreach (int artikulId in artikulIds)
        {
            ArtikulData artikul = GetArtikul(artikulId);
            if (artikul == null || artikul.skills == null)
                continue;
            foreach (KeyValuePair<SkillId, SkillData> skill in artikul.skills)
            {
                if (!NeedsController.Get.CheckNeeds(skill.Value.needs, out failed))
                    continue;
                SkillData had;
                skills[skill.Key] = !skills.TryGetValue(skill.Key, out had) ? skill.Value : new SkillData
                {
                    intValSum = had.intValSum + skill.Value.intValSum,
                    intValMult = had.intValMult * skill.Value.intValMult,
                    floatValSum = had.floatValSum + skill.Value.floatValSum,
                    floatValMult = had.floatValMult * skill.Value.floatValMult,
                    strVal = skill.Value.strVal,
                    title = skill.Value.title
                };
            }
        }
    }
    #endregion
}
