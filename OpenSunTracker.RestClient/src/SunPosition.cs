/*
 * Holds a sun azimuth and elevation with a text timestamp. ToString prints, for example, "t:
 * Azimut=180° | Elevation=30°".
 */
namespace OpenSunTracker.RestClient
{
    public class SunPosition
    {
        public string Timestamp { get; set; }
        public double Azimut { get; set; }
        public double Elevation { get; set; }

        public override string ToString()
        {
            return Timestamp + ": " + "Azimut=" + Azimut + "° | " + "Elevation=" + Elevation + "°";
        }
    }
}
