/// <summary>
/// Tags of scene objects the code looks for.
/// </summary>
public static class LayerDefinitions
{
    public const string RespawnPointTag = "RespawnPoint";
    public const string SpawnBonusMapTag = "SpawnBonusMap";
    public const string UIWidgetScene = "UIWidgetScene";
}
