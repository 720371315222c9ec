using CommunityToolkit.Mvvm.ComponentModel;

namespace Melmerix.CmdEasy.WPF.ViewModel.Observables
{
    public partial class ObservableAboutPage: ObservableObject
    {
        /// <summary>
        /// Product details shown on the about page, all held as plain strings.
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
    }
}
