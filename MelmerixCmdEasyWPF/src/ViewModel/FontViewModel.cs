/*
 * Holds one font string; setting it raises no change notification.
 */
using System.Windows;
using System.Windows.Controls;

namespace Melmerix.CmdEasy.WPF.ViewModel
{
    public class FontViewModel
    {
        public string FontString { get; set; }
    }
}
