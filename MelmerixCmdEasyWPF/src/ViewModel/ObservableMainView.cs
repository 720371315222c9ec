/*
 * Holds the bindable main-window state: the visibility and widths of the left and right panes, the
 * collapse/expand tooltips and icons, the title, the theme colour choice and the custom-command
 * text and colours. The toolkit source generator turns each field into a public property that
 * raises change notifications.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Melmerix.CmdEasy.WPF.ViewModel.Observables;
using Melmerix.CmdEasy.WPF.ViewModels;

namespace Melmerix.CmdEasy.WPF.ViewModel 
{
    //This is for changing Views
    public partial class ObservableMainView : ObservableObject
    {
        [ObservableProperty]
        private bool isLeftContentsVisible;

        [ObservableProperty]
        private bool isRightContentsVisible;

        /// <summary>
        /// These become LeftColumnWidth and RightColumnWidth, plain doubles that this class does
        /// not range-check.
        /// </summary>
        [ObservableProperty]
        private double leftColumnWidth;
        [ObservableProperty]
        private double rightColumnWidth;

        [ObservableProperty]
        private string collapseExpandTerminalTooltip;

        [ObservableProperty]
        private string collapseExpandConfigurationTooltip;

        [ObservableProperty]
        private string collapseExpandTerminalIcon;

        [ObservableProperty]
        private string collapseExpandConfigurationIcon;

        [ObservableProperty]
        private string appTitle;

        /// <summary>
        /// SelectedColor and SelectedColorIndex are set independently, and nothing in this class
        /// keeps them in step.
        /// </summary>
        [ObservableProperty]
        private ThemeColor selectedColor;
       
        [ObservableProperty]
        private int selectedColorIndex;

        [ObservableProperty]
        private SolidColor selectedSolidColor;

        [ObservableProperty]
        private SolidColor selectedSolidForeColor;
        [ObservableProperty]
        private string customCommandsText;

        /// <summary>
        /// BackColor and ForeColor are strings here, while ObservableCustomCommandsPage holds
        /// fields of the same names as Color values.
        /// </summary>
        [ObservableProperty]
        private string backColor;
        [ObservableProperty]
        private string foreColor;
       

    }
}
