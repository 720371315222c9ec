/*
 * Schedules a one-time background check for a newer app version and opens an update dialog when
 * one is found. CheckAppUpdatesAvailable only arms a DispatcherTimer. After 25 seconds the Tick
 * handler stops the timer, runs CheckUpdates and shows the dialog through the injected dialog
 * service.
 */
using Melmerix.CmdEasy.Context;
using Melmerix.CmdEasy.Shared.Models;
using Melmerix.CmdEasy.WPF.Core.Utilities;
using Melmerix.CmdEasy.Shared.ViewModel.Interfaces;
using Melmerix.CmdEasy.WPF.ViewModel.Dialogs;
using System.Windows.Threading;
using System.Security.AccessControl;

namespace Melmerix.CmdEasy.WPF.ViewModel
{
    public class AppUpdateManager
    {
        private readonly IDialogService _dialogService;
        private readonly DispatcherTimer updatesTimer = new();

        public AppUpdateManager(IDialogService dialogService)
        { 
            _dialogService = dialogService;
        }

        public async Task<bool> CheckAppUpdatesAvailable()
        {
            bool bAvailable = false;

            if (updatesTimer is not null)
            {
                updatesTimer.Tick += async (object sender, EventArgs args) =>
                {
                    // Stopping the timer first makes the check run once per Start, instead of
                    // firing again every 25 seconds while the network call is still awaited.
                    updatesTimer.Stop();

                    bAvailable = await CheckUpdates();

                    if (bAvailable)
                    {
                        var dialog = new AppUpdatesViewModel();
                        _dialogService.ShowDialog<AppUpdatesViewModel>(dialog);
                    }
                };

                updatesTimer.Interval = new TimeSpan(0, 0, 25); //25 seconds
                updatesTimer.Start();
            }

            // Returns before the timer fires, so this value is still false; availability is only
            // acted on inside the Tick handler.
            return bAvailable;
        }

        private async Task<bool> CheckUpdates()
        {
            try
            {
                AppVersionInfo? appVersionInfo = await HttpClientUtils.GetAppVersionInfo();

                if (appVersionInfo != null)
                {
                    // System.Version compares numerically, so 1.10.0 ranks above 1.9.0; a version
                    // string that cannot be parsed throws, is logged below and yields false.
                    var currentVersion = new Version(AppDataContext.AppBuildVersion);
                    var latestVersion = new Version(appVersionInfo.Version);

                    if (latestVersion>currentVersion)
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                AppDataContext.LoggerInstance.LogException("[CmdEasy:CheckAppUpdatesAvailable]", ex, "[AppUpdateManager]");
                return false;
            }

            return false;
        }
    }
}
