/*
 * Longitude and latitude pair; the two-argument constructor takes lon first, and the empty one
 * leaves both at zero.
 */
namespace Shared
{
    public class Location
    {
        public double lon { get; set; }
        public double lat { get; set; }

        public Location()
        {
        }

        public Location(double lon, double lat)
        {
            this.lon = lon;
            this.lat = lat;
        }
    }
}
