/*
 * Carries three strings for a color entry: background color, name and hex code, none of them
 * checked.
 */
using System.Windows.Controls;

namespace Melmerix.CmdEasy.WPF.ViewModel
{
    public class ColorItemViewModel
    {
        public string BackColor { get; set; }

        public string Name { get; set; }

        public string HexCode { get; set; }
    }


}
