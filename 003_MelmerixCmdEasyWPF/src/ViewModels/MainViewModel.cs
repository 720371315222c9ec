using System.Collections.Generic;
using System.Windows.Controls;
using Melmerix.CmdEasy.WPF.ViewModels.Observables;
using Melmerix.CmdEasy.WPF.Menus;
using Melmerix.CmdEasy.WPF.View.Pages;
using Melmerix.CmdEasy.WPF.Controls;
using Melmerix.CmdEasy.WPF.Controls.Buttons;   
using Melmerix.CmdEasy.WPF.Controls.MVVMCommand;
using Melmerix.CmdEasy.Shared.Models;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using Melmerix.CmdEasy.Shared.Messages;
using System.Windows.Media.Effects;
using System.Windows;
using Melmerix.CmdEasy.Shared.Services;
using Melmerix.CmdEasy.WPF.Core.DataProvider;
using Melmerix.CmdEasy.Context;
using Melmerix.CmdEasy.Utilities;
using Melmerix.CmdEasy.WPF.DataProviders;
using Melmerix.CmdEasy.Shared.Models.ProductConfigModels;
using Melmerix.CmdEasy.Shared.Providers.CmdEasyServices;
using Melmerix.CmdEasy.Utilities.InstallerUtils;
using Melmerix.CmdEasy.Resources;
using Melmerix.CmdEasy.WPF.Core.Dispatcher;
using CmdEasy;
using Melmerix.CmdEasy.VersionUpdater.CmdEasy;
using System.Security.Cryptography.X509Certificates;
using System.Web;
using Melmerix.CmdEasy.WPF.ViewModel;
using Melmerix.CmdEasy.WPF.View.Controls;
using Melmerix.CmdEasy.WPF.ViewModel.Observables;
using Melmerix.CmdEasy.WPF.BackgroundServices;
using Melmerix.CmdEasy.Shared.Providers;

namespace Melmerix.CmdEasy.WPF.ViewModels
{
    public partial class MainViewModel : ObservableObject
    {
       

        #region Properties


        /// <summary>
        /// Product details kept here for the main window; the generated properties raise change
        /// notifications for bindings.
        /// </summary>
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
        /// Shows or hides the busy spinner; the default value is Visible, since that is the zero
        /// member of Visibility.
        /// </summary>
        [ObservableProperty]
        private Visibility spinnerVisible;        
        /// <summary>
        /// Index of the selected page or item; it defaults to 0.
        /// </summary>
        [ObservableProperty]
        private int selectedItemIndex;

        /// <summary>
        /// Command history shown to the user, with the chosen entry in SelectedCommandItem.
        /// </summary>
        [ObservableProperty]
        private List<Utilities.LanguageModel> commandHistorySource;
        [ObservableProperty]
        private Utilities.LanguageModel selectedCommandItem;


        #endregion Properties

        #region Public Methods


       
        /// <summary>
        /// Both reset methods are empty, so calling them changes no state.
        /// </summary>
        public void Reset()
        {
           
        }
        public void ResetBackgroundMessages()
        {
          
        }



        #endregion Method
    }
}
