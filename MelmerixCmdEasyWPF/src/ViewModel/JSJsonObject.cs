/*
 * Holds a single key and value pair as two public string fields.
 */
namespace Melmerix.CmdEasy.WPF.ViewModel
{
    public class JSJsonObject
    {
        public string Key;
        public string Value;
    }
}
