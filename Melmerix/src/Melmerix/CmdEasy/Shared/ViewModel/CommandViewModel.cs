using System.ComponentModel;

namespace Melmerix.CmdEasy.Shared.ViewModel
{
    /// <summary>
    /// A custom command as the views edit it. A PropertyGrid shows it as an expandable item with
    /// the fields Name, Alias and Path; Id and Group are kept but not shown.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class CommandViewModel
    {
        [Browsable(false)]
        public int Id { get; set; }

        public string Name { get; set; }

        public string Alias { get; set; }

        public string Path { get; set; }

        [Browsable(false)]
        public string Group { get; set; }

        /// <summary>
        /// The text the grid shows beside an expandable command.
        /// </summary>
        public override string ToString()
        {
            return Alias;
        }
    }
}
