/*
 * Holds geographic coordinates as two doubles, both starting at 0.0. ToString prints them one per
 * line after a blank line.
 */
using System.Text;

namespace OpenSunTracker.RestClient
{
    public class LocationConfiguration
    {
        public LocationConfiguration()
        {
            Long = 0.0;
            Lat = 0.0;
        }

        public double Long { get; set; }
        public double Lat { get; set; }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.AppendLine();
            // The values use the current culture's number format.
            sb.AppendLine("Long: " + Long);
            sb.AppendLine("Lat: " + Lat);

            return sb.ToString();
        }
    }
}
