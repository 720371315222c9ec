/*
 * Backs a simple message dialog. The dialog service finds its view through the MessageControl
 * template key and binds the message text and box type. The Close command raises RequestClose with
 * a true result so the dialog can close.
 */
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Melmerix.CmdEasy.Shared.ViewModel;
using Melmerix.CmdEasy.Shared.ViewModel.Interfaces;
namespace Melmerix.CmdEasy.WPF.ViewModel
{
    public partial class MessageViewModel :BaseViewModel, IDialogViewModel
    {
        public MessageViewModel()
        {
            MinHeight = 180;
            MinWidth = 340;
        }

        public string DataTemplateKey { get { return "MessageControl"; } }
        public double MinHeight { get; set; }
        public double MinWidth { get; set; }

        /// <summary>
        /// The toolkit generates MessageText and MessageBoxType properties from these fields, and
        /// those properties raise change notifications.
        /// </summary>
        [ObservableProperty] 
        public string messageText;

        [ObservableProperty] 
        public MessageBoxType messageBoxType;

        public event EventHandler<DialogResultEventArgs>? RequestClose;

        [RelayCommand]
        private void Close()
        {
            RequestClose?.Invoke(this, new DialogResultEventArgs(true));
        }

        [RelayCommand]
        private void NavigationClick(object CommandParams)
        {

        }
    }
}
