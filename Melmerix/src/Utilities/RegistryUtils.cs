/*
 * Reports whether the WebView2 runtime is registered by reading a version string from the registry
 * and checking that it is above 0.0.0.0. WebView2CoreExists picks the machine-wide key path by OS
 * bitness and falls back to the current-user key only when that key is absent. It then hands the
 * value named pv to VerCompare. Any exception, from opening keys or parsing the version, is logged
 * and turned into false, as is the case where neither key exists.
 */
using Microsoft.Win32;

using Melmerix.CmdEasy.Context;

namespace Utilities
{
    /// <summary>
    /// Definition of Registry Methods.
    /// </summary>
    public static class RegistryUtils
    {
        /// <summary>
        /// To check if the Webview2 Runtime exists in Registry.
        /// </summary>
        /// <returns></returns>
        public static bool WebView2CoreExists()
        {
            string LOCAL_MACHINE_EDGE_UPDATE_KEY64 = "SOFTWARE\\WOW6432Node\\Microsoft\\EdgeUpdate\\Clients\\{F3017226-FE2A-4295-8BDF-00C3A9A7E4C5}";
            string LOCAL_MACHINE_EDGE_UPDATE_KEY32 = "SOFTWARE\\Microsoft\\EdgeUpdate\\Clients\\{F3017226-FE2A-4295-8BDF-00C3A9A7E4C5}";
            string CURRENT_USER_EDGE_UPDATE_KEY = "Software\\Microsoft\\EdgeUpdate\\Clients\\{F3017226-FE2A-4295-8BDF-00C3A9A7E4C5}";

            string baseversion = "0.0.0.0";

            try
            {
                // On a 64-bit OS the machine-wide lookup uses the WOW6432Node path, otherwise the
                // plain SOFTWARE path; the user key path is the same in both branches.
                if (Environment.Is64BitOperatingSystem)
                {
                    // machine wide key for 64bit 
                    RegistryKey localMachineKey64 = Registry.LocalMachine.OpenSubKey(LOCAL_MACHINE_EDGE_UPDATE_KEY64);
                    if (localMachineKey64 != null)
                    {
                        object readversion = localMachineKey64.GetValue("pv");
                        // Closed before comparing, so a parse error thrown from VerCompare does
                        // not leave the key open.
                        localMachineKey64.Close();
                        return VerCompare(readversion, baseversion);
                    }
                    else
                    {
                        //user key for  64bit
                        RegistryKey currUserKey = Registry.CurrentUser.OpenSubKey(CURRENT_USER_EDGE_UPDATE_KEY);
                        // Reached only when the machine-wide key is missing; a machine key with a
                        // low or unreadable version does not fall back to this one.
                        if (currUserKey != null)
                        {
                            object readversion = currUserKey.GetValue("pv");
                            currUserKey.Close();
                            return VerCompare(readversion, baseversion);
                        }
                    }
                }
                else
                {
                    // 32 bit machine-wide key.
                    RegistryKey localMachineKey32 = Registry.LocalMachine.OpenSubKey(LOCAL_MACHINE_EDGE_UPDATE_KEY32);
                    if (localMachineKey32 != null)
                    {
                        object readversion = localMachineKey32.GetValue("pv");
                        localMachineKey32.Close();
                        return VerCompare(readversion, baseversion);
                    }
                    else
                    {
                        //user key for  32 bit
                        RegistryKey currUserKey = Registry.CurrentUser.OpenSubKey(CURRENT_USER_EDGE_UPDATE_KEY);
                        if (currUserKey != null)
                        {
                            object readversion = currUserKey.GetValue("pv");
                            currUserKey.Close();
                            return VerCompare(readversion, baseversion);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppDataContext.LoggerInstance.LogException("[CmdEasy:WebView2CoreExists]", ex, "[RegistryUtils]");
            }

            return false;
        }

        /// <summary>
        /// Compare Registry key version and baseversioninfor.
        /// </summary>
        /// <param name="readversion"></param>
        /// <param name="baseversion"></param>
        /// <returns></returns>
        static bool VerCompare(object readversion, string baseversion)
        {
            Version basever = new Version(baseversion);

            // A key with no pv value gives null here, which yields false.
            if (readversion != null)
            {
                // If the value is not a string, as yields null and the constructor throws, and a
                // malformed string also throws; both reach the caller's catch and give false.
                Version readver = new Version(readversion as string);
                if (readver != null)
                {
                    if (readver > basever)
                    {
                        return true;
                    }
                }
            }
            return false;
        }



    }
}
