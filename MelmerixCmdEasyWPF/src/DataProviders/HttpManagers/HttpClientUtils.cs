/*
 * Fetches the ad-network list from the URL held in AppDataContext.AdvNetworksUrl and deserializes
 * the JSON into AdNetwork objects, using a new HttpClientManager on each call. A null or empty
 * response body leaves the empty list created at the start, so the caller gets an empty list
 * instead.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Melmerix.CmdEasy.Context;
using Melmerix.CmdEasy.Shared.Models;
using Melmerix.CmdEasy.Shared.Services;

namespace Melmerix.CmdEasy.WPF.DataProviders.HttpManagers
{
    public static class HttpClientUtils
    {
        public static async Task<List<AdNetwork>> GetActiveAdNetworks()
        {
            List<AdNetwork> listAdNetworks = new List<AdNetwork>();
            HttpClientManager apiProvider = new HttpClientManager();
            string networksUrl = AppDataContext.AdvNetworksUrl;
            string jsonData = await apiProvider.GetJsonData(networksUrl);
            if (!string.IsNullOrEmpty(jsonData))
            {
                listAdNetworks = JsonConvert.DeserializeObject<List<AdNetwork>>(jsonData);
            }
            return listAdNetworks;
        }
    }
}
