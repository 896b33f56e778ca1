using System;
using System.Security.Cryptography;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Model
{
	using View;

	/// <summary>
	/// Inputs for creating a cloud browser model for one tresor, opened at RelPath.
	/// </summary>
	internal class CloudBrowserModelInputParameters : CurrentUserInputParameters
	{
		public TresorId TresorId { get; set; }
		public AdditionalContentSwitcher ContentSwitcher { get; set; }
		public Func<OtherUploadsTutorial> GenerateOtherUploadsTutorial;
		public TresorViewModel HostTresorViewModel { get; set; }
		public string RelPath { get; set; }
		/// <summary>
		/// Names an entry to highlight after opening; the flag below says whether it lies in the
		/// trash.
		/// </summary>
		public string ItemToHighlight { get; set; }
		public bool ItemToHighlightIsInTrash { get; set; }
		public Action NavigateToLinksTab;

		public IRmsModel TheRmsModel { get; set; }

		public Func<TresorViewModel, string, System.Threading.Tasks.Task> RemoveDrmFromFolder { get; set; }
	}
}
