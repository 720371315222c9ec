/*
 * Copies the terminal's command history between view models and the CommandHistory records that
 * CommandHistoryModelManager stores.
 */
using Melmerix.CmdEasy.Shared.DataProviders.DBManagers;
using Melmerix.CmdEasy.Shared.Models;
using Melmerix.CmdEasy.Shared.ViewModel;

namespace Melmerix.CmdEasy.WPF.Commands.DBManagers
{
    /// <summary>
    /// The terminal's command history in the database.
    /// </summary>
    public class CommandHistoryDBManager
    {
        private readonly CommandHistoryModelManager _modelManager = new CommandHistoryModelManager();

        public int Insert(CommandHistoryViewModel command)
        {
            // Only the command text is copied, so the record's Id is left for the database to set.
            return _modelManager.Insert(new CommandHistory { Command = command.Command });
        }

        public List<CommandHistoryViewModel> GetAll()
        {
            // Copies the Id and Command of each stored record into a new view model, in the order
            // the model manager returns them.
            return _modelManager.GetAll().Select(h => new CommandHistoryViewModel { Id = h.Id, Command = h.Command }).ToList();
        }
    }
}
