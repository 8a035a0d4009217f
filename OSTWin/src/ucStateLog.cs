using System.Windows;
using System.Windows.Controls;
using OpenSunTracker.RestClient;
using OpenSunTracker.RestClient.Extensions;

namespace OSTWin
{
    public partial class ucStateLog : UserControl
    {
        /// <summary>
        /// Only loads the XAML; lstLog binds the client's Messages there.
        /// </summary>
        public ucStateLog()
        {
            InitializeComponent();
        }
    }
}
