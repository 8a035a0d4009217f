/*
 * Runs OpenSunTrackerClient against a TrackerDevice that each test starts on its own free loopback
 * port, and checks what the client's updates, Url setter and message list make of the device's
 * answers. The constructor starts the device and points the client at it, and Dispose closes the
 * device's listener. Send issues commands by path, so a test can change the device's state before
 * it calls an update. Expected figures come from the arguments given to the device and from its
 * configuration defaults.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using OpenSunTracker.RestClient;
using OpenSunTracker.RestClient.Extensions;
using OSTDevice;
using Xunit;

namespace OpenSunTracker.RestClient.Tests
{
    /// <summary>
    /// drives the client as MainWindow does, against the controller stand-in on a free loopback port
    /// </summary>
    public class OpenSunTrackerClientTests : IDisposable
    {
        private readonly TrackerDevice _device;
        private readonly OpenSunTrackerClient _client = new OpenSunTrackerClient();

        public OpenSunTrackerClientTests()
        {
            // The client gets the URL without a slash because Send appends paths that begin with
            // '/'; the device is given the slash for its listener prefix.
            var url = "http://127.0.0.1:" + FreePort();
            _device = new TrackerDevice(url + "/", 28000, 6.5, 3.5);
            _device.Start();
            _client.Url = url;
        }

        public void Dispose()
        {
            // Closing the listener makes the device's listen loop return, so the port is let go at
            // the end of each test.
            _device.Stop();
        }

        public static int FreePort()
        {
            // Port 0 lets the operating system pick an unused port, and the listener is stopped
            // again so that the device or the echo listener can bind it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// sends a command as the tabs' buttons do
        /// </summary>
        private string Send(string path)
        {
            // The device looks only at the path and the query, not at the HTTP method, so a read
            // request is enough to carry a command.
            return (_client.Url + path).ExecuteReadRequest().ReadAllText();
        }

        [Fact]
        public void UpdateState_ReadsTheControllersFigures()
        {
            // Sets the motor to 120, so that both the motor read and the next action's
            // MotorTarget, which the device copies from the motor position, show that value.
            Send("/motor/drive2?position=120");

            _client.UpdateState();

            var state = _client.State;
            Assert.Equal(28000, state.FreeBytes);
            Assert.Equal("6.5", state.WindSpeed);
            Assert.Equal("3.5", state.WindSpeedAverage);
            Assert.Equal(120, state.MotorPosition);
            Assert.Equal("...all fine", state.TrackingState);
            Assert.Equal(120, state.NextTrackingAction.MotorTarget);
            // The device computes elevation as 90 minus the absolute latitude, so 90 holds only
            // while the configured latitude is zero.
            Assert.Equal(90, state.NextTrackingAction.Sunposition.Elevation);
            // The device answers True when the wind speed of 6.5 is at least the configured wind
            // alarm.
            Assert.Equal("True", state.TrackingWindAlarm);
            Assert.Equal("state updated", _client.Messages[0].MessageText);
        }

        [Fact]
        public void UpdateState_WithTrackingStopped_ReportsTheTrackingError()
        {
            // With tracking stopped, the device answers the next-action read with 503 and "tracker
            // stopped". The asserts expect the client to show this as an error state with no next
            // action.
            Send("/tracker/stop");

            _client.UpdateState();

            Assert.StartsWith("error:", _client.State.TrackingState);
            Assert.Null(_client.State.NextTrackingAction);
            Assert.Contains(_client.Messages, m => m.MessageText == _client.State.TrackingState);
        }

        [Fact]
        public void UpdateLogs_KeepsFeedOrderThenAddsOnlyNewEntriesOnTop()
        {
            Send("/motor/moveup");
            _client.UpdateLogs();
            // The device logs "started" in its constructor and puts each command at the front.
            // Reads are not logged, so fetching the feed adds no entry.
            Assert.Equal(new[] { "/motor/moveup", "started" }, _client.Logs.Select(l => l.Title));

            Send("/motor/movedown");
            _client.UpdateLogs();
            Assert.Equal(new[] { "/motor/movedown", "/motor/moveup", "started" }, _client.Logs.Select(l => l.Title));
        }

        [Fact]
        public void UpdateConfiguration_ShowsAChangeSentAsASetButtonDoes()
        {
            _client.UpdateConfiguration();
            Assert.Equal("OSTDevice", _client.Config.Name);
            Assert.Equal(10, _client.Config.Logging.Size);

            // The device splits the text at '=', walks Logging and then Size by reflection, and
            // converts "5" to the property's type.
            Send("/configuration/Logging.Size=5");
            _client.UpdateConfiguration();

            Assert.Equal(5, _client.Config.Logging.Size);
        }

        [Fact]
        public void UpdateConfiguration_RefusesAnotherVersion()
        {
            // Vers starts at 1 on the device; setting it to 2 is expected to make the client's
            // next configuration read throw.
            Send("/configuration/Vers=2");

            var ex = Assert.Throws<OSTException>(() => _client.UpdateConfiguration());
            Assert.StartsWith("config-version incompatible", ex.Message);
        }

        [Fact]
        public void Url_EmptyIsRefusedAndANewOneDropsTheLoadedData()
        {
            _client.UpdateConfiguration();

            Assert.Throws<OSTException>(() => _client.Url = string.Empty);
            Assert.True(_client.HasConfig);

            // Assigning the same URL again still counts as a new URL and is expected to clear the
            // loaded configuration.
            _client.Url = _client.Url;
            Assert.False(_client.HasConfig);
        }

        [Fact]
        public void Updates_WithoutUrl_Throw()
        {
            var client = new OpenSunTrackerClient();

            var ex = Assert.Throws<OSTException>(() => client.UpdateState());
            Assert.StartsWith("no Url available", ex.Message);
        }

        [Fact]
        public void AddMessage_KeepsTheTenNewestFirst()
        {
            // Twelve messages, m0 to m11, go in. With ten kept newest first, index 0 is m11 and
            // index 9 is m2, so m0 and m1 drop out.
            for (int i = 0; i < 12; i++)
            {
                _client.AddMessage("m" + i);
            }

            Assert.Equal(10, _client.Messages.Count);
            Assert.Equal("m11", _client.Messages[0].MessageText);
            Assert.Equal("m2", _client.Messages[9].MessageText);
        }
    }
}
