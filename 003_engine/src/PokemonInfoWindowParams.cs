/*
 * Parameters passed when showing the pokemon info window.
 */
using engine.unity;

public class PokemonInfoWindowParams : WindowShowParameters
{
	public int id { get; set; }
	public PixelmonLevelData levelData;
    /// <summary>
    /// Whether the shown pokemon can be upgraded.
    /// </summary>
    public bool canUpgrade { get; set; }
}
