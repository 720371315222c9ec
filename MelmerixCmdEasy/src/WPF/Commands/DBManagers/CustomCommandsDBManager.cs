using Melmerix.CmdEasy.Shared.DataProviders.DBManagers;
using Melmerix.CmdEasy.Shared.Models;
using Melmerix.CmdEasy.Shared.ViewModel;

namespace Melmerix.CmdEasy.WPF.Commands.DBManagers
{
    /// <summary>
    /// Custom commands in the database. The provider picks the table by the stored type's name, so
    /// the view models are stored as CommandSettings.
    /// </summary>
    public class CustomCommandsDBManager
    {
        private readonly CustomCommandsModelManager _modelManager = new CustomCommandsModelManager();

        public int Insert(CommandViewModel command)
        {
            return _modelManager.Insert(ToSettings(command));
        }

        public bool Update(CommandViewModel command)
        {
            return _modelManager.Update(ToSettings(command));
        }

        public bool Delete(int id)
        {
            return _modelManager.Delete(id);
        }

        public int DeleteAll()
        {
            return _modelManager.DeleteAll();
        }

        public List<CommandViewModel> GetAll()
        {
            return _modelManager.GetAll().Select(ToViewModel).ToList();
        }

        /// <summary>
        /// Replaces the whole table and returns what it holds then, with the ids the database gave.
        /// </summary>
        public List<CommandViewModel> DeleteAllAndInsertBulk(List<CommandViewModel> commands)
        {
            return _modelManager.DeleteAllAndInsertBulk(commands.Select(ToSettings).ToList()).Select(ToViewModel).ToList();
        }

        private static CommandSettings ToSettings(CommandViewModel command)
        {
            return new CommandSettings { Id = command.Id, Name = command.Name, Alias = command.Alias, Path = command.Path, Group = command.Group };
        }

        private static CommandViewModel ToViewModel(CommandSettings settings)
        {
            return new CommandViewModel { Id = settings.Id, Name = settings.Name, Alias = settings.Alias, Path = settings.Path, Group = settings.Group };
        }
    }
}
