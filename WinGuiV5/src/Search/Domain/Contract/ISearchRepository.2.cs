/*
 * Declares a reactive search source that turns a stream of requests into a stream of results and
 * reports indexing completeness as an observable.
 */
using System;
using WinGuiV5.Search.Domain.Model;

namespace WinGuiV5.Search.Domain.Contract
{
    public interface ISearchRepository
    {
        IObservable<SearchResultEntity> Search(IObservable<SearchRequestEntity> observable);

        void Reload();

        IObservable<bool> IsFullyIndexed();
    }
}
