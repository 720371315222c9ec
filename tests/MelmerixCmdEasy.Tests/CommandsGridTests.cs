/*
 * Exercises the commands grid against the same database the grid writes, with a separate
 * CustomCommandsDBManager used both to seed commands and to check what was saved. Commands are
 * loaded by message, and the tests then walk the grid items: up from the selection to the
 * CommandCollection item and down to each command and its fields. Edits, drops, the collection
 * editor, the context menu and request messages are each driven as WinForms would drive them, and
 * then grid and database are checked for agreement. Shown rebuilds the grid before reading it, so
 * its list matches the current collection.
 */
using System.IO;
using System.Reflection;
using CommunityToolkit.Mvvm.Messaging;
using Melmerix.CmdEasy.Shared.Messages;
using Melmerix.CmdEasy.Shared.Messages.CommandConfiguration;
using Melmerix.CmdEasy.Shared.Messages.Routing;
using Melmerix.CmdEasy.Shared.ViewModel;
using Melmerix.CmdEasy.Shared.ViewModel.Enums;
using Melmerix.CmdEasy.WinForms.Command;
using Melmerix.CmdEasy.WinForms.UserControls;
using Melmerix.CmdEasy.WPF.Commands.DBManagers;
using Xunit;

namespace MelmerixCmdEasy.Tests
{
    public class CommandsGridTests : IDisposable
    {
        /// <summary>
        /// Lets a test drop files on the grid as Windows Forms does.
        /// </summary>
        private class DropTargetGrid : CommandsPropertyGrid
        {
            public void Drop(params string[] paths)
            {
                // Packs the paths under FileDrop, the format the grid reads dropped files from.
                var data = new DataObject(DataFormats.FileDrop, paths);
                // Calls OnDragDrop directly, skipping drag-enter, with Copy as both the allowed
                // and the chosen effect.
                OnDragDrop(new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
            }
        }

        private readonly DropTargetGrid grid = new DropTargetGrid { Dock = DockStyle.Fill };
        private readonly WinFormsHost host;
        /// <summary>
        /// A second manager on the same database, used to seed commands and to check what the grid
        /// saved.
        /// </summary>
        private readonly CustomCommandsDBManager db = new CustomCommandsDBManager();

        public CommandsGridTests()
        {
            host = new WinFormsHost(grid);
        }

        public void Dispose()
        {
            host.Dispose();
        }

        private void LoadSaved(params string[] names)
        {
            foreach (var name in names)
            {
                // Each seeded command gets alias name + "x" and path "/tmp/" + name; for "beta"
                // that is "betax" and "/tmp/beta", which later asserts rely on.
                db.Insert(new CommandViewModel { Name = name, Alias = name + "x", Path = "/tmp/" + name });
            }
            WeakReferenceMessenger.Default.Send(new LoadCustomCommandsMessage());
            // Loading finishes on the message loop; the wait ends once a command item is selected.
            Assert.True(WinFormsHost.Pump(() => grid.SelectedGridItem?.Value is CommandViewModel));
        }

        private GridItem CommandsItem()
        {
            var item = grid.SelectedGridItem;
            // Climbs from the selection to the collection item, whether a command, one of its
            // fields or the collection itself is selected.
            while (!(item.Value is CommandCollection))
            {
                item = item.Parent;
            }
            return item;
        }

        private GridItem Command(string name)
        {
            // Single throws if no command, or more than one, has that name.
            return CommandsItem().GridItems.Cast<GridItem>().Single(i => ((CommandViewModel)i.Value).Name == name);
        }

        private List<string> Shown()
        {
            // Reassigning SelectedObject rebuilds the grid items, so a stale tree is never read;
            // names are sorted so load order does not matter.
            grid.SelectedObject = grid.SelectedObject;
            return CommandsItem().GridItems.Cast<GridItem>().Select(i => ((CommandViewModel)i.Value).Name).OrderBy(n => n).ToList();
        }

        [Fact]
        public void SavedCommandsLoadExpandedWithTheFirstSelected()
        {
            LoadSaved("alpha", "beta");

            // After loading, the collection is expanded and its first command is selected.
            Assert.True(CommandsItem().Expanded);
            Assert.Same(CommandsItem().GridItems[0], grid.SelectedGridItem);
            Assert.Equal(new[] { "alpha", "beta" }, Shown());
        }

        [Fact]
        public void AddCommandMessageNeedsNameAliasAndPath()
        {
            LoadSaved("alpha");
            // Selects the collection item so the add runs with no command selected.
            CommandsItem().Select();
            WeakReferenceMessenger.Default.Send(new AddCommandMessage { Name = "notes", Alias = "nt", Path = "/tmp/notes.txt" });
            // An empty Path is rejected: this command reaches neither the grid nor the database.
            WeakReferenceMessenger.Default.Send(new AddCommandMessage { Name = "nopath", Alias = "np", Path = "" });

            // Adding leaves the collection expanded.
            Assert.True(CommandsItem().Expanded);

            Assert.Equal(new[] { "alpha", "notes" }, Shown());
            Assert.Equal(new[] { "alpha", "notes" }, db.GetAll().Select(c => c.Name).OrderBy(n => n));
            // The count reply covers only the two accepted commands.
            Assert.Equal(2, WeakReferenceMessenger.Default.Send(new GetCommandsCountMessage()).Response);
        }

        [Fact]
        public void DroppedFilesAndFoldersBecomeCommands()
        {
            LoadSaved("alpha");
            var file = Path.Combine(AppFolderPath(), "drop.txt");
            File.WriteAllText(file, "x");

            // A file, a folder and a missing path: only the two that exist become commands.
            grid.Drop(file, AppFolderPath(), "/no/such/path");

            var added = db.GetAll().Where(c => c.Name != "alpha").OrderBy(c => c.Name).ToList();
            // Names ordered alphabetically line up with paths ordered by file name, so each
            // command's name follows its path's last part.
            Assert.Equal(new[] { file, AppFolderPath() }.OrderBy(p => Path.GetFileName(p)), added.Select(c => c.Path));
            // Each generated alias is exactly two lowercase letters.
            Assert.All(added, c => Assert.Matches("^[a-z]{2}$", c.Alias));
            // The seeded command plus the two that were dropped.
            Assert.Equal(3, Shown().Count);
        }

        private static string AppFolderPath()
        {
            return Melmerix.CmdEasy.Context.AppDataContext.AppPath;
        }

        [Fact]
        public void CollectionEditorSavesTheEditedListWhenItCloses()
        {
            LoadSaved("alpha");
            // A WinForms Timer ticks on the UI thread, which keeps running while the modal editor
            // is open, so it drives the editor: the first tick that finds it clicks Add, the next
            // clicks OK.
            var timer = new System.Windows.Forms.Timer { Interval = 300 };
            var step = 0;
            timer.Tick += (sender, args) =>
            {
                // Any open form other than the host's is taken to be the editor; ticks before it
                // appears do nothing.
                var editor = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != host.Form);
                if (editor == null)
                {
                    return;
                }
                if (step++ == 0)
                {
                    FindButton(editor, "Add").PerformClick();
                }
                else
                {
                    timer.Stop();
                    FindButton(editor, "OK").PerformClick();
                }
            };
            timer.Start();

            // The click returns only after the timer's OK closes the editor, so the asserts below
            // see the saved result.
            grid.ContextMenuStrip.Items["addEditCommandsToolStripMenuItem"].PerformClick();

            // Add plus OK saves one new command next to "alpha", and the grid shows the same Ids
            // as the database.
            Assert.Equal(2, db.GetAll().Count);
            Assert.Equal(db.GetAll().Select(c => c.Id).OrderBy(i => i), CommandsItem().GridItems.Cast<GridItem>().Select(i => ((CommandViewModel)i.Value).Id).OrderBy(i => i));
        }

        private static Button FindButton(Control parent, string text)
        {
            foreach (Control control in parent.Controls)
            {
                // Depth-first search through child controls; "&" is dropped because mnemonic
                // labels such as "&Add" would otherwise not match, and null means no such button.
                var found = control is Button button && button.Text.Replace("&", "") == text ? button : FindButton(control, text);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Selects a field and commits a value to it the way the grid's text box does.
        /// </summary>
        private static void Edit(GridItem field, string value)
        {
            field.Select();
            var args = new object[] { value, null };
            // Finds SetValue(object, out string) by its exact signature and calls it, committing
            // the value without the text box; the second slot in args is for the out string.
            field.GetType().GetMethod("SetValue", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, new[] { typeof(object), typeof(string).MakeByRefType() }, null).Invoke(field, args);
        }

        [Fact]
        public void EditedFieldsAreSavedAndEmptyOnesRestored()
        {
            LoadSaved("alpha");
            var alerts = new List<ShowAlertMessage>();
            // The list itself is the recipient, so the weak registration stays alive while the
            // test holds it.
            WeakReferenceMessenger.Default.Register<ShowAlertMessage>(alerts, (r, m) => alerts.Add(m));
            var command = Command("alpha");
            // Looks a field up by its label among the command's child items.
            GridItem Field(string name) => command.GridItems.Cast<GridItem>().Single(i => i.Label == name);

            Edit(Field("Alias"), "al");
            // An edit is saved to the database at once, with no separate save step.
            Assert.Equal("al", db.GetAll().Single().Alias);

            Edit(Field("Path"), "");
            // Clearing Path raises one Danger alert.
            Assert.Equal(AlertTypes.Danger, alerts.Single().AlertType);
            Assert.Equal("/tmp/alpha", ((CommandViewModel)command.Value).Path);
            // The old path comes back both in the view model and in the database.
            Assert.Equal("/tmp/alpha", db.GetAll().Single().Path);
        }

        [Fact]
        public void DeleteRemovesTheSelectedCommandAndSelectsTheOneAbove()
        {
            LoadSaved("alpha", "beta", "gamma");
            // Selects one of gamma's fields, not gamma itself; delete still acts on the command
            // that owns the field.
            Command("gamma").GridItems[0].Select();

            WeakReferenceMessenger.Default.Send(new DeleteCommandMessage());

            // After deletion, the command above the removed one is selected.
            Assert.Equal("beta", ((CommandViewModel)grid.SelectedGridItem.Value).Name);
            Assert.Equal(new[] { "alpha", "beta" }, db.GetAll().Select(c => c.Name).OrderBy(n => n));
            Assert.Equal(new[] { "alpha", "beta" }, Shown());
        }

        [Fact]
        public void DeleteAllEmptiesGridAndDatabase()
        {
            LoadSaved("alpha", "beta");

            WeakReferenceMessenger.Default.Send(new DeleteAllCommandsMessage());

            Assert.Empty(db.GetAll());
            // The count reply drops to 0 along with the database.
            Assert.Equal(0, WeakReferenceMessenger.Default.Send(new GetCommandsCountMessage()).Response);
            Assert.Empty(Shown());
        }

        [Fact]
        public void MenuExpandsCollapsesAndRoutesItsCommands()
        {
            LoadSaved("alpha", "beta");
            var routed = new List<object>();
            WeakReferenceMessenger.Default.Register<RouteAddFileCommandMessage>(routed, (r, m) => routed.Add(m));
            WeakReferenceMessenger.Default.Register<RouteInsertTerminalCommandMessage>(routed, (r, m) => routed.Add(m));
            WeakReferenceMessenger.Default.Register<RouteDeleteCommandMessage>(routed, (r, m) => routed.Add(m));
            WeakReferenceMessenger.Default.Register<RouteDeleteAllCommandsMessage>(routed, (r, m) => routed.Add(m));
            // Menu items are looked up by their Name, not their text.
            var menu = grid.ContextMenuStrip.Items;

            menu["expandAllToolStripMenuItem"].PerformClick();
            // Expand all opens every command item, not just the collection.
            Assert.True(Command("alpha").Expanded && Command("beta").Expanded);
            menu["collapseAllToolStripMenuItem"].PerformClick();
            Assert.False(Command("alpha").Expanded || Command("beta").Expanded);

            // These four items do no work of their own; each sends a routing message, which are
            // recorded in click order.
            foreach (var name in new[] { "addCommandToolStripMenuItem", "insertTerminalToolStripMenuItem", "deleteToolStripMenuItem", "deleteAllToolStripMenuItem" })
            {
                menu[name].PerformClick();
            }
            Assert.Equal(new[] { typeof(RouteAddFileCommandMessage), typeof(RouteInsertTerminalCommandMessage), typeof(RouteDeleteCommandMessage), typeof(RouteDeleteAllCommandsMessage) }, routed.Select(m => m.GetType()));
        }

        [Fact]
        public void SelectedCommandRepliesWithItsAlias()
        {
            LoadSaved("alpha", "beta");
            Command("beta").GridItems[0].Select();
            // The reply is the selected command's alias, "betax" from the seeding rule.
            Assert.Equal("betax", WeakReferenceMessenger.Default.Send(new GetSelectedCommandMessage()).Response);

            CommandsItem().Select();
            // With the collection selected instead of a command, the reply is an empty string.
            Assert.Equal(string.Empty, WeakReferenceMessenger.Default.Send(new GetSelectedCommandMessage()).Response);
        }

        [Fact]
        public void ChangeSkinRecoloursTheGrid()
        {
            // One back colour recolours both the grid and its help area.
            WeakReferenceMessenger.Default.Send(new ChangeSkinMessage { BackColor = "#336699" });
            Assert.Equal(System.Drawing.Color.FromArgb(0x33, 0x66, 0x99), grid.BackColor);
            Assert.Equal(System.Drawing.Color.FromArgb(0x33, 0x66, 0x99), grid.HelpBackColor);
        }
    }
}
