/// <summary>
/// When a house banner may show: at the start of the game, or in place of an ad.
/// </summary>
public enum BannerPoint
{
    ON_START_GAME,
    ADS_INSIDE
}
