/*
 * A dialog view model whose only action is closing: the CloseCommand generated from Close raises
 * RequestClose with a true result, and the constructor sets the minimum dialog size.
 */
using Melmerix.CmdEasy.Shared.Services;
using Melmerix.CmdEasy.Shared.Models;
using System.Net.NetworkInformation;
using System;
using Melmerix.CmdEasy.Shared.ViewModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System.Windows;
using Melmerix.CmdEasy.Shared.ViewModel.Interfaces;
namespace Melmerix.CmdEasy.WPF.ViewModel;
internal partial class WebViewNAViewModel : BaseViewModel, IDialogViewModel
{
    /// <summary>
    /// Fixed key that this dialog exposes through IDialogViewModel.
    /// </summary>
    public string DataTemplateKey { get; } = "WebView2NAControl";

    public WebViewNAViewModel()
    {
        // The minimums of 400 by 180 are set once here, but the setters are public, so callers may
        // change them.
        MinHeight = 180;
        MinWidth = 400;
    }

    [RelayCommand]
    private void Close()
    {
        // With no subscriber attached, the null-conditional call does nothing.
        RequestClose?.Invoke(this, new DialogResultEventArgs(true));
    }

    public double MinHeight { get; set; }
    public double MinWidth { get; set; }

    public event EventHandler<DialogResultEventArgs> RequestClose;
}
