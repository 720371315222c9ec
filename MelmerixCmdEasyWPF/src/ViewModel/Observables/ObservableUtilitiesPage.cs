/*
 * Bindable strings for the utilities page, holding the current system date-time text and a company
 * name as generated notifying properties.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.VisualBasic;
using Melmerix.CmdEasy.WPF.ViewModel;

namespace Melmerix.CmdEasy.WPF.ViewModel.Observables
{
    public partial class ObservableUtilitiesPage: ObservableObject
    {
        [ObservableProperty]
        private string currentSysDateTime;

        [ObservableProperty]
        private string companyName;
    }
}
