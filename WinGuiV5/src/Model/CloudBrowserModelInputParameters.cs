/*
 * Carries the settings passed when a cloud browser model is created, adding tresor, container,
 * trash, path and highlight choices plus callbacks to the current-user parameters.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;
using WinGuiV5.ViewModel.CloudItemViewModels;

namespace WinGuiV5.Model
{
	using View;
	using View.Tutorials;

	internal class CloudBrowserModelInputParameters : CurrentUserInputParameters
	{
		public TresorId TresorId { get; set; }
		/// <summary>
		/// When set, the browser opens this container instead of TresorId.
		/// </summary>
		public string ContainerId { get; set; }
		/// <summary>
		/// Null keeps the browser's current trash view.
		/// </summary>
		public bool? IsTrash { get; set; }
		public AdditionalContentSwitcher ContentSwitcher { get; set; }
		/// <summary>
		/// Unlike most members here, this and NavigateToLinksTab are public fields rather than
		/// properties.
		/// </summary>
		public Func<OtherUploadsTutorial> GenerateOtherUploadsTutorial;
		public TresorViewModel2 HostTresorViewModel { get; set; }
		public string RelPath { get; set; }
		public string ItemToHighlight { get; set; }
		public bool ItemToHighlightIsInTrash { get; set; }
		/// <summary>
		/// This holds several names to highlight, alongside the single ItemToHighlight.
		/// </summary>
		public List<string> ItemsToHighlight { get; set; }
		public Action NavigateToLinksTab;

		public IRmsModel TheRmsModel { get; set; }

		/// <summary>
		/// The creator supplies this callback; it takes a tresor view model and a string and
		/// returns a task to await.
		/// </summary>
		public Func<TresorViewModel2, string, System.Threading.Tasks.Task> RemoveDrmFromFolder { get; set; }
	}
}
