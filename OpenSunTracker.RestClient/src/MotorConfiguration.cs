/*
 * Holds the motor settings: a class name and six integers with fixed defaults. ToString prints
 * them one per line after a blank line.
 */
using System.Text;

namespace OpenSunTracker.RestClient
{
    public class MotorConfiguration
    {
        public MotorConfiguration()
        {
            Class = string.Empty;
            // These defaults hold only until a caller or deserializer assigns the properties; no
            // range is checked on assignment.
            Delay = 5000;
            Wait = 1000;
            Duration = 0;
            Preload = 0;
            OverrunThr = 6;
            Overrun = 5;
        }

        /// <summary>
        /// Class is kept as free text and starts empty.
        /// </summary>
        public string Class { get; set; }
        public int Delay { get; set; }
        public int Wait { get; set; }
        public int Duration { get; set; }
        public int Preload { get; set; }
        public int OverrunThr { get; set; }
        public int Overrun { get; set; }


        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.AppendLine();
            sb.AppendLine("Class: " + Class);
            sb.AppendLine("Delay: " + Delay);
            sb.AppendLine("Wait: " + Wait);
            sb.AppendLine("Duration: " + Duration);
            sb.AppendLine("Preload: " + Preload);
            sb.AppendLine("OverrunThr: " + OverrunThr);
            sb.AppendLine("Overrun: " + Overrun);

            return sb.ToString();
        }
    }
}
