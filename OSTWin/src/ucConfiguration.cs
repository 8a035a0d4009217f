/*
 * Sends configuration changes from a text box, combo box or check box to the tracker's REST
 * service and logs the reply. Each handler follows the same path: the clicked button's Tag names
 * the input control, and that control's Tag is a format string whose {0} receives the input. The
 * result is appended to Client.Url plus "/configuration/" before a read request is sent. The
 * response text, or the exception message, is added to the client's message list.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using OpenSunTracker.RestClient;
using OpenSunTracker.RestClient.Extensions;

namespace OSTWin
{
    public partial class ucConfiguration : UserControl
    {
        public ucConfiguration()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Null when DataContext is not an OpenSunTrackerClient; every handler relies on the
        /// control being bound to one.
        /// </summary>
        public OpenSunTrackerClient Client
        {
            get { return this.DataContext as OpenSunTrackerClient; }
        }

        private void btnChangeConfig_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Button btn = sender as Button;
                if (btn == null) { throw new Exception("sender is no button"); }

                // The button's Tag must hold the x:Name of the text box. FindName returns null for
                // an unknown name, and the check below turns that into a logged error.
                TextBox txt = this.FindName(btn.Tag.ToString()) as TextBox;
                if (txt == null) { throw new Exception("no assiciated text-box found"); }

                // Example: a text-box Tag of "a={0}" with Text "7" gives "a=7". The text goes in
                // exactly as typed, with no URL escaping.
                string value = string.Format(txt.Tag.ToString(), txt.Text);
                value = Client.Url + "/configuration/" + value;

                // Any exception from the request or from reading its text is caught below and
                // logged rather than passed on to WPF.
                var response = value.ExecuteReadRequest();
                this.Client.AddMessage("response on '" + value + "' was '" + response.ReadAllText() + "'");
            }
            catch (Exception ex)
            {
                this.Client.AddMessage("error on config-change: " + ex.Message);
            }
        }

        /// <summary>
        /// The Tag format receives the selected index, which is -1 when nothing is selected.
        /// </summary>
        private void btnChangeConfigCombo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Button btn = sender as Button;
                if (btn == null) { throw new Exception("no assiciated Combo-Button found"); }
                
                // Same lookup as the text-box handler, but the named control must be a ComboBox.
                ComboBox cmb = this.FindName(btn.Tag.ToString()) as ComboBox;
                if (cmb == null) { throw new Exception("no assiciated combo found"); }

                string value = string.Format(cmb.Tag.ToString(), cmb.SelectedIndex);
                value = Client.Url + "/configuration/" + value;

                var response = value.ExecuteReadRequest();
                this.Client.AddMessage("response on '" + value + "' was '" + response.ReadAllText() + "'");
            }
            catch (Exception ex)
            {
                this.Client.AddMessage("error on config-change-combo: " + ex.Message);
            }
        }

        private void btnChangeConfigCheck_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Button btn = sender as Button;
                if (btn == null) { throw new Exception("no assiciated Button-CheckBox found"); }
                
                CheckBox chk = this.FindName(btn.Tag.ToString()) as CheckBox;
                if (chk == null) { throw new Exception("no assiciated combo found"); }

                string checkedstr = string.Empty;
                // IsChecked is a nullable bool, so a null value makes Value throw
                // InvalidOperationException, which the catch logs.
                if (chk.IsChecked.Value)
                {
                    checkedstr = "True";
                }
                else
                {
                    checkedstr = "False";
                }
                string value = string.Format(chk.Tag.ToString(), checkedstr);
                value = Client.Url + "/configuration/" + value;

                var response = value.ExecuteReadRequest();
                this.Client.AddMessage("response on '" + value + "' was '" + response.ReadAllText() + "'");
            }
            catch (Exception ex)
            {
                this.Client.AddMessage("error on checkbox-check: " + ex.Message);
            }
        }
    }
}
