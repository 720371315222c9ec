/*
 * Rotates through registered ad networks and, on each interstitial request, opens the next
 * network's hosted page in the browser instead of embedding it. Callers fill the list with
 * AddNetwork and reset it with ClearAdNetworks. ShowInterstitial then takes one entry through
 * GetNextProvider, which advances a static index shared by all instances. A network that is
 * inactive, embedded or has an unset flag shows nothing for that call but still uses up its turn.
 */
using System.Windows;
using Melmerix.CmdEasy.Context;
using Melmerix.CmdEasy.Shared.Models;
using Melmerix.CmdEasy.Shared.Services.Utils;

namespace Melmerix.CmdEasy.WPF.Ads
{
    public  class NonEmbedAdsProvider : IAdProvider
    {
        /// <summary>
        /// Static, so the rotation position is shared by every instance and survives
        /// ClearAdNetworks.
        /// </summary>
        static int ActiveAdIndex = 0;
        List<AdNetwork> nonEmbedNetworks = new List<AdNetwork>();
        public NonEmbedAdsProvider()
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

        public void AddNetwork(AdNetwork network)
        {
            nonEmbedNetworks.Add(network);
        }

        public void ClearAdNetworks()
        {
            nonEmbedNetworks.Clear();
        }

        public async void ShowInterstitial(FrameworkElement rootelement)
        {
            AdNetwork? provider = GetNextProvider();

            if (provider is not null)
            {
                if (provider.IsActive.HasValue && provider.IsEmbedded.HasValue)
                {
                    if (provider.IsActive.Value && !provider.IsEmbedded.Value)
                    {
                        string hostedUrl = provider.HostedUrl;

                        // Adds a fresh GUID path segment only to URLs on the company domain, so
                        // host/ads becomes host/ads/<guid> and each launch opens a distinct
                        // address.
                        if (!string.IsNullOrEmpty(hostedUrl) && hostedUrl.Contains(AppDataContext.CompanyDomain))
                        {
                            hostedUrl = string.Format("{0}/{1}", hostedUrl, Guid.NewGuid().ToString());
                        }
                        await ProcessUtils.LaunchUrl(hostedUrl);
                    }
                }
            }
        }

        AdNetwork? GetNextProvider()
        {
            AdNetwork? provider = null;

            if (nonEmbedNetworks.Count > 0)
            {
                // Wraps to the start once the index reaches the end, which also covers a list that
                // shrank after ClearAdNetworks; with two networks the order is 0, 1, 0, 1.
                if (ActiveAdIndex >= nonEmbedNetworks.Count )
                {
                    ActiveAdIndex = 0;
                }

                provider = nonEmbedNetworks[ActiveAdIndex];
                ActiveAdIndex++;
            }

            return provider;
        }
    }
}
