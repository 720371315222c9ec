/*
 * Turns a JSON string into an object of the requested type with Newtonsoft.Json.
 */
using Newtonsoft.Json;

namespace Melmerix.CmdEasy.Shared.Services
{
    public static class JsonUtilities
    {
        public static T Parse<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
