/*
 * Keeps track of one loaded content model and the tresor id it belongs to, and turns selection
 * events into the detail view shown by the main window view model. Selections arrive two ways:
 * from content hosts that raise SelectionChanged, and from SelectionChanged messages sent through
 * the MVVM Light messenger. A selected operator is mapped to a matching UserControl, and the
 * previous view is disposed before the new one takes its place. SwitchContent unloads the previous
 * model first, so at most one host stays attached through loadedContent.
 */
using System;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Messaging;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.MessengerMessages;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.ViewModel;
using WinGuiV5.Windows.SelectedContents;

namespace WinGuiV5.Utilities
{
        public class AdditionalContentSwitcher
        {
            #region Vars

            private readonly MainWindowViewModel _mainWindowVm;
            /// <summary>
            /// Pairs the tresor id with the loaded model, or is null when nothing is loaded;
            /// LoadedContent and IsTresorAffected read it.
            /// </summary>
            private Tuple<TresorId, ICreatableModel> loadedContent;

            #endregion

            #region Constructors / Destructor

            public AdditionalContentSwitcher(MainWindowViewModel mainVm)
            {
                _mainWindowVm = mainVm;
                loadedContent = null;

                // A ready-made skeleton control takes precedence; otherwise the message's
                // SelectedItem goes through the same path as host events.
                Messenger.Default.Register<SelectionChanged>(this, arg =>
                {
                    if (arg.GlobalSelectedSkeleton != null)
                    {
                        ChangeSelected(arg.GlobalSelectedSkeleton);
                    }
                    else
                    {
                        SwitchTo_SelectionChanged(arg.SelectedItem);
                    }
                });
            }

            #endregion


            #region Methods

            /// <summary>
            /// Unloads the current model first, so its host is unsubscribed and disposed before the
            /// new host's SelectionChanged is hooked.
            /// </summary>
            public void SwitchContent(ICreatableModel switchTo, TresorId id)
            {
                if (loadedContent != null)
                {
                    UnloadContent();
                }

                loadedContent = new Tuple<TresorId, ICreatableModel>(id, switchTo);

                if (switchTo is ISelectedContentHost weakHost)
                {
                    weakHost.SelectionChanged += SwitchTo_SelectionChanged;
                }
            }


            /// <summary>
            /// The host is not stored in loadedContent, so UnloadContent never detaches it, and
            /// calling this twice for one host makes each event run the handler twice.
            /// </summary>
            public void RegisterSelectable(ISelectedContentHost switchHost)
            {
                switchHost.SelectionChanged += SwitchTo_SelectionChanged;
            }


            private void SwitchTo_SelectionChanged(ISelectedContentOperator newSelected)
            {
                // A null selection leaves the current detail view and operator unchanged.
                if (newSelected == null)
                {
                    return;
                }

                // The old view is disposed before it is replaced, so its resources are released
                // even though the main view model drops its reference.
                if (_mainWindowVm.SelectedContentOperations is IDisposable disposable)
                {
                    disposable.Dispose();
                }

                _mainWindowVm.SelectedContentOperator = newSelected;
                UserControl selectedContent = GenerateContent(newSelected);
                _mainWindowVm.SelectedContentOperations = selectedContent;

                if (newSelected is FsEntryViewModel entryViewModel)
                {
                    // The item info load runs in the background without being awaited, so the view
                    // appears first and fills in once loading finishes.
                    TaskUtilities.FireAndForgetBackgroundAsync(entryViewModel.LoadItemInfoAsync(), null);
                }
            }

            /// <summary>
            /// Returns null for a null operator or an unlisted type; CreateFolder builds a folder
            /// skeleton that gets no DataContext.
            /// </summary>
            private static UserControl GenerateContent(ISelectedContentOperator newSelected)
            {
                switch (newSelected?.GetContentType())
                {
                    case SelectedContentType.Tresor2:
                        return new SelectedTresor2 { DataContext = newSelected };
                    case SelectedContentType.File:
                        return new SelectedFile { DataContext = newSelected };
                    case SelectedContentType.Directory:
                        return new SelectedDirectory { DataContext = newSelected };
                    case SelectedContentType.RecentItem:
                        return new SelectedRecent { DataContext = newSelected };
                    case SelectedContentType.User:
                        return new SelectedUser { DataContext = newSelected };
                    case SelectedContentType.EncryptedLink:
                        return new SelectedEncryptedLink { DataContext = newSelected };
                    case SelectedContentType.FileRequestLink:
                        return new SelectedFileRequestLink() { DataContext = newSelected };
                    case SelectedContentType.SignRequestLink:
                        return new SelectedSignRequestLink() { DataContext = newSelected };
                    case SelectedContentType.Multi:
                        return new SelectedMoreCloudBrowserItems() { DataContext = newSelected };
                    case SelectedContentType.MultiLinks:
                        return new SelectedMoreLinks() { DataContext = newSelected };
                    case SelectedContentType.CreateFolder:
                        return new GlobalSelectedSkeleton(SkeletonType.Folder);
                    case SelectedContentType.SubfolderParent:
                        return new SelectedSubfolderParentFolder { DataContext = newSelected };
                }

                return null;
            }


            public void ChangeSelected(UserControl newSelected)
            {
                // The operator is cleared because a skeleton control has no item behind it.
                _mainWindowVm.SelectedContentOperator = null;
                _mainWindowVm.SelectedContentOperations = newSelected;
            }


            public void UnloadContent()
            {
                if (loadedContent == null)
                {
                    return;
                }

                // The handler is removed before Dispose, so a disposed host can no longer reach
                // this switcher through SelectionChanged.
                if (loadedContent.Item2 is ISelectedContentHost weakHost)
                {
                    weakHost.SelectionChanged -= SwitchTo_SelectionChanged;
                }

                if (loadedContent.Item2 is IDisposable loadedDisposable)
                {
                    // Dispose runs through the shared exception handler with no specific handler
                    // given.
                    ErrorHandlerUtils.HandleExceptions(loadedDisposable.Dispose, (IErrorHandler)null);
                }

                loadedContent = null;
            }

            #endregion

            #region Properties

            public ICreatableModel LoadedContent => loadedContent?.Item2;

            #endregion

            #region Methods

            public bool IsTresorAffected(TresorId id)
            {
                // False when nothing is loaded or the stored id has no value, so an unset id never
                // matches.
                return loadedContent != null && loadedContent.Item1.HasValue && loadedContent.Item1.Equals(id);
            }

            #endregion
        }
}
