/*
 * A PropertyGrid that shows a view model's commands, adds a command for each file or folder
 * dropped on it, and offers a context menu whose clicks become view-model calls or messenger
 * messages. The view model drives the grid through events. Loading sets the selected object and
 * opens the command collection, while refresh and delete redraw the grid and keep its expansion
 * and selection. Edits come back through PropertyValueChanged, where an empty Name, Alias or Path
 * is refused with an alert and rolled back before the view model is asked to save. Other parts of
 * the program get the selected command's alias as a messenger reply.
 */
using CommunityToolkit.Mvvm.Messaging;
using Melmerix.CmdEasy.Shared.Messages;
using Melmerix.CmdEasy.Shared.Messages.CommandConfiguration;
using Melmerix.CmdEasy.Shared.ViewModel;
using Melmerix.CmdEasy.Utilities;
using Melmerix.CmdEasy.WinForms.Command;
using Melmerix.CmdEasy.WinForms.ViewModel;

namespace Melmerix.CmdEasy.WinForms.UserControls
{
    public class CommandsPropertyGrid : PropertyGrid
    {
        private const int DesiredHelpViewHeight = 160;
        /// <summary>
        /// Created with the control. Its events are wired in SubscribeCommandsEvents, and drag-drop
        /// and menu clicks call into it, so every command the grid shows comes from this instance.
        /// </summary>
        readonly CommandsPropertyGridViewModel viewModel = new();
        private ContextMenuStrip cmdcontextMenuStrip;
        private ToolStripMenuItem addCommandToolStripMenuItem;
        private ToolStripMenuItem addEditCommandsToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private ToolStripMenuItem deleteAllToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripMenuItem expandAllToolStripMenuItem;
        private ToolStripMenuItem collapseAllToolStripMenuItem;
        private ToolStripMenuItem insertTerminalToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator14;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripSeparator toolStripSeparator15;

        /// <summary>
        /// Mono's PropertyGrid has no DisabledItemForeColor, so it is reached through reflection and
        /// left alone where the framework lacks it.
        /// </summary>
        public new Color DisabledItemForeColor
        {
            // The lookup is on the base PropertyGrid type, so it never finds this new property
            // itself. Where the base lacks the property, the getter returns Color.Empty and the
            // setter does nothing.
            get { return (Color)(typeof(PropertyGrid).GetProperty(nameof(DisabledItemForeColor))?.GetValue(this) ?? Color.Empty); }
            set { typeof(PropertyGrid).GetProperty(nameof(DisabledItemForeColor))?.SetValue(this, value); }
        }

        /// <summary>
        /// The selected field's value, kept because Mono's grid reports the new value as e.OldValue.
        /// </summary>
        private object selectedItemValue;

        protected override void OnSelectedGridItemChanged(SelectedGridItemChangedEventArgs e)
        {
            // The value at selection time becomes the true old value that OnPropertyValueChanged
            // hands on when the event's own OldValue is wrong.
            selectedItemValue = e.NewSelection?.Value;
            base.OnSelectedGridItemChanged(e);
        }

        protected override void OnPropertyValueChanged(PropertyValueChangedEventArgs e)
        {
            // The args are rebuilt only when OldValue already equals the value now shown. For
            // example, a selected field "a" is edited to "b" and the event reports OldValue "b";
            // the args are replaced so that OldValue is "a". When OldValue is reported correctly
            // as "a", it differs from "b" and the args pass through unchanged.
            if (e.ChangedItem == SelectedGridItem && Equals(e.OldValue, e.ChangedItem.Value))
                e = new PropertyValueChangedEventArgs(e.ChangedItem, selectedItemValue);
            // The base raises PropertyValueChanged, so CommandsPropertyGrid_PropertyValueChanged
            // sees the corrected OldValue it needs to roll back empty fields.
            base.OnPropertyValueChanged(e);
            // This is read after the handlers run, because a rollback may have changed the value;
            // the next edit is then compared against what is really shown.
            selectedItemValue = SelectedGridItem?.Value;
        }

        /// <summary>
        /// Mono's grid collapses all and selects its first item again on Refresh; there the
        /// commands are expanded as before and the selected command is selected once more.
        /// </summary>
        public override void Refresh()
        {
            // Expansion and the selected object are captured before base.Refresh, since afterwards
            // they can no longer be read.
            var expanded = CommandsItem()?.Expanded == true;
            var selected = SelectedGridItem?.Value;
            base.Refresh();
            var commands = CommandsItem();
            if (commands == null)
                return;
            commands.Expanded = expanded;
            // Selection is restored only if it moved. The collection row is matched first, then
            // its direct children by reference equality. A field nested under a command is not
            // searched, so in that case the selection stays where Refresh left it.
            if (SelectedGridItem.Value != selected)
                (commands.Value == selected ? commands : commands.GridItems.Cast<GridItem>().FirstOrDefault(i => i.Value == selected))?.Select();
        }

        private GridItem CommandsItem()
        {
            // The walk goes up from the selection to the root and returns the root's first child
            // holding a CommandCollection. It returns null when nothing is selected or no such
            // child exists.
            var root = SelectedGridItem;
            while (root?.Parent != null)
                root = root.Parent;
            return root?.GridItems.Cast<GridItem>().FirstOrDefault(i => i.Value is CommandCollection);
        }

        /// <summary>
        /// Mono's grid has a menu of its own (Reset, Description) that would show instead of the
        /// commands menu; it is taken off.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // This runs after the base call, so a menu set while the handle was created is cleared
            // too. The ContextMenuStrip assigned in InitializeComponents stays as the right-click
            // menu.
            ContextMenu = null;
        }

        public CommandsPropertyGrid()
        {
            // The menu is built before the view-model events are wired, so handlers never find the
            // menu items unset.
            InitializeComponents();
            SubscribeCommandsEvents();
            DragEnter += CommandsPropertyGrid_DragEnter;
            DragDrop += CommandsPropertyGrid_DragDrop;
        }

        private void CommandsPropertyGrid_DragDrop(object? sender, DragEventArgs e)
        {
            if (e.Data!.GetDataPresent(DataFormats.FileDrop))
            {
                // Each dropped path that exists as a file or folder becomes a command named after
                // its last path segment, with a random two-character alias and the path itself as
                // target. Paths that no longer exist are skipped without notice.
                var path = (string[])e.Data.GetData(DataFormats.FileDrop);
                foreach (var item in path)
                {
                    if (File.Exists(item) || Directory.Exists(item))
                    {
                        var alias = RandomStringGenerator.GetRandomString(2);
                        viewModel.AddCommand(Path.GetFileName(item), alias, item);
                    }
                }
            }
        }

        private void CommandsPropertyGrid_DragEnter(object? sender, DragEventArgs e)
        {
            // Only file drops are accepted, shown as a copy. Any other data is refused, so
            // DragDrop is not raised for it.
            if (e.Data!.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Builds the grid's look and its context menu in code. The help pane starts hidden and is
        /// only shown by the FireLoadCustomCommands handler once commands are loaded.
        /// </summary>
        private void InitializeComponents()
        {
            // CommandsPropertyGrid
            HelpVisible = false;
            cmdcontextMenuStrip = new ContextMenuStrip();
            addCommandToolStripMenuItem = new ToolStripMenuItem();
            addEditCommandsToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator9 = new ToolStripSeparator();
            insertTerminalToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator14 = new ToolStripSeparator();
            deleteToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator11 = new ToolStripSeparator();
            deleteAllToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator10 = new ToolStripSeparator();
            expandAllToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator12 = new ToolStripSeparator();
            collapseAllToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator15 = new ToolStripSeparator();
            AllowDrop = true;
            BackColor = System.Drawing.SystemColors.Control;
            CategoryForeColor = System.Drawing.Color.FromArgb(255, 128, 0);
            CommandsActiveLinkColor = System.Drawing.Color.PowderBlue;
            CommandsForeColor = System.Drawing.SystemColors.WindowText;
            // Alpha 127 of 255 makes this white about half transparent. Where the framework lacks
            // the property, the setter above leaves it unset.
            DisabledItemForeColor = System.Drawing.Color.FromArgb(127, 255, 255, 255);
            LineColor = System.Drawing.SystemColors.Control;
            Location = new System.Drawing.Point(0, 29);
            PropertySort = PropertySort.NoSort;
            Size = new System.Drawing.Size(340, 619);
            ToolbarVisible = false;
            ViewBackColor = System.Drawing.Color.White;
            ViewForeColor = System.Drawing.SystemColors.MenuText;
            // 
            // addCommandToolStripMenuItem
            // 
            addCommandToolStripMenuItem.Image = Views.Properties.Resources.addCommandToolStripMenuItem;
            // toolStripButton_Click dispatches on Name, so renaming any menu item here unhooks its
            // action.
            addCommandToolStripMenuItem.Name = "addCommandToolStripMenuItem";
            addCommandToolStripMenuItem.Size = new System.Drawing.Size(206, 26);
            addCommandToolStripMenuItem.Text = "Add file command";
            addCommandToolStripMenuItem.Click += toolStripButton_Click;
            addCommandToolStripMenuItem.ShowShortcutKeys = true;
            addCommandToolStripMenuItem.ShortcutKeyDisplayString = "Alt+S";
            addCommandToolStripMenuItem.ShortcutKeys = Keys.Alt | Keys.S;
            // 
            // addEditCommandsToolStripMenuItem
            // 
            addEditCommandsToolStripMenuItem.Image = Views.Properties.Resources.commands_edit_interface;
            addEditCommandsToolStripMenuItem.Name = "addEditCommandsToolStripMenuItem";
            addEditCommandsToolStripMenuItem.Size = new System.Drawing.Size(206, 26);
            addEditCommandsToolStripMenuItem.Text = "Add/Edit commands";
            addEditCommandsToolStripMenuItem.Click += toolStripButton_Click;
            addEditCommandsToolStripMenuItem.ShowShortcutKeys = true;
            addEditCommandsToolStripMenuItem.ShortcutKeyDisplayString = "Alt+A";
            addEditCommandsToolStripMenuItem.ShortcutKeys = Keys.Alt | Keys.A;
            // 
            // toolStripSeparator15
            // 
            toolStripSeparator15.Name = "toolStripSeparator15";
            toolStripSeparator15.Size = new System.Drawing.Size(203, 6);
            // 
            // toolStripSeparator9
            // 
            toolStripSeparator9.Name = "toolStripSeparator9";
            toolStripSeparator9.Size = new System.Drawing.Size(203, 6);
            // 
            // insertTerminalToolStripMenuItem
            // 
            insertTerminalToolStripMenuItem.Image = Views.Properties.Resources.insertterminaltoolStripButton;
            insertTerminalToolStripMenuItem.Name = "insertTerminalToolStripMenuItem";
            insertTerminalToolStripMenuItem.Size = new System.Drawing.Size(206, 26);
            insertTerminalToolStripMenuItem.Text = "Insert to terminal";
            insertTerminalToolStripMenuItem.Click += toolStripButton_Click;
            // 
            // toolStripSeparator14
            // 
            toolStripSeparator14.Name = "toolStripSeparator14";
            toolStripSeparator14.Size = new System.Drawing.Size(203, 6);
            // 
            // deleteToolStripMenuItem
            // 
            deleteToolStripMenuItem.Image = Views.Properties.Resources.deleteToolStripMenuItem;
            deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            deleteToolStripMenuItem.Size = new System.Drawing.Size(206, 26);
            deleteToolStripMenuItem.Text = "Delete";
            deleteToolStripMenuItem.Click += toolStripButton_Click;
            deleteToolStripMenuItem.ShowShortcutKeys = true;
            deleteToolStripMenuItem.ShortcutKeyDisplayString = "Alt+D";
            deleteToolStripMenuItem.ShortcutKeys = Keys.Alt | Keys.D;
            // 
            // toolStripSeparator11
            // 
            toolStripSeparator11.Name = "toolStripSeparator11";
            toolStripSeparator11.Size = new System.Drawing.Size(203, 6);
            // 
            // deleteAllToolStripMenuItem
            // 
            deleteAllToolStripMenuItem.Image = Views.Properties.Resources.deleteAllToolStripMenuItem;
            deleteAllToolStripMenuItem.Name = "deleteAllToolStripMenuItem";
            deleteAllToolStripMenuItem.Size = new System.Drawing.Size(206, 26);
            deleteAllToolStripMenuItem.Text = "Delete all";
            deleteAllToolStripMenuItem.Click += toolStripButton_Click;
            deleteAllToolStripMenuItem.ShowShortcutKeys = true;
            deleteAllToolStripMenuItem.ShortcutKeyDisplayString = "Alt+L";
            deleteAllToolStripMenuItem.ShortcutKeys = Keys.Alt | Keys.L;
            // 
            // toolStripSeparator10
            // 
            toolStripSeparator10.Name = "toolStripSeparator10";
            toolStripSeparator10.Size = new System.Drawing.Size(203, 6);
            // 
            // expandAllToolStripMenuItem
            // 
            expandAllToolStripMenuItem.Image = Views.Properties.Resources.expandAllToolStripMenuItem;
            expandAllToolStripMenuItem.Name = "expandAllToolStripMenuItem";
            expandAllToolStripMenuItem.Size = new System.Drawing.Size(206, 26);
            expandAllToolStripMenuItem.Text = "Expand all";
            expandAllToolStripMenuItem.Click += toolStripButton_Click;
            // 
            // toolStripSeparator12
            // 
            toolStripSeparator12.Name = "toolStripSeparator12";
            toolStripSeparator12.Size = new System.Drawing.Size(203, 6);
            // 
            // collapseAllToolStripMenuItem
            // 
            collapseAllToolStripMenuItem.Image = Views.Properties.Resources.collapseAllToolStripMenuItem;
            collapseAllToolStripMenuItem.Name = "collapseAllToolStripMenuItem";
            collapseAllToolStripMenuItem.Size = new System.Drawing.Size(206, 26);
            collapseAllToolStripMenuItem.Text = "Collapse all";
            collapseAllToolStripMenuItem.Click += toolStripButton_Click;
            // 
            // cmdcontextMenuStrip
            // 
            cmdcontextMenuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            // This array sets the order shown in the menu, which differs from the order the items
            // were created in.
            cmdcontextMenuStrip.Items.AddRange(new ToolStripItem[] { addEditCommandsToolStripMenuItem, toolStripSeparator15, addCommandToolStripMenuItem, toolStripSeparator9, insertTerminalToolStripMenuItem, toolStripSeparator14, deleteToolStripMenuItem, toolStripSeparator11, deleteAllToolStripMenuItem, toolStripSeparator10, expandAllToolStripMenuItem, toolStripSeparator12, collapseAllToolStripMenuItem });
            cmdcontextMenuStrip.Name = "customcmdcontextMenuStrip";
            cmdcontextMenuStrip.Size = new System.Drawing.Size(207, 190);
            ContextMenuStrip = cmdcontextMenuStrip;
            // This runs last, after Size has been set, because it reads the inner view's current
            // height.
            AdjustControls();
        }

        private void AdjustControls()
        {
            foreach (Control instance in Controls)
            {
                // The inner view is found by type name, as its type is not public. Its minimum
                // height becomes its current height less 100; a view 500 pixels tall gets a
                // minimum of 400. Only the first match is changed.
                if (instance.GetType().Name == "PropertyGridView")
                {
                    instance.MinimumSize = new Size(instance.Width, instance.Height - 100);
                    break;
                }
            }
        }

        private void SubscribeCommandsEvents()
        {
            // Registration is weak, so it does not keep the control alive. The reply is the
            // selected command's alias, or an empty string.
            WeakReferenceMessenger.Default.Register<GetSelectedCommandMessage>(this, (r, m) =>
            {
                m.Reply(GetSelectedCommand());
            });
            if (viewModel != null)
            {
                viewModel.FireLoadCustomCommands += (object sender, EventArgs args) => {
                    // BeginInvoke queues the work on the control's UI thread, so the event may be
                    // raised from any thread. It needs the control's window handle to exist.
                    BeginInvoke(new Action(() =>
                    {
                        // Setting SelectedObject rebuilds the grid. If the grid then selects the
                        // command collection, it is expanded and its first command is selected, so
                        // that a command, not the collection, is current.
                        SelectedObject = viewModel.CustomCommandProcessor;
                        GridItem? matchingItem = SelectedGridItem;
                        if (matchingItem != null && matchingItem.Value is CommandCollection)
                        {
                            matchingItem.Expanded = true;
                            if (matchingItem.GridItems != null && matchingItem.GridItems.Count > 0)
                                matchingItem.GridItems[0].Select();
                        }
                        HelpVisible = true;
                    }));
                };
                viewModel.FireSkinChangeCommand += (object sender, SkinChangeEventArgs args) =>
                {
                    // The colour is parsed as an HTML colour string such as "#202020". An empty or
                    // null value leaves both colours as they are.
                    if (!string.IsNullOrEmpty(args.BackColor))
                    {
                        BackColor = System.Drawing.ColorTranslator.FromHtml(args.BackColor);
                        HelpBackColor = System.Drawing.ColorTranslator.FromHtml(args.BackColor);
                    }
                };
                viewModel.FireUnLoadCustomCommands += (object sender, EventArgs args) =>
                {
                };
                viewModel.FireRefreshCommands += (object sender, EventArgs args) =>
                {
                    // This goes through the Refresh override, so expansion and selection survive.
                    Refresh();
                };
                viewModel.FireDeleteSelectedCommand += (object sender, EventArgs args) =>
                {
                    // The collection row is never deleted. A selected string field is mapped to
                    // its owning command. A field of any other type is not a CommandViewModel, so
                    // nothing is deleted.
                    var isChild = false;
                    var matchingItem = SelectedGridItem;
                    if (matchingItem != null && matchingItem.Value is CommandCollection)
                        return;
                    if (matchingItem != null && matchingItem.Value is string)
                    {
                        isChild = true;
                        matchingItem = matchingItem.Parent;
                    }
                    if (matchingItem != null && matchingItem.Value is CommandViewModel)
                    {
                        viewModel.DeleteSelectedCustomCommand((CommandViewModel)matchingItem.Value);
                        // A field's siblings list is reached through command then collection,
                        // which is why a field needs one more Parent step. The grid rows are read
                        // before Refresh, so the deleted command's row is still there to find.
                        var items = isChild ? SelectedGridItem.Parent.Parent.GridItems : SelectedGridItem.Parent.GridItems;
                        if (items.Count > 0)
                        {
                            GridItem upItem = null;
                            foreach (GridItem item in items)
                            {
                                // The row just before the deleted one gets the selection. With
                                // commands A, B, C and B deleted, A is selected; deleting A leaves
                                // no earlier row and the selection is not moved.
                                if (item.Value == matchingItem.Value)
                                {
                                    if (upItem != null)
                                    {
                                        // The grid control is focused before the row, so the row
                                        // selection takes effect in the active control.
                                        Select();
                                        upItem.Select();
                                    }
                                }
                                upItem = item;
                            }
                        }
                        Refresh();
                    }
                };
            }
            PropertyValueChanged += CommandsPropertyGrid_PropertyValueChanged;

        }

        /// <summary>
        /// The handler checks Name, then Alias, then Path, and the first empty one stops it. The
        /// restored text is the corrected OldValue from OnPropertyValueChanged. Only string fields
        /// are mapped to their command, as in the delete handler.
        /// </summary>
        private void CommandsPropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            var matchingItem = e.ChangedItem;
            if (matchingItem != null && matchingItem.Value is string)
            {
                matchingItem = matchingItem.Parent;
            }
            if (matchingItem != null && matchingItem.Value is CommandViewModel)
            {
                var editedCmd = (CommandViewModel)matchingItem.Value;
                if (editedCmd != null)
                {
                    if (string.IsNullOrEmpty(editedCmd.Name))
                    {
                        // The alert goes out through the messenger, so any registered receiver
                        // shows it. The field is then put back and the save is skipped.
                        WeakReferenceMessenger.Default.Send(new ShowAlertMessage() { MessageText = "Command Name field cannot be empty", AlertType = Shared.ViewModel.Enums.AlertTypes.Danger });
                        editedCmd.Name = e.OldValue.ToString();
                        return;
                    }
                    if (string.IsNullOrEmpty(editedCmd.Alias))
                    {
                        WeakReferenceMessenger.Default.Send(new ShowAlertMessage() { MessageText = "Command Alias field cannot be empty", AlertType = Shared.ViewModel.Enums.AlertTypes.Danger });
                        editedCmd.Alias = e.OldValue.ToString();
                        return;
                    }
                    if (string.IsNullOrEmpty(editedCmd.Path))
                    {
                        WeakReferenceMessenger.Default.Send(new ShowAlertMessage() { MessageText = "Command Path field cannot be empty", AlertType = Shared.ViewModel.Enums.AlertTypes.Danger });
                        editedCmd.Path = e.OldValue.ToString();
                        return;
                    }
                    // A command is saved here only when its Id is above zero; a command with Id
                    // zero or less is left unsaved by this handler.
                    if (editedCmd.Id > 0)
                        viewModel.UpdateModifiedCustomCommand(editedCmd);
                }
            }
        }
        
        private string GetSelectedCommand()
        {
            // The result is the alias of the selected command or of the command owning a selected
            // string field. It is an empty string for the collection row, for no selection, or for
            // a field of another type.
            var matchingItem = SelectedGridItem;
            var selectedCmd = string.Empty;
            if (matchingItem != null && matchingItem.Value is CommandCollection)
                selectedCmd = string.Empty;
            else
            {
                if (matchingItem != null && matchingItem.Value is string)
                    matchingItem = matchingItem.Parent;
                if (matchingItem != null && matchingItem.Value is CommandViewModel)
                    selectedCmd = ((CommandViewModel)matchingItem.Value).Alias;
            }
            return selectedCmd;
        }

        private void toolStripButton_Click(object? sender, EventArgs e)
        {
            // Dispatch is by the item's Name. A sender that is not a menu item, or a name not
            // listed, falls through and does nothing.
            string? itemName = string.Empty;
            if (sender is ToolStripMenuItem menuItem)
                itemName = menuItem.Name;
            switch (itemName)
            {
                case "addCommandToolStripMenuItem":
                    viewModel.SendAddFileCommandMessage();
                    break;
                case "addEditCommandsToolStripMenuItem":
                    // Unlike the other items, this one sends its message directly instead of going
                    // through the view model.
                    WeakReferenceMessenger.Default.Send(new AddEditCommandsMessage());
                    break;
                case "insertTerminalToolStripMenuItem":
                    viewModel.SendInsertTerminalCommandMessage();
                    break;
                case "deleteToolStripMenuItem":
                    viewModel.SendDeleteCommandMessage();
                    break;
                case "deleteAllToolStripMenuItem":
                    viewModel.SendDeleteAllCommandMessage();
                    break;
                case "expandAllToolStripMenuItem":
                    ExpandAllGridItems();
                    break;
                case "collapseAllToolStripMenuItem":
                    CollapseAllGridItems();
                    break;
            }
        }
    }
}
