/*
 * Code-behind for a user control that only loads its XAML content.
 */
namespace Melmerix.CmdEasy.WPF.Views;

public partial class MessageControl : System.Windows.Controls.UserControl
{
    public MessageControl()
    {
        InitializeComponent();
    }
}
