using System.IO;
using CommunityToolkit.Mvvm.Messaging;
using Melmerix.CmdEasy.Shared.Messages;
using Melmerix.CmdEasy.Shared.Messages.CommandConfiguration;
using Melmerix.CmdEasy.Shared.Messages.CommandTerminal;
using Melmerix.CmdEasy.Shared.Messages.Routing;
using Melmerix.CmdEasy.Shared.ViewModel.Enums;
using Melmerix.CmdEasy.Shared.ViewModel.Interfaces;
using Melmerix.CmdEasy.Utilities;
using Melmerix.CmdEasy.WPF.ViewModel.Dialogs;

namespace Melmerix.CmdEasy.WPF.ViewModels
{
    /// <summary>
    /// Answers the Route... messages that the commands grid's menu sends: it asks before deleting,
    /// picks a file to add, and sends the selected command to the terminal. It also shows the
    /// terminal's command history through the dialog service, where there is one.
    /// </summary>
    public  class MessageRegister
    {
        private readonly IDialogService _dialogService;

        public MessageRegister(IDialogService dialogService)
        {
            _dialogService = dialogService;
        }

        /// <summary>
        /// Call once per instance, and keep the instance: the messenger holds it weakly.
        /// </summary>
        public void RegisterMessages()
        {
            RegisterDeleteEvents();
            RegisterAddFileEvent();
            RegisterInsertTerminalEvent();
            RegisterCommandHistoryEvent();
        }

        private void RegisterDeleteEvents()
        {
            WeakReferenceMessenger.Default.Register<RouteDeleteCommandMessage>(this, (r, m) =>
            {
                Confirm("Delete the selected command?", () => WeakReferenceMessenger.Default.Send(new DeleteCommandMessage()));
            });

            WeakReferenceMessenger.Default.Register<RouteDeleteAllCommandsMessage>(this, (r, m) =>
            {
                Confirm("Delete all the commands?", () => WeakReferenceMessenger.Default.Send(new DeleteAllCommandsMessage()));
            });
        }

        /// <summary>
        /// Asks with OK and Cancel; the callback runs on OK only.
        /// </summary>
        private void Confirm(string text, Action callback)
        {
            WeakReferenceMessenger.Default.Send(new ShowAlertConfirmationMessage
            {
                MessageText = text,
                AlertType = AlertTypes.Warning,
                AlertConfirmationType = 2,
                CallBack = callback
            });
        }

        /// <summary>
        /// The chosen file becomes a command named after it, with a random two-letter alias, as a
        /// file dropped on the grid does.
        /// </summary>
        private void RegisterAddFileEvent()
        {
            WeakReferenceMessenger.Default.Register<RouteAddFileCommandMessage>(this, (r, m) =>
            {
                using (var dialog = new System.Windows.Forms.OpenFileDialog())
                {
                    if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        WeakReferenceMessenger.Default.Send(new AddCommandMessage
                        {
                            Name = Path.GetFileName(dialog.FileName),
                            Alias = RandomStringGenerator.GetRandomString(2),
                            Path = dialog.FileName
                        });
                    }
                }
            });
        }

        private void RegisterInsertTerminalEvent()
        {
            WeakReferenceMessenger.Default.Register<RouteInsertTerminalCommandMessage>(this, (r, m) =>
            {
                var alias = WeakReferenceMessenger.Default.Send(new GetSelectedCommandMessage()).Response;
                if (!string.IsNullOrEmpty(alias))
                {
                    WeakReferenceMessenger.Default.Send(new InsertCommandToTerminalMessage { Command = alias });
                }
            });
        }

        private void RegisterCommandHistoryEvent()
        {
            WeakReferenceMessenger.Default.Register<ShowCommandHistoryScreenMessage>(this, (r, m) =>
            {
                _dialogService?.ShowDialog(new CommandsHistoryViewModel());
            });
        }
    }
}
