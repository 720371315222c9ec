/*
 * Dialog view model that lists the terminal's saved command history. The list is read from the
 * database once, when the view model is built. Picking an entry sends it through the messenger as
 * an InsertCommandToTerminalMessage for the terminal's input line, then closes the dialog with a
 * true result.
 */
using System;
using System.Collections.Generic;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Melmerix.CmdEasy.Shared.Messages.CommandTerminal;
using Melmerix.CmdEasy.Shared.ViewModel;
using Melmerix.CmdEasy.Shared.ViewModel.Interfaces;
using Melmerix.CmdEasy.WPF.Commands.DBManagers;

namespace Melmerix.CmdEasy.WPF.ViewModel.Dialogs
{
    /// <summary>
    /// The terminal's command history; a picked entry goes to the terminal's input line.
    /// </summary>
    public partial class CommandsHistoryViewModel : BaseViewModel, IDialogViewModel
    {
        #region Properties & Variables

        [ObservableProperty]
        public List<CommandHistoryViewModel> commandsHistory;

        #endregion

        #region Constructor
        public CommandsHistoryViewModel()
        {
            // The list is loaded only here. Lines saved while the dialog is open show up only in a
            // dialog built afterwards.
            CommandsHistory = new CommandHistoryDBManager().GetAll();
            this.MinHeight = 400;
            this.MinWidth = 500;
        }
        #endregion

        #region Command Implementation
        [RelayCommand]
        private void Close()
        {
            RequestClose?.Invoke(this, new DialogResultEventArgs(true));
        }

        [RelayCommand]
        private void InsertCommand(string command)
        {
            // The message goes to WeakReferenceMessenger.Default, so every recipient registered
            // for this message type gets the command.
            WeakReferenceMessenger.Default.Send(new InsertCommandToTerminalMessage { Command = command });
            // Closing comes after the send, so the command has been delivered before RequestClose
            // is raised.
            Close();
        }
        #endregion

        #region Events & Actions
        public event EventHandler<DialogResultEventArgs> RequestClose;

        public string DataTemplateKey => "CommandsHistoryControl";

        public double MinHeight { get; set; }

        public double MinWidth { get; set; }

        #endregion
    }
}
