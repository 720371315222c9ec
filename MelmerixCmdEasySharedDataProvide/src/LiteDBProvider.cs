/*
 * Wraps LiteDB for the three stored model types. Each public method opens the database file named
 * in `AppDataContext.CommandsLiteDBPath`, does one operation and disposes the connection before
 * returning. `GetTable` picks the collection for each call from the model's type name. Every
 * method catches its own exceptions and logs them through `AppDataContext.LoggerInstance`. It then
 * returns a fallback value instead of throwing: -1, 0, false, an empty list or `default(T)`.
 */
#region

using LiteDB;
using Melmerix.CmdEasy.Context;

#endregion

#nullable disable

namespace Melmerix.CmdEasy.Shared.DataProviders;

public class LiteDBProvider
{
    private string ConnectionString { get; set; }
    /// <summary>
    /// Read once when the object is built, because the constructor bakes it into
    /// `ConnectionString`. Assigning it afterwards does not change which file later calls open.
    /// </summary>
    public string DBFilePath = AppDataContext.CommandsLiteDBPath;

    /// <summary>
    /// LiteDB's shared connection mode opens and closes the file for each operation, which lets
    /// several instances point at the same path.
    /// </summary>
    private readonly string dbconnectiontype = "shared";

    private readonly string MODULENAME = "[DBProvider]";
    private readonly string CommandHistoryTable = "CommandHistory";
    private readonly string UserSettingsTable = "UserSettings";
    private readonly string CustomCommandsTable = "CustomCommands";
    /// <summary>
    /// This type name differs from its collection name, so `GetTable` maps it to
    /// `CustomCommandsTable`.
    /// </summary>
    private readonly string CommandSettingsTypeName = "CommandSettings";

    public LiteDBProvider()
    {
        // Produces `Filename=<DBFilePath>;Connection=shared`.
        ConnectionString = string.Format("Filename={0};Connection={1}", DBFilePath, dbconnectiontype);
    }

    public int Insert<T>(T value)
    {
        try
        {
            using var db = new LiteDatabase(ConnectionString);
            var tablename = GetTable(typeof(T).Name);
            ILiteCollection<T> col = db.GetCollection<T>(tablename);
            // LiteDB returns the new `BsonValue` id, which converts to `int` here.
            return col.Insert(value);
        }
        catch (Exception ex)
        {
            AppDataContext.LoggerInstance.LogException("[CmdEasy:Insert]", ex, MODULENAME);
            // -1 marks failure so callers can tell it apart from a stored id.
            return -1;
        }
    }

    public int DeleteAndInsert<T>(int DeleteId, T value)
    {
        try
        {
            using var db = new LiteDatabase(ConnectionString);
            var tablename = GetTable(typeof(T).Name);
            ILiteCollection<T> col = db.GetCollection<T>(tablename);
            // The delete and the insert share one transaction, so a failure in the insert keeps
            // the old record. A missing DeleteId does not stop the insert.
            db.BeginTrans();
            col.Delete(DeleteId);
            var id = col.Insert(value);
            db.Commit();
            return id;
        }
        catch (Exception ex)
        {
            AppDataContext.LoggerInstance.LogException("[CmdEasy:Insert]", ex, MODULENAME);
            return -1;
        }
    }

    public int InsertBulk<T>(List<T> values)
    {
        try
        {
            using var db = new LiteDatabase(ConnectionString);
            var tablename = GetTable(typeof(T).Name);
            ILiteCollection<T> col = db.GetCollection<T>(tablename);
            // Returns the number of documents inserted. The failure value 0 looks the same as
            // inserting an empty list.
            return col.InsertBulk(values);
        }
        catch (Exception ex)
        {
            AppDataContext.LoggerInstance.LogException("[CmdEasy:InsertBulk]", ex, MODULENAME);
            return 0;
        }
    }

    public List<T> DeleteAllAndInsertBulk<T>(List<T> values)
    {
        List<T> dbValues = new List<T>();
        try
        {
            using var db = new LiteDatabase(ConnectionString);
            var tablename = GetTable(typeof(T).Name);
            ILiteCollection<T> col = db.GetCollection<T>(tablename);
            // The clear and the upsert share one transaction, so if the upsert fails the stored
            // records stay and the method returns an empty list.
            db.BeginTrans();
            col.DeleteAll();
            // With the table just emptied, `Upsert` counts every value as an insert. For example,
            // three settings give 3, and `FindAll` then reads back those three with their assigned
            // ids. An empty list gives 0, so the list stays empty, yet the clear is still
            // committed below.
            if (col.Upsert(values) > 0)
            {
                var dbValueList = col.FindAll();
                if (dbValueList is not null && dbValueList.Count() > 0)
                {
                    dbValues = dbValueList.ToList();
                }
            }
            db.Commit();
            return dbValues;
        }
        catch (Exception ex)
        {
            AppDataContext.LoggerInstance.LogException("[CmdEasy:DeleteAllAndInsertBulk]", ex, MODULENAME);
            // Returns `dbValues` as it stood. It is empty unless the exception came after
            // `FindAll` had filled it.
            return dbValues;
        }
    }

    public List<T> GetAll<T>()
    {
        var allresults = new List<T>();
        try
        {
            using var db = new LiteDatabase(ConnectionString);
            var tablename = GetTable(typeof(T).Name);
            var results = db.GetCollection<T>(tablename).FindAll();
            // A table with no records leaves `allresults` as the empty list created above. The
            // same empty list is returned after a logged failure.
            if (results is not null && results.Count() > 0)
            {
                allresults = results.ToList();
            }
        }
        catch (Exception ex)
        {
            AppDataContext.LoggerInstance.LogException("[GetAll]", ex, MODULENAME);
        }
        return allresults;
    }

    public T Get<T>(int id)
    {
        var result = default(T);
        try
        {
            using var db = new LiteDatabase(ConnectionString);
            var tablename = GetTable(typeof(T).Name);
            // A missing id leaves `result` at `default(T)`, which is also what a caught exception
            // returns.
            result = db.GetCollection<T>(tablename).FindById(id);
        }
        catch (Exception ex)
        {
            AppDataContext.LoggerInstance.LogException("[Get]", ex, MODULENAME);
        }
        return result;
    }

    public bool Update<T>(int id, T value)
    {
        try
        {
            using var db = new LiteDatabase(ConnectionString);
            var tablename = GetTable(typeof(T).Name);
            // Returns false when no document has `id`, as well as on failure.
            return db.GetCollection<T>(tablename).Update(id, value);
        }
        catch (Exception ex)
        {
            AppDataContext.LoggerInstance.LogException("[CmdEasy:Update]", ex, MODULENAME);
            return false;
        }
    }

    public bool Delete<T>(int id)
    {
        try
        {
            using var db = new LiteDatabase(ConnectionString);
            var tablename = GetTable(typeof(T).Name);
            return db.GetCollection<T>(tablename).Delete(id);
        }
        catch (Exception ex)
        {
            AppDataContext.LoggerInstance.LogException("[CmdEasy:Delete]", ex, MODULENAME);
            return false;
        }
    }

    public int DeleteAll<T>()
    {
        try
        {
            using var db = new LiteDatabase(ConnectionString);
            var tablename = GetTable(typeof(T).Name);
            // Returns the count removed. An empty table and a failure both give 0.
            return db.GetCollection<T>(tablename).DeleteAll();
        }
        catch (Exception ex)
        {
            AppDataContext.LoggerInstance.LogException("[CmdEasy:DeleteAll]", ex, MODULENAME);
            return 0;
        }
    }

    /// <summary>
    /// Maps a CLR type name to its collection. For example, `CommandHistory` maps to
    /// `CommandHistory`, `UserSettings` to `UserSettings`, and `CommandSettings` to
    /// `CustomCommands`. Any other name, or a null or empty one, yields `string.Empty`.
    /// </summary>
    private string GetTable(string typename)
    {
        var returnvalue = string.Empty;
        if (!string.IsNullOrEmpty(typename))
        {
            if (typename.Equals(CommandHistoryTable))
            {
                returnvalue = CommandHistoryTable;
            }
            else if (typename.Equals(UserSettingsTable))
            {
                returnvalue = UserSettingsTable;
            }
            else if (typename.Equals(CommandSettingsTypeName))
            {
                returnvalue = CustomCommandsTable;
            }
        }
        return returnvalue;
    }
}
