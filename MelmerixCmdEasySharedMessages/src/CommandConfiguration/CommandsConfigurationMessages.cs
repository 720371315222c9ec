/*
 * Message types for managing stored commands. Most carry no data and act only as signals. Two
 * derive from the toolkit's RequestMessage, so that a recipient can reply with an int or a string.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace Melmerix.CmdEasy.Shared.Messages.CommandConfiguration;
public class AddCommandMessage : IMessage
{
    public string Name { get; set; }
    public string Alias { get; set; }
    public string Path { get; set; }
}

public class AddEditCommandsMessage : IMessage
{

}

public class DeleteAllCommandsMessage : IMessage
{

}

public class DeleteCommandMessage : IMessage
{

}

/// <summary>
/// A recipient answers by calling Reply, and the sender then reads Response from this same
/// instance.
/// </summary>
public class GetCommandsCountMessage : RequestMessage<int>, IMessage
{

}

public class GetSelectedCommandMessage : RequestMessage<string>, IMessage
{

}

public class LoadCustomCommandsMessage : IMessage
{

}

public class SetGridBackColorMessage : IMessage
{

}

public class UnLoadCustomCommandsMessage : IMessage
{

}
