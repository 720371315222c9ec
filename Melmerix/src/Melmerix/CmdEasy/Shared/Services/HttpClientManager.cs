using System.Net.Http;

namespace Melmerix.CmdEasy.Shared.Services
{
    /// <summary>
    /// Reads JSON documents from the company server.
    /// </summary>
    public class HttpClientManager
    {
        private static readonly HttpClient httpClient = new HttpClient();

        /// <summary>
        /// Returns the response body as a string; a failing status throws.
        /// </summary>
        public async Task<string> GetJsonData(string url)
        {
            using (var response = await httpClient.GetAsync(url))
            {
                response.EnsureSuccessStatusCode();
                return await response.Content.ReadAsStringAsync();
            }
        }
    }
}
