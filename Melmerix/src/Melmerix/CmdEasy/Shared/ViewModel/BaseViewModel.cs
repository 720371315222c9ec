using CommunityToolkit.Mvvm.ComponentModel;

namespace Melmerix.CmdEasy.Shared.ViewModel
{
    /// <summary>
    /// Base of the dialog view models; the toolkit's generators work on its partial subclasses.
    /// </summary>
    public class BaseViewModel : ObservableObject
    {
    }
}
