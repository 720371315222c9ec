/*
 * Maps each message box type to a pack URI for its icon image, and returns an empty string for any
 * type without an entry. The outer class has only an empty constructor. The lookup is in the
 * nested static class, which reads from a dictionary built by a static field initializer.
 */
using System.Collections.Generic;

namespace Melmerix.CmdEasy.WPF.Views
{
	using ViewModel = Melmerix.CmdEasy.Shared.ViewModel;
    using WPF = Melmerix.CmdEasy.WPF.Views;
	public class MessageTypeImageMappings
	{
		public MessageTypeImageMappings()
			:base()
		{ 
		
		}

		public static class ImageMappings
		{

			public static string GetImagePath(ViewModel.MessageBoxType messageboxtype)
			{

				// Checking ContainsKey first avoids the KeyNotFoundException that the indexer
				// throws for an unmapped enum value.
				if (_mappings.ContainsKey(messageboxtype))
				{
					return _mappings[messageboxtype];
				}
				return string.Empty;
			}

			/// <summary>
			/// Pack URIs point at images compiled as resources into the
			/// Melmerix.CmdEasy.WPF.Resources assembly, so that assembly must be present for them to
			/// load.
			/// </summary>
			static Dictionary<ViewModel.MessageBoxType, string> _mappings = new Dictionary<ViewModel.MessageBoxType, string>() 
			   {
					{ViewModel.MessageBoxType.Error, @"pack://application:,,,/Melmerix.CmdEasy.WPF.Resources;Component/Images/error.png"},
					{ViewModel.MessageBoxType.Info, @"pack://application:,,,/Melmerix.CmdEasy.WPF.Resources;Component/Images/info.png"},
					{ViewModel.MessageBoxType.Question, @"pack://application:,,,/Melmerix.CmdEasy.WPF.Resources;Component/Images/question.png"},
					{ViewModel.MessageBoxType.Warning, @"pack://application:,,,/Melmerix.CmdEasy.WPF.Resources;Component/Images/warning.png"}
				};
		}
		
	}
}
