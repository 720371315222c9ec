namespace Melmerix.CmdEasy.Shared.ViewModel
{
    /// <summary>
    /// Kind of a message dialog.
    /// </summary>
    public enum MessageBoxType
    {
        Done,
        Warning,
        Error,
        Info,
        Danger,
        Question
    }

    /// <summary>
    /// Buttons of a confirmation dialog.
    /// </summary>
    public enum MessageBoxConfirmationType
    {
        OK,
        OKCancel
    }
}
