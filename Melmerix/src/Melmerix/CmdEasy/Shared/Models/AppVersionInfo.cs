namespace Melmerix.CmdEasy.Shared.Models
{
    /// <summary>
    /// The newest version of the program as the company server tells it.
    /// </summary>
    public class AppVersionInfo
    {
        public string Version { get; set; }
    }
}
