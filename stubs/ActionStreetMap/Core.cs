// Stand-in for ActionStreetMap (the OSM map renderer, namespace ActionStreetMap.*): GeoCoordinate and
// MapPoint only; tiles are not drawn. The other namespaces below are named by the game's `using`
// lines and give it no type: one internal placeholder each keeps the namespace in existence.
namespace ActionStreetMap.Core
{
	/// <summary>A point on the Earth in degrees.</summary>
	public struct GeoCoordinate
	{
		public readonly double Latitude;
		public readonly double Longitude;

		public GeoCoordinate(double latitude, double longitude)
		{
			Latitude = latitude;
			Longitude = longitude;
		}
	}

	/// <summary>A point on the map plane, in map units.</summary>
	public struct MapPoint
	{
		public readonly float X;
		public readonly float Y;

		public MapPoint(float x, float y)
		{
			X = x;
			Y = y;
		}
	}
}

namespace ActionStreetMap.Core.Scripting { internal class NamespacePlaceholder { } }
namespace ActionStreetMap.Core.MapCss.Domain { internal class NamespacePlaceholder { } }
namespace ActionStreetMap.Core.Locations { internal class NamespacePlaceholder { } }
namespace ActionStreetMap.Core.Localization { internal class NamespacePlaceholder { } }
namespace ActionStreetMap.Core.Scene { internal class NamespacePlaceholder { } }
namespace ActionStreetMap.Explorer.Themes { internal class NamespacePlaceholder { } }
