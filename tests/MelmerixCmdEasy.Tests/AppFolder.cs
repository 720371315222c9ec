using System.IO;
using Xunit;

// The messenger and the app folder are process-wide, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MelmerixCmdEasy.Tests
{
    /// <summary>
    /// Points the user's ApplicationData (XDG_CONFIG_HOME under Mono), and so AppDataContext.AppPath
    /// and the LiteDB file, at a new temporary folder.
    /// </summary>
    public static class AppFolder
    {
        public static string Fresh()
        {
            var folder = Path.Combine(Path.GetTempPath(), "cmdeasy-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
            return folder;
        }
    }
}
