using System.Windows;
using System.Windows.Controls;

namespace Melmerix.CmdEasy.WPF.Views;
public partial class WebView2NAControl : UserControl
{
    public WebView2NAControl()
    {
        // The class name must match x:Class in WebView2NAControl.xaml.
        InitializeComponent();
    }
}
