namespace Melmerix.CmdEasy.Shared.ViewModel.Enums
{
    /// <summary>
    /// Values of ShowAlertMessage.AlertType, read by MessageBoxWrapper as 1 to 4.
    /// </summary>
    public static class AlertTypes
    {
        public const int Warning = 1;
        public const int Error = 2;
        public const int Info = 3;
        public const int Danger = 4;
    }
}
