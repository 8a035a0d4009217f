/*
 * Holds the tracker's reported status. TrackingAction pairs a sun position with a motor target
 * that ToString labels in millimetres. SystemState keeps date, uptime, version, memory, wind,
 * motor and tracking fields, plus the next planned action, and joins them into one " | "-separated
 * line.
 */
using System.Runtime.Serialization.Json;

namespace OpenSunTracker.RestClient
{
    public class TrackingAction
    {
        public SunPosition Sunposition { get; set; }
        public int MotorTarget { get; set; }

        public override string ToString()
        {
            // A null Sunposition concatenates as an empty string, so the text then begins with " |
            // MotorTarget".
            return Sunposition + " | MotorTarget = " + MotorTarget + " mm";
        }
    }

    public class SystemState
    {
        /// <summary>
        /// Nothing is initialised, so every string and NextTrackingAction starts null and the ints
        /// start at 0.
        /// </summary>
        public SystemState()
        {
        }

        #region "State"
        public string Date { get; set; }
        public string Uptime { get; set; }
        public string Version { get; set; }
        public int FreeBytes { get; set; }
        public string WindSpeed { get; set; }
        public string WindSpeedAverage { get; set; }
        public string MotorState { get; set; }
        public int MotorPosition { get; set; }
        public string TrackingState { get; set; }
        public string TrackingWindAlarm { get; set; }
        public TrackingAction NextTrackingAction { get; set; }
        #endregion

        public override string ToString()
        {
            // The line is built by concatenation into a single line, unlike the multi-line output
            // of the configuration classes.
            var sb = "Date: " + Date;
            sb += " | Uptime: " + Uptime;
            sb += " | Version: " + Version;
            sb += " | FreeBytes: " + FreeBytes;
            sb += " | WindSpeed: " + WindSpeed;
            sb += " | WindSpeedAverage: " + WindSpeedAverage;
            sb += " | MotorState: " + MotorState;
            sb += " | MotorPosition: " + MotorPosition;
            sb += " | TrackingState: " + TrackingState;
            // A null NextTrackingAction adds nothing after the label.
            sb += " | NextTrackingAction: " + NextTrackingAction;

            return sb;
        }
    }
}
