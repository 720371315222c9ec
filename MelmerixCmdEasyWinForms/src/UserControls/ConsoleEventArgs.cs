/*
 * Event arguments carrying an optional string Content, set only by a constructor and null
 * otherwise.
 */
namespace Melmerix.CmdEasy.WinForms.UserControls
{
    public class ConsoleEventArgs : EventArgs
    {
        public ConsoleEventArgs()
        {
        }

        public ConsoleEventArgs(string content)
        {
            Content = content;
        }

        public string Content { get; private set; }
    }
}
