/*
 * Two empty message classes whose type alone is the signal.
 */
namespace Melmerix.CmdEasy.Shared.Messages;
public class CommandsHistoryChangedMessage : IMessage
{

}

public class CommandsChangedMessage : IMessage
{

}
