using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Web.WebView2.Wpf;

namespace Melmerix.CmdEasy.WPF.Views;
public partial class WindowsCommandsControl : UserControl
{
    public WindowsCommandsControl()
    {
        // Creates the commandsWebView element; its browser core still starts later,
        // asynchronously.
        InitializeComponent();

        Loaded += (sender, e) => RunCommand("UserControlLoadedCommand", null);
        Unloaded += (sender, e) => RunCommand("UserControlUnLoadedCommand", null);
        commandsWebView.CoreWebView2InitializationCompleted += (sender, e) => RunCommand("CoreWebView2InitializedCommand", commandsWebView);
        commandsWebView.NavigationCompleted += (sender, e) => RunCommand("WebViewNavigationCompletedCommand", e);
    }

    /// <summary>
    /// Runs the data context's command of that name; the view model belongs to the program, which
    /// this library does not reference.
    /// </summary>
    private void RunCommand(string name, object parameter)
    {
        if (DataContext?.GetType().GetProperty(name)?.GetValue(DataContext) is ICommand command && command.CanExecute(parameter))
        {
            command.Execute(parameter);
        }
    }
}
