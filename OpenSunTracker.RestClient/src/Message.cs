/*
 * Holds a timestamped message. ToString prints the DateTime in the current culture's format, then
 * two spaces and the text.
 */
using System;

namespace OpenSunTracker.RestClient
{
    public class Message
    {
        public DateTime Timestamp { get; set; }
        public string MessageText { get; set; }

        public override string ToString()
        {
            return Timestamp + ":  " + MessageText;
        }
    }
}
