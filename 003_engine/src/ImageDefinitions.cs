/// <summary>
/// Folders of the images under Resources.
/// </summary>
public static class ImageDefinitions
{
    /// <summary>
    /// The paths are relative to a Resources folder and have no trailing slash.
    /// </summary>
    public const string PathToBank = "Images/Bank";
    public const string PathToCustom = "Images/Custom";
    public const string PathToElements = "Images/Elements";
    public const string PathToIcons = "Images/Icons";
    /// <summary>
    /// The root folder that the other folders here sit under.
    /// </summary>
    public const string PathToImages = "Images";
    public const string PathToSkins = "Images/Skins";
    public const string PathToSkinsAtsralDouble = "Images/SkinsAtsralDouble";
}
