/// <summary>
/// The kind of a house banner.
/// </summary>
public enum BannerType
{
    IMAGE
}
