/*
 * Sends system commands to the controller. Each button appends a command path to Client.Url and
 * issues it with the ExecuteReadRequest extension. It then adds either the response text or an
 * error line with the URL and exception message to the client's message list.
 */
using System;
using System.Windows;
using OpenSunTracker.RestClient.Extensions;

namespace OSTWin
{
    /// <summary>
    /// Interaction logic for ucSystem.xaml
    /// </summary>
    public partial class ucSystem
    {
        public ucSystem()
        {
            InitializeComponent();
        }

        public OpenSunTracker.RestClient.OpenSunTrackerClient Client
        {
            get { return DataContext as OpenSunTracker.RestClient.OpenSunTrackerClient; }
        }

        private void btnReboot_Click(object sender, RoutedEventArgs e)
        {
            string url = Client.Url + "/system/reboot";
            try
            {
                var response = url.ExecuteReadRequest();
                Client.AddMessage("reboot (" + url + "): " + response.ReadAllText());
            }
            catch (Exception exc)
            {
                Client.AddMessage("error on reboot (" + url + "): " + exc.Message);
            }
        }

        private void btnNtpUpdate_Click(object sender, RoutedEventArgs e)
        {
            // Follows the same request-and-log pattern as reboot, on the NTP update path.
            string url = Client.Url + "/ntp/update";
            try
            {
                var response = url.ExecuteReadRequest();
                Client.AddMessage("ntp-update (" + url + "): " + response.ReadAllText());
            }
            catch (Exception exc)
            {
                Client.AddMessage("error on ntp-update (" + url + "): " + exc.Message);
            }
        }
    }
}
