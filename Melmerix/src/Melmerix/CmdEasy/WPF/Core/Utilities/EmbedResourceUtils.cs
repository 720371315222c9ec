using System.Reflection;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Melmerix.CmdEasy.Context;
using Melmerix.CmdEasy.WPF.Core;

namespace Melmerix.CmdEasy.WPF.Core.Utilities
{
    /// <summary>
    /// Embedded Resource Utilities
    /// </summary>
    public static class EmbedResourceUtils
    {
        /// <summary>
        /// Get Image from embedded Resources.
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static Image? GetImageFromResource(string filename)
        {
            try
            {
                // Resource names are the assembly's namespace path plus the file name, e.g.
                // "logo.png" becomes "Melmerix.CmdEasy.WPF.Resources.logo.png".
                string embedded_resource_name = string.Format("Melmerix.CmdEasy.WPF.Resources.{0}", filename);
                Assembly assembly = Assembly.GetExecutingAssembly();
                // Null when no resource has that exact name, and the method returns null then.
                var image_stream = assembly.GetManifestResourceStream(embedded_resource_name);
                if (image_stream != null)
                {
                    var bitmap = new BitmapImage();
                    bitmap.BeginInit();
                    bitmap.StreamSource = image_stream;
                    bitmap.CacheOption = BitmapCacheOption.OnLoad;
                    bitmap.EndInit();
                    image_stream.Dispose();
                    return new Image { Source = bitmap };
                }

            }
            catch (Exception ex)
            {
                // Failures are logged and the caller gets null.
                AppDataContext.LoggerInstance.LogException("[CmdEasy:GetImageFromResource]", ex, "[EmbedResourceUtils]");
            }


            return default;

        }






    }
}
