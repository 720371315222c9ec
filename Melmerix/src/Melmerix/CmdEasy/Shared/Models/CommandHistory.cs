namespace Melmerix.CmdEasy.Shared.Models
{
    /// <summary>
    /// One line entered in the terminal, as stored in the CommandHistory collection.
    /// </summary>
    public class CommandHistory
    {
        public int Id { get; set; }

        public string Command { get; set; }
    }
}
