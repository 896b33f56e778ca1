/*
 * File row in search results. It extends the regular file view model with highlight parts, the
 * search pattern, a display path built from tresor name and parent path, and a command that shows
 * the file in the cloud browser.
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
    internal class SearchResultFileViewModel : FsFileViewModel, ISearchResultViewModel
    {
        private List<string> highlights;

        public List<string> Highlights
        {
            get => highlights;
            set
            {
                // Lists compare by reference here, so setting the same list instance again raises
                // no notification, even after its contents have changed.
                if (object.Equals(highlights, value))
                {
                    return;
                }

                highlights = value;
                NotifyPropertyChanged("Highlights");
            }
        }

        public string Pattern { get; }

        /// <summary>
        /// Empty for the root; otherwise the tresor name joined with the parent path, which is the
        /// location column of the row.
        /// </summary>
        public string Path => IsRoot ? "" : RelPathUtils.Combine(TresorName, ParentRelPath);

        public ICommand CommandPath { get; }

        public SearchResultFileViewModel(TresorId tresorId, string parentRelPath, RelPathInfo relPathInfo, List<string> highlight, string pattern) : base(tresorId, parentRelPath, relPathInfo, false)
        {
            Highlights = highlight;
            Pattern = pattern;

            // The service is resolved only when the command executes, using this row's tresor id,
            // path and trash flag.
            CommandPath = new AsyncDelegateCommand(_ => SimpleIoc.Default.GetInstance<ICloudBrowserService>().ShowFileInCloudBrowserAsync(TresorId, RelPath, IsTrash), null, null);
        }
    }
}
