namespace Melmerix.CmdEasy.WPF.ViewModel.Observables
{
    /// <summary>
    /// A theme choice; the observables only hold it.
    /// </summary>
    public class ThemeColor
    {
    }
}
