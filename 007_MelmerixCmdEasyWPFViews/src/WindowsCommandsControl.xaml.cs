using System.Windows.Controls;
using Microsoft.Web.WebView2.Wpf;

namespace Melmerix.CmdEasy.WPF.Views;
public partial class WindowsCommandsControl : UserControl
{
    public WindowsCommandsControl()
    {
        // Creates the commandsWebView element; its browser core still starts later,
        // asynchronously.
        InitializeComponent();
    }
}
