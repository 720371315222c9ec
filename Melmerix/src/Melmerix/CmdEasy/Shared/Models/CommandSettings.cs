namespace Melmerix.CmdEasy.Shared.Models
{
    /// <summary>
    /// A custom command as stored in the CustomCommands collection.
    /// </summary>
    public class CommandSettings
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Alias { get; set; }

        public string Path { get; set; }

        public string Group { get; set; }
    }
}
