using CommunityToolkit.Mvvm.ComponentModel;
using Melmerix.CmdEasy.WPF.Controls.Buttons;
using Melmerix.CmdEasy.WPF.Controls.MVVMCommand;
using Melmerix.CmdEasy.WPF.Controls;
using System.Windows.Media;
using Melmerix.CmdEasy.WPF.DataProvider;
using Melmerix.CmdEasy.WPF.Utilities;
using Melmerix.CmdEasy.WPF.Core.DataProvider;
using System.Windows.Controls;

namespace Melmerix.CmdEasy.WPF.ViewModel.Observables
{
    public partial class ObservableCustomCommandsPage:ObservableObject
    {
        /// <summary>
        /// Text and colors for the custom commands page; the colors are WPF Color values, not
        /// strings.
        /// </summary>
        [ObservableProperty]
        private string customCommandsText;
       
        [ObservableProperty]
        private Color backColor;
        [ObservableProperty]
        private Color foreColor;

    }
}
