namespace Melmerix.CmdEasy.WinForms.Command
{
    /// <summary>
    /// The object the commands grid shows: its one property, the command collection, is the
    /// grid's first item.
    /// </summary>
    public class CommandProcessor
    {
        private readonly CommandCollection _commands = new CommandCollection();

        public CommandCollection Commands
        {
            get { return _commands; }
        }
    }
}
