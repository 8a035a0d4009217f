using System.Windows;
using System.Windows.Controls;
using OpenSunTracker.RestClient;
using OpenSunTracker.RestClient.Extensions;

namespace OSTWin
{
    public partial class ucLog : UserControl
    {
        /// <summary>
        /// Only loads the XAML; lstRssLog binds the client's Logs there.
        /// </summary>
        public ucLog()
        {
            InitializeComponent();
        }
    }
}
