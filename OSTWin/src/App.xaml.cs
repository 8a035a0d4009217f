using System.Windows;
using OpenSunTracker.RestClient;

namespace OSTWin
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
    }
}
