/*
 * Two WPF helpers for file lists. CBDataTemplateSelector picks one of eight templates from the
 * item's type and the host's ListViewMode. ListViewEx creates items whose mouse handling keeps an
 * existing selection until the button is released. It can also search its own visual tree for the
 * ScrollViewer inside it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using WinGuiV5.ViewModel;
using Direction = Zenlavo.WindowsBase.LocSync.Direction;
using DirectionConflict = Zenlavo.WindowsBase.LocSync.DirectionConflict;
using Color = System.Windows.Media.Color;
using VerticalAlignment = System.Windows.VerticalAlignment;
using System.Windows.Threading;

namespace WinGuiV5.Windows
{
    public class CBDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate DirectoryListTemplate { get; set; }

        public DataTemplate DirectoryPlaceholderListTemplate { get; set; }

        public DataTemplate FileListTemplate { get; set; }

        public DataTemplate FilePlaceholderListTemplate { get; set; }

        public DataTemplate DirectoryIconsTemplate { get; set; }

        public DataTemplate DirectoryPlaceholderIconsTemplate { get; set; }

        public DataTemplate FileIconsTemplate { get; set; }

        public DataTemplate FilePlaceholderIconsTemplate { get; set; }

        /// <summary>
        /// Example: an FsDirectoryViewModel in List mode gets DirectoryListTemplate, while a
        /// subclass of it gets DirectoryPlaceholderListTemplate. Any other item, including
        /// subclasses of FsFileViewModel, gets a file placeholder template. item must not be null,
        /// because its type is read.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Mode stays List unless the container presents an FsEntryViewModel; any mode other
            // than List selects the icons templates.
            ListViewMode mode = ListViewMode.List;
            if (container is ContentPresenter && (container as ContentPresenter).Content is FsEntryViewModel)
            {
                mode = ((container as ContentPresenter).Content as FsEntryViewModel).Host.ViewMode;
            }

            Type itemType = item.GetType();

            // Exact type comparisons, so derived view models skip these two branches.
            if (itemType == typeof(FsFileViewModel))
            {
                return mode == ListViewMode.List ? FileListTemplate : FileIconsTemplate;
            }
            if (itemType == typeof(FsDirectoryViewModel))
            {
                return mode == ListViewMode.List ? DirectoryListTemplate : DirectoryIconsTemplate;
            }

            // Subclasses of the directory view model get a directory placeholder template.
            if (item is FsDirectoryViewModel)
            {
                return mode == ListViewMode.List ? DirectoryPlaceholderListTemplate : DirectoryPlaceholderIconsTemplate;
            }

            return mode == ListViewMode.List ? FilePlaceholderListTemplate : FilePlaceholderIconsTemplate;
        }
    }

    public class ListViewEx : ListView
    {
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new ListViewItemEx();
        }

        private class ListViewItemEx : ListViewItem
        {
            private bool _deferSelection;

            /// <summary>
            /// A single press on an already selected item is held back instead of changing the
            /// selection; double clicks and presses on unselected items go straight to the base
            /// handler.
            /// </summary>
            protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
            {
                if (e.ClickCount == 1 && IsSelected)
                {
                    _deferSelection = true;
                    return;
                }
                base.OnMouseLeftButtonDown(e);
            }

            protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
            {
                if (_deferSelection)
                {
                    try
                    {
                        // Replays the held-back press now, so the selection changes on release;
                        // the finally block clears the flag even if the base handler throws.
                        base.OnMouseLeftButtonDown(e);
                    }
                    finally
                    {
                        _deferSelection = false;
                    }
                }

                base.OnMouseLeftButtonUp(e);
            }

            protected override void OnMouseLeave(MouseEventArgs e)
            {
                // Dropping the flag means that pressing a selected item and then leaving it never
                // changes the selection.
                _deferSelection = false;
                base.OnMouseLeave(e);
            }

        }

        /// <summary>
        /// Depth-first search returning the first ScrollViewer, o itself included, or null; before
        /// the template is applied the tree has no children, so the result is null.
        /// </summary>
        private static DependencyObject GetScrollViewerInner(DependencyObject o)
        {
            // Return the DependencyObject if it is a ScrollViewer
            if (o is ScrollViewer)
            { return o; }


            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(o); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(o, i);

                if (child != null)
                {
                    DependencyObject result = GetScrollViewerInner(child);
                    if (result != null) return result;
                }
            }
            return null;
        }

        internal DependencyObject GetScrollViewer()
        {
            return GetScrollViewerInner(this);
        }

    }
}
