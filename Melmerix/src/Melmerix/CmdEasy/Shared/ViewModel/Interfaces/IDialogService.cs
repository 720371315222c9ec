namespace Melmerix.CmdEasy.Shared.ViewModel.Interfaces
{
    /// <summary>
    /// Shows dialog view models, modeless (Show) or modal (ShowDialog).
    /// </summary>
    public interface IDialogService
    {
        void Show<TViewModel>(TViewModel viewModel) where TViewModel : IDialogViewModel;

        void ShowDialog<TViewModel>(TViewModel viewModel) where TViewModel : IDialogViewModel;
    }
}
