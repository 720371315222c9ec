/*
 * Backs a dialog that shows a web page of commands inside a WebView2 control and forwards clicked
 * commands to the terminal. UserControlLoaded builds the page URL. CoreWebView2Initialized
 * captures the control and subscribes to its web messages. A message is accepted only if it comes
 * from the same scheme and host as that URL and carries the key "CommandClick". Its value is then
 * sent as an InsertCommandToTerminalMessage through WeakReferenceMessenger, at most once every two
 * seconds. Navigation completion hides the spinner, and unloading disposes the control.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.Wpf;
using Newtonsoft.Json;
using System;
using Melmerix.CmdEasy.Context;
using Melmerix.CmdEasy.Shared.Messages.CommandTerminal;
using Melmerix.CmdEasy.Shared.ViewModel;
using Melmerix.CmdEasy.Shared.ViewModel.Interfaces;

namespace Melmerix.CmdEasy.WPF.ViewModel.Dialogs
{
    public partial class WindowsCommandsViewModel : BaseViewModel, IDialogViewModel
    {
        #region Properties & Variables

        [ObservableProperty]
        public string usefulCommandsWebUrl;

        [ObservableProperty]
        public bool spinnerVisible;

        /// <summary>
        /// Static, so the two-second throttle is shared by every instance of this dialog. It starts
        /// at type initialization, so a click within two seconds of that is dropped.
        /// </summary>
        private static DateTime InsertedTime = DateTime.Now;

        private double NoOfdaysCacheExpiry = 10;

        /// <summary>
        /// Passed as the id query parameter of the page URL.
        /// </summary>
        private readonly string GuidString = AppDataContext.CacheExpiryGuid;

        #endregion

        #region Constructor
        public WindowsCommandsViewModel()
        {
            SpinnerVisible = true;
            // WebView2 reads these variables when it creates its environment, so they must be set
            // before the control initializes. They point its user data at the app path and turn
            // off GPU use.
            Environment.SetEnvironmentVariable("WEBVIEW2_USER_DATA_FOLDER", Context.AppDataContext.AppPath);
            Environment.SetEnvironmentVariable("WEBVIEW2_ADDITIONAL_BROWSER_ARGUMENTS", "--disable-gpu");
            this.MinHeight = 650;
            this.MinWidth = 850;
        }

        #endregion

        #region Command Implementation

        [RelayCommand]
        private void UserControlLoaded()
        {
            // Setting this URL also fixes the origin that IsFromCommandsPage accepts.
            UsefulCommandsWebUrl = $"{AppDataContext.CompanyDomain}/html/CommandsEx.html?id={GuidString}";
        }

        [RelayCommand]
        private void UserControlUnLoaded()
        {
            if (WebView != null)
            {
                // Disposing and clearing the control lets a later initialization attach a fresh
                // control.
                WebView.Dispose();
                WebView = null;
            }
        }

        [RelayCommand]
        private void CoreWebView2Initialized(object corewebview2params)
        {
            if (corewebview2params != null)
            {
                // The parameter must be the WPF WebView2 control; any other type throws
                // InvalidCastException.
                WebView = (Microsoft.Web.WebView2.Wpf.WebView2)corewebview2params;
                SubscribeWebMessageReceived();
            }
        }

        [RelayCommand]
        private void Close()
        {
            RequestClose?.Invoke(this, new DialogResultEventArgs(true));
        }

        [RelayCommand]
        private void WebViewNavigationCompleted(object navigationparams)
        {
            // Hides the loading spinner once the page has finished navigating.
            SpinnerVisible = false;
        }

        private void SubscribeWebMessageReceived()
        {
            // If the core is not yet created, no handler is attached and clicks are never
            // forwarded.
            if (WebView != null && WebView.CoreWebView2 != null)
                WebView.CoreWebView2.WebMessageReceived += (msgsender, msgargs) =>
                 {
                     if (msgargs != null && IsFromCommandsPage(msgargs.Source) && !string.IsNullOrEmpty(msgargs.WebMessageAsJson))
                     {
                         // The message is expected as JSON with Key and Value fields.
                         var jsobject = JsonConvert.DeserializeObject<JSJsonObject>(msgargs.WebMessageAsJson);
                         if (jsobject != null)
                         {
                             if (jsobject.Key == "CommandClick")
                             {
                                 //Send Command to Terminal View Model for processing command.
                                 if ((DateTime.Now - InsertedTime).TotalSeconds >= 2)
                                 {
                                     var cmdMessage = new InsertCommandToTerminalMessage()
                                     {
                                         Command = jsobject.Value
                                     };
                                     WeakReferenceMessenger.Default.Send<InsertCommandToTerminalMessage>(cmdMessage);

                                     // The timestamp moves only after a send. With a send at t=0,
                                     // a click at t=1.5 is dropped and a click at t=2.0 is
                                     // forwarded.
                                     InsertedTime = DateTime.Now;
                                 }
                             }
                         }
                     }
                 };
        }

        private bool IsFromCommandsPage(string source)
        {
            // Before UserControlLoaded the URL is null, so TryCreate fails and every message is
            // rejected.
            if (!Uri.TryCreate(UsefulCommandsWebUrl, UriKind.Absolute, out var expected) ||
                !Uri.TryCreate(source, UriKind.Absolute, out var actual))
                return false;

            return Uri.Compare(expected, actual, UriComponents.SchemeAndServer, UriFormat.Unescaped, StringComparison.OrdinalIgnoreCase) == 0;
        }
        #endregion

        #region Events & Actions
        public event EventHandler<DialogResultEventArgs> RequestClose;

        public string DataTemplateKey => "WindowsCommandsControl";

        /// <summary>
        /// Held only between core initialization and unload.
        /// </summary>
        private WebView2 WebView { get; set; }

        public double MinHeight { get; set; }

        public double MinWidth { get; set; }

        #endregion

    }
}
