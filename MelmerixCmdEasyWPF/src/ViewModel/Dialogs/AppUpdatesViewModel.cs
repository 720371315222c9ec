/*
 * Dialog view model that tells the user a newer version exists and offers to open the company
 * site. A dialog service shows it with the AppUpdatesControl template. Both commands end by
 * raising RequestClose with true, which becomes the window's DialogResult.
 */
using System;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Melmerix.CmdEasy.Context;
using Melmerix.CmdEasy.Shared.Services.Utils;
using Melmerix.CmdEasy.Shared.ViewModel;
using Melmerix.CmdEasy.Shared.ViewModel.Interfaces;

namespace Melmerix.CmdEasy.WPF.ViewModel.Dialogs
{
    /// <summary>
    /// Tells that a newer version is available; Update opens the company's site.
    /// </summary>
    public partial class AppUpdatesViewModel : BaseViewModel, IDialogViewModel
    {
        #region Properties & Variables

        /// <summary>
        /// The toolkit generates an UpdateText property from this field, and that property raises
        /// change notifications.
        /// </summary>
        [ObservableProperty]
        public string updateText = "A newer version of CmdEasy is available.";

        #endregion

        #region Constructor
        public AppUpdatesViewModel()
        {
            this.MinHeight = 180;
            this.MinWidth = 400;
        }
        #endregion

        #region Command Implementation
        [RelayCommand]
        private void Close()
        {
            // With no subscriber, nothing happens and the dialog stays open.
            RequestClose?.Invoke(this, new DialogResultEventArgs(true));
        }

        [RelayCommand]
        private async Task Update()
        {
            // LaunchUrl logs start failures itself and returns a completed task, so the dialog
            // closes even when the site could not be opened.
            await ProcessUtils.LaunchUrl(AppDataContext.CompanyDomain);
            Close();
        }
        #endregion

        #region Events & Actions
        public event EventHandler<DialogResultEventArgs> RequestClose;

        public string DataTemplateKey => "AppUpdatesControl";

        public double MinHeight { get; set; }

        public double MinWidth { get; set; }

        #endregion
    }
}
