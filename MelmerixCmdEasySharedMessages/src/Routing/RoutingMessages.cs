/*
 * Routing message types with no data, so each type is its whole signal.
 */
namespace Melmerix.CmdEasy.Shared.Messages.Routing;
public class RouteAddFileCommandMessage : IMessage
{

}

public class RouteDeleteAllCommandsMessage : IMessage
{

}

public class RouteDeleteCommandMessage : IMessage
{

}

public class RouteInsertTerminalCommandMessage : IMessage
{

}
