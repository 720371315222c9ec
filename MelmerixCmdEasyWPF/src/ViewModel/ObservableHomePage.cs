/*
 * Bindable home-page state, where the toolkit generator turns each [ObservableProperty] field into
 * a public property that raises change notifications.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Melmerix.CmdEasy.WPF.ViewModels;

namespace Melmerix.CmdEasy.WPF.ViewModel
{
    public partial class ObservableHomePage:ObservableObject
    {
        /// <summary>
        /// GridVisibility is a plain public field, so setting it notifies no binding.
        /// </summary>
        public bool GridVisibility;
        #region Public Properties
        [ObservableProperty]
        private System.Windows.Visibility commandsGridVisible;
        [ObservableProperty]
        private System.Windows.Visibility configureMessageVisible;

        #endregion
    }
}
