/*
 * Code-behind for a user control whose constructor only loads its XAML content.
 */
using System.Windows;
using System.Windows.Controls;

namespace Melmerix.CmdEasy.WPF.Views;
public partial class MessageConfirmationControl : UserControl
{
    public MessageConfirmationControl()
    {
        InitializeComponent();
    }
}
