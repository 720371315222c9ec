/*
 * Event arguments that carry one command string, set at construction and read-only afterwards.
 */
namespace Melmerix.CmdEasy.WPF.Views
{
	using System;
	public class InsertCommandEventArgs : EventArgs
	{
		public InsertCommandEventArgs(string selectedcommand)
		{
			SelectedCommand = selectedcommand;
		}

		public string SelectedCommand { get; private set; }


	}
}
