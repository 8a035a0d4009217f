// Stand-in for the tracker controller, a device this machine lacks: it answers the HTTP paths that
// OSTWin and OpenSunTrackerClient call, as shared/device-api.md lays out, and drives no motor.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using OpenSunTracker.RestClient;
using OpenSunTracker.RestClient.Extensions;

namespace OSTDevice
{
    /// <summary>
    /// stand-in for the tracker controller
    /// </summary>
    public class TrackerDevice
    {
        private const string C_STR_DEFAULTURL = "http://127.0.0.1:8080/";
        private const string C_STR_DATEFORMAT = "yyyy-MM-dd HH:mm:ss";
        private const string C_STR_CONFIGPATH = "/configuration/";

        private readonly HttpListener _listener = new HttpListener();
        private readonly string _url;
        private readonly int _freeBytes;
        private readonly double _windSpeed;
        private readonly double _windAverage;
        private readonly Configuration _config = new Configuration { Name = "OSTDevice", Vers = 1 };

        /// <summary>
        /// served commands, newest first
        /// </summary>
        private readonly List<LogEntry> _log = new List<LogEntry>();
        private DateTime _start = DateTime.Now;
        private int _motorPosition;
        private bool _tracking = true;

        public TrackerDevice(string url, int freeBytes, double windSpeed, double windAverage)
        {
            _url = url.EndsWith("/") ? url : url + "/";
            _freeBytes = freeBytes;
            _windSpeed = windSpeed;
            _windAverage = windAverage;
            AddLog("started");
        }

        /// <summary>
        /// dotnet run -- [url] [free bytes] [wind speed] [wind average]
        /// </summary>
        public static void Main(string[] args)
        {
            var device = new TrackerDevice(
                args.Length > 0 ? args[0] : C_STR_DEFAULTURL,
                args.Length > 1 ? int.Parse(args[1], CultureInfo.InvariantCulture) : 40000,
                args.Length > 2 ? double.Parse(args[2], CultureInfo.InvariantCulture) : 2.5,
                args.Length > 3 ? double.Parse(args[3], CultureInfo.InvariantCulture) : 2.0);
            device.Start();
            Console.WriteLine("tracker controller stand-in on " + device._url + ", Ctrl+C stops it");
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            _listener.Prefixes.Add(_url);
            _listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            _listener.Close();
        }

        private void Listen()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    // the listener was closed
                    return;
                }

                var path = context.Request.Url.AbsolutePath;
                var answer = Read(path) ?? Command(path, context.Request.QueryString) ?? (404, "unknown path " + path);

                var bytes = Encoding.UTF8.GetBytes(answer.Item2);
                context.Response.StatusCode = answer.Item1;
                context.Response.ContentType = "text/plain; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        /// <summary>
        /// the reads, which are not logged; null for any other path
        /// </summary>
        private (int, string)? Read(string path)
        {
            switch (path)
            {
                case "/rss": return (200, Rss());
                case "/configuration": return (200, _config.ToXmlString());
                case "/date": return (200, DateTime.Now.ToString(C_STR_DATEFORMAT, CultureInfo.InvariantCulture));
                case "/system/uptime": return (200, (DateTime.Now - _start).ToString(@"d\.hh\:mm\:ss"));
                case "/system/version": return (200, "OSTDevice stand-in 1.0");
                case "/system/gc": return (200, _freeBytes.ToString(CultureInfo.InvariantCulture));
                case "/wind": return (200, _windSpeed.ToString(CultureInfo.InvariantCulture));
                case "/wind/average": return (200, _windAverage.ToString(CultureInfo.InvariantCulture));
                case "/motor": return (200, _motorPosition.ToString(CultureInfo.InvariantCulture));
                case "/tracker/next": return _tracking ? (200, NextAction().ToXmlString()) : (503, "tracker stopped");
                case "/tracker/windalarm": return (200, (_windSpeed >= _config.Frame.WindAlarm).ToString());
                default: return null;
            }
        }

        /// <summary>
        /// the commands, each logged to the feed; null for any other path
        /// </summary>
        private (int, string)? Command(string path, NameValueCollection query)
        {
            (int, string)? answer;
            int position;
            switch (path)
            {
                case "/motor/init":
                case "/motor/calibrate": answer = Drive(0); break;
                case "/motor/drive2":
                    answer = int.TryParse(query["position"], NumberStyles.Integer, CultureInfo.InvariantCulture, out position)
                        ? Drive(position) : (400, "position is no integer: " + query["position"]);
                    break;
                case "/motor/drive2center": answer = Drive(_config.Frame.Stroke / 2); break;
                case "/motor/stop": answer = Drive(_motorPosition); break;
                case "/motor/moveup": answer = Drive(_motorPosition + 10); break;
                case "/motor/movedown": answer = Drive(_motorPosition - 10); break;
                case "/tracker/start": _tracking = true; answer = (200, "tracker started"); break;
                case "/tracker/stop": _tracking = false; answer = (200, "tracker stopped"); break;
                case "/system/reboot": _start = DateTime.Now; answer = (200, "rebooted"); break;
                case "/ntp/update": answer = (200, "time updated from " + _config.TimeService.NtpServer); break;
                default:
                    answer = path.StartsWith(C_STR_CONFIGPATH)
                        ? SetConfiguration(Uri.UnescapeDataString(path.Substring(C_STR_CONFIGPATH.Length))) : ((int, string)?)null;
                    break;
            }

            if (answer != null)
            {
                AddLog(path);
            }
            return answer;
        }

        private (int, string) Drive(int position)
        {
            _motorPosition = position;
            return (200, "motor position " + position);
        }

        /// <summary>
        /// sets the property that "Name", "Vers" or "Section.Property" names from "path=value"
        /// </summary>
        private (int, string) SetConfiguration(string assignment)
        {
            try
            {
                var split = assignment.IndexOf('=');
                object target = _config;
                System.Reflection.PropertyInfo property = null;
                foreach (var name in assignment.Substring(0, split).Split('.'))
                {
                    target = property == null ? target : property.GetValue(target);
                    property = target.GetType().GetProperty(name);
                    if (property == null)
                    {
                        return (400, "unknown configuration path: " + assignment);
                    }
                }

                var value = Convert.ChangeType(assignment.Substring(split + 1), property.PropertyType, CultureInfo.InvariantCulture);
                property.SetValue(target, value);
                return (200, Convert.ToString(value, CultureInfo.InvariantCulture));
            }
            catch (Exception ex)
            {
                return (400, "cannot set '" + assignment + "': " + ex.Message);
            }
        }

        private TrackingAction NextAction()
        {
            var next = DateTime.Now.AddMinutes(1);
            return new TrackingAction
            {
                Sunposition = new SunPosition
                {
                    Timestamp = next.ToString(C_STR_DATEFORMAT, CultureInfo.InvariantCulture),
                    Azimut = 15 * next.TimeOfDay.TotalHours,
                    Elevation = 90 - Math.Abs(_config.Location.Lat),
                },
                MotorTarget = _motorPosition,
            };
        }

        private void AddLog(string title)
        {
            _log.Insert(0, new LogEntry { Title = title, PublicationDate = DateTime.UtcNow.ToString("r", CultureInfo.InvariantCulture) });
        }

        private string Rss()
        {
            var items = _log.Take(_config.Logging.Size)
                .Select(entry => new XElement("item", new XElement("title", entry.Title), new XElement("pubDate", entry.PublicationDate)));
            var channel = new XElement("channel", new XElement("title", _config.Name), new XElement("link", _url),
                new XElement("description", "commands served"), items);
            return new XElement("rss", new XAttribute("version", "2.0"), channel).ToString();
        }
    }
}
