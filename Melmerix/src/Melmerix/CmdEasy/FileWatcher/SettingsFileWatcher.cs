using System.IO;

namespace Melmerix.CmdEasy.FileWatcher
{
    /// <summary>
    /// Handlers receive the FileSystemWatcher as sender, not this wrapper.
    /// </summary>
    public delegate void FileWatcherEventHandler(object sender, FileWatchEventArgs args);

    /// <summary>
    /// 檔案變化 觀察者.
    /// </summary>
    public class SettingsFileWatcher
    {
        public event FileWatcherEventHandler OnFileChanged;

        private FileSystemWatcher filewatcher = new FileSystemWatcher();


        /// <summary>
        /// 建構式 收到 檔名  啟動觀察.
        /// </summary>
        /// <param name="filepath"></param>
        public SettingsFileWatcher(string filepath)
        {
            // Watches one file: the folder holding it, filtered to its exact name.
            filewatcher.Path = Path.GetDirectoryName(filepath);

            filewatcher.Filter = Path.GetFileName(filepath);

            // Events stay off until EnableRaisingEvents(true) is called.
            filewatcher.Changed += OnChanged;
            filewatcher.Renamed += OnRenamed;

        }

        public void EnableRaisingEvents(bool enable)
        {
            filewatcher.EnableRaisingEvents = enable;
        }


        /// <summary>
        /// 檔案變更時的處理.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        private void OnChanged(object source, FileSystemEventArgs e)
        {

            // Only content changes are forwarded here; renames go through OnRenamed.
            if (e.ChangeType != WatcherChangeTypes.Changed)
            {
                return;
            }

            if (OnFileChanged != null)
            {
                // The cast keeps the numeric value, which matches because both enums use the same
                // flag bits.
                OnFileChanged.Invoke(source, new FileWatchEventArgs((FileWatchTypes)e.ChangeType, e.Name, e.FullPath));
            }
        }

        /// <summary>
        /// Reports renames of the watched file.
        /// </summary>
        private void OnRenamed(object source, RenamedEventArgs e)
        {
            if (OnFileChanged != null)
            {
                OnFileChanged.Invoke(source, new FileWatchEventArgs((FileWatchTypes)e.ChangeType, e.Name, e.FullPath));
            }
        }


    }
}
