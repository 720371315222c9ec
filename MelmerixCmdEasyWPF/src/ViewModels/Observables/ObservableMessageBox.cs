/*
 * Bindable message-box state holding the message text, its MessageBoxType and its confirmation
 * type, each generated into a property that notifies bindings.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.Data.Common;
using Melmerix.CmdEasy.Shared.ViewModel;



namespace Melmerix.CmdEasy.WPF.ViewModels.Observables
{
    public partial class ObservableMessageBox : ObservableObject
    {
        [ObservableProperty]
        private string messageText;

        [ObservableProperty]
        private MessageBoxType messageBoxType;

        [ObservableProperty]
        private MessageBoxConfirmationType messageBoxConfirmationType;
    }
}
