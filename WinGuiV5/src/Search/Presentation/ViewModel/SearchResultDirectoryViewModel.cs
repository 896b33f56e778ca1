/*
 * Directory row in search results. It extends the regular directory view model with highlight
 * parts, the search pattern, a display path and a command that shows the directory in the cloud
 * browser.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model.Commands;
using WinGuiV5.Services;
using WinGuiV5.Utilities.PathUtilities;
using WinGuiV5.ViewModel;
using WinGuiV5.ViewModel.Search.ViewModel;

namespace WinGuiV5.Search.Presentation.ViewModel
{
	internal class SearchResultDirectoryViewModel : FsDirectoryViewModel, ISearchResultViewModel
	{
		private List<string> hightlight;

		public List<string> Highlights
		{
			get => hightlight;
			set
			{
				// object.Equals on lists compares references, so only assigning a different list
				// instance raises the notification.
				if (object.Equals(hightlight, value))
				{
					return;
				}

				hightlight = value;
				NotifyPropertyChanged("Highlights");
			}
		}

		public string Pattern { get; }

		/// <summary>
		/// Empty for the root; otherwise the tresor name combined with the parent path.
		/// </summary>
		public string Path => IsRoot ? "" : RelPathUtils.Combine(TresorName, ParentRelPath);

		public ICommand CommandPath { get; }

		public SearchResultDirectoryViewModel(TresorId tresorId, string parentRelPath, RelPathInfo relPathInfo, List<string> highlight, string pattern) : base(tresorId, parentRelPath, relPathInfo)
		{
			Highlights = highlight;
			Pattern = pattern;

			// The cloud browser service is looked up when the command runs, not when the row is
			// built.
			CommandPath = new AsyncDelegateCommand(_ => SimpleIoc.Default.GetInstance<ICloudBrowserService>().ShowFileInCloudBrowserAsync(TresorId, RelPath, IsTrash), null, null);
		}
	}
}
