/*
 * Turns a stream of search requests into a running set of file and tresor matches, and separately
 * reports whether every cached or available tresor is fully indexed. Requests are throttled,
 * turned into queries and shared through one connected subject that seeds every stream in Search.
 * That query stream drives three things: results built from core events and the tresor cache, the
 * start and end of core path searches, and a filter that drops results for patterns no longer
 * current. UpdateState then folds each consecutive pair of results into an immutable snapshot.
 * Both public streams subscribe on a new thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Search.Data.Mapper;
using WinGuiV5.Search.Data.Model;
using WinGuiV5.Search.Domain;
using WinGuiV5.Search.Domain.Contract;
using WinGuiV5.Search.Domain.Model;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.CollectionExtensions;

namespace WinGuiV5.Data.Search.Repository
{
    // Inside the namespace, so that its two-stream CombineLatest (a Tuple) is preferred to System.Reactive's.
    using WinGuiV5.Utilities.Reactive;

    internal class SearchRepository : ISearchRepository
    {
        private readonly ICoreService coreService;
        /// <summary>
        /// Seeded with false so CombineLatest in Search can emit before Reload is ever called; each
        /// Reload pushes a value that makes the latest request pass through again, re-running the
        /// query.
        /// </summary>
        private readonly BehaviorSubject<bool> subjectReload = new BehaviorSubject<bool>(false);

        public SearchRepository(ICoreService coreService)
        {
            this.coreService = coreService;
        }

        public void Reload()
        {
            subjectReload.OnNext(true);
        }

        public IObservable<SearchResultEntity> Search(IObservable<SearchRequestEntity> observablePattern)
        {
            // One container per Search call holds the connection and the inner subscriptions, and
            // it is disposed only after the end-of-search call has been attempted on unsubscribe.
            CompositeDisposable disposables = new CompositeDisposable();

            // A reload is delayed by 500 ms and combined with the latest throttled request, so
            // typing settles for 500 ms before a query is built. The BehaviorSubject gives each
            // late subscriber the current query at once, starting from a default SearchPathQuery.
            IConnectableObservable<SearchPathQuery> connectableSearchPathQuery = observablePattern
                .Throttle(TimeSpan.FromMilliseconds(500))
                .CombineLatest(subjectReload.Delay(TimeSpan.FromMilliseconds(500)))
                .SelectFirst()
                .Select(CreateQueryFromSearchRequest)
                .Multicast(new BehaviorSubject<SearchPathQuery>(new SearchPathQuery()));

            return Observable.Create<SearchResultData>(observerSearchResult =>
                {
                    // Connecting inside Create starts the shared query pipeline only once a
                    // consumer subscribes.
                    disposables.Add(connectableSearchPathQuery.Connect());

                    // Each tresor add or state change is paired with the current query and kept
                    // only if the query pattern is non-empty and the tresor name contains it.
                    IObservable<SearchResultData> tresorChanges = coreService.Core
                        .GetTresorAddedEventObservable()
                        .Merge(coreService.Core.GetTresorStateChangeObservable())
                        .CombineLatest(connectableSearchPathQuery)
                        .Where(IsQueryNotEmpty)
                        .Where(IsTresorStateBelongsToCurrentPattern)
                        .Select(SearchResultDataMapper.ToResultData);

                    // Removals are not matched by name, so any tresor removed while a non-empty
                    // query is active is forwarded.
                    IObservable<SearchResultData> tresorRemovals = coreService.Core.GetTresorRemovedEventObservable()
                        .CombineLatest(connectableSearchPathQuery)
                        .Where(IsQueryNotEmpty)
                        .Select(SearchResultDataMapper.ToResultData);

                    // Path matches are not filtered here; stale ones are dropped later by
                    // FilterWithOther against the current pattern.
                    IObservable<SearchResultData> fileMatches = coreService.Core.GetSearchPathMatchesChangeObservable()
                        .Select(SearchResultDataMapper.ToResultData);

                    // Each non-empty query immediately yields the cached tresors whose names
                    // match, before any core search answers.
                    IObservable<SearchResultData> cachedTresorMatches = connectableSearchPathQuery
                        .Where(IsQueryNotEmpty)
                        .Select(query => { return GetFilterCachedTresorsListWithPattern(coreService, query); });

                    // An empty query, or a reload while the query is empty, emits an empty
                    // SearchResultData for UpdateState.
                    IObservable<SearchResultData> emptyResults = connectableSearchPathQuery
                        .Where(IsQueryEmpty)
                        .CombineLatest(subjectReload)
                        .Select(_ => { return new SearchResultData(); });

                    //Subscription 1: refresh view
                    disposables.Add(tresorChanges
                        .Merge(tresorRemovals)
                        .Merge(fileMatches)
                        .Merge(cachedTresorMatches)
                        .Merge(emptyResults)
                        .Subscribe(observerSearchResult.OnNext));

                    //Subscription 2: send searchPath
                    disposables.Add(connectableSearchPathQuery
                        .ScanPrevious()
                        .Do(async holder =>
                        {
                            // Ending the previous search goes through FinishSearchPath, which does
                            // nothing for an empty previous pattern. Exceptions are swallowed so
                            // one failed core call does not end the subscription.
                            try
                            {
                                await CancelPreviousSearch(holder);
                            }
                            catch (Exception)
                            {
                            }
                        })
                        .Select(GetCurrentSearchPath)
                        .Where(IsQueryNotEmpty)
                        .Subscribe(async query =>
                        {
                            try
                            {
                                // Only non-empty queries reach this point. A failure is swallowed
                                // so later queries are still sent.
                                await SearchPath(query);
                            }
                            catch (Exception)
                            {
                            }
                        }));

                    // On unsubscribe, Take(1) reads the query held by the BehaviorSubject, sends
                    // an end-of-search call for it when its pattern is non-empty, and then
                    // disposes every subscription in the container.
                    return Disposable.Create(
                        () =>
                        {
                            //Subscription 3: send endSearchPath
                            disposables.Add(
                                connectableSearchPathQuery
                                    .Take(1)
                                    .Subscribe(
                                        async query =>
                                        {
                                            try
                                            {
                                                if (IsQueryNotEmpty(query))
                                                {
                                                    await FinishSearchPath(query);
                                                }
                                            }
                                            catch (Exception)
                                            {
                                            }

                                            disposables.Dispose();
                                        })
                                );
                        }
                    );
                })
                .FilterWithOther(connectableSearchPathQuery, IsSearchResultBelongsToCurrentPattern)
                .ScanPrevious()
                .Scan(new SearchResultEntity(null, null, false), UpdateState)
                .SubscribeOn(NewThreadScheduler.Default);
        }

        /// <summary>
        /// Starts from a snapshot of the cache and then applies each add or state-change event as
        /// an incremental update to the set of tresors that are not yet indexed.
        /// </summary>
        public IObservable<bool> IsFullyIndexed()
        {
            IObservable<IndexingStateData> indexingStateChanges = coreService.Core
                .GetTresorAddedEventObservable()
                .Merge(coreService.Core.GetTresorStateChangeObservable())
                .Select(ToIndexingStateData);

            // Example: the cache holds tresor A unindexed and tresor B indexed, so the seed set is
            // {A}, the count is 1 and the stream emits false. When A later reports fully indexed,
            // the event carries A as an old id, the set becomes empty and the stream emits true.
            return Observable.Return(new IndexingStateData(coreService.Cache.Tresors.Values
                                .Where(IsTresorNotFullyIndexed)
                                .Select(GetTresorId)
                                .ToHashSet(), null))
                                .Concat(indexingStateChanges)
                            .Scan(new HashSet<TresorId>(), (notIndexedTresorIds, indexingStateData) =>
                            {
                                // The set is copied rather than changed in place, so the previous
                                // accumulator is never mutated.
                                var newSet = notIndexedTresorIds.ToHashSet();
                                newSet.ExceptWith(indexingStateData.OldNotIndexedTresorIds);
                                newSet.UnionWith(indexingStateData.NewNotIndexedTresorIds);

                                return newSet;
                            })
                                .Select(ids => ids.Count)
                            .DistinctUntilChanged()
                        .Select(count => count == 0)
                        .DistinctUntilChanged()
                        .SubscribeOn(NewThreadScheduler.Default);
        }

        private Task<SearchPathResult> SearchPath(SearchPathQuery searchPathQuery)
        {
            // An empty pattern gives a completed task with null, so callers can await it without a
            // core call.
            return searchPathQuery.Pattern.IsNotNullOrEmpty() ? coreService.Core.SearchPathAsync(searchPathQuery) : Task.FromResult<SearchPathResult>(null);
        }

        private Task<EndSearchPathResult> FinishSearchPath(SearchPathQuery searchPathQuery)
        {
            return searchPathQuery.Pattern.IsNotNullOrEmpty() ? coreService.Core.EndSearchPathAsync(searchPathQuery) : Task.FromResult<EndSearchPathResult>(null);
        }

        private Task<EndSearchPathResult> CancelPreviousSearch(PreviousStateHolder<SearchPathQuery> a)
        {
            return FinishSearchPath(a.PreviousState);
        }

        private static TresorId GetTresorId(ProtoWrapper<TresorState> wrapper)
        {
            return wrapper.TresorId;
        }

        private static IndexingStateData ToIndexingStateData(ProtoWrapper<TresorState> wrapper)
        {
            // One tresor's id goes into the new set when it still needs indexing, otherwise into
            // the old set, so the Scan in IsFullyIndexed adds or removes just that tresor.
            var newNotIndexedTresorIds = new HashSet<TresorId>() { wrapper.TresorId };

            return IsTresorNotFullyIndexed(wrapper) ? new IndexingStateData(newNotIndexedTresorIds, null) : new IndexingStateData(null, newNotIndexedTresorIds);
        }

        private static bool IsTresorNotFullyIndexed(ProtoWrapper<TresorState> wrapper)
        {
            // Only Cached or Available tresors count as pending, so tresors in any other state
            // never block the fully-indexed result.
            return !wrapper.Proto.IsFullyIndexed &&
                (wrapper.Proto.State == TresorState.Types.State.Cached ||
                wrapper.Proto.State == TresorState.Types.State.Available);
        }

        private static SearchResultData GetFilterCachedTresorsListWithPattern(ICoreService core, SearchPathQuery query)
        {
            return SearchResultDataMapper.ToResultData(core.Cache.Tresors.Values.Where(wrapper => IsTresorMatchingPattern(wrapper, query)), query);
        }

        private static bool IsQueryNotEmpty(SearchPathQuery query)
        {
            return query.Pattern.IsNotNullOrEmpty();
        }

        private static bool IsQueryEmpty(SearchPathQuery query)
        {
            return !IsQueryNotEmpty(query);
        }

        /// <summary>
        /// This overload is for CombineLatest pairs and tests the query in the second slot.
        /// </summary>
        private static bool IsQueryNotEmpty<T>(Tuple<T, SearchPathQuery> a)
        {
            return a.Item2.Pattern.IsNotNullOrEmpty();
        }

        private static SearchPathQuery GetCurrentSearchPath(PreviousStateHolder<SearchPathQuery> a)
        {
            return a.CurrentState;
        }

        /// <summary>
        /// Folds one previous/current result pair into a new snapshot, building fresh hash sets
        /// from the previous entity's matches each time.
        /// </summary>
        private static SearchResultEntity UpdateState(SearchResultEntity previousSearchResultEntity, PreviousStateHolder<SearchResultData> searchResultHolder)
        {
            (var previousSearchResult, var currentSearchResult) = searchResultHolder;

            var currentFileMatches = previousSearchResultEntity.FileMatches.ToHashSet();
            var currentTresorMatches = previousSearchResultEntity.TresorMatches.ToHashSet();
            bool isDone = previousSearchResultEntity.IsCompleted;

            var previousQuery = previousSearchResult.Request;
            var request = currentSearchResult.Request;

            string currentPattern = request.Pattern;
            // A change of pattern or trash flag starts a new result set. For example, going from
            // pattern "abc" to "abcd" clears both sets and resets completion before the new result
            // is applied.
            if (previousQuery.Pattern != currentPattern || previousQuery.SearchInTrash != request.SearchInTrash)
            {
                currentFileMatches.Clear();
                currentTresorMatches.Clear();
                isDone = false;
            }

            switch (currentSearchResult)
            {
                case SearchResultFileData fileSearchData:
                    // Added file matches are unioned before removed ones are subtracted, and
                    // completion is taken from this batch alone.
                    currentFileMatches.UnionWith(fileSearchData.Matches.Added.Select(a => a.ToEntity(currentPattern)));
                    currentFileMatches.ExceptWith(fileSearchData.Matches.Removed.Select(a => a.ToEntity(currentPattern)));

                    isDone = fileSearchData.IsCompleted;

                    break;

                case SearchResultTresorData tresorSearchData:
                    // A non-empty cached list replaces all tresor matches, because it comes from a
                    // full cache scan for the pattern; single added or removed tresors are then
                    // applied on top.
                    if (tresorSearchData.Cached.IsNotEmpty())
                    {
                        currentTresorMatches.Clear();
                        currentTresorMatches.UnionWith(tresorSearchData.Cached.Select(a => a.ToEntity(tresorSearchData.Request.Pattern)));
                    }
                    if (tresorSearchData.Added != null)
                    {
                        currentTresorMatches.Update(SearchMatchEntityMapper.ToEntity(tresorSearchData.Added, tresorSearchData.Request.Pattern));
                    }
                    if (tresorSearchData.Removed != null)
                    {
                        currentTresorMatches.Remove(SearchMatchEntityMapper.ToEntity(tresorSearchData.Removed.Value));
                    }

                    break;

                default:
                    // Results that are neither file nor tresor data clear everything only when
                    // their pattern is empty, matching the empty-query stream in Search.
                    if (currentSearchResult.Request.Pattern.IsNullOrEmpty())
                    {
                        currentFileMatches.Clear();
                        currentTresorMatches.Clear();
                        isDone = false;
                    }

                    break;
            }

            return new SearchResultEntity(currentFileMatches, currentTresorMatches, isDone);
        }

        private static SearchPathQuery CreateQueryFromSearchRequest(SearchRequestEntity request)
        {
            // Each core search asks for at most 100 results with file stats. The request's IsTrash
            // flag maps to SearchInTrash, which UpdateState also compares when deciding whether to
            // reset.
            return new SearchPathQuery { Pattern = request.Pattern, ResultLimit = 100, SearchInTrash = request.IsTrash, ReturnFileStats = true };
        }

        private static bool IsSearchResultBelongsToCurrentPattern(SearchResultData searchResult, SearchPathQuery currentSearchQuery)
        {
            // Results with an empty pattern always pass, so clearing results are never dropped;
            // any other result must carry the current query's exact pattern.
            return searchResult.Request.Pattern.IsNullOrEmpty() || searchResult.Request.Pattern == currentSearchQuery.Pattern;
        }

        private static bool IsTresorStateBelongsToCurrentPattern(Tuple<ProtoWrapper<TresorState>, SearchPathQuery> tuple)
        {
            return IsTresorMatchingPattern(tuple.Item1, tuple.Item2);
        }

        private static bool IsTresorMatchingPattern(ProtoWrapper<TresorState> tresorState, SearchPathQuery query)
        {
            // The match is a case-insensitive substring test made by lowercasing both the name and
            // the pattern.
            return tresorState.Proto.Name.ToLower().Contains(query.Pattern.ToLower());
        }
    }
}
