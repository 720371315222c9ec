using System.Windows;

namespace Melmerix.CmdEasy.WPF.Ads
{
    /// <summary>
    /// An ad network's provider: it prepares its environment on the root element and shows
    /// interstitial ads there.
    /// </summary>
    public interface IAdProvider
    {
        AdConsent PersonalAdsConsent { get; set; }

        bool EnvironmentLoaded { get; set; }

        void CloseAd();

        void InitEnvironment(FrameworkElement rootelement);

        void ShowInterstitial(FrameworkElement rootelement);
    }
}
