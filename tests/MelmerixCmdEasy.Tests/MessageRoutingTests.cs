/*
 * Tests that clicks and messenger messages reach the right code. The WinForms grid and terminal
 * sit on a shown form, and the WPF message register and message box wrapper get a dialog service
 * that only records what it is asked to show. The constructor seeds two custom commands and sends
 * LoadCustomCommandsMessage. It then pumps the message loop until the grid selects one. Each test
 * then clicks a context menu item or sends a message, and it checks what was recorded or runs the
 * commands on the recorded dialog view models.
 */
using CommunityToolkit.Mvvm.Messaging;
using Melmerix.CmdEasy.Shared.Messages;
using Melmerix.CmdEasy.Shared.Messages.CommandConfiguration;
using Melmerix.CmdEasy.Shared.ViewModel;
using Melmerix.CmdEasy.Shared.ViewModel.Enums;
using Melmerix.CmdEasy.Shared.ViewModel.Interfaces;
using Melmerix.CmdEasy.WinForms.UserControls;
using Melmerix.CmdEasy.WinForms.ViewModel;
using Melmerix.CmdEasy.WPF.Commands.DBManagers;
using Melmerix.CmdEasy.WPF.ViewModel;
using Melmerix.CmdEasy.WPF.ViewModel.Dialogs;
using Melmerix.CmdEasy.WPF.ViewModels;
using Xunit;

namespace MelmerixCmdEasy.Tests
{
    /// <summary>
    /// xUnit calls Dispose after each test, which tears down the form and the shared messenger
    /// state that the test built.
    /// </summary>
    public class MessageRoutingTests : IDisposable
    {
        /// <summary>
        /// Records what the program asks the WPF DialogService to show.
        /// </summary>
        private class RecordingDialogService : IDialogService
        {
            /// <summary>
            /// Show and ShowDialog both add to this list, so indexes follow the order of the calls
            /// whichever method was used.
            /// </summary>
            public List<IDialogViewModel> Shown { get; } = new List<IDialogViewModel>();

            public void Show<TViewModel>(TViewModel viewModel) where TViewModel : IDialogViewModel
            {
                Shown.Add(viewModel);
            }

            public void ShowDialog<TViewModel>(TViewModel viewModel) where TViewModel : IDialogViewModel
            {
                Shown.Add(viewModel);
            }
        }

        private readonly CommandsPropertyGrid grid = new CommandsPropertyGrid { Dock = DockStyle.Left };
        private readonly CommandTerminal terminal = new CommandTerminal { Dock = DockStyle.Fill };
        private readonly WinFormsHost host;
        private readonly RecordingDialogService dialogs = new RecordingDialogService();
        private readonly MessageRegister register;
        private readonly MessageBoxWrapper wrapper;

        public MessageRoutingTests()
        {
            // The host calls AppFolder.Fresh in its constructor, so it is built before the two
            // commands are inserted below.
            host = new WinFormsHost(terminal, grid);
            register = new MessageRegister(dialogs);
            // The register and the wrapper must be registered before the load message is sent, or
            // the message would reach no recipient.
            register.RegisterMessages();
            wrapper = new MessageBoxWrapper(dialogs);
            wrapper.RegisterMessageBoxEvents();
            var db = new CustomCommandsDBManager();
            db.Insert(new CommandViewModel { Name = "alpha", Alias = "al", Path = "/tmp/alpha" });
            db.Insert(new CommandViewModel { Name = "beta", Alias = "be", Path = "/tmp/beta" });
            WeakReferenceMessenger.Default.Send(new LoadCustomCommandsMessage());
            // The constructor fails if the grid has not selected a loaded command within Pump's
            // default 5000 ms.
            Assert.True(WinFormsHost.Pump(() => grid.SelectedGridItem?.Value is CommandViewModel));
        }

        public void Dispose()
        {
            // The host's Dispose resets the default messenger and clears the editors' static
            // FormClosed handlers, so registrations from this test cannot affect the next one.
            host.Dispose();
        }

        private void Click(string item)
        {
            // The string indexer finds a menu item by its Name, and PerformClick raises its Click
            // event.
            grid.ContextMenuStrip.Items[item].PerformClick();
        }

        [Fact]
        public void DeletesAskFirstAndRunOnlyOnOk()
        {
            // The name is read before the delete, because the selection may change afterwards.
            var selected = ((CommandViewModel)grid.SelectedGridItem.Value).Name;
            Click("deleteToolStripMenuItem");
            var confirmation = (MessageConfirmationViewModel)dialogs.Shown.Single();
            Assert.Equal(MessageBoxType.Warning, confirmation.MessageBoxType);
            Assert.Equal(MessageBoxConfirmationType.OKCancel, confirmation.MessageBoxConfirmationType);

            // With "1" both rows are still there; only "0" removes the selected command.
            confirmation.DialogResultClickCommand.Execute("1");
            Assert.Equal(2, new CustomCommandsDBManager().GetAll().Count);
            confirmation.DialogResultClickCommand.Execute("0");
            Assert.DoesNotContain(selected, new CustomCommandsDBManager().GetAll().Select(c => c.Name));

            // Delete all asks again, so the newest recorded confirmation is the one answered.
            Click("deleteAllToolStripMenuItem");
            ((MessageConfirmationViewModel)dialogs.Shown.Last()).DialogResultClickCommand.Execute("0");
            Assert.Empty(new CustomCommandsDBManager().GetAll());
        }

        [Fact]
        public void InsertSendsTheSelectedAliasToTheTerminal()
        {
            // This local hides the terminal field, and the test expects the click to raise the
            // event on a newly created view model.
            var terminal = new CommandTerminalViewModel();
            var inserted = new List<string>();
            terminal.FireInsertCommandToTerminal += (sender, args) => inserted.Add(args.Command);

            Click("insertTerminalToolStripMenuItem");

            Assert.Equal(((CommandViewModel)grid.SelectedGridItem.Value).Alias, inserted.Single());
        }

        [Fact]
        public void HistoryScreenListsTheHistoryAndSendsAPickedCommandToTheTerminal()
        {
            // The history row is inserted before the click so the screen has something to list.
            new CommandHistoryDBManager().Insert(new CommandHistoryViewModel { Command = "dir /s" });

            terminal.ContextMenuStrip.Items["commandHistoryToolStripMenuItem"].PerformClick();

            // Single holds because nothing else has been shown since the constructor.
            var screen = (CommandsHistoryViewModel)dialogs.Shown.Single();
            Assert.Equal("CommandsHistoryControl", screen.DataTemplateKey);
            Assert.Equal("dir /s", screen.CommandsHistory.Single().Command);
            var closed = false;
            screen.RequestClose += (sender, args) => closed = true;
            // Running the command both fills the terminal's TextBox and raises RequestClose.
            screen.InsertCommandCommand.Execute("dir /s");
            Assert.Equal("dir /s", terminal.Controls.OfType<TextBox>().Single().Text);
            Assert.True(closed);
        }

        [Fact]
        public void AlertsCarryTextAndTypeAndClose()
        {
            WeakReferenceMessenger.Default.Send(new ShowAlertMessage { MessageText = "Command Path field cannot be empty", AlertType = AlertTypes.Danger });
            // 9 is not one of the named alert types, and the check below expects it to fall back
            // to Warning.
            WeakReferenceMessenger.Default.Send(new ShowAlertMessage { MessageText = "unknown type", AlertType = 9 });

            var alert = (MessageViewModel)dialogs.Shown[0];
            Assert.Equal("Command Path field cannot be empty", alert.MessageText);
            Assert.Equal(MessageBoxType.Danger, alert.MessageBoxType);
            Assert.Equal("MessageControl", alert.DataTemplateKey);
            Assert.Equal(MessageBoxType.Warning, ((MessageViewModel)dialogs.Shown[1]).MessageBoxType);
            var closed = false;
            // closed is taken from args.Result, so the test also checks that CloseCommand reports
            // true, not just that the event was raised.
            alert.RequestClose += (sender, args) => closed = args.Result;
            alert.CloseCommand.Execute(null);
            Assert.True(closed);
        }
    }
}
