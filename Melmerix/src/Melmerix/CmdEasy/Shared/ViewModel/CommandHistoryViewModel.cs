namespace Melmerix.CmdEasy.Shared.ViewModel
{
    /// <summary>
    /// One entry of the terminal's command history.
    /// </summary>
    public class CommandHistoryViewModel
    {
        public int Id { get; set; }

        public string Command { get; set; }
    }
}
