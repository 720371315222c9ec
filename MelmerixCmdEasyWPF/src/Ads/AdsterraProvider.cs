/*
 * Implements the ad provider contract with no behaviour: closing, environment setup and
 * interstitial display do nothing, and the consent and loaded flags are plain stored values.
 */
using System.Windows;

namespace Melmerix.CmdEasy.WPF.Ads
{
    public class AdsterraProvider : IAdProvider
    {
        public AdsterraProvider()
        {

        }
        
        public AdConsent PersonalAdsConsent { get; set; }

        public bool EnvironmentLoaded { get; set; }

        public void CloseAd()
        {
        }

        public void InitEnvironment(FrameworkElement rootelement)
        {
        }

        public void ShowInterstitial(FrameworkElement rootelement)
        {
        }
    }

}
