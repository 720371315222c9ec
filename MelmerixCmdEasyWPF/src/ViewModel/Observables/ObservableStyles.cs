/*
 * Icon strings for the terminal and configuration collapse/expand buttons, generated into
 * notifying properties.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace Melmerix.CmdEasy.WPF.ViewModel.Observables
{
    public partial class ObservableStyles:ObservableObject
    {
        [ObservableProperty]
        private string collapseExpandTerminalIcon;
        [ObservableProperty]
        private string collapseExpandConfigurationIcon;

    }
}
