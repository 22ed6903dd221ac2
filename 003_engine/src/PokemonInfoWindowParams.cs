using engine.core;
using engine.unity;
using engine.core.types;
using bttp.iapi;
using bttp.utils;
using bttp.utils.time;

public class PokemonInfoWindowParams : WindowShowParameters
{
	/// <summary>
	/// Together these tell the details screen which creature to show, at what level data, and
	/// whether upgrading is offered.
	/// </summary>
	public int id { get; set; }
	public PixelmonLevelData levelData;
    public bool canUpgrade { get; set; }
}
