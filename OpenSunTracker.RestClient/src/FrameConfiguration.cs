/*
 * Holds the mechanical frame settings: an offset, motor alignment, four integer lengths and a wind
 * alarm threshold. The constructor gives each a default value, and ToString prints them one per
 * line.
 */
using System.Text;

namespace OpenSunTracker.RestClient
{
    public class FrameConfiguration
    {
        public FrameConfiguration()
        {
            // Offset starts as NaN rather than zero, so any comparison with it is false and
            // readers must test double.IsNaN.
            Offset = double.NaN;
            MotorAlign = 1;
            Body = 0;
            Stroke = 0;
            Arm = 0;
            Leg = 0;
            WindAlarm = 5.0;
        }

        public double Offset { get; set; }
        public int MotorAlign { get; set; }
        public int Body { get; set; }
        public int Stroke { get; set; }
        public int Leg { get; set; }
        public int Arm { get; set; }
        public double WindAlarm { get; set; }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.AppendLine();
            // The doubles are formatted with the current culture, so the decimal separator may be
            // a comma.
            sb.AppendLine("Offset: " + Offset);
            sb.AppendLine("MotorAlign: " + MotorAlign);
            sb.AppendLine("Body: " + Body);
            sb.AppendLine("Stroke: " + Stroke);
            sb.AppendLine("Leg: " + Leg);
            sb.AppendLine("Arm: " + Arm);
            sb.AppendLine("WindAlarm: " + WindAlarm);

            return sb.ToString();
        }
    }
}
