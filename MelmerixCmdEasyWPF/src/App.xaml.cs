using System.Windows;
using Melmerix.CmdEasy.WPF.ViewModel.Dialogs;
using Melmerix.CmdEasy.WPF.Views;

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

        /// <summary>
        /// A command picked in the history screen goes to its view model, which sends it to the
        /// terminal.
        /// </summary>
        private void CommandsHistoryControl_CommandSelected(object sender, InsertCommandEventArgs e)
        {
            ((CommandsHistoryViewModel)((FrameworkElement)sender).DataContext).InsertCommandCommand.Execute(e.SelectedCommand);
        }
    }
}
