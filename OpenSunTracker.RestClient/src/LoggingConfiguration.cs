/*
 * Holds the logging settings: a numeric level, three text switches and a size. It also defines the
 * enum whose values supply the level's default. ToString prints the settings one per line.
 */
using System.Text;

namespace OpenSunTracker.RestClient
{
    public class LoggingConfiguration
    {
        public LoggingConfiguration()
        {
            // The cast stores 0, and Level as an int also accepts values the enum does not name.
            Level = (int) enumMessageLevel.Info;
            ToDebug = string.Empty;
            ToFile = string.Empty;
            ToRss = string.Empty;
            Size = 10;
        }

        public int Level { get; set; }
        public string ToDebug { get; set; }
        public string ToFile { get; set; }
        public string ToRss { get; set; }
        public int Size { get; set; }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.AppendLine();
            // Level prints as its number, for example 1 for Error, not as the enum name.
            sb.AppendLine("Level: " + Level);
            sb.AppendLine("ToDebug: " + ToDebug);
            sb.AppendLine("ToFile: " + ToFile);
            sb.AppendLine("ToRss: " + ToRss);
            sb.AppendLine("Size: " + Size);

            return sb.ToString();
        }
    }

    public enum enumMessageLevel
    {
        Info = 0,
        Error = 1
    }
}
