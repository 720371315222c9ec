/*
 * Tests for the three database model managers: each test inserts records, reads them back and then
 * removes them through one manager. The tests check what each call returns (new ids, counts,
 * success flags, replaced lists) as well as what GetAll and Get show afterwards. Two of the checks
 * show that a replace which fails part way leaves the old rows in place.
 */
using Melmerix.CmdEasy.Shared.DataProviders.DBManagers;
using Melmerix.CmdEasy.Shared.Models;
using Xunit;

namespace MelmerixCmdEasy.Tests
{
    public class DataProviderTests
    {
        public DataProviderTests()
        {
            // xUnit builds a new instance of the class for every test, so AppFolder.Fresh runs
            // before each test.
            AppFolder.Fresh();
        }

        [Fact]
        public void CommandHistoryIsStoredReplacedAndDeleted()
        {
            var manager = new CommandHistoryModelManager();
            var first = manager.Insert(new CommandHistory { Command = "dir" });
            var second = manager.Insert(new CommandHistory { Command = "cls" });
            Assert.Equal("dir", manager.Get(first).Command);

            // The new id is kept for the check after the second record is deleted.
            var replaced = manager.DeleteAndInsert(first, new CommandHistory { Command = "ver" });
            Assert.Null(manager.Get(first));
            // The rows are sorted before the comparison because the test does not rely on the
            // order GetAll returns.
            Assert.Equal(new[] { "cls", "ver" }, manager.GetAll().Select(h => h.Command).OrderBy(c => c));
            // A failed insert keeps the record that was to be replaced.
            Assert.Equal(-1, manager.DeleteAndInsert(second, null));
            Assert.Equal("cls", manager.Get(second).Command);

            Assert.True(manager.Delete(second));
            // Once "cls" is deleted, only "ver" is left, and its id must be the one
            // DeleteAndInsert returned.
            Assert.Equal(replaced, manager.GetAll().Single().Id);
            // DeleteAll returns how many rows it removed: here 1.
            Assert.Equal(1, manager.DeleteAll());
            Assert.Empty(manager.GetAll());
        }

        [Fact]
        public void CustomCommandsAreStoredInTheirOwnTable()
        {
            var manager = new CustomCommandsModelManager();
            var id = manager.Insert(new CommandSettings { Name = "Notes", Alias = "nt", Path = "/tmp/notes.txt" });
            // InsertBulk returns the number of rows it stored: two here.
            Assert.Equal(2, manager.InsertBulk(new List<CommandSettings> { new CommandSettings { Name = "a", Alias = "a", Path = "a" }, new CommandSettings { Name = "b", Alias = "b", Path = "b" } }));

            var edited = manager.Get(id);
            edited.Alias = "nn";
            Assert.True(manager.Update(edited));
            Assert.Equal("nn", manager.Get(id).Alias);
            // Id 999 matches no stored row, so Update reports false.
            Assert.False(manager.Update(new CommandSettings { Id = 999, Name = "x" }));

            Assert.True(manager.Delete(id));
            // Three rows were inserted and one was deleted, which leaves 2.
            Assert.Equal(2, manager.GetAll().Count);
            // The history table is another collection.
            Assert.Empty(new CommandHistoryModelManager().GetAll());

            // The list this returns holds the stored records with their ids filled in, which the
            // two checks below rely on.
            var replaced = manager.DeleteAllAndInsertBulk(new List<CommandSettings> { new CommandSettings { Name = "c", Alias = "c", Path = "c" } });
            Assert.Equal("c", replaced.Single().Name);
            Assert.True(replaced.Single().Id > 0);
            // A failed replace keeps the stored commands.
            Assert.Empty(manager.DeleteAllAndInsertBulk(new List<CommandSettings> { new CommandSettings { Name = "d", Alias = "d", Path = "d" }, null }));
            Assert.Equal("c", manager.GetAll().Single().Name);
            Assert.Equal(1, manager.DeleteAll());
            Assert.Empty(manager.GetAll());
        }

        [Fact]
        public void UserSettingsAreStoredAndDeleted()
        {
            var manager = new UserSettingsModelManager();
            var id = manager.Insert(new UserSettings());
            manager.Insert(new UserSettings());
            Assert.Equal(id, manager.Get(id).Id);
            Assert.True(manager.Delete(id));
            Assert.Single(manager.GetAll());
            // Two settings rows were inserted and one was deleted, so DeleteAll removes the 1 that
            // is left.
            Assert.Equal(1, manager.DeleteAll());
        }
    }
}
