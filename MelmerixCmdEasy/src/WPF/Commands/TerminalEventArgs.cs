namespace Melmerix.CmdEasy.WPF.Commands
{
    public delegate void ChangeColorHandler(object sender, ColorEventArgs args);

    public delegate void ChangeFontHandler(object sender, FontEventArgs args);

    public delegate void SetControlUserSettingsHandler(object sender, ControlSettingsEventArgs args);

    public delegate void InsertCommandToTerminalHandler(object sender, CommandEventArgs args);

    /// <summary>
    /// A colour as a hex code, e.g. "#1E1E1E".
    /// </summary>
    public class ColorEventArgs : EventArgs
    {
        public ColorEventArgs(string hexColorCode)
        {
            HexColorCode = hexColorCode;
        }

        public string HexColorCode { get; private set; }
    }

    /// <summary>
    /// A font as System.Drawing.FontConverter reads it, e.g. "Consolas, 10pt".
    /// </summary>
    public class FontEventArgs : EventArgs
    {
        public FontEventArgs(string fontString)
        {
            FontString = fontString;
        }

        public string FontString { get; private set; }
    }

    /// <summary>
    /// The terminal's user settings; any of them may be null or empty when unset.
    /// </summary>
    public class ControlSettingsEventArgs : EventArgs
    {
        public ControlSettingsEventArgs(string backColor, string foreColor, string font, string workingDirectory)
        {
            BackColor = backColor;
            ForeColor = foreColor;
            Font = font;
            WorkingDirectory = workingDirectory;
        }

        public string BackColor { get; private set; }

        public string ForeColor { get; private set; }

        public string Font { get; private set; }

        public string WorkingDirectory { get; private set; }
    }

    /// <summary>
    /// A command text for the terminal's input line.
    /// </summary>
    public class CommandEventArgs : EventArgs
    {
        public CommandEventArgs(string command)
        {
            Command = command;
        }

        public string Command { get; private set; }
    }
}
