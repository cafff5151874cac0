// Stand-in for the Bing Maps WPF control: locations, the position origin and the map modes.
using System.Collections.Generic;

namespace Microsoft.Maps.MapControl.WPF
{
    public class Location
    {
        public Location()
        {
        }

        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    public class LocationCollection : List<Location>
    {
    }

    public struct PositionOrigin
    {
        public static readonly PositionOrigin Center = new PositionOrigin { X = 0.5, Y = 0.5 };

        public double X { get; set; }
        public double Y { get; set; }
    }

    public abstract class MapMode
    {
    }

    public class AerialMode : MapMode
    {
        public AerialMode()
        {
        }

        /// <summary>
        /// The labels argument is ignored here, while the Bing Maps control shows labels over
        /// aerial imagery when it is true.
        /// </summary>
        public AerialMode(bool labels)
        {
        }
    }

    public class RoadMode : MapMode
    {
    }
}
