/*
 * App-wide message types plus ControlUserSettings, a plain holder of terminal colors, font and
 * working directory. The same holder type is returned through a RequestMessage and pushed through
 * SetControlUserSettingsMessage.
 */
using System;
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace Melmerix.CmdEasy.Shared.Messages;
public class ControlUserSettings
{
    public string TerminalBackColor { get; set; }
    public string TerminalForeColor { get; set; }
    public string TerminalFont { get; set; }
    public string CurrentWorkingDirectory { get; set; }
}
public class ExitAppMessage : IMessage
{

}

/// <summary>
/// The sender reads Response after sending, which throws if no recipient called Reply.
/// </summary>
public class GetTerminalUserSettingsMessage : RequestMessage<ControlUserSettings>, IMessage
{

}


public class SetControlUserSettingsMessage : IMessage
{
    public ControlUserSettings UserControlSettings { get; set; }
}

public class ShowAlertConfirmationMessage : IMessage
{
    /// <summary>
    /// The message only stores this delegate; whether and when it runs is up to the recipient.
    /// </summary>
    public Action CallBack { get; set; }
    public string MessageText { get; set; }
    public int AlertType { get; set; }
    public int AlertConfirmationType { get; set; }
}

public class ShowAlertMessage : IMessage
{
    public string MessageText { get; set; }
    public int AlertType { get; set; }
}
public class ChangeSkinMessage : IMessage
{

    public string BackColor { get; set; }
    public string ForeColor { get; set; }
    public string LightBackColor { get; set; }
}
