using System.Windows;

namespace Melmerix.CmdEasy.WPF
{
    /// <summary>
    /// The WPF program: it opens the MainWindow.
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            new MainWindow().Show();
        }
    }
}
