using System.Windows;
using System.Windows.Controls;
using Melmerix.CmdEasy.Shared.ViewModel;
using Melmerix.CmdEasy.Shared.ViewModel.Interfaces;

namespace Melmerix.CmdEasy.WPF.Views
{
	/// <summary>
	/// Represents a WPF implementation of IDialogService that is responsible for displaying modal and modeless dialogs.
	/// This implementation can be easily adapted or swapped out to support different UI frameworks such as Windows Forms or WinUI.
	/// </summary>
	public class DialogService : IDialogService
	{
		/// <summary>
		/// Shows the view model in a modeless window that stays open until the view model raises
		/// RequestClose; the call returns as soon as the window is shown.
		/// </summary>
		public void Show<TViewModel>(TViewModel viewModel) where TViewModel : IDialogViewModel
		{
			var dialog = this.CreateModelessWindow(viewModel);

			// Setup handler that will close the dialog whenever an event is raised by the view model requesting to close
			viewModel.RequestClose += (sender, e) =>
			{
				dialog.Close();
			};
			dialog.MinHeight = viewModel.MinHeight;
			dialog.MinWidth = viewModel.MinWidth;
			// The window opens at the view model's minimum size; the grip lets the user enlarge it
			// from there.
			dialog.Height = viewModel.MinHeight;
			dialog.Width = viewModel.MinWidth;
			// Start the dialog
			dialog.Show();
		}

		/// <summary>
		/// Builds an owned, resizable window whose content is the view model, rendered with the
		/// template named by its DataTemplateKey.
		/// </summary>
		private Window CreateModelessWindow(IDialogViewModel viewModel)
		{
			var dialog = new Window()
			{
				// Modeless dialog windows can be resized with a grip

				ResizeMode = ResizeMode.CanResizeWithGrip,
				WindowStartupLocation = WindowStartupLocation.CenterOwner,
				ShowInTaskbar = false,
				AllowsTransparency = false,
				Owner = Application.Current.MainWindow,
				ShowActivated = true
			};

			// Create the content control that will display the view model
			// The view model associated with the dialog is bound to the content control's content property
			var contentControl = new ContentControl()
			{
				Content = viewModel
			};

			// Dynamically select the best template for the view model
			var templateSelector = new DialogDataTemplateSelector()
			{
				// The window will look up the resource dictionary for key DataTemplateKey (which the view model provides)
				CurrentDialogTemplate = FindResource(viewModel.DataTemplateKey)
			};
			// When no resource matches the key, the selector returns null and falls back to the
			// base selection.
			contentControl.ContentTemplateSelector = templateSelector;

			// Set the window content control (which contains the view model)
			dialog.Content = contentControl;

			// Setup a window chrome to enable the custom title bar window
			var windowChrome = new System.Windows.Shell.WindowChrome() { CaptionHeight = 48 };
			// A caption height of 48 makes the top 48 pixels of the custom content act as the
			// draggable title bar.
			System.Windows.Shell.WindowChrome.SetWindowChrome(dialog, windowChrome);

			return dialog;
		}

		/// <summary>
		/// Blocks until the window closes, either through the view model's RequestClose or through
		/// the user closing it.
		/// </summary>
		public void ShowDialog<TViewModel>(TViewModel viewModel) where TViewModel : IDialogViewModel
		{
			var dialog = this.CreateModalWindow(viewModel);

			// Setup handler that will close the dialog whenever an event is raised by the view model requesting to close
			viewModel.RequestClose += (sender, e) =>
			{
				// DialogResult may only be set on a window opened with ShowDialog, so this handler
				// belongs to the modal path alone.
				dialog.DialogResult = e.Result;
				dialog.Close();
			};
			dialog.MinHeight = viewModel.MinHeight;
			dialog.MinWidth = viewModel.MinWidth;
			dialog.Height = viewModel.MinHeight;
			dialog.Width = viewModel.MinWidth;

			// Start the dialog and display it to the user
			dialog.ShowDialog();
		}

		/// <summary>
		/// Same as the modeless window except that it cannot be resized and is meant for
		/// ShowDialog.
		/// </summary>
		private Window CreateModalWindow(IDialogViewModel viewModel)
		{
			var dialog = new Window()
			{
				// Default the resize mode to no resize for modal dialog windows
				// The caller of the service can (but shouldn't need to) change it after the DialogService is returned

				ResizeMode = ResizeMode.NoResize,
				WindowStartupLocation = WindowStartupLocation.CenterOwner,
				ShowInTaskbar = false,
				AllowsTransparency = false,
				Owner = Application.Current.MainWindow,
				ShowActivated = true
			};

			// Create the content control that will display the view model
			// The view model associated with the dialog is bound to the content control's content property
			var contentControl = new ContentControl()
			{
				Content = viewModel
			};

			// Dynamically select the best template for the view model
			var templateSelector = new DialogDataTemplateSelector()
			{
				// The window will look up the resource dictionary for key DataTemplateKey (which the view model provides)
				CurrentDialogTemplate = FindResource(viewModel.DataTemplateKey)
			};
			contentControl.ContentTemplateSelector = templateSelector;

			// Set the window content control (which contains the view model)
			dialog.Content = contentControl;

			// Setup a window chrome to enable the custom title bar window
			var windowChrome = new System.Windows.Shell.WindowChrome() { CaptionHeight = 48 };
			System.Windows.Shell.WindowChrome.SetWindowChrome(dialog, windowChrome);

			return dialog;
		}

		/// <summary>
		/// Returns null when there is no running application or when the key names no DataTemplate,
		/// for example a missing key or a resource of another type.
		/// </summary>
		private DataTemplate FindResource(string key)
		{
			if (Application.Current != null)
				return Application.Current.Resources[key] as DataTemplate;
			return null;
		}
	}
}
