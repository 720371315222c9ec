namespace Melmerix.CmdEasy.Shared.Models
{
    /// <summary>
    /// One ad network as the company server lists it; unset flags stay null.
    /// </summary>
    public class AdNetwork
    {
        public bool? IsActive { get; set; }

        public bool? IsEmbedded { get; set; }

        public string HostedUrl { get; set; }
    }
}
