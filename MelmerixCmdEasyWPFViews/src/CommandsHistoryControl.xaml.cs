/*
 * Code-behind for a history list: double-clicking raises CommandSelected with the selected entry's
 * command, so a subscriber can insert it.
 */
using System.Windows;
using System.Windows.Controls;
using Melmerix.CmdEasy.Shared.ViewModel;

namespace Melmerix.CmdEasy.WPF.Views;
public partial class CommandsHistoryControl : UserControl
{
    /// <summary>
    /// Raised with the command of the entry the user picks.
    /// </summary>
    public event EventHandler<InsertCommandEventArgs> CommandSelected;

    public CommandsHistoryControl()
    {
        InitializeComponent();
    }

    private void HistoryListBox_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        // The type pattern skips the event when nothing is selected or the selected item is not a
        // CommandHistoryViewModel.
        if (HistoryListBox.SelectedItem is CommandHistoryViewModel entry)
        {
            CommandSelected?.Invoke(this, new InsertCommandEventArgs(entry.Command));
        }
    }
}
