/*
 * Backs a message dialog with OK and Cancel buttons. The view is picked through DataTemplateKey.
 * The message text, box type and confirmation type are exposed as observable properties. A button
 * click raises FireOKClickedHandler only for OK, then closes the dialog through RequestClose.
 */
using System;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Melmerix.CmdEasy.Shared.ViewModel;

namespace Melmerix.CmdEasy.WPF.ViewModel.Dialogs
{
    public partial class MessageConfirmationViewModel : BaseViewModel, Shared.ViewModel.Interfaces.IDialogViewModel
    {
        #region Properties & Variables
        /// <summary>
        /// The toolkit generates a MessageText property that raises change notifications; bindings
        /// should use that property, not this field.
        /// </summary>
        [ObservableProperty]
        public string messageText;

        [ObservableProperty]
        public MessageBoxType messageBoxType;

        [ObservableProperty]
        public MessageBoxConfirmationType messageBoxConfirmationType;

        #endregion

        #region Constructor
        public MessageConfirmationViewModel()
        {
            // Minimum dialog size read by whatever hosts the dialog.
            this.MinHeight = 180;
            this.MinWidth = 400;
        }
        #endregion

        #region Command Implementation
        [RelayCommand]
        private void Close()
        {
            // The result is always true, so OK and Cancel can only be told apart through
            // FireOKClickedHandler.
            RequestClose?.Invoke(this, new DialogResultEventArgs(true));
        }

        /// <summary>
        /// CommandParams is the button's index in its panel: 0 for OK, 1 for Cancel. Only OK
        /// reports through FireOKClickedHandler; every button closes the dialog.
        /// </summary>
        [RelayCommand]
        private void DialogResultClick(object CommandParams)
        {
            // A parameter whose text is not an integer throws here, and the dialog then stays
            // open.
            var index = Convert.ToInt32(CommandParams.ToString());

            if (index == 0)
                FireOKClickedHandler?.Invoke(this, new EventArgs());
            Close();
        }
        #endregion

        #region Events & Actions
        public event EventHandler<DialogResultEventArgs> RequestClose;

        /// <summary>
        /// Key the host uses to find the view template for this view model.
        /// </summary>
        public string DataTemplateKey => "MessageConfirmationControl";

        public event EventHandler FireOKClickedHandler;

        public double MinHeight { get; set; }

        public double MinWidth { get; set; }

        #endregion
    }

}
