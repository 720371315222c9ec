namespace Melmerix.CmdEasy.Utilities
{
    /// <summary>
    /// An entry of MainViewModel's command history source; the view model only holds it.
    /// </summary>
    public class LanguageModel
    {
    }
}
