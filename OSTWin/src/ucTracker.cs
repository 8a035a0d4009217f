/*
 * Starts and stops sun tracking over REST and keeps the start and stop buttons in line with the
 * tracker's last known state. The click handlers send "/tracker/start" or "/tracker/stop" relative
 * to Client.Url and log the outcome. UpdateVisuals reads Client.State to choose which button is
 * enabled.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using OpenSunTracker.RestClient;
using OpenSunTracker.RestClient.Extensions;

namespace OSTWin
{
    public partial class ucTracker : UserControl
    {
        public ucTracker()
        {
            InitializeComponent();
        }

        public void UpdateVisuals()
        {
            // With no state yet, the buttons keep whatever enabled flags they already have.
            if (!this.Client.HasState) { return; }

            // Any TrackingState containing "fine" (a case-sensitive substring match) counts as
            // running, so only Stop is enabled. Every other state enables only Start.
            if (this.Client.State.TrackingState.Contains("fine"))
            {
                this.btnStart.IsEnabled = false;
                this.btnStop.IsEnabled = true;
            }
            else
            {
                this.btnStart.IsEnabled = true;
                this.btnStop.IsEnabled = false;
            }
        }

        public OpenSunTrackerClient Client
        {
            get { return this.DataContext as OpenSunTrackerClient; }
        }

        private void btnStart_Click(object sender, RoutedEventArgs e)
        {
            string value = Client.Url + "/tracker/start";
            try
            {
                var response = value.ExecuteReadRequest();
                this.Client.AddMessage("tracker-start (" + value + "): " + response.ReadAllText());
            }
            catch (Exception ex)
            {
                this.Client.AddMessage("error on tracker-start (" + value + "): " + ex.Message);
            }
        }

        private void btnStop_Click(object sender, RoutedEventArgs e)
        {
            string value = Client.Url + "/tracker/stop";
            try
            {
                var response = value.ExecuteReadRequest();
                this.Client.AddMessage("tracker-stop (" + value + "): " + response.ReadAllText());
            }
            catch (Exception ex)
            {
                this.Client.AddMessage("error on tracker-stop (" + value + "): " + ex.Message);
            }
        }
    }
}
