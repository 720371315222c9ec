using System.Diagnostics;
using Melmerix.CmdEasy.Context;

namespace Melmerix.CmdEasy.Shared.Services.Utils
{
    public static class ProcessUtils
    {
        /// <summary>
        /// Opens a URL or a path the way the system opens it (shell execute).
        /// </summary>
        public static async Task LaunchUrl(string url)
        {
            try
            {
                await Task.Run(() => Process.Start(new ProcessStartInfo(url) { UseShellExecute = true })?.Dispose());
            }
            catch (Exception ex)
            {
                AppDataContext.LoggerInstance.LogException("[CmdEasy:LaunchUrl]", ex, "[ProcessUtils]");
            }
        }
    }
}
