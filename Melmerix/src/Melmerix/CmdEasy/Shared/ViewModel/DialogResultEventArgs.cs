namespace Melmerix.CmdEasy.Shared.ViewModel
{
    /// <summary>
    /// Sent with RequestClose; Result becomes the dialog window's DialogResult.
    /// </summary>
    public class DialogResultEventArgs : EventArgs
    {
        public DialogResultEventArgs(bool result)
        {
            Result = result;
        }

        public bool Result { get; private set; }
    }
}
