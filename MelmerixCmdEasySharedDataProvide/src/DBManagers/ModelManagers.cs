/*
 * Three manager classes route CRUD calls for command history, command settings and user settings
 * to `LiteDBProvider`. Each call builds a fresh provider and returns the provider's result
 * unchanged, failure values included. Most methods set the shared `AppDataContext.LocalChanges`
 * flag to true before calling the provider, so the flag is raised even when the call fails and
 * even for plain reads. In `CustomCommandsModelManager`, `Get`, `Update`, `Delete` and `DeleteAll`
 * leave the flag untouched.
 */
using Melmerix.CmdEasy.Context;
using Melmerix.CmdEasy.Shared.DataProviders;
using Melmerix.CmdEasy.Shared.Models;

namespace Melmerix.CmdEasy.Shared.DataProviders.DBManagers;

/// <summary>
/// Every method here sets `LocalChanges`, reads included.
/// </summary>
public class CommandHistoryModelManager
{
    public int Insert(CommandHistory command)
    {
        var dbContext = new LiteDBProvider();

        AppDataContext.LocalChanges = true;

        // Returns the new record's id, or -1 if the provider caught an exception.
        return dbContext.Insert(command);
    }

    /// <summary>
    /// Removes the record with `DeleteId` and stores `command` in one provider transaction, then
    /// returns the new id or -1.
    /// </summary>
    public int DeleteAndInsert(int DeleteId, CommandHistory command)
    {
        var dbContext = new LiteDBProvider();

        AppDataContext.LocalChanges = true;

        return dbContext.DeleteAndInsert(DeleteId, command);
    }

    public List<CommandHistory> GetAll()
    {
        var dbContext = new LiteDBProvider();

        AppDataContext.LocalChanges = true;

        return dbContext.GetAll<CommandHistory>();
    }

    public CommandHistory Get(int id)
    {
        var dbContext = new LiteDBProvider();

        AppDataContext.LocalChanges = true;

        return dbContext.Get<CommandHistory>(id);
    }

    public bool Delete(int Id)
    {
        var dbContext = new LiteDBProvider();
        AppDataContext.LocalChanges = true;
        return dbContext.Delete<CommandHistory>(Id);
    }

    public int DeleteAll()
    {
        var dbContext = new LiteDBProvider();

        AppDataContext.LocalChanges = true;

        return dbContext.DeleteAll<CommandHistory>();
    }
}

/// <summary>
/// `CommandSettings` records live in the collection named `CustomCommands`, as mapped by the
/// provider's `GetTable`.
/// </summary>
public class CustomCommandsModelManager
{
    public int Insert(CommandSettings settingstosave)
    {
        var dbContext = new LiteDBProvider();

        AppDataContext.LocalChanges = true;

        return dbContext.Insert(settingstosave);
    }

    public int InsertBulk(List<CommandSettings> commandsettings)
    {
        var dbContext = new LiteDBProvider();

        AppDataContext.LocalChanges = true;

        return dbContext.InsertBulk(commandsettings);
    }

    /// <summary>
    /// Replaces the whole stored set with `commandsettings` and returns the records as read back
    /// after the write, with their stored ids.
    /// </summary>
    public List<CommandSettings> DeleteAllAndInsertBulk(List<CommandSettings> commandsettings)
    {
        var dbContext = new LiteDBProvider();

        AppDataContext.LocalChanges = true;

        return dbContext.DeleteAllAndInsertBulk(commandsettings);
    }

    public List<CommandSettings> GetAll()
    {
        var dbContext = new LiteDBProvider();

        AppDataContext.LocalChanges = true;

        return dbContext.GetAll<CommandSettings>();
    }

    public CommandSettings Get(int id)
    {
        // From here down this class does not touch `LocalChanges`.
        var dbContext = new LiteDBProvider();

        return dbContext.Get<CommandSettings>(id);
    }

    public bool Update(CommandSettings settingstoupdate)
    {
        var dbContext = new LiteDBProvider();

        // The key is taken from the object's own `Id`. The result is false when no record has that
        // id, or when the provider caught an exception.
        return dbContext.Update(settingstoupdate.Id, settingstoupdate);
    }

    public bool Delete(int Id)
    {
        var dbContext = new LiteDBProvider();

        return dbContext.Delete<CommandSettings>(Id);
    }

    public int DeleteAll()
    {
        var dbContext = new LiteDBProvider();

        return dbContext.DeleteAll<CommandSettings>();
    }
}
/// <summary>
/// Every method here sets `LocalChanges` before calling the provider.
/// </summary>
public class UserSettingsModelManager
{
    public int Insert(UserSettings settingstosave)
    {
        var dbContext = new LiteDBProvider();

        AppDataContext.LocalChanges = true;

        return dbContext.Insert(settingstosave);
    }

    public List<UserSettings> GetAll()
    {
        var dbContext = new LiteDBProvider();

        AppDataContext.LocalChanges = true;

        return dbContext.GetAll<UserSettings>();
    }

    public UserSettings Get(int id)
    {
        var dbContext = new LiteDBProvider();

        AppDataContext.LocalChanges = true;

        return dbContext.Get<UserSettings>(id);
    }

    public bool Delete(int Id)
    {
        var dbContext = new LiteDBProvider();
        
        AppDataContext.LocalChanges = true;

        return dbContext.Delete<UserSettings>(Id);
    }

    public int DeleteAll()
    {
        var dbContext = new LiteDBProvider();
        
        AppDataContext.LocalChanges = true;

        return dbContext.DeleteAll<UserSettings>();
    }
}
