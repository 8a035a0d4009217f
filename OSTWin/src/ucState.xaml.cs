/*
 * Colors the free-bytes and wind-alarm fields of the state panel from the client's last fetched
 * state. The main window calls UpdateVisuals after each state refresh, and nothing changes until a
 * state exists. Client is read from DataContext, so that context must hold the client.
 */
using System.Windows.Media;

namespace OSTWin
{
    /// <summary>
    /// Interaction logic for ucState.xaml
    /// </summary>
    public partial class ucState
    {
        public ucState()
        {
            InitializeComponent();
        }

        public OpenSunTracker.RestClient.OpenSunTrackerClient Client
        {
            get { return DataContext as OpenSunTracker.RestClient.OpenSunTrackerClient; }
        }

        public void UpdateVisuals()
        {
            if (!Client.HasState)
            {
                return;
            }

            // Thresholds are 30000 or more for green, above 25000 and below 30000 for orange, and
            // 25000 or less for red; for example, 27000 gives orange.
            if (Client.State.FreeBytes >= 30000)
            {
                this.FreeBytes.Background = new SolidColorBrush(Colors.LightGreen);
            }
            else if (Client.State.FreeBytes < 30000 && Client.State.FreeBytes > 25000)
            {
                this.FreeBytes.Background = new SolidColorBrush(Colors.Orange);
            }
            else if (Client.State.FreeBytes <= 25000)
            {
                this.FreeBytes.Background = new SolidColorBrush(Colors.Red);
            }

            // Compared as the exact text "True", so any other value, including "true", shows
            // green.
            if (Client.State.TrackingWindAlarm == "True")
            {
                this.WindAlarm.Background = new SolidColorBrush(Colors.Red);
            }
            else
            {
                this.WindAlarm.Background = new SolidColorBrush(Colors.LightGreen);
            }
        }
    }
}
