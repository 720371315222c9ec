using System.Windows;
using System.Windows.Controls;

namespace Melmerix.CmdEasy.WPF.Views
{
	/// <summary>
	/// This class describes a way to select based on the View Model class the currently expected view
	/// by using a DataTemplateSelector
	/// See: https://stackoverflow.com/questions/4133193/wpf-how-to-conditionally-use-different-datatemplates-for-contentcontrol
	/// </summary>
	public class DialogDataTemplateSelector : DataTemplateSelector
	{
		public DataTemplate CurrentDialogTemplate { get; set; }

		/// <summary>
		/// The stored template wins for every item; when it is null, the default
		/// DataTemplateSelector behaviour applies.
		/// </summary>
		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			if (CurrentDialogTemplate != null)
				return CurrentDialogTemplate;
			return base.SelectTemplate(item, container);
		}
	}
}
