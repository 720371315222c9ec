namespace Melmerix.CmdEasy.Shared.ViewModel.Interfaces
{
    /// <summary>
    /// A view model that a dialog service shows with the DataTemplate named DataTemplateKey.
    /// </summary>
    public interface IDialogViewModel
    {
        string DataTemplateKey { get; }

        double MinHeight { get; set; }

        double MinWidth { get; set; }

        event EventHandler<DialogResultEventArgs> RequestClose;
    }
}
