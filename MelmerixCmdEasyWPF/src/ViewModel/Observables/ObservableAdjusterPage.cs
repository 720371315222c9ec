/*
 * Bindable colour-adjuster state: a selected index plus background and foreground SolidColor
 * values, each exposed as a generated notifying property.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace Melmerix.CmdEasy.WPF.ViewModel.Observables
{
    public partial class ObservableAdjusterPage: ObservableObject
    {
        [ObservableProperty]
        private int selectedColorIndex;

        [ObservableProperty]
        private SolidColor selectedSolidColor;

        [ObservableProperty]
        private SolidColor selectedSolidForeColor;
    }
}
