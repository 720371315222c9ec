/*
 * Turns alert messages from the messenger into dialogs. RegisterMessageBoxEvents subscribes this
 * instance to ShowAlertMessage and ShowAlertConfirmationMessage. Each handler builds a message
 * view model and passes it to the injected dialog service. WeakReferenceMessenger holds recipients
 * weakly, so the wrapper must stay referenced elsewhere or its handlers can be collected.
 * GetMessageBoxType maps the integer alert type to a MessageBoxType for both handlers.
 */
using CommunityToolkit.Mvvm.Messaging;
using Melmerix.CmdEasy.Shared.Messages;
using Melmerix.CmdEasy.Shared.ViewModel;
using Melmerix.CmdEasy.Shared.ViewModel.Enums;
using Melmerix.CmdEasy.Shared.ViewModel.Interfaces;
using Melmerix.CmdEasy.WPF.ViewModel;
using Melmerix.CmdEasy.WPF.ViewModel.Dialogs;

namespace Melmerix.CmdEasy.WPF.ViewModels
{
    //Shows Alert messages from any of the views displayed. From ViewModels
    public class MessageBoxWrapper
    {
        IDialogService _dialogService;
        public MessageBoxWrapper(IDialogService dialogservice) 
        {
            _dialogService = dialogservice;
        }
        /// <summary>
        /// Call this once per instance: WeakReferenceMessenger throws if the same recipient
        /// registers twice for one message type.
        /// </summary>
        public void RegisterMessageBoxEvents()
        {
            RegisterAlertEvent();
            RegisterAlertConfirmationEvent();
        }
        private void RegisterAlertEvent()
        {
            WeakReferenceMessenger.Default.Register<ShowAlertMessage>(this, (r, m) => {
                if(m != null)
                {
                    // Each alert gets a fresh view model, so each dialog carries only its own text
                    // and type.
                    MessageViewModel info = new MessageViewModel();
                    info.MessageText = m.MessageText;
                    info.MessageBoxType =  GetMessageBoxType(m.AlertType);
                    _dialogService.ShowDialog(info);
                }
                
            
            });
        }
        private void RegisterAlertConfirmationEvent()
        {
            WeakReferenceMessenger.Default.Register<ShowAlertConfirmationMessage>(this, (r, m) => {
                if (m != null)
                {
                    MessageConfirmationViewModel info = new MessageConfirmationViewModel();
                    // AlertConfirmationType 2 gives OK and Cancel, while 1 and any other value
                    // fall back to OK alone; for example, 0 gives OK.
                    switch (m.AlertConfirmationType)
                    {
                        case 1:
                            info.MessageBoxConfirmationType = MessageBoxConfirmationType.OK;
                            break;
                        case 2:
                            info.MessageBoxConfirmationType = MessageBoxConfirmationType.OKCancel;
                            break;
                        default:
                            info.MessageBoxConfirmationType = MessageBoxConfirmationType.OK;
                            break;
                    }
                    info.MessageBoxType = GetMessageBoxType(m.AlertType);
                    info.MessageText = m.MessageText;
                    // The sender's callback is wired to the OK event only, so dismissing with
                    // Cancel never runs it.
                    info.FireOKClickedHandler += (sender, args) =>
                    {
                        m.CallBack();
                    };
                    
                    _dialogService.ShowDialog(info);
                   
                }
                
            });
        }
        private MessageBoxType GetMessageBoxType(int typevalue)
        {
            // Done is only a starting value, because every switch branch, including default,
            // overwrites it. A value matching none of the four AlertTypes constants becomes
            // Warning.
            MessageBoxType type = MessageBoxType.Done;
            switch (typevalue)
            {
                case AlertTypes.Warning:
                    type = MessageBoxType.Warning;
                    break;
                case AlertTypes.Error:
                    type = MessageBoxType.Error;
                    break;
                case AlertTypes.Info:
                    type = MessageBoxType.Info;
                    break;
                case AlertTypes.Danger:
                    type = MessageBoxType.Danger;
                    break;
                default:
                    type = MessageBoxType.Warning;
                    break;
            }
            return type;
        }
    }
}
