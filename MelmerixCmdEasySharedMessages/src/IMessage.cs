namespace Melmerix.CmdEasy.Shared.Messages;
/// <summary>
/// Marks the messages sent through the messenger.
/// </summary>
public interface IMessage
{

}
