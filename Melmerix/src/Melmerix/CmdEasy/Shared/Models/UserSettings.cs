namespace Melmerix.CmdEasy.Shared.Models
{
    /// <summary>
    /// A record of the UserSettings collection.
    /// </summary>
    public class UserSettings
    {
        public int Id { get; set; }
    }
}
