using System.IO;

namespace Melmerix.CmdEasy.Context
{
    /// <summary>
    /// Application wide values: the app folder, the LiteDB file, the logger and the company
    /// server's addresses. The server is a setting: the environment variable
    /// CMDEASY_COMPANY_DOMAIN, or this machine (http://localhost) when it is unset.
    /// </summary>
    public static class AppDataContext
    {
        /// <summary>
        /// The program's folder under the user's ApplicationData, created when missing.
        /// </summary>
        public static string AppPath
        {
            get { return Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Melmerix", "CmdEasy")).FullName; }
        }

        public static string CommandsLiteDBPath
        {
            get { return Path.Combine(AppPath, "CmdEasy.db"); }
        }

        /// <summary>
        /// Set by the model managers whenever they touch the local database.
        /// </summary>
        public static bool LocalChanges { get; set; }

        public static AppLogger LoggerInstance { get; } = new AppLogger();

        public static string CompanyDomain
        {
            get { return Environment.GetEnvironmentVariable("CMDEASY_COMPANY_DOMAIN") ?? "http://localhost"; }
        }

        public static string AdvNetworksUrl
        {
            get { return string.Format("{0}/api/adnetworks.json", CompanyDomain); }
        }

        public static string VersionInfoUrl
        {
            get { return string.Format("{0}/api/versioninfo.json", CompanyDomain); }
        }

        public static string AppBuildVersion
        {
            get { return typeof(AppDataContext).Assembly.GetName().Version.ToString(); }
        }

        /// <summary>
        /// Added to cached web pages' addresses; new for each run of the program.
        /// </summary>
        public static string CacheExpiryGuid { get; } = Guid.NewGuid().ToString();
    }

    /// <summary>
    /// Appends exceptions to CmdEasy.log in the app folder.
    /// </summary>
    public class AppLogger
    {
        private readonly object _lock = new object();

        public void LogException(string tag, Exception exception, string module)
        {
            try
            {
                lock (_lock)
                {
                    File.AppendAllText(Path.Combine(AppDataContext.AppPath, "CmdEasy.log"),
                        string.Format("{0:u} {1} {2} {3}{4}", DateTime.Now, module, tag, exception, Environment.NewLine));
                }
            }
            catch (IOException)
            {
                // The log is the last resort; a failure to write it is dropped.
            }
        }
    }
}
