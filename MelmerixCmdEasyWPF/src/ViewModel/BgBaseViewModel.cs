/*
 * Plain data holders for background items: a display name and a tag.
 */
namespace Melmerix.CmdEasy.WPF.ViewModel
{
    public class BgBaseViewModel
    {
        public string Name { get;  set; }

        public string Tag { get;  set; }
    }
}
