/*
 * Bindable state for the custom-commands page: its text, plus background and foreground colours as
 * WPF Media Color values, each generated into a notifying property.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.Windows.Media;
using System.Windows.Controls;

namespace Melmerix.CmdEasy.WPF.ViewModel.Observables
{
    public partial class ObservableCustomCommandsPage:ObservableObject
    {
        [ObservableProperty]
        private string customCommandsText;
       
        [ObservableProperty]
        private Color backColor;
        [ObservableProperty]
        private Color foreColor;

    }
}
