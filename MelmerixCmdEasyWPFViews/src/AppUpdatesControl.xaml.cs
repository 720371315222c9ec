/*
 * Code-behind for a user control whose constructor only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace Melmerix.CmdEasy.WPF.Views;
public partial class AppUpdatesControl : UserControl
{
	public AppUpdatesControl()
	{
		this.InitializeComponent();
	}
}
