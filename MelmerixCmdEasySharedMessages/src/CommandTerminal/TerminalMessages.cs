/*
 * Terminal message types. Some are bare signals, while others carry one string: a command, a hex
 * color code or a font description.
 */
namespace Melmerix.CmdEasy.Shared.Messages.CommandTerminal;

public class CloseTerminalMessage : IMessage
{

}


public class InsertCommandToTerminalMessage : IMessage
{
    public string Command { get; set; }
}

public class SetBackColorMessage : IMessage
{
    /// <summary>
    /// Held as raw text, since the message itself does no parsing or checking.
    /// </summary>
    public string HexColorCode { get; set; }
}

public class SetFontColorMessage : IMessage
{
    public string HexColorCode { get; set; }
}

public class SetFontMessage : IMessage
{
    public string FontString { get; set; }
}

public class ShowCommandHistoryScreenMessage : IMessage
{

}

public class StartTerminalMessage : IMessage
{

}
