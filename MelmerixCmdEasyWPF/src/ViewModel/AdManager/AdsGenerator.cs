/*
 * Shows interstitial ads on a repeating timer. GenerateAds first loads ad providers through
 * AdsManager, then starts a DispatcherTimer. On each tick the timer takes the next provider, sets
 * its personal-ads consent to Yes and shows an interstitial over the root element. After each tick
 * the interval doubles. CloseAds stops the timer.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Threading;

using System.Windows;

namespace Melmerix.CmdEasy.WPF.ViewModel.AdManager
{
    public class AdsGenerator
    {
        #region Variables

        readonly DispatcherTimer adstimeTimer = new DispatcherTimer();

        private FrameworkElement adselement;

        private AdsManager adsmanager = new AdsManager();

        /// <summary>
        /// Timer interval in minutes; each tick changes it, so it holds the wait before the next
        /// ad.
        /// </summary>
        private int adstimer = 20;

        #endregion

        #region Constructor

        public AdsGenerator(FrameworkElement rootelement)
        {
            adselement = rootelement;
        }

        #endregion


        #region PublicMethods

        public async Task<bool> GenerateAds()
        {
            // Providers are loaded before the timer starts, so the first tick already has a
            // provider to ask for.
            await adsmanager.InitializeAdProviders(adselement);

            if (adstimeTimer != null)
            {
                adstimeTimer.Tick += (sender, args) =>
                {
                    var ad_provider = adsmanager.GetNextProvider();
                    // If no provider was loaded, the tick shows nothing but still advances the
                    // interval.
                    if (ad_provider != null)
                    {
                        ad_provider.PersonalAdsConsent = Ads.AdConsent.Yes;
                        ad_provider.ShowInterstitial(adselement);
                    }

                    // Doubles the interval and wraps past 500: 20, 40, 80, 160, 320, then 640
                    // exceeds 500 and resets to 20.
                    adstimer += adstimer;
                    if (adstimer > 500)
                    {
                        adstimer = 20;
                    }
                    // TimeSpan(hours, minutes, seconds), so adstimer counts minutes.
                    adstimeTimer.Interval = new TimeSpan(0, adstimer, 0);

                };
                adstimeTimer.Interval = new TimeSpan(0, adstimer, 0);
                adstimeTimer.Start();
            }

            return true;
        }

        public void CloseAds()
        {
            adstimeTimer.IsEnabled = false;
            adstimeTimer.Stop();
        }

        #endregion
    }
}
