/*
 * Connects the window to one tracker REST client and drives it from the UI. The constructor
 * creates the client, and Window_Loaded restores the last URL from user settings and makes the
 * window its own DataContext. The connect, tab and update-button handlers then call the client's
 * update methods, and each state refresh is followed by redrawing the two state-showing child
 * controls. Each handler catches exceptions and adds their message to the client's message list
 * instead of letting them escape the event.
 */
namespace OSTWin {
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    
    
    /// <summary>
    /// MainWindow
    /// </summary>
    public partial class MainWindow : System.Windows.Window {
        public MainWindow() {
            // Created before InitializeComponent and only set here, so Client is never null in any
            // handler, including the catch blocks that log to it.
            Client = new OpenSunTracker.RestClient.OpenSunTrackerClient();
            InitializeComponent();
        }

        public string AppTitle
        {
            get
            {
                System.Reflection.AssemblyName assemblyName = System.Reflection.Assembly.GetExecutingAssembly().GetName();
                string title = assemblyName.Name + " v." + assemblyName.Version.ToString();

                if (Client.HasConfig)
                {
                    title += " - " + Client.Config.Name;
                }

                return title;
            }
        }


        public string CurrentUrl
        {
            // Reads the text box live, so it can differ from Client.Url, which changes only on
            // connect.
            get { return txtTargetAddress.Text;  }
        }

        public OpenSunTracker.RestClient.OpenSunTrackerClient Client { get; private set; }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                txtTargetAddress.Text = OSTWin.Properties.Settings.Default.LastUrl;
                DataContext = this;
            }
            catch (Exception exc)
            {
                Client.AddMessage(exc.Message);
            }
        }

        private void btnConnect_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // An empty box is turned into an exception so that the shared catch logs it and
                // nothing else changes.
                if(string.IsNullOrEmpty(CurrentUrl))
                {
                    throw new Exception("no url definied");
                }

                string url = CurrentUrl;
                if (url.EndsWith("/"))
                {
                    url = CurrentUrl.Remove(url.Length - 1, 1);
                }
                Client.Url = url;
                // If fetching state throws, Client.Url has already changed, but the URL is not
                // saved and no connect message is logged.
                UpdateState();
                OSTWin.Properties.Settings.Default.LastUrl = Client.Url;
                OSTWin.Properties.Settings.Default.Save();
                Client.AddMessage("connection2: " + Client.Url);
            }
            catch (Exception exc)
            {
                Client.AddMessage(exc.Message);
            }
        }

        private void tabMain_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (e.AddedItems.Count == 0)
                {
                    return;
                }

                // Ignores added items that aren't tabs, such as selection changes bubbling up from
                // nested selectors.
                TabItem tabItem = e.AddedItems[0] as TabItem;
                if (tabItem == null)
                {
                    return;
                }

                // Logs and configuration are fetched lazily on the first visit by matching the
                // header text, so renaming a tab header in the markup stops that fetch.
                if (tabItem.Header.ToString() == "Log" && !Client.HasLogs)
                {
                    UpdateLogs();
                }

                if (tabItem.Header.ToString() == "Configuration" && !Client.HasConfig)
                {
                    UpdateConfiguration();
                }
            }
            catch (Exception exc)
            {
                Client.AddMessage(exc.Message);
            }
        }

        private void UpdateConfiguration()
        {
            Client.UpdateConfiguration();
            // Title binds AppTitle once; read it again so that the controller's name shows.
            GetBindingExpression(TitleProperty).UpdateTarget();
        }

        private void UpdateLogs()
        {
            Client.UpdateLogs();
        }

        private void btnUpdateRss_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                UpdateLogs();
            }
            catch (Exception exc)
            {
                Client.AddMessage(exc.Message);
            }
        }

        private void btnUpdateConfig_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                UpdateConfiguration();
            }
            catch (Exception exc)
            {
                Client.AddMessage(exc.Message);
            }
        }

        private void btnUpdateState_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                UpdateState();
            }
            catch (Exception exc)
            {
                Client.AddMessage(exc.Message);
            }
        }

        /// <summary>
        /// The fetch comes first because both child controls redraw from Client.State.
        /// </summary>
        private void UpdateState()
        {
            Client.UpdateState();
            this.ucState.UpdateVisuals();
            this.ucTrackerMain.UpdateVisuals();
        }
    }
}
