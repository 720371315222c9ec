using System.Diagnostics;
using Melmerix.CmdEasy.Context;

namespace Melmerix.CmdEasy.Shared.Services.Utils
{
    public static class ProcessUtils
    {
        /// <summary>
        /// Opens a URL or a path the way the system opens it: shell execute, and xdg-open on Unix,
        /// where Mono's shell execute runs only programs. The process is started on the calling
        /// thread; Mono can hang when a thread pool thread starts one beside a Windows Forms loop.
        /// </summary>
        public static Task LaunchUrl(string url)
        {
            var startInfo = Environment.OSVersion.Platform == PlatformID.Unix
                ? new ProcessStartInfo("xdg-open", string.Format("\"{0}\"", url)) { UseShellExecute = false }
                : new ProcessStartInfo(url) { UseShellExecute = true };
            try
            {
                Process.Start(startInfo)?.Dispose();
            }
            catch (Exception ex)
            {
                AppDataContext.LoggerInstance.LogException("[CmdEasy:LaunchUrl]", ex, "[ProcessUtils]");
            }
            return Task.CompletedTask;
        }
    }
}
