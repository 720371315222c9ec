/*
 * Main window view model, with generated notifying properties for product details, a spinner's
 * visibility, a selected index, and a command history list with its selected item.
 * LoadCustomCommands and StartTerminal do no work themselves. Each sends a parameterless message
 * through WeakReferenceMessenger.Default, and whichever recipient has registered for that message
 * type does the loading or starting.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using Melmerix.CmdEasy.WPF.ViewModels.Observables;
using Melmerix.CmdEasy.Shared.Models;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using Melmerix.CmdEasy.Shared.Messages;
using Melmerix.CmdEasy.Shared.Messages.CommandConfiguration;
using Melmerix.CmdEasy.Shared.Messages.CommandTerminal;
using System.Windows.Media.Effects;
using System.Windows;
using Melmerix.CmdEasy.Shared.Services;
using Melmerix.CmdEasy.Context;
using Melmerix.CmdEasy.Utilities;
using Melmerix.CmdEasy.WPF.DataProviders;
using System.Security.Cryptography.X509Certificates;
using System.Web;
using Melmerix.CmdEasy.WPF.ViewModel;
using Melmerix.CmdEasy.WPF.ViewModel.Observables;

namespace Melmerix.CmdEasy.WPF.ViewModels
{
    public partial class MainViewModel : ObservableObject
    {
       

        #region Properties


        [ObservableProperty]
        private string productText;

        [ObservableProperty]
        private string productVersion;

        [ObservableProperty]
        private string productDomainUrl;
        [ObservableProperty]
        private string productFeedBackUrl;

        [ObservableProperty]
        private string productIconsUrl;

        [ObservableProperty]
        private string productCopyright;   
        [ObservableProperty]
        private string alertsWebUrl;

        /// <summary>
        /// This is a WPF Visibility value, so it can bind directly to an element's Visibility.
        /// </summary>
        [ObservableProperty]
        private Visibility spinnerVisible;        
        [ObservableProperty]
        private int selectedItemIndex;

        /// <summary>
        /// Assigning a new list raises a change notification, but adding items to the same
        /// List&lt;T&gt; does not, because List&lt;T&gt; does not notify.
        /// </summary>
        [ObservableProperty]
        private List<Utilities.LanguageModel> commandHistorySource;
        [ObservableProperty]
        private Utilities.LanguageModel selectedCommandItem;


        #endregion Properties

        #region Public Methods

        /// <summary>
        /// Called by WindowsFormsHostBehavior once the commands grid's host is loaded.
        /// </summary>
        public void LoadCustomCommands()
        {
            // If no recipient is registered for this message type, the send has no effect.
            WeakReferenceMessenger.Default.Send(new LoadCustomCommandsMessage());
        }

        /// <summary>
        /// Called by WindowsFormsHostBehavior once the terminal's host is loaded.
        /// </summary>
        public void StartTerminal()
        {
            // The terminal starts only in whatever recipient handles StartTerminalMessage, so that
            // recipient must be registered before the host finishes loading.
            WeakReferenceMessenger.Default.Send(new StartTerminalMessage());
        }

       
        public void Reset()
        {
           
        }
        public void ResetBackgroundMessages()
        {
          
        }



        #endregion Method
    }
}
