/*
 * Fetches JSON from addresses held in AppDataContext and parses it into ad-network and version
 * models. Each method makes its own HttpClientManager, awaits the raw text and parses it only when
 * non-empty text came back. Otherwise it returns its starting value unchanged. No exceptions are
 * caught here, so any thrown while fetching or parsing reach the awaiting caller.
 */
using System.Net.Http.Headers;
using Melmerix.CmdEasy.Context;
using Melmerix.CmdEasy.Shared.Models;
using Melmerix.CmdEasy.Shared.Services;

namespace Melmerix.CmdEasy.WPF.Core.Utilities
{
    /// <summary>
    /// Httpclient utilities
    /// </summary>
    public static class HttpClientUtils
    {
        /// <summary>
        /// Get Ad network information.
        /// </summary>
        /// <returns></returns>
        public static async Task<List<AdNetwork>> GetActiveAdNetworks()
        {

            // Returned as is when the fetch yields null or empty text, so callers get an empty
            // list in that case.
            List<AdNetwork> listAdNetworks = new List<AdNetwork>();

            var httpclient = new HttpClientManager();

            var adnetworksurl = AppDataContext.AdvNetworksUrl;

            var jsonstring = await httpclient.GetJsonData(adnetworksurl);

            if (!string.IsNullOrEmpty(jsonstring))
            {
                listAdNetworks = JsonUtilities.Parse<List<AdNetwork>>(jsonstring);
            }

            return listAdNetworks;
        }

        /// <summary>
        /// Get App Version Information.
        /// </summary>
        /// <returns></returns>
        public static async Task<AppVersionInfo> GetAppVersionInfo()
        {

            // Returned unchanged when nothing is fetched, so callers then get a freshly
            // constructed object rather than null.
            AppVersionInfo appversioninfo = new AppVersionInfo();

            var httpclient = new HttpClientManager();

            var versioninfourl = AppDataContext.VersionInfoUrl;

            var jsonstring = await httpclient.GetJsonData(versioninfourl);

            if (!string.IsNullOrEmpty(jsonstring))
            {
                appversioninfo = JsonUtilities.Parse<AppVersionInfo>(jsonstring);
            }

            return appversioninfo;
        }






    }
}
