/*
 * Keeps the custom commands that the property grid edits in step with the database, and tells
 * other recipients when they change. The commands live in the collection of one CommandProcessor.
 * Handlers registered on activation load, add, delete and count them, write each change through
 * CustomCommandsDBManager, raise events for the view, and broadcast CommandsChangedMessage so that
 * listeners such as the terminal view model reload from the database. An AddEditCommandsMessage
 * opens the collection's UITypeEditor with a RuntimeServiceProvider, and when an editor form
 * closes the whole collection is written back in one bulk call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmerix.CmdEasy.Commands.CollectionEditor;
using Melmerix.CmdEasy.Shared.ViewModel;
using Melmerix.CmdEasy.Shared.Messages;
using Melmerix.CmdEasy.WinForms.Command;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using System.Drawing.Design;
using Melmerix.CmdEasy.Shared.Messages.Routing;
using Melmerix.CmdEasy.WPF.Commands.DBManagers;
using Melmerix.CmdEasy.Shared.Messages.CommandConfiguration;

namespace Melmerix.CmdEasy.WinForms.ViewModel
{
    public class CommandsPropertyGridViewModel : ObservableRecipient
    {
        #region Events & Properties

        public event EventHandler FireLoadCustomCommands;
        public event EventHandler FireUnLoadCustomCommands;
        public event EventHandler FireRefreshCommands;
        public event EventHandler FireDeleteSelectedCommand;
        public event SkinChangeHandler FireSkinChangeCommand;

        /// <summary>
        /// Set only by LoadSavedCustomCommands. It keeps the rows as read from the database, apart
        /// from the copies in the processor, so AddCommand and the delete paths do not change it.
        /// </summary>
        public List<CommandViewModel> CustomCommands { get; set; }

        /// <summary>
        /// Readonly, so every handler, the editor and the view work on the same processor, whose
        /// collection is cleared and refilled in place.
        /// </summary>
        private readonly CommandProcessor _cmdProcessor = new CommandProcessor();

        #endregion

        #region Constructors

        public CommandsPropertyGridViewModel()
        {
            // This runs OnActivated, which registers the message handlers and subscribes to the
            // editors' FormClosed events.
            IsActive = true;
        }

        #endregion

        #region Command Processor

        public CommandProcessor CustomCommandProcessor
        {
            get { return _cmdProcessor; }
        }

        #endregion

        #region Overridden methods

        protected override void OnActivated()
        {
            SubscribeLoadUnloadCustomCommands();
            SubscribeDataEvents();
            SubscribeColorChangeEvents();
            SubscribeTerminalEvents();
            SubscribeEditorEvents();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// The Route messages carry no data and this view model does not register for them, so
        /// their handling is left to other recipients.
        /// </summary>
        public void SendDeleteCommandMessage()
        {
            WeakReferenceMessenger.Default.Send(new RouteDeleteCommandMessage());
        }

        public void SendDeleteAllCommandMessage()
        {
            WeakReferenceMessenger.Default.Send(new RouteDeleteAllCommandsMessage());
        }

        public void SendAddFileCommandMessage()
        {
            WeakReferenceMessenger.Default.Send(new RouteAddFileCommandMessage());
        }

        public void SendInsertTerminalCommandMessage()
        {
            WeakReferenceMessenger.Default.Send(new RouteInsertTerminalCommandMessage());
        }

        public void AddCommand(string name, string alias, string path)
        {
            CustomCommandsDBManager dbmgr = new CustomCommandsDBManager();
            CommandViewModel newcmd = new CommandViewModel { Name = name, Alias = alias, Path = path };
            // The insert runs first so the new command carries the Id that Insert returns before
            // it joins the collection; DeleteSelectedCustomCommand later deletes by that Id.
            newcmd.Id = dbmgr.Insert(newcmd);

            _cmdProcessor.Commands.Add(newcmd);

            // The view is redrawn before other recipients are told, and they reload from a table
            // that already holds the new row.
            FireRefreshCommands?.Invoke(this, new EventArgs());
            SendCommandsChangeMessage();
        }

        #endregion

        #region Private methods

        private void SubscribeLoadUnloadCustomCommands()
        {
            //Load Saved Custom commands
            WeakReferenceMessenger.Default.Register<LoadCustomCommandsMessage>(this, (r, m) =>
            {
                if (m != null)
                {
                    LoadSavedCustomCommands();
                    FireLoadCustomCommands?.Invoke(this, new EventArgs());
                    SendCommandsChangeMessage();
                }
            });

            //Unload Custom commands
            WeakReferenceMessenger.Default.Register<UnLoadCustomCommandsMessage>(this, (r, m) =>
            {
                if (m != null)
                {
                    FireUnLoadCustomCommands?.Invoke(this, new EventArgs());
                    // Unload is one-shot, while the load handler stays registered, so each
                    // LoadCustomCommandsMessage reloads from the database again.
                    WeakReferenceMessenger.Default.Unregister<UnLoadCustomCommandsMessage>(this);
                    SendCommandsChangeMessage();
                }
            });
        }

        private void SubscribeDataEvents()
        {
            //Add Command
            WeakReferenceMessenger.Default.Register<AddCommandMessage>(this, (r, m) =>
            {
                if (m != null)
                {
                    // An add request with a null or empty name, alias or path is dropped without
                    // any event or message.
                    if (!string.IsNullOrEmpty(m.Name) && !string.IsNullOrEmpty(m.Alias) && !string.IsNullOrEmpty(m.Path))
                    {
                        AddCommand(m.Name, m.Alias, m.Path);
                    }
                }
            });

            //Delete All Commands
            WeakReferenceMessenger.Default.Register<DeleteAllCommandsMessage>(this, (r, m) =>
            {
                if (m != null)
                {
                    // The in-memory collection is emptied before the table, so FireRefreshCommands
                    // redraws from an empty collection.
                    _cmdProcessor.Commands.Clear();

                    //Update the Custom Commands listing
                    CustomCommandsDBManager dbmgr = new CustomCommandsDBManager();
                    dbmgr.DeleteAll();

                    FireRefreshCommands?.Invoke(this, new EventArgs());
                    SendCommandsChangeMessage();
                }
            });

            //Delete Command
            WeakReferenceMessenger.Default.Register<DeleteCommandMessage>(this, (r, m) =>
            {
                if (m != null)
                {
                    // This only raises an event; the removal itself happens in
                    // DeleteSelectedCustomCommand, which takes the command as an argument.
                    FireDeleteSelectedCommand?.Invoke(this, new EventArgs());
                }
            });

            //Custom Commands Count
            WeakReferenceMessenger.Default.Register<GetCommandsCountMessage>(this, (r, m) =>
            {
                // Replies with the in-memory count, which can differ from the table between an
                // editor change and the save on close.
                m.Reply(_cmdProcessor.Commands.Count);
            });
        }

        /// <summary>
        /// Removes the object from the collection, then deletes its row by Id. Unlike AddCommand,
        /// it raises no FireRefreshCommands.
        /// </summary>
        public void DeleteSelectedCustomCommand(CommandViewModel commandtodelete)
        {
            _cmdProcessor.Commands.Remove(commandtodelete);

            //Update the Custom Commands listing
            CustomCommandsDBManager dbmgr = new CustomCommandsDBManager();
            dbmgr.Delete(commandtodelete.Id);
            SendCommandsChangeMessage();
        }

        private void SubscribeColorChangeEvents()
        {
            //Change Skin
            WeakReferenceMessenger.Default.Register<ChangeSkinMessage>(this, (r, m) =>
            {
                if (m != null)
                {
                    FireSkinChangeCommand?.Invoke(this, new SkinChangeEventArgs(m.BackColor, m.ForeColor, m.LightBackColor));
                }
            });
        }

        private void SubscribeTerminalEvents()
        {
        }

        private void SubscribeEditorEvents()
        {
            //Save settings to DB if collection editor has closed
            CommandCollectionEditor.FormClosed += (sender, e) =>
            {
                SaveCommandSettingsToDB();
            };

            WindowsFormsEditorService.FormClosed += (sender, e) =>
            {
                SaveCommandSettingsToDB();
            };

            //Add/Edit Command
            WeakReferenceMessenger.Default.Register<AddEditCommandsMessage>(this, (r, m) =>
            {
                if (m != null)
                {
                    // If the collection returns no UITypeEditor, the request is ignored without
                    // notice.
                    var cmdeditor = (UITypeEditor)_cmdProcessor.Commands.GetEditor(typeof(UITypeEditor));
                    if (cmdeditor != null)
                    {
                        RuntimeServiceProvider provider = new RuntimeServiceProvider();
                        // One RuntimeServiceProvider serves as both the context and the service
                        // provider. The value EditValue returns is not used; edits reach the
                        // database through the FormClosed handlers above.
                        cmdeditor.EditValue(provider, provider, _cmdProcessor.Commands);
                    }
                }
            });
        }

        /// <summary>
        /// Writes the changed command and notifies listeners, and returns true whenever Update
        /// returns without throwing.
        /// </summary>
        public bool UpdateModifiedCustomCommand(CommandViewModel viewmodel)
        {
            var dbmgr = new CustomCommandsDBManager();
            dbmgr.Update(viewmodel);

            SendCommandsChangeMessage();
            return true;
        }

        /// <summary>
        /// Load saved Custom Commands
        /// </summary>
        private bool LoadSavedCustomCommands()
        {
            List<CommandViewModel> commanddetails;

            var dbmgr = new CustomCommandsDBManager();
            commanddetails = dbmgr.GetAll();

            // Count >= 0 holds for any list, so only a null result leaves the collection
            // unchanged.
            if (commanddetails != null && commanddetails.Count >= 0)
            {
                _cmdProcessor.Commands.Clear();

                foreach (CommandViewModel command in commanddetails)
                {
                    // New objects are added so that edits in the grid do not change the instances
                    // kept in CustomCommands; only these five properties are copied.
                    _cmdProcessor.Commands.Add(new CommandViewModel
                    {
                        Name = command.Name,
                        Alias = command.Alias,
                        Path = command.Path,
                        Id = command.Id,
                        Group = command.Group
                    });
                }
            }

            if (commanddetails != null)
            {
                CustomCommands = commanddetails;
            }

            return true;
        }

        /// <summary>
        /// Saves the command to DB
        /// </summary>
        private void SaveCommandSettingsToDB()
        {
            var cmdmgr = new CustomCommandsDBManager();

            // An empty collection still passes this check and is handed to DeleteAllAndInsertBulk.
            if (_cmdProcessor.Commands != null && _cmdProcessor.Commands.Count >= 0)
            {
                // Cast throws InvalidCastException if the collection holds anything other than a
                // CommandViewModel.
                var dbcmds = _cmdProcessor.Commands.Cast<CommandViewModel>().ToList();
                var savedcmds = cmdmgr.DeleteAllAndInsertBulk(dbcmds);

                // The collection is rebuilt from the list the bulk call returns. A null or empty
                // result leaves the in-memory commands as they were.
                if (savedcmds != null && savedcmds.Count > 0)
                {
                    _cmdProcessor.Commands.Clear();

                    foreach (CommandViewModel dbcmd in savedcmds)
                    {
                        _cmdProcessor.Commands.Add(new CommandViewModel
                        {
                            Name = dbcmd.Name,
                            Alias = dbcmd.Alias,
                            Path = dbcmd.Path,
                            Id = dbcmd.Id,
                            Group = dbcmd.Group
                        });
                    }
                }
            }

            // These fire even when nothing was rebuilt, so the view reloads and listeners re-read
            // the table after every editor close.
            FireLoadCustomCommands?.Invoke(this, new EventArgs());
            SendCommandsChangeMessage();
        }

        private void SendCommandsChangeMessage()
        {
            // Callers that change data write to the database before sending, because the terminal
            // view model answers this message by reading the table again.
            WeakReferenceMessenger.Default.Send(new CommandsChangedMessage());
        }

        #endregion
    }
}
