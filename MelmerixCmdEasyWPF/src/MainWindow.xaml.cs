using System.Windows;
using CommunityToolkit.Mvvm.Messaging;
using Melmerix.CmdEasy.Shared.Messages.CommandTerminal;
using Melmerix.CmdEasy.WPF.ViewModel;
using Melmerix.CmdEasy.WPF.ViewModel.Dialogs;
using Melmerix.CmdEasy.WPF.ViewModel.AdManager;
using Melmerix.CmdEasy.WPF.ViewModels;
using Melmerix.CmdEasy.WPF.Views;
using Utilities;

namespace Melmerix.CmdEasy.WPF
{
    /// <summary>
    /// The commands grid and the terminal side by side. The messenger holds its recipients weakly,
    /// so the wrapper and the register are kept in fields for the window's life.
    /// </summary>
    public partial class MainWindow : Window
    {
        private readonly DialogService dialogService = new DialogService();
        private readonly MessageBoxWrapper messageBoxWrapper;
        private readonly MessageRegister messageRegister;
        private readonly AppUpdateManager appUpdateManager;
        private readonly AdsGenerator adsGenerator;

        public MainWindow()
        {
            InitializeComponent();

            messageBoxWrapper = new MessageBoxWrapper(dialogService);
            messageBoxWrapper.RegisterMessageBoxEvents();
            messageRegister = new MessageRegister(dialogService);
            messageRegister.RegisterMessages();

            appUpdateManager = new AppUpdateManager(dialogService);
            _ = appUpdateManager.CheckAppUpdatesAvailable();

            adsGenerator = new AdsGenerator(this);
            _ = adsGenerator.GenerateAds();

            Closing += (sender, e) =>
            {
                WeakReferenceMessenger.Default.Send(new CloseTerminalMessage());
                adsGenerator.CloseAds();
            };
        }

        /// <summary>
        /// Opens the Windows commands page, or, without the WebView2 runtime, tells that it is
        /// needed.
        /// </summary>
        private void WindowsCommandsButton_Click(object sender, RoutedEventArgs e)
        {
            if (RegistryUtils.WebView2CoreExists())
            {
                dialogService.Show(new WindowsCommandsViewModel());
            }
            else
            {
                dialogService.ShowDialog(new WebViewNAViewModel());
            }
        }
    }
}
