/*
 * Keeps one settings object of type T as indented JSON in a file under the application data
 * folder. The constructor fixes the path once and creates the folder if it is missing, so
 * LoadSettings and SaveSettings always address the same file. Loading returns null while the file
 * is absent, and saving replaces any existing file.
 */
using Newtonsoft.Json;
using System.IO;
using Melmerix.CmdEasy.Context;

namespace Melmerix.CmdEasy.Settings
{
    public class UserSettingsManager<T> where T : class
    {
        private readonly string _filePath;

        public UserSettingsManager(string fileName)
        {
            _filePath = GetLocalFilePath(fileName);



        }

        private string GetLocalFilePath(string fileName)
        {
            var cmdeasy_appfolder = AppDataContext.AppPath;

            if (!Directory.Exists(cmdeasy_appfolder))
            {
                Directory.CreateDirectory(cmdeasy_appfolder);
            }


            return Path.Combine(cmdeasy_appfolder, fileName);
        }

        /// <summary>
        /// Load User's Settings from file.
        /// </summary>
        /// <returns></returns>
        public T LoadSettings()
        {
            if (!File.Exists(_filePath))
            {
                return default;
            }
            return JsonConvert.DeserializeObject<T>(File.ReadAllText(_filePath));
        }

        /// <summary>
        /// Save User's Setting to file.
        /// </summary>
        /// <param name="settings"></param>

        public void SaveSettings(T settings)
        {
            // Serialize to JSON formatting.
            string jsonData = JsonConvert.SerializeObject(settings, Formatting.Indented);

            // Serialization runs above, before this delete, so if it throws, the existing settings
            // file is left as it was.
            if (File.Exists(_filePath))
            {
                // Delete file
                File.Delete(_filePath);
            }

            // Write to file
            File.WriteAllText(_filePath, jsonData);
        }
    }
}
