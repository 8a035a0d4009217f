/*
 * Keeps a local copy of a sun-tracker controller's data, read over HTTP from paths under a base
 * URL. A caller sets Url first, because each Update method refuses to run without it, and then
 * calls UpdateLogs, UpdateConfiguration or UpdateState to fetch and store results in the public
 * properties. Setting a new Url clears the cached logs, configuration, day tracking and state.
 * Status and error text goes into Messages, newest first and capped at ten entries.
 * PropertyChanged is raised for Messages, Config and State, while Logs and Messages are observable
 * collections changed in place.
 */
using OpenSunTracker.RestClient.Extensions;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Reflection;

namespace OpenSunTracker.RestClient
{
    /// <summary>
    /// client to work with open sun tracker REST-API
    /// </summary>
    public class OpenSunTrackerClient : INotifyPropertyChanged
    {
        /// <summary>
        /// max number of messages
        /// </summary>
        private const int C_INT_MAX_MESSAGES = 10;

        /// <summary>
        /// base url for all http-requests
        /// </summary>
        private string _url = string.Empty;

        /// <summary>
        /// last message, for information or errors
        /// </summary>
        public ObservableCollection<Message> Messages { get; private set; }

        /// <summary>
        /// current log-entries
        /// </summary>
        public ObservableCollection<LogEntry> Logs { get; private set; }


        /// <summary>
        /// constructor
        /// </summary>
        public OpenSunTrackerClient()
        {
            // Both collections are created once here and their setters are private, so the Has*
            // checks and Reset can use them without replacing them.
            Logs = new ObservableCollection<LogEntry>();
            Messages = new ObservableCollection<Message>();
        }

        #region public members

        #region Url
        /// <summary>
        /// url to open sun tracker instance
        /// e.g. http://192.168.1.108
        /// </summary>
        public string Url
        {
            get
            {
                return _url;
            }
            set
            {
                // A null or empty value is rejected before anything changes, so the previous Url
                // and cached data stay as they were.
                if (string.IsNullOrEmpty(value))
                {
                    throw new OSTException("new Url not valid");
                }

                _url = value;
                // Cached data from the old controller is dropped so it is not mixed with data from
                // the new address, but Messages is kept.
                Reset();
                AddMessage("url changed2: " + _url);
            }
        }

        /// <summary>
        /// url was setted?
        /// </summary>
        public bool HasUrl
        {
            get
            {
                // False until the setter has run once, because _url starts empty; after that it
                // stays true, since the setter rejects empty values.
                if (!string.IsNullOrEmpty(Url))
                {
                    return true;
                }

                return false;
            }
        }
        #endregion

        #region logs
        /// <summary>
        /// last loaded log messages
        /// </summary>
        public bool HasLogs
        {
            get
            {
                if (Logs != null && Logs.Count > 0)
                {
                    return true;
                }

                return false;
            }
        }
        #endregion

        #region configuration
        /// <summary>
        /// configuration-meta-data
        /// </summary>
        public Configuration Config { get; private set; }

        /// <summary>
        /// configuration present
        /// </summary>
        public bool HasConfig
        {
            get
            {
                if (Config != null)
                {
                    return true;
                }
                return false;
            }
        }
        #endregion

        #region tracking day

        /// <summary>
        /// current tracking paths
        /// </summary>
        public TrackingDay DayTracking { get; private set; }

        /// <summary>
        /// does controller has tracking date
        /// </summary>
        public bool HasDayTracking
        {
            get
            {
                if (DayTracking != null)
                {
                    return true;
                }
                return false;
            }
        }
        #endregion

        #region state
        /// <summary>
        /// All status related information from server
        /// </summary>
        public SystemState State { get; set; }

        /// <summary>
        /// does current system state available?
        /// </summary>
        public bool HasState
        {
            get
            {
                if (State != null)
                {
                    return true;
                }

                return false;
            }
        }
        #endregion
        #endregion

        #region private members

        /// <summary>
        /// internal reset
        /// </summary>
        private void Reset()
        {
            Logs.Clear();
            Config = null;
            DayTracking = null;
            State = null;
        }

        /// <summary>
        /// Called first by each Update method, so no request is built from an empty base URL.
        /// </summary>
        private void AssertIfNoUrlIsAvailable()
        {
            if (!HasUrl)
            {
                throw new OSTException("no Url available or not connected");
            }
        }
        #endregion

        #region public methods

        /// <summary>
        /// update rss-log entries
        /// </summary>
        public void UpdateLogs()
        {
            AssertIfNoUrlIsAvailable();

            var requestUrl = string.Format("{0}/rss", Url);
            // The result is enumerated once per call and merged into Logs in place, so bound views
            // see single inserts rather than a new collection.
            var logs = requestUrl.ReadRss();

            // On the first load the entries are appended in the order they were returned.
            if (Logs.Count == 0)
            {
                foreach (var log in logs)
                {
                    Logs.Add(log);
                }
            }
            else
            {
                // On later loads each unseen entry goes to index 0, so new entries from one batch
                // end up above the old ones but in reverse order: new A then B gives B, A,
                // followed by the older entries.
                foreach (var log in logs)
                {
                    if (!Try2FindLogEntry(log))
                    {
                        Logs.Insert(0, log);
                    }
                }
            }

            AddMessage("logs updated");
        }

        /// <summary>
        /// idea is to compare title and publication-date, if equal -> do not add
        /// </summary>
        private bool Try2FindLogEntry(LogEntry newLog)
        {
            // Linear scan over all current entries, repeated for every fetched entry. An entry
            // counts as known only when both Title and PublicationDate are equal.
            foreach (var oldLog in Logs)
            {
                if (oldLog.Title.Equals(newLog.Title) && oldLog.PublicationDate.Equals(newLog.PublicationDate))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// read current open-sun-tracker-configuration
        /// </summary>
        public void UpdateConfiguration()
        {
            AssertIfNoUrlIsAvailable();

            var requestUrl = string.Format("{0}/configuration", Url);
            var response = requestUrl.ExecuteReadRequest();
            var conf = response.ReadAllText();

            // Config is replaced only after the version check, so a mismatch keeps the previous one.
            var config = conf.ToTypeFromXmlString<Configuration>();

            // Only the major part is compared: an assembly at 2.1 accepts Vers 2 and rejects Vers
            // 3 with an OSTException.
            var assemblyVersion = Assembly.GetExecutingAssembly().GetName().Version;
           
            if (assemblyVersion.Major != config.Vers)
            {
                throw new OSTException(string.Format("config-version incompatible, expected '{0}', real '{1}'", assemblyVersion.Major, config.Vers));
            }

            // Config and its notification change only after the version check passes.
            Config = config;
            AddMessage("configuration updated");
            OnNotifyPropertyChanged("Config");
        }

        /// <summary>
        /// load current state from real controller
        /// </summary>
        public void UpdateState()
        {
            AssertIfNoUrlIsAvailable();

            var requestState = new SystemState();
            // The first six reads are not guarded, so a failed request or parse here leaves the
            // method with an exception, and State keeps its previous value.
            requestState.Date = string.Format("{0}/date", Url).ExecuteReadRequest().ReadAllText();
            requestState.Uptime = string.Format("{0}/system/uptime", Url).ExecuteReadRequest().ReadAllText();
            requestState.Version = string.Format("{0}/system/version", Url).ExecuteReadRequest().ReadAllText();
            // int.Parse throws on text that is not a plain integer, which ends the update as
            // described above.
            requestState.FreeBytes = int.Parse(string.Format("{0}/system/gc", Url).ExecuteReadRequest().ReadAllText());
            requestState.WindSpeed = string.Format("{0}/wind", Url).ExecuteReadRequest().ReadAllText();
            requestState.WindSpeedAverage = string.Format("{0}/wind/average", Url).ExecuteReadRequest().ReadAllText();
            
            try
            {
                // The state text is set before the request and overwritten only if the request or
                // int.Parse fails; in that case MotorPosition keeps its default and State is still
                // replaced.
                requestState.MotorState = "...all fine";
                requestState.MotorPosition = int.Parse(string.Format("{0}/motor", Url).ExecuteReadRequest().ReadAllText());
            }
            catch(Exception ex)
            {
                // The error is stored in State and also shown in Messages, so a motor failure does
                // not stop the tracker reads.
                requestState.MotorState = "error: " + ex.Message;
                AddMessage(requestState.MotorState);
            }

            try
            {
                requestState.TrackingState = "...all fine";
                // If this read or its XML conversion fails, the wind-alarm request below is
                // skipped and TrackingWindAlarm stays unset.
                var tracking = string.Format("{0}/tracker/next", Url).ExecuteReadRequest().ReadAllText();
                requestState.NextTrackingAction = tracking.ToTypeFromXmlString<TrackingAction>();
                requestState.TrackingWindAlarm = string.Format("{0}/tracker/windalarm", Url).ExecuteReadRequest().ReadAllText();
            }
            catch(Exception ex)
            {
                requestState.TrackingState = "error: " + ex.Message;
                AddMessage(requestState.TrackingState);
            }


            // Replaced even when the motor or tracking part failed, because those errors are
            // recorded in the state text fields.
            State = requestState;
            AddMessage("state updated");
            OnNotifyPropertyChanged("State");
        }

        /// <summary>
        /// add a message
        /// </summary>
        public void AddMessage(string msg)
        {
            // Newest first: index 0 always holds the latest message, stamped with local time.
            Messages.Insert(0, new Message { Timestamp = DateTime.Now, MessageText = msg });

            // One message is added per call, so removing one is enough to keep the count at ten;
            // the eleventh insert drops the oldest, which is at the end.
            if(Messages.Count > C_INT_MAX_MESSAGES)
            {
                Messages.RemoveAt(Messages.Count - 1);
            }
            OnNotifyPropertyChanged("Messages");
        }
        #endregion

        #region INotifyPropertyChanged member
        /// <summary>
        /// property changed event
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// notifier
        /// </summary>
        protected void OnNotifyPropertyChanged(string propertyName)
        {
            // Nothing is raised when there are no subscribers or when the name is null or empty.
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
