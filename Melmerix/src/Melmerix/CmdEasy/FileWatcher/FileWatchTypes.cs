/*
 * Bit-flag kinds of file change; All is 1|2|4|8, every kind.
 */
namespace Melmerix.CmdEasy.FileWatcher
{
    public enum FileWatchTypes
    {
        Created = 1,
        Deleted = 2,
        Changed = 4,
        Renamed = 8,
        All = 15
    }
}
