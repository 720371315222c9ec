/*
 * Attached properties let XAML make a WindowsFormsHost run code without code-behind.
 * WindowsFormsHostBehavior acts once the host loads: it executes MethodCommand if one is set, and
 * otherwise calls a public parameterless method, named by MethodName, on the data context.
 * WinFormsConsoleExtendedBehaviors listens to a command's CanExecuteChanged and, whenever the
 * command can run, calls the named method on the hosted Windows Forms control. In each class, only
 * the property with a change callback wires anything up.
 */
using System.Reflection;
using System.Windows;

using WinForms = System.Windows.Forms;

namespace Melmerix.CmdEasy.WPF.Views
{
	/// <summary>
	/// Provides attached behavior for the WindowsFormsHost that, once the host is loaded, executes
	/// an ICommand or, when no command is set, a named method of its data context. This allows it
	/// to be data driven rather than code driven.
	/// </summary>
	public static class WindowsFormsHostBehavior
	{
		public static readonly DependencyProperty MethodCommandProperty =
			DependencyProperty.RegisterAttached(
				"MethodCommand", typeof(System.Windows.Input.ICommand),
				typeof(WindowsFormsHostBehavior),
				new PropertyMetadata(null));

		public static System.Windows.Input.ICommand GetMethodCommand(DependencyObject obj)
		{
			return (System.Windows.Input.ICommand)obj.GetValue(MethodCommandProperty);
		}

		public static void SetMethodCommand(DependencyObject obj, System.Windows.Input.ICommand value)
		{
			obj.SetValue(MethodCommandProperty, value);
		}

		public static readonly DependencyProperty MethodCommandParameterProperty =
			DependencyProperty.RegisterAttached(
				"MethodCommandParameter", typeof(object),
				typeof(WindowsFormsHostBehavior),
				new PropertyMetadata(null));

		public static object GetMethodCommandParameter(DependencyObject obj)
		{
			return obj.GetValue(MethodCommandParameterProperty);
		}

		public static void SetMethodCommandParameter(DependencyObject obj, object value)
		{
			obj.SetValue(MethodCommandParameterProperty, value);
		}


		/// <summary>
		/// Setting this to a non-null string is what attaches the Loaded handler, so it is needed
		/// even when the work is done through MethodCommand.
		/// </summary>
		public static readonly DependencyProperty MethodNameProperty =
			DependencyProperty.RegisterAttached(
				"MethodName", typeof(string),
				typeof(WindowsFormsHostBehavior),
				new PropertyMetadata(null, OnMethodNameChanged));

		public static string GetMethodName(DependencyObject obj)
		{
			return (string)obj.GetValue(MethodNameProperty);
		}

		public static void SetMethodName(DependencyObject obj, string value)
		{
			obj.SetValue(MethodNameProperty, value);
		}

		private static void OnMethodNameChanged(
			DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var host = d as WinForms.Integration.WindowsFormsHost;
			if (host != null)
			{
				if (e.NewValue is string methodName)
				{
					// The name is captured here, while DataContext, the command and its parameter
					// are read only when Loaded fires.
					host.Loaded += (sender, args) =>
					{
						var viewModel = host.DataContext;

						// Without a data context nothing runs, not even a command that is set.
						if (viewModel != null)
						{
							// The command takes precedence, so MethodName then serves only as the
							// trigger and its method is never looked up.
							if (GetMethodCommand(host) != null)
							{
								var parameter = GetMethodCommandParameter(host);
								if (GetMethodCommand(host).CanExecute(parameter))
								{
									GetMethodCommand(host).Execute(parameter);
								}
							}
							else
							{
								// GetMethod sees public methods only and throws when the name is
								// overloaded. Invoke with null arguments needs a method that takes
								// no parameters. A name that matches nothing is skipped.
								var method = viewModel.GetType().GetMethod(methodName);
								if (method != null)
								{
									method.Invoke(viewModel, null);
								}
							}
						}
					};
				}
			}
		}
	}

	/// <summary>
	/// Provides attached behavior for the WindowsFormsHost that lets it execute a method based
	/// on the triggering an ICommand. This allows it to be data driven rather than code driven.
	/// </summary>
	public static class WinFormsConsoleExtendedBehaviors
	{
		/// <summary>
		/// This callback does the wiring, and only for a host whose Child is already set when a
		/// non-null command is assigned.
		/// </summary>
		public static readonly DependencyProperty MethodCommandProperty =
			DependencyProperty.RegisterAttached(
				"MethodCommand", typeof(System.Windows.Input.ICommand),
				typeof(WinFormsConsoleExtendedBehaviors),
				new PropertyMetadata(null, OnMethodCommandChanged));

		public static System.Windows.Input.ICommand GetMethodCommand(WinForms.Integration.WindowsFormsHost host)
		{
			return (System.Windows.Input.ICommand)host.GetValue(MethodCommandProperty);
		}

		public static void SetMethodCommand(WinForms.Integration.WindowsFormsHost host, System.Windows.Input.ICommand value)
		{
			host.SetValue(MethodCommandProperty, value);
		}

		private static void OnMethodCommandChanged(
			DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var host = d as WinForms.Integration.WindowsFormsHost;
			if (host != null)
			{
				if (e.NewValue is System.Windows.Input.ICommand command)
				{
					var hostedControl = host.Child;
					if (hostedControl != null)
					{
						// CanExecuteChanged is the trigger, so the method runs each time the
						// command's state is re-evaluated and CanExecute returns true, not when
						// the command executes. For example, three such events invoke it three
						// times.
						command.CanExecuteChanged += (sender, args) =>
						{
							var parameter = GetMethodCommandParameter(host);
							if (command.CanExecute(parameter))
							{
								// The name and parameter are read when the event fires, so they
								// may be set after the command, but GetMethod throws if the name
								// is still null then.
								string methodName = GetMethodName(host);
								MethodInfo? method = hostedControl.GetType().GetMethod(methodName);
								method?.Invoke(hostedControl, null);
							}
						};
					}
				}
			}
		}

		/// <summary>
		/// This value is used only for the CanExecute check, and the invoked method always gets no
		/// arguments.
		/// </summary>
		public static readonly DependencyProperty MethodCommandParameterProperty =
			DependencyProperty.RegisterAttached(
				"MethodCommandParameter", typeof(object),
				typeof(WinFormsConsoleExtendedBehaviors),
				new PropertyMetadata(null));

		public static object GetMethodCommandParameter(WinForms.Integration.WindowsFormsHost host)
		{
			return host.GetValue(MethodCommandParameterProperty);
		}

		public static void SetMethodCommandParameter(WinForms.Integration.WindowsFormsHost host, object value)
		{
			host.SetValue(MethodCommandParameterProperty, value);
		}


		public static readonly DependencyProperty MethodNameProperty =
			DependencyProperty.RegisterAttached(
				"MethodName", typeof(string),
				typeof(WinFormsConsoleExtendedBehaviors),
				new PropertyMetadata(null));

		public static string GetMethodName(WinForms.Integration.WindowsFormsHost host)
		{
			return (string)host.GetValue(MethodNameProperty);
		}

		public static void SetMethodName(WinForms.Integration.WindowsFormsHost host, string value)
		{
			host.SetValue(MethodNameProperty, value);
		}
	}
}
