using engine.data;

/// <summary>
/// The throw-quality table: a modifier holds for throws of its kind (curved or straight) released
/// while the circle's scale, 0 to 100, is in [scaleMin, scaleMax].
/// </summary>
public partial class CatchChanceModifierStorageData
{
    public static new CatchChanceModifierStorageData Get
    {
        get { return (CatchChanceModifierStorageData)StorageData<int, CatchChanceModifierData>.Get; }
    }

    public CatchChanceModifierData GetChanceModifier(int circleScale, bool rotate)
    {
        foreach (var modifier in GetValues())
        {
            if (modifier.rotate == rotate && circleScale >= modifier.scaleMin && circleScale <= modifier.scaleMax)
                return modifier;
        }
        return null;
    }
}
