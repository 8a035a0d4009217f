/*
 * Holds one device's whole configuration: a name, a version number and six section objects for
 * logging, location, time service, frame, motor and Ethernet. The constructor gives every section
 * a fresh default instance, so none starts null. ToString writes one labeled line per member and
 * lets each section's own ToString supply its values.
 */
using System.Text;

namespace OpenSunTracker.RestClient
{
    public class Configuration
    {
        public Configuration()
        {
            Name = string.Empty;
            Vers = 0;
            Logging = new LoggingConfiguration();
            Location = new LocationConfiguration();
            TimeService = new TimeServiceConfiguration();
            Frame = new FrameConfiguration();
            Motor = new MotorConfiguration();
            Ethernet = new EthernetConfiguration();
        }

        public string Name { get; set; }
        public int Vers { get; set; }

        public LoggingConfiguration Logging { get; set; }

        public LocationConfiguration Location { get; set; }

        public TimeServiceConfiguration TimeService { get; set; }

        public FrameConfiguration Frame { get; set; }

        public MotorConfiguration Motor { get; set; }

        public EthernetConfiguration Ethernet { get; set; }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.AppendLine("Name: " + Name);
            sb.AppendLine("Vers: " + Vers);
            // Each section's ToString starts with an empty line, so its fields print on the lines
            // under the label rather than beside it.
            sb.AppendLine("Logging: " + Logging);
            sb.AppendLine("Location: " + Location);
            sb.AppendLine("TimeService: " + TimeService);
            sb.AppendLine("Frame: " + Frame);
            sb.AppendLine("Motor: " + Motor);
            sb.AppendLine("Ethernet: " + Ethernet);

            return sb.ToString();
        }
    }
}
