/*
 * Identifies a search result by tresor, relative path and trash flag, along with the search
 * Pattern.
 */
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.ViewModel.Search.ViewModel
{
    internal interface ISearchResultViewModel
    {
        TresorId TresorId { get; }
        string RelPath { get; }
        bool IsTrash { get; }
        string Pattern { get; }
    }
}
