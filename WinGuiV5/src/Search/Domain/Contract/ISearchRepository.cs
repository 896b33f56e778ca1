using System;
using WinGuiV5.Search.Domain.Model;

namespace WinGuiV5.Search.Domain.Contract
{
    using System;
    using Zenlavo.AsyncApi.Messages;
    using WinGuiV5.Search.Domain.Model;

    /// <summary>
    /// Repository interface for searching data
    /// </summary>
    public interface ISearchRepository
    {
        /// <summary>
        /// Peforms the search.
        /// </summary>
        /// <param name="observable">Stream where each item is a search request</param>
        /// <returns>Stream where each item is a search response</returns>
        IObservable<SearchResultEntity> Search(IObservable<SearchRequestEntity> observable);

        /// <summary>
        /// Reloads the index.
        /// </summary>
        void Reload();
        /// <summary>
        /// An observable rather than a single bool, so callers can follow the indexing state as it
        /// changes.
        /// </summary>
        IObservable<bool> IsFullyIndexed();
    }
}
