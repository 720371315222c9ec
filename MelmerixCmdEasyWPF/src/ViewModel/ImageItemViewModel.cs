/*
 * A background item that adds an image path to the name and tag it inherits.
 */
namespace Melmerix.CmdEasy.WPF.ViewModel
{
    public class ImageItemViewModel: BgBaseViewModel
    {
        public string ImagePath { get; set; }

    }
}
