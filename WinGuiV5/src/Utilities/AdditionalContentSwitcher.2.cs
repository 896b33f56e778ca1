/*
 * Keeps at most one additional content (a model tied to a tresor id) loaded, mirrors it into the
 * main window view model, and turns selection changes into a selected-item panel. SwitchContent
 * unloads what was loaded, stores the new id and model, shows the window and highlights the
 * tresor. If the model is a selection host, its SelectionChanged event feeds
 * SwitchTo_SelectionChanged, which builds the matching control through generateContent.
 * UnloadContent unhooks that handler, clears the highlights and disposes the model. Other hosts
 * join through RegisterSelectable, and ChangeSelected and RemoveSelected set the panel directly.
 */
using System;
using System.Linq;
using System.Windows.Controls;

using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.ViewModel;
using WinGuiV5.Windows.SelectedContents;
using WinGuiV5.ZenlavoModel;

namespace WinGuiV5.Utilities
{
    class AdditionalContentSwitcher
    {
        /// <summary>
        /// Pair of tresor id and loaded model; null means nothing is loaded. Item2 is disposed when
        /// it is unloaded.
        /// </summary>
        Tuple<TresorId, ICreatableModel> loadedContent;

        MainWindowViewModel mainWindowVM;
        TresorsViewModel tresorsVM;
        /// <summary>
        /// Tracks the control last placed in SelectedContentOperations; it is only written in this
        /// class.
        /// </summary>
        UserControl selectedContent;

        public AdditionalContentSwitcher(MainWindowViewModel mainVm, TresorsViewModel tresorsVm)
        {
            this.loadedContent = null;

            mainWindowVM = mainVm;
            tresorsVM = tresorsVm;
        }

        /// <summary> Switch to new additional content. Unloads old additional content. </summary>
        public bool SwitchContent(ICreatableModel switchTo, UserControl window, TresorId id)
        {
            // Unloading first unsubscribes and disposes the previous model, so it stops driving
            // the selection panel.
            if(this.loadedContent != null)
                this.UnloadContent();

            this.loadedContent = new Tuple<TresorId, ICreatableModel>(id, switchTo);
            mainWindowVM.AdditionalContent = window;
            // Normal highlight marks the tresor that owns the loaded content; a later file or
            // directory selection in that tresor switches it to fading.
            tresorsVM.GetTresorById(loadedContent.Item1).IsNormalHighlighted = true;
            tresorsVM.GetTresorById(loadedContent.Item1).IsFadingHighlighted = false;
            mainWindowVM.AllTresorsSelected = true;
            
            if(switchTo is ISelectedContentHost)
            {
                (switchTo as ISelectedContentHost).SelectionChanged += SwitchTo_SelectionChanged;
            }

            // Returns true whenever it completes; exceptions from the steps above propagate.
            return true;
        }

        public void RegisterSelectable(ISelectedContentHost switchHost)
        {
            switchHost.SelectionChanged += SwitchTo_SelectionChanged;
        }

        public void UnregisterSelectable(ISelectedContentHost switchHost)
        {
            // For a standard event, removing a handler that was never added does nothing; the
            // catch swallows anything the host's remove accessor throws.
            try
            {
                switchHost.SelectionChanged -= SwitchTo_SelectionChanged;
            }
            catch { }
        }

        private void SwitchTo_SelectionChanged(ISelectedContentOperator newSelected)
        {
            // A null selection leaves the current panel and operator unchanged.
            if(newSelected == null)
            {
                return;
            }

            mainWindowVM.SelectedContentOperator = newSelected;

            var newUc = generateContent(newSelected);

            // For a file or directory, the owning tresor is looked up in TresorList, and its
            // highlight switches from normal to fading. Lookup errors are swallowed so the panel
            // is still updated.
            if(newSelected.GetContentType() == SelectedContentType.File || newSelected.GetContentType() == SelectedContentType.Directory)
            {
                try
                {
                    var fsEntryVm = newSelected as FsEntryViewModel;
                    if (fsEntryVm != null && fsEntryVm.Host != null)
                    {
                        var tresor = tresorsVM.TresorList.FirstOrDefault(x => x.Id.Equals(fsEntryVm.Host.TresorId));
                        if (tresor != null)
                        {
                            tresor.IsNormalHighlighted = false;
                            tresor.IsFadingHighlighted = true;
                        }
                    }
                }
                catch
                {
                    
                }
            }
          

            // newUc is null for content types generateContent does not map, which clears the
            // panel.
            mainWindowVM.SelectedContentOperations = newUc;

            selectedContent = newUc;
        }

        /// <summary>
        /// Maps the content type to a new control whose DataContext is the selection. Each call
        /// creates a fresh control, and a null input or an unmatched type yields null.
        /// </summary>
        private UserControl generateContent(ISelectedContentOperator newSelected)
        {
            if(newSelected == null)
            {
                return null;
            }

            if (newSelected.GetContentType() == SelectedContentType.Tresor)
            {
                return new SelectedTresor() { DataContext = newSelected };
            }

            if (newSelected.GetContentType() == SelectedContentType.File)
            {
                return new SelectedFile() { DataContext = newSelected };
            }

            if (newSelected.GetContentType() == SelectedContentType.Directory)
            {
                return new SelectedDirectory() { DataContext = newSelected };
            }

            if(newSelected.GetContentType() == SelectedContentType.RecentItem)
            {
                return new SelectedRecent() { DataContext = newSelected };
            }

            if(newSelected.GetContentType() == SelectedContentType.User)
            {
                return new SelectedUser() { DataContext = newSelected };
            }

            if (newSelected.GetContentType() == SelectedContentType.EncryptedLink)
            {
                return new SelectedEncryptedLink() { DataContext = newSelected };
            }

            return null;
        }

        public void ChangeSelected(UserControl newSelected)
        {
            // Clearing the operator shows a control that is not backed by any selection.
            mainWindowVM.SelectedContentOperator = null;
            mainWindowVM.SelectedContentOperations = newSelected;
            selectedContent = newSelected;
        }

        public void RemoveSelected()
        {
            mainWindowVM.SelectedContentOperations = null;
            selectedContent = null;
        }

        /// <summary> Unload the additional content switcher. </summary>
        public void UnloadContent(bool block = false, int timeoutMs = 10000)
        {
            // If unsubscribing or disposing throws, the catch still leaves loadedContent and
            // AdditionalContent null, so a later SwitchContent starts clean.
            try
            {
                if (loadedContent != null)
                {
                    // The highlight reset has its own try, so a tresor that can no longer be found
                    // does not stop the unload.
                    try
                    {
                        tresorsVM.GetTresorById(loadedContent.Item1).IsNormalHighlighted = false;
                        tresorsVM.GetTresorById(loadedContent.Item1).IsFadingHighlighted = false;
                    }
                    catch { }

                    mainWindowVM.AdditionalContent = null;

                    if(loadedContent.Item2 is ISelectedContentHost)
                    {
                        (loadedContent.Item2 as ISelectedContentHost).SelectionChanged -= SwitchTo_SelectionChanged;
                    }

                    // Disposed only after unsubscribing, so the model's events no longer reach
                    // this switcher.
                    loadedContent.Item2.Dispose();
                    loadedContent = null;
                }
            }
            catch (Exception)
            {
                this.loadedContent = null;
                mainWindowVM.AdditionalContent = null;
            }

            return ;
        }

        /// <summary> Gets the currently loaded additional content, or null when nothing is loaded </summary>
        public ICreatableModel LoadedContent
        {
            get
            {
                if (this.loadedContent == null || this.loadedContent.Item2 == null)
                    return null;
                else return this.loadedContent.Item2;
            }
        }

        /// <summary> Checks if the additional content is loaded and the tresor id matches the given id </summary>
        public bool IsTresorAffected(TresorId id)
        {
            // Only true while content is loaded and its tresor id equals id; a null stored id
            // gives false.
            if (this.loadedContent != null && this.loadedContent.Item1 != null && this.loadedContent.Item1.Equals(id))
                return true;

            return false;
        }

        /// <summary> Always returns false </summary>
        public bool IsSelectionAffectsTresor(TresorId id)
        {
            bool? isSameTresor = new bool?(false);

            if (isSameTresor != true)
                return false;

            if (isSameTresor == null)
                return false;

            return true;
        }
    }
}
