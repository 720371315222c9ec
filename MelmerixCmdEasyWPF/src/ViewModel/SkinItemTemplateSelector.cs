/*
 * Chooses the data template for skin list items: color items get ColorTemplate, and any other item
 * falls back to the base selector, which returns null.
 */
using System.Windows;
using System.Windows.Controls;

namespace Melmerix.CmdEasy.WPF.ViewModel
{
    public class SkinItemTemplateSelector : DataTemplateSelector
    {
        public DataTemplate ColorTemplate { get; set; }
        public DataTemplate GradientColorTemplate { get; set; }
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is ColorItemViewModel)
            {
                return ColorTemplate;
            }
            return base.SelectTemplate(item, container);
        }
    }
}
