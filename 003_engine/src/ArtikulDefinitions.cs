/// <summary>
/// Artikul ids the code names (as in the reference data).
/// </summary>
public static class ArtikulDefinitions
{
    public enum ArtikulID
    {
        LURE = 101
    }
}
