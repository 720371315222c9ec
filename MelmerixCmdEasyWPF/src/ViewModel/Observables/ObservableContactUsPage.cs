/*
 * Two web URL strings for the contact page, exposed as generated notifying properties.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace Melmerix.CmdEasy.WPF.ViewModel.Observables
{
    public partial class ObservableContactUsPage: ObservableObject
    {
        [ObservableProperty]
        private string alertsWebUrl;


        [ObservableProperty]
        private string usefulCommandsWebUrl;
    }
}
