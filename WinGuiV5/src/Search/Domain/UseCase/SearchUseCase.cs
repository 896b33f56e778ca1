/*
 * Domain entry point for search that passes each call unchanged to the repository: a stream of
 * requests becomes a stream of results, plus an indexing-complete stream and a reload.
 */
using System;
using WinGuiV5.Search.Domain.Contract;
using WinGuiV5.Search.Domain.Model;

namespace WinGuiV5.Search.Domain.UseCase
{
    public class SearchUseCase
    {
        private readonly ISearchRepository repository;

        public SearchUseCase(ISearchRepository repository)
        {
            this.repository = repository;
        }

        public IObservable<SearchResultEntity> Search(IObservable<SearchRequestEntity> filter)
        {
            return repository.Search(filter);
        }

        public IObservable<bool> IsFullyIndexed()
        {
            return repository.IsFullyIndexed();
        }

        public void Reload()
        {
            repository.Reload();
        }
    }
}
