/*
 * Builds the list of ad providers from the active ad networks fetched over HTTP and hands them out
 * in turn. Networks whose IsEmbedded is false are grouped into one NonEmbedAdsProvider. Networks
 * that are embedded or have no IsEmbedded value are skipped. Loading happens only while the list
 * is empty, so later calls reuse it. The list holds at most one provider. SetPersonalAdsConsent
 * pushes one consent value to every loaded provider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Melmerix.CmdEasy.WPF.Ads;
using Melmerix.CmdEasy.WPF.Core.Utilities;
using System.Windows;
using Melmerix.CmdEasy.Shared.Models;

namespace Melmerix.CmdEasy.WPF.ViewModel.AdManager
{
    public class AdsManager
    {
        #region Variables

        /// <summary>
        /// Position of the next provider to hand out; it may point past the end and is wrapped on
        /// the next request.
        /// </summary>
        private int ActiveAdIndex;

        private readonly List<IAdProvider> providerList = new List<IAdProvider>();

        #endregion


        #region Public Methods

        public async Task<bool> InitializeAdProviders(FrameworkElement rootelement)
        {
            // An empty list triggers a fetch, so if the fetch yields nothing, the next call tries
            // again.
            if (providerList.Count() == 0)
            {
                var networks = await HttpClientUtils.GetActiveAdNetworks();
                if (networks != null && networks.Count > 0)
                {
                    NonEmbedAdsProvider nonembedprovider = null;
                    foreach (AdNetwork network in networks)
                    {
                        if (network.IsEmbedded.HasValue)
                        {
                            if (network.IsEmbedded.Value == false)
                            {
                                if (nonembedprovider == null)
                                {
                                    nonembedprovider = new NonEmbedAdsProvider();
                                }
                                nonembedprovider.AddNetwork(network);
                            }
                        }
                    }
                    if (nonembedprovider != null)
                    {
                        // The provider's environment is set up on the root element before it
                        // becomes reachable through GetNextProvider.
                        nonembedprovider.InitEnvironment(rootelement);
                        providerList.Add(nonembedprovider);
                    }
                }
            }
            // Returns true whether or not any provider was added.
            return true;
        }

        public void SetPersonalAdsConsent(AdConsent consent)
        {
            foreach (IAdProvider adprovider in providerList)
            {
                adprovider.PersonalAdsConsent = consent;
            }
        }

        public IAdProvider GetNextProvider()
        {
            IAdProvider adprovider = null;
            if (providerList.Count > 0)
            {
                // Round-robin wrap. With one provider: index 0 returns it and moves to 1, then the
                // next call sees 1 >= 1 and resets to 0. An empty list returns null.
                if (ActiveAdIndex >= providerList.Count)
                {
                    ActiveAdIndex = 0;
                }
                adprovider = providerList[ActiveAdIndex];
                ActiveAdIndex++;
            }
            return adprovider;
        }

        #endregion
    }
}
