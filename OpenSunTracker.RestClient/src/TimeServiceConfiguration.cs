/*
 * Holds the time settings: an NTP switch kept as text, an NTP server, an integer time zone and a
 * text value. The server starts as a fixed IPv4 address held in a private constant. ToString
 * prints the settings one per line.
 */
using System;
using System.Text;

namespace OpenSunTracker.RestClient
{
    public class TimeServiceConfiguration
    {
        /// <summary>
        /// This constant is read only by the constructor; assigning NtpServer replaces it.
        /// </summary>
        private const string C_STR_DEFAULTTIMESERVER = "132.246.168.148";

        public TimeServiceConfiguration()
        {
            UseNtp = string.Empty;
            // The time zone is a whole number, so fractional offsets cannot be stored.
            TimeZone = 0;
            NtpServer = C_STR_DEFAULTTIMESERVER;
            Value = string.Empty;
        }

        public string UseNtp { get; set; }
        public string NtpServer { get; set; }
        public int TimeZone { get; set; }
        public string Value { get; set; }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.AppendLine();
            sb.AppendLine("UseNtp: " + UseNtp);
            sb.AppendLine("NtpServer: " + NtpServer);
            sb.AppendLine("TimeZone: " + TimeZone);
            sb.AppendLine("Value: " + Value);

            return sb.ToString();
        }
    }
}
