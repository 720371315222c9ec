/*
 * Turns messenger traffic into C# events and replies for the terminal view. Because the
 * constructor sets IsActive to true, ObservableRecipient runs OnActivated during construction, so
 * every handler is registered on WeakReferenceMessenger.Default before the view can attach to the
 * events. Until it attaches, the ?.Invoke calls do nothing. Control settings that arrive by
 * message are cached in the public string fields and returned when a
 * GetTerminalUserSettingsMessage asks for them. Custom commands and command history are re-read in
 * full from their database managers whenever a change message arrives.
 */
using System.Collections.Generic;
using Melmerix.CmdEasy.Shared.ViewModel;
using Melmerix.CmdEasy.Shared.Messages;
using Melmerix.CmdEasy.WPF.Commands;
using Melmerix.CmdEasy.WPF.Commands.DBManagers;
using CommunityToolkit.Mvvm.ComponentModel;
using Melmerix.CmdEasy.Shared.Messages.CommandTerminal;
using Melmerix.CmdEasy.Shared.Messages.CommandConfiguration;
using CommunityToolkit.Mvvm.Messaging;
using System;

namespace Melmerix.CmdEasy.WinForms.ViewModel
{
    public class CommandTerminalViewModel : ObservableRecipient
    {
        #region events & properties

        public event EventHandler FireStartConsole;
        public event EventHandler FireCloseConsole;
        public event ChangeColorHandler FireChangeColor;
        public event ChangeFontHandler FireChangeFont;
        public event ChangeColorHandler FireChangeFontColor;

        public event SetControlUserSettingsHandler FireSetControlSettings;
        public event InsertCommandToTerminalHandler FireInsertCommandToTerminal;

        public List<CommandViewModel> CustomCommands { get; set; }
        public List<CommandHistoryViewModel> CommandsHistory { get; set; }

        #endregion

        #region Fields

        /// <summary>
        /// These stay empty until a SetControlUserSettingsMessage arrives, so a settings request
        /// before then is answered with empty strings.
        /// </summary>
        public string HexBackColor = string.Empty;
        public string HexFontColor = string.Empty;
        public string FontString = string.Empty;
        public string CurrentWorkingDirectory = string.Empty;

        #endregion

        #region Constructors

        public CommandTerminalViewModel()
        {
            CustomCommands = new List<CommandViewModel>();
            CommandsHistory = new List<CommandHistoryViewModel>();
            // The lists are created before this line, so handlers that replace them always find a
            // non-null list to clear.
            IsActive = true;
        }

        #endregion

        #region Command methods

        public void SendCommandHistoryFormMessage()
        {
            // The message carries no data, and this view model does not register for it, so
            // showing the screen is left to other recipients.
            WeakReferenceMessenger.Default.Send(new ShowCommandHistoryScreenMessage());
        }

        #endregion

        #region Overridden methods

        /// <summary>
        /// Begin subscribing to the events
        /// </summary>
        protected override void OnActivated()
        {
            SubscribeStartCloseAppEvents();
            SubscribeTerminalColorFontEvents();
            SubscribeTerminalEvents();
            SubscribeToCustomCommandsChange();
            SubscribeToCommandsHistoryChange();
        }
        #endregion

        #region Private methods

        private void SubscribeStartCloseAppEvents()
        {
            //Start Terminal
            WeakReferenceMessenger.Default.Register<StartTerminalMessage>(this, (r, m) =>
            {
                if (m != null)
                {
                    FireStartConsole?.Invoke(this, new EventArgs());
                    LoadCommandHistory();

                    // Unregistering makes the start one-shot: any later StartTerminalMessage
                    // reaches no handler here, so the console is not started and history is not
                    // reloaded a second time.
                    WeakReferenceMessenger.Default.Unregister<StartTerminalMessage>(this);
                }
            });

            //Close Terminal
            WeakReferenceMessenger.Default.Register<CloseTerminalMessage>(this, (r, m) =>
            {
                if (m != null)
                {
                    FireCloseConsole?.Invoke(this, new EventArgs());
                    // Like the start handler, the close handler removes itself, so only the first
                    // close message raises FireCloseConsole.
                    WeakReferenceMessenger.Default.Unregister<CloseTerminalMessage>(this);
                }
            });
        }

        private void SubscribeTerminalColorFontEvents()
        {
            //Set Back Color
            WeakReferenceMessenger.Default.Register<SetBackColorMessage>(this, (r, m) =>
            {
                // Messages with a null or empty hex code are dropped, so the view never receives a
                // ColorEventArgs without a value.
                if (m != null && !string.IsNullOrEmpty(m.HexColorCode))
                {
                    FireChangeColor?.Invoke(this, new ColorEventArgs(m.HexColorCode));
                }
            });

            //Set Font Color
            WeakReferenceMessenger.Default.Register<SetFontColorMessage>(this, (r, m) =>
            {
                if (m != null && !string.IsNullOrEmpty(m.HexColorCode))
                {
                    FireChangeFontColor?.Invoke(this, new ColorEventArgs(m.HexColorCode));
                }
            });

            //Set Font and Font Size
            WeakReferenceMessenger.Default.Register<SetFontMessage>(this, (r, m) =>
            {
                // A null or empty font string is ignored in the same way as the colour messages.
                if (m != null && !string.IsNullOrEmpty(m.FontString))
                {
                    FireChangeFont?.Invoke(this, new FontEventArgs(m.FontString));
                }
            });

            //Set Control Settings
            WeakReferenceMessenger.Default.Register<SetControlUserSettingsMessage>(this, (r, m) =>
            {
                if (m != null && m.UserControlSettings != null)
                {
                    // The fields are cached before the event fires, so a handler that asks for the
                    // settings through GetTerminalUserSettingsMessage already sees the new values.
                    HexBackColor = m.UserControlSettings.TerminalBackColor;
                    HexFontColor = m.UserControlSettings.TerminalForeColor;
                    FontString = m.UserControlSettings.TerminalFont;
                    CurrentWorkingDirectory = m.UserControlSettings.CurrentWorkingDirectory;

                    FireSetControlSettings?.Invoke(this, new ControlSettingsEventArgs(m.UserControlSettings.TerminalBackColor, m.UserControlSettings.TerminalForeColor, m.UserControlSettings.TerminalFont, m.UserControlSettings.CurrentWorkingDirectory));
                }
            });
        }

        private void SubscribeTerminalEvents()
        {
            //Insert command to terminal
            WeakReferenceMessenger.Default.Register<InsertCommandToTerminalMessage>(this, (r, m) =>
            {
                if (m != null)
                {
                    // A null or empty command is dropped, so nothing is inserted into the terminal
                    // for a blank request.
                    if (!string.IsNullOrEmpty(m.Command))
                    {
                        FireInsertCommandToTerminal?.Invoke(this, new CommandEventArgs(m.Command));
                    }
                }
            });

            //Get Terminal user settings
            WeakReferenceMessenger.Default.Register<GetTerminalUserSettingsMessage>(this, (r, m) =>
            {
                // The reply is a new ControlUserSettings built from the cached fields, so the
                // requester gets a snapshot and does not hold this view model's state.
                m.Reply(new ControlUserSettings
                {
                    TerminalBackColor = HexBackColor,
                    TerminalForeColor = HexFontColor,
                    TerminalFont = FontString,
                    CurrentWorkingDirectory = CurrentWorkingDirectory
                });
            });
        }

        private void SubscribeToCustomCommandsChange()
        {
            //Set Custom commands
            WeakReferenceMessenger.Default.Register<CommandsChangedMessage>(this, (r, m) =>
            {
                if (m != null)
                {
                    List<CommandViewModel> customCommands;

                    // Each notification re-reads every custom command through a new manager
                    // instead of applying the change that triggered it.
                    var cmdmgr = new CustomCommandsDBManager();
                    customCommands = cmdmgr.GetAll();

                    // Count >= 0 holds for any list, so only a null result from GetAll keeps the
                    // previous list.
                    if (customCommands != null && customCommands.Count >= 0)
                    {
                        // Clear empties the old list object before the property is pointed at the
                        // new one, so any code still holding the old reference sees an empty list.
                        CustomCommands.Clear();
                        CustomCommands = customCommands;
                    }
                }
            });
        }

        private void SubscribeToCommandsHistoryChange()
        {
            //Reload Commands history
            WeakReferenceMessenger.Default.Register<CommandsHistoryChangedMessage>(this, (r, m) =>
            {
                if (m != null)
                {
                    LoadCommandHistory();
                }
            });
        }

        /// <summary>
        /// Replaces CommandsHistory with what CommandHistoryDBManager.GetAll returns, and keeps the
        /// current history if GetAll returns null. It runs on the first terminal start and on every
        /// CommandsHistoryChangedMessage.
        /// </summary>
        public void LoadCommandHistory()
        {
            List<CommandHistoryViewModel> commandHistory;

            var cmdhistorymgr = new CommandHistoryDBManager();
            commandHistory = cmdhistorymgr.GetAll();

            if (commandHistory != null && commandHistory.Count >= 0)
            {
                CommandsHistory.Clear();
                CommandsHistory = commandHistory;
            }
        }

        #endregion
    }
}
