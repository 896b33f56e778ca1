/*
 * A search hit: tresor, relative path, trash flag and matched pattern.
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
