    public enum ArtikulType
    {
        //Покемон
        PIXELMON = 0,
        //Набор
        KITS = 1,
        //Бонус на карте
        BONUS_ON_MAP = 2,
        //Расходный материал
        CONSUMABLES = 3,
        //Тренер
        TRAINER = 4,
        // Skin of the player
        SKIN = 5,
        // Tool with durability, the pick
        INSTRUMENT_FOR_GAME = 6
    };

    public enum ElementType
    {
        COMMON = 0,
        STORM = 1,
        NATURE = 2,
        FIRE = 3
    };

    /// <summary>
    /// MONEY_TYPE_NONE is zero, so an unset money field reads as no currency.
    /// </summary>
    public enum MoneyType
    {
        MONEY_TYPE_NONE = 0,
        MONEY_TYPE_COINS = 1,
        MONEY_TYPE_GEMS = 2,
        // The third currency, the essential
        MONEY_TYPE_ESSENTIAL = 3
    };

    /// <summary>
    /// Requirement kinds. BLOCK_ARTIKUL prevents an item from being opened.
    /// </summary>
    public enum NeedTypes
    {
        LEVEL = 0,
        SKILL = 1,
        ARTIKUL = 2,
        DATA = 3,
        PAYMENT_USER = 4,
        DATA_REGISTRATION = 5,

        TIER = 6,
        //Блокировка открытия артикула
        BLOCK_ARTIKUL = 7

    };

    /// <summary>
    /// TYPE_NONE is zero, so a default value means no bonus.
    /// </summary>
    public enum BonusItemType
    {
        TYPE_NONE = 0,
        TYPE_ARTIKUL = 1,
        TYPE_MONEY = 2,
        TYPE_BONUS = 3,
        TYPE_SKILL = 4,
        TYPE_EXP = 5
    };

    public enum SkillId
    {
        SKILL_NONE = 0,
        SKILL_MON_VISIBLE_RADIUS = 1,
        SKILL_MON_INTERACTIVE_RADIUS = 2,
        // The radar around the player
        SKILL_RADAR_SCALE = 3,
        SKILL_RADAR_RADIUS = 4
    }

    public enum RarityType
    {
        COMMON = 0,
        RARE = 1,
        EPIC = 2,
        LEGENDARY = 3
    }
