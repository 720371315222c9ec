using System.Windows;
using System.Windows.Controls;

namespace Melmerix.CmdEasy.WPF.Views;
public partial class CommandsHistoryControl : UserControl
{
    public CommandsHistoryControl()
    {
        // Must run first, since parentContainer and TitleBarText are assigned here.
        InitializeComponent();
    }
}
