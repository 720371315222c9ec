namespace Melmerix.CmdEasy.WPF.ViewModel.Observables
{
    /// <summary>
    /// A solid colour choice; the observables only hold it.
    /// </summary>
    public class SolidColor
    {
    }
}
