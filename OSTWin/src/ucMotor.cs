/*
 * Sends motor commands to the tracker over REST, with one button handler per command. Each handler
 * builds a URL from Client.Url plus a fixed "/motor/..." path and sends a read request. It then
 * logs either the response text or the exception message through Client.AddMessage, prefixed with
 * the command name and the URL. Only the drive2 handler sends user input, taking the target
 * position from txtDrive2.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using OpenSunTracker.RestClient;
using OpenSunTracker.RestClient.Extensions;

namespace OSTWin
{
    public partial class ucMotor : UserControl
    {
        public ucMotor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Read from DataContext on every access, so it follows whichever client the control is
        /// currently bound to. It is null if that object is not an OpenSunTrackerClient.
        /// </summary>
        public OpenSunTrackerClient Client
        {
            get { return this.DataContext as OpenSunTrackerClient; }
        }

        private void btnInit_Click(object sender, RoutedEventArgs e)
        {
            // The URL is built before the try so the catch can include it in the error message.
            string value = Client.Url + "/motor/init";
            try
            {
                // Both the request and the reading of its reply sit inside the try, so a failed
                // connection or read is logged rather than thrown to the dispatcher.
                var response = value.ExecuteReadRequest();
                this.Client.AddMessage("motor-init (" + value + "): " + response.ReadAllText());
            }
            catch (Exception ex)
            {
                this.Client.AddMessage("error on motor-init (" + value + "): " + ex.Message);
            }
        }

        private void btnCali_Click(object sender, RoutedEventArgs e)
        {
            // Same pattern as motor-init; only the path and the log prefix differ.
            string value = Client.Url + "/motor/calibrate";
            try
            {
                var response = value.ExecuteReadRequest();
                this.Client.AddMessage("motor-cali (" + value + "): " + response.ReadAllText());
            }
            catch (Exception ex)
            {
                this.Client.AddMessage("error on motor-cali (" + value + "): " + ex.Message);
            }
        }

        private void btnDrive2_Click(object sender, RoutedEventArgs e)
        {
            // The position text is inserted without validation or escaping. For Text "120" the URL
            // becomes Client.Url + "/motor/drive2?position=120".
            string value = String.Format(Client.Url + "/motor/drive2?position={0}", txtDrive2.Text);
            try
            {
                var response = value.ExecuteReadRequest();
                this.Client.AddMessage("motor-drive2 (" + value + "): " + response.ReadAllText());
            }
            catch (Exception ex)
            {
                this.Client.AddMessage("error on motor-drive2 (" + value + "): " + ex.Message);
            }
        }

        private void btnDrive2Center_Click(object sender, RoutedEventArgs e)
        {
            string value = Client.Url + "/motor/drive2center";
            try
            {
                var response = value.ExecuteReadRequest();
                this.Client.AddMessage("motor-drive2center (" + value + "): " + response.ReadAllText());
            }
            catch (Exception ex)
            {
                this.Client.AddMessage("error on motor-drive2center (" + value + "): " + ex.Message);
            }
        }

        private void btnStop_Click(object sender, RoutedEventArgs e)
        {
            // Stop follows the same send-and-log pattern as the other commands. Nothing here waits
            // for the motor or checks its state.
            string value = Client.Url + "/motor/stop";
            try
            {
                var response = value.ExecuteReadRequest();
                this.Client.AddMessage("motor-stop (" + value + "): " + response.ReadAllText());
            }
            catch (Exception ex)
            {
                this.Client.AddMessage("error on motor-stop (" + value + "): " + ex.Message);
            }
        }

        private void btnMoveUp_Click(object sender, RoutedEventArgs e)
        {
            string value = Client.Url + "/motor/moveup";
            try
            {
                var response = value.ExecuteReadRequest();
                this.Client.AddMessage("motor-moveup (" + value + "): " + response.ReadAllText());
            }
            catch (Exception ex)
            {
                this.Client.AddMessage("error on motor-moveup (" + value + "): " + ex.Message);
            }
        }

        private void btnMoveDown_Click(object sender, RoutedEventArgs e)
        {
            string value = Client.Url + "/motor/movedown";
            try
            {
                var response = value.ExecuteReadRequest();
                this.Client.AddMessage("motor-movedown (" + value + "): " + response.ReadAllText());
            }
            catch (Exception ex)
            {
                this.Client.AddMessage("error on motor-movedown (" + value + "): " + ex.Message);
            }
        }
    }
}
