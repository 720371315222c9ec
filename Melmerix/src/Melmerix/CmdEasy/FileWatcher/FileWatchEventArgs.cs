/*
 * Carries one file notification to event handlers: the kind of change, plus the file's name and
 * full path, all set by the constructor.
 */
namespace Melmerix.CmdEasy.FileWatcher
{
    public class FileWatchEventArgs : EventArgs
    {
        public FileWatchTypes ChangeType { get; set; }

        public string FullPath { get; set; }

        public string Name { get; set; }

        public FileWatchEventArgs(FileWatchTypes ChangeType, string name, string fullpath)
        {
            this.ChangeType = ChangeType;
            this.Name = name;
            this.FullPath = fullpath;

        }


    }
}
