/*
 * Runs incremental file-path searches against the core engine and mirrors the results into the
 * tresor list view model. A query from LazySearchFragment shows a loading placeholder and is
 * debounced, so only the newest of several quick requests reaches the core. It also subscribes
 * this instance to the core's match-change event. Each event is checked against the current
 * pattern, its additions are de-duplicated by relative path and queued under a lock, and
 * delayedLoad throttles bursts so that one pass drains the queue and applies adds, removals and an
 * incomplete-index notice on the GUI thread. Dispose sets a flag that later steps check before
 * touching the view model.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

using SmartFormat;

using Zenlavo.AsyncCore.ManagedWrapper;

using Garrimex.Asyncapi.Messages;

using WinGuiV5.Model;
using WinGuiV5.Properties;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Utilities
{
    class FileSearcher : ZenlavoModelBase, IDisposable
    {
        public TresorsModel TresorsModel { get; set; }

        public UserSpecificObjects CurrentUser { get; set; }

        // ReSharper disable once InconsistentNaming
        FileOpener fileOpener;

        /// <summary>
        /// Shared by all instances: each search request takes the next value and pushes it onto
        /// loadingStack, so the latest request's index sits on top.
        /// </summary>
        private static ulong uInd = 0;
        public static FileSearcher oldFileSearcher = null;
        
        private string _theFilter;
        private bool _isTrash;
        
        /// <summary>
        /// Maximum match count passed to the core both when a search starts and when it ends.
        /// </summary>
        private const int limitSearch = 100;
        
        /// <summary>
        /// Guards the request counter, the stack push and peek, and the event subscription, so
        /// Dispose cannot unsubscribe between a check of destroying and a new subscribe.
        /// </summary>
        private readonly object indLock = new object();

        CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();

        /// <summary>
        /// Guards the pending add and remove lists and _relPaths; the core event fills them and
        /// theTrueHandle drains them.
        /// </summary>
        object lockObj = new object();
        /// <summary>
        /// Relative paths already queued or shown for the current search, used to drop duplicate
        /// additions from later events.
        /// </summary>
        List<string> _relPaths = new List<string>();
        List<SearchPathMatches.Types.Match> _addedCoreMessage;
        List<SearchPathMatches.Types.Match> _removedFromCore;
        /// <summary>
        /// Guards latestId, which delayedLoad uses to tell whether a newer event arrived during its
        /// wait.
        /// </summary>
        object _lockSaveBw = new object();
        /// <summary>
        /// True until the first batch is handled, so the first results skip the throttle delay.
        /// </summary>
        bool _isFirst = true;
        private string _pattern;

        /// <summary>
        /// Tresor ids the latest event reported as not fully indexed; theTrueHandle turns them into
        /// the incomplete-results notice.
        /// </summary>
        ulong[] notFullyIndexedTresorIds;

        int givenUids;

        /// <summary>
        /// Static, so requests from every instance compete: a request proceeds only if its index is
        /// still on top after the debounce delay.
        /// </summary>
        static readonly ConcurrentStack<ulong> loadingStack = new ConcurrentStack<ulong>();

        public FileSearcher(TresorsModel tModel, UserSpecificObjects currentUser, FileOpener fo)
        {
            this.TresorsModel = tModel;
            this.CurrentUser = currentUser;
            fileOpener = fo;
        }

        int latestId = 0;

        bool destroying = false;

        public void Dispose()
        {
            // Set first so that callbacks already in flight stop at their next checkIfExited.
            destroying = true;

            lock (indLock)
            {
                TheCore.SearchPathMatchesChangeEvent -= TheCore_SearchPathMatchesChangeEvent;
            }

            try
            {
                cancellationTokenSource.Cancel(false);
                ClearSearchResults(true);
            }
            catch
            {
                //ignored
            }
            endSearchAsync();
        }

        /// <summary>
        /// Tells the core to end the search for the current filter, limit and trash flag; any
        /// failure, cancellation included, is swallowed.
        /// </summary>
        async Task endSearchAsync()
        {
            try
            {
                await TheCore.EndSearchPathAsync(_theFilter, limitSearch, _isTrash, cancellationTokenSource.Token);
            }
            catch
            {
                // Ignored
            }
        }

        public void LazySearchFragment(string filter, bool isSubSequenceMode, bool isTrsh)
        {
            _isTrash = isTrsh;

            _theFilter = filter;

            // Filters of zero or one character start no search; they only remove existing result
            // rows and tresor name highlights.
            if (filter.Length <= 1)
            {
                ClearSearchResults(true);
                return;
            }

            if (!isSubSequenceMode && filter.Length >= 30)
            {
                isSubSequenceMode = true;
            }

            // The placeholder is added on the calling thread before any background work begins.
            SetLoading();

            Task.Run(async () =>
            {
                ulong myInd;

                lock (indLock)
                {
                    myInd = uInd++;
                    loadingStack.Push(myInd);
                }

                try
                {
                    // Removing before adding keeps at most one subscription of this handler
                    // however many searches run, and none is added once Dispose has set
                    // destroying.
                    lock (indLock)
                    {
                        TheCore.SearchPathMatchesChangeEvent -= TheCore_SearchPathMatchesChangeEvent;
                        if (!destroying)
                        {
                            TheCore.SearchPathMatchesChangeEvent += TheCore_SearchPathMatchesChangeEvent;
                        }
                    }

                    // Debounce: a request made within 300 ms pushes a higher index, and this one
                    // then returns at the peek below. Example: typing "ab", then "abc" 100 ms
                    // later, pushes n and then n+1; n wakes, finds n+1 on top and returns, so only
                    // "abc" is searched.
                    await Task.Delay(300);

                    lock (indLock)
                    {
                        ulong mi;
                        if (!loadingStack.TryPeek(out mi))
                        {
                            return;
                        }

                        if (mi != myInd)
                        {
                            return;
                        }
                    }


                    // Matches arrive through SearchPathMatchesChangeEvent, not as the result of
                    // this await.
                    await TheCore.SearchPathAsync(filter, limitSearch, _isTrash, cancellationTokenSource.Token);

                    // ReSharper disable once CatchAllClause
                }
                catch (TaskCanceledException)
                {
                    await App.Current.Logger.Log("Search canceled by user");
                }
                catch (Exception ex)
                {
                    // The error dialog must be shown on the GUI thread; the exception is also
                    // logged.
                    RunOnGui(
                        () =>
                        {
                            MessageBoxShows.ShowUnknownErrorDialog(Resources.FileSearch_SearchError,
                                                            Resources.MessageBox_OK, MessageBoxIconTypes.Error, true, "");
                        }, DispatcherPriority.ApplicationIdle);
                    await App.Current.Logger.LogError("Failed to file-search!", ex);
                }
            }
                );
        }

        void TheCore_SearchPathMatchesChangeEvent(CoreBase core, ProtoWrapper<SearchPathMatchesChange> arg)
        {
            if (checkIfExited()) return;

            // Events for an older pattern are dropped, because _theFilter already holds the newest
            // query.
            if (arg.Proto.Query.Pattern != _theFilter)
            {
                return;
            }

            // On completion the core search is ended and the loading placeholder is removed.
            // Processing continues below because a completed event can still carry matches.
            if (arg.Proto.Matches.Completed)
            {
                endSearchAsync();

                RunOnGui(() =>
                {
                    if (checkIfExited())
                        return;

                    SetLoadingFinished();

                    TresorsModel.TresorsVM.ReSort();
                },DispatcherPriority.ApplicationIdle);
            }

            if (checkIfExited()) return;

            lock (lockObj)
            {
                // Additions whose path is already known are skipped, so repeated reports from the
                // core do not create duplicate rows.
                var adds =
                    arg.Proto.Matches.Added.Where(x => !_relPaths.Contains(x.RelPath))
                        .ToList();

                if (_addedCoreMessage == null)
                {
                    _addedCoreMessage = new List<SearchPathMatches.Types.Match>();
                }

                _addedCoreMessage.AddRange(adds.ToList());

                if (_removedFromCore == null)
                {
                    _removedFromCore = new List<SearchPathMatches.Types.Match>();
                }

                _removedFromCore.AddRange(arg.Proto.Matches.Removed);

                _relPaths.AddRange(adds.Select(x => x.RelPath));


                // This loops over the whole pending removal list, not only this event's removals,
                // so every queued removal leaves _relPaths and can be added again later.
                foreach (var removed in _removedFromCore)
                {
                    _relPaths.Remove(removed.RelPath);
                }

                _pattern = arg.Proto.Query.Pattern;
                notFullyIndexedTresorIds = arg.Proto.Matches.NotFullyIndexedTresorId.ToArray();
            }

            if (checkIfExited()) return;

            // Not awaited: the handler returns at once while the throttle waits.
            delayedLoad();
        }

        /// <summary>
        /// Throttle: each call takes a new id and, after the first batch, waits 2200 ms, then gives
        /// up if a later call took a higher id. Only the last event of a burst runs theTrueHandle,
        /// which handles everything queued. Example: events with ids 2 and 3 arriving 500 ms apart;
        /// call 2 wakes, sees 3 &gt; 2 and returns, and call 3 applies both batches.
        /// </summary>
        async Task delayedLoad()
        {
            int old;
            lock (_lockSaveBw)
            {
                latestId++;
                old = latestId;
            }

            if (checkIfExited()) return;


            if (!_isFirst)
            {
                await Task.Delay(2200);
            }

            if (checkIfExited()) return;


            _isFirst = false;

            lock (_lockSaveBw)
            {
                if (latestId > old)
                {
                    return;
                }
            }
            theTrueHandle();
        }

        /// <summary>
        /// Snapshotting and clearing the queues under lockObj lets new events keep queuing while
        /// this batch is applied on the GUI thread, additions before removals.
        /// </summary>
        void theTrueHandle()
        {
            if (checkIfExited()) return;

            List<SearchPathMatches.Types.Match> nowRemoved = null;
            List<SearchPathMatches.Types.Match> nowAdded = null;


            lock (lockObj)
            {
                nowAdded = _addedCoreMessage.ToList();
                _addedCoreMessage.Clear();

                nowRemoved = _removedFromCore.ToList();
                _removedFromCore.Clear();
            }

            if (checkIfExited()) return;

            RunOnGui(() =>
            {
                if (checkIfExited()) return;

                if (nowAdded != null && nowAdded.Count > 0)
                {
                    LoadSearchResults(nowAdded, _pattern);
                }

                if (checkIfExited()) return;

                if (nowRemoved != null && nowRemoved.Any())
                {
                    RemoveSearchResults(nowRemoved, _pattern);
                }
            }, DispatcherPriority.ApplicationIdle);

            // nPr is the short notice, set when any tresor is not fully indexed. nPrT lists the
            // names of those tresors the user has, with a line break after each name except the
            // last id's, so two known ids named A and B give "A", a line break, then "B".
            string nPr = notFullyIndexedTresorIds.Any() ? Resources.FileSearch_IncompleteResultsInfo : "";
            string nPrT = "";

            foreach (ulong id in notFullyIndexedTresorIds)
            {
                TresorId tresorId = (TresorId)id;
                if (TresorsModel.CurrentUser.Tresors.ContainsKey(tresorId))
                {
                    try
                    {
                        nPrT += TresorsModel.CurrentUser.Tresors[tresorId].Name + (
                            notFullyIndexedTresorIds.Last() == id ? "" : Environment.NewLine);
                    }
                    catch
                    {
                        //ignored
                    }
                }
            }

            // If no id matched a known tresor, both the notice and the tooltip end up empty.
            if (!String.IsNullOrEmpty(nPrT))
            {
                nPrT = Resources.FileSearch_IncompleteResults + Environment.NewLine + nPrT;
            }
            else
            {
                nPr = "";
            }

            if (checkIfExited()) return;

            RunOnGui(() =>
            {
                if (checkIfExited()) return;

                TresorsModel.TresorsVM.NotPrefetched = nPr;
                TresorsModel.TresorsVM.NotPrefetchedTooltip = nPrT;
            }, DispatcherPriority.ApplicationIdle);
        }

        private bool checkIfExited()
        {
            return destroying;
        }

        /// <summary>
        /// Removes every FileSearchResultViewModel row, stepping the index back after each RemoveAt
        /// so the element that shifted into place is checked too. With clearTresorNames it also
        /// resets the highlights on tresor rows.
        /// </summary>
        private void ClearSearchResults(bool clearTresorNames)
        {
            TresorsModel.TresorsVM.NotPrefetched = "";
            TresorsModel.TresorsVM.NotPrefetchedTooltip = "";

            for (int i = 0; i < TresorsModel.TresorsVM.TresorList.Count; i++)
            {
                if (TresorsModel.TresorsVM.TresorList[i] is FileSearchResultViewModel)
                {
                    TresorsModel.TresorsVM.TresorList.RemoveAt(i);
                    i--;
                }
                else if (clearTresorNames && TresorsModel.TresorsVM.TresorList[i] is TresorViewModel)
                {
                    (TresorsModel.TresorsVM.TresorList[i] as TresorViewModel).Highlights = new List<string>();
                }
            }

            TresorsModel.TresorsVM.UpdateFileSearchResultInfo();
        }

        /// <summary>
        /// Removes only the rows built for the same filter whose path appears in the removed list,
        /// so rows from other filters stay.
        /// </summary>
        private void RemoveSearchResults(List<SearchPathMatches.Types.Match> removed, string filter)
        {
            TresorsModel.TresorsVM.NotPrefetched = "";
            TresorsModel.TresorsVM.NotPrefetchedTooltip = "";

            int count = 0;

            for (int j = 0; j < TresorsModel.TresorsVM.TresorList.Count; j++)
            {
                if (TresorsModel.TresorsVM.TresorList[j] is FileSearchResultViewModel)
                {
                    var cur = TresorsModel.TresorsVM.TresorList[j] as FileSearchResultViewModel;
                    if (cur.Filter.Equals(filter)
                        && removed.FirstOrDefault(x => x.RelPath == cur.RelPath) != null)
                    {
                        count++;
                        TresorsModel.TresorsVM.TresorList.RemoveAt(j);
                        j--;
                    }
                }
            }

            TresorsModel.TresorsVM.UpdateFileSearchResultInfo();
        }

        /// <summary>
        /// Builds rows in descending score order; because the ascending sort is reversed, equal
        /// scores come out in reverse arrival order. Matches whose tresor is unknown or null are
        /// skipped, and a row that fails to build is logged and left out.
        /// </summary>
        void LoadSearchResults(List<SearchPathMatches.Types.Match> result, string filter)
        {
            if (result == null || checkIfExited()) return;

            result = result.OrderBy(x => x.Score).Reverse().ToList();

            List<CommonTresorViewModel> toAdd = new List<CommonTresorViewModel>();

            foreach (var match in result)
            {
                if (CurrentUser.Tresors.ContainsKey((TresorId)match.TresorId))
                {
                    var t = CurrentUser.Tresors[(TresorId)match.TresorId];
                    if (t != null)
                    {
                        try
                        {
                            if (givenUids > 675)
                            {
                                givenUids = 0;
                            }

                            toAdd.Add(new FileSearchResultViewModel(match.RelPath,
                                (TresorId)match.TresorId, match.Score, t.Name, match.Highlight.Part.ToArray(), match.IsDirectory,
                                filter, TresorsModel.TresorsVM, fileOpener, match.IsTrash));
                        }
                        catch (Exception ex)
                        {
                            App.Current.Logger.LogError("Failed to parse one search result element.", ex);
                        }
                    }
                }
            }

            if (checkIfExited()) return;

            // Highlights tresor names that contain the filter, ignoring case. Example: name
            // "Photos" with filter "OTO" finds index 2 in "photos", giving "Ph", "oto" and "s".
            foreach (var vm in TresorsModel.TresorsVM.TresorList)
            {
                if (vm is TresorViewModel && (vm as TresorViewModel).Name != null)
                {
                    var name = (vm as TresorViewModel).Name.Normalize();
                    var compName = (vm as TresorViewModel).Name.ToLower().Normalize();
                    var fil = filter.ToLower().Normalize();
                    if (compName.Contains(fil))
                    {
                        int ind = compName.IndexOf(fil, StringComparison.Ordinal);
                        if (ind >= 0)
                        {
                            (vm as TresorViewModel).Highlights = new List<string>
                            {
                                name.Substring(0,ind),
                                name.Substring(ind, fil.Length),
                                name.Substring(ind + fil.Length)
                            };
                        }
                    }
                }
            }

            if (checkIfExited()) return;

            // With no matches the tresor name highlights above are still applied, but no rows are
            // added.
            if (!result.Any())
            {
                return;
            }

            TresorsModel.TresorsVM.TresorList.AddRange(toAdd);
            TresorsModel.TresorsVM.UpdateFileSearchResultInfo();
        }

        /// <summary>
        /// Removes only the first loading placeholder found, then stops.
        /// </summary>
        public void SetLoadingFinished()
        {
            for (int i = 0; i < TresorsModel.TresorsVM.TresorList.Count; i++)
            {
                if (TresorsModel.TresorsVM.TresorList[i] is LoadingFileSearchResultViewModel)
                {
                    TresorsModel.TresorsVM.TresorList.RemoveAt(i);
                    return;
                }
            }
        }

        /// <summary>
        /// Clears old result rows but keeps tresor name highlights, adds a loading placeholder and
        /// resets the incomplete notice before resorting.
        /// </summary>
        public void SetLoading()
        {
            if (checkIfExited()) return;
            ClearSearchResults(false);

            if (checkIfExited()) return;
            TresorsModel.TresorsVM.TresorList.Add(new LoadingFileSearchResultViewModel(TresorsModel.TresorsVM,
                Resources.ELC_Loading, null));

            TresorsModel.TresorsVM.NotPrefetched = "";
            TresorsModel.TresorsVM.NotPrefetchedTooltip = "";

            TresorsModel.TresorsVM.ReSort();

            TresorsModel.TresorsVM.UpdateFileSearchResultInfo();
        }


        /// <summary>
        /// Works like SetLoading, but the placeholder and the notice show the no-results text
        /// formatted with the current tresor name filter.
        /// </summary>
        private void SetNoResults()
        {
            if (checkIfExited()) return;
            ClearSearchResults(false);

            if (checkIfExited()) return;
            TresorsModel.TresorsVM.TresorList.Add(new LoadingFileSearchResultViewModel(TresorsModel.TresorsVM,
                    Smart.Format(Resources.FileSearch_NoResultsForQuery, TresorsModel.TresorsVM.TresorNameFilter), null));

            TresorsModel.TresorsVM.NotPrefetched =
                Smart.Format(Resources.FileSearch_NoResultsForQuery, TresorsModel.TresorsVM.TresorNameFilter);

            TresorsModel.TresorsVM.NotPrefetchedTooltip = "";

            TresorsModel.TresorsVM.ReSort();

            TresorsModel.TresorsVM.UpdateFileSearchResultInfo();
        }
    }
}
