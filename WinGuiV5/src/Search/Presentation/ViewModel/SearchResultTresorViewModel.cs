/*
 * Tresor row in search results. Its highlight splits the tresor name around the first
 * case-insensitive occurrence of the pattern.
 */
using System;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.ViewModel.CloudItemViewModels;
using WinGuiV5.ViewModel.Search.ViewModel;

namespace WinGuiV5.Search.Presentation.ViewModel
{
    internal class SearchResultTresorViewModel : TresorViewModel2, ISearchResultViewModel
    {
        public string Pattern { get; }
        public System.Collections.Generic.List<string> Highlights { get; } = new System.Collections.Generic.List<string>();

        public SearchResultTresorViewModel(ProtoWrapper<TresorState> wrapper, string pattern) : base(wrapper)
        {
            Pattern = pattern;

            var tresorState = wrapper.Proto;

            string normalizedName  = tresorState.Name.Normalize();
            string tresorNameLower = tresorState.Name.ToLower().Normalize();
            string patternLower    = pattern.ToLower().Normalize();
            // Searches ordinally in lower-cased, normalized copies, so pattern must not be null.
            // Example: name Project Docs with pattern doc gives index 8 and the parts Project ,
            // Doc and s, cut from the name in its original casing.
            int    index           = tresorNameLower.IndexOf(patternLower, System.StringComparison.Ordinal);

            // With no occurrence, Highlights stays empty.
            if (index >= 0)
            {
                Highlights.AddRange(new[]
                {
                    normalizedName.Substring(0, index), normalizedName.Substring(index, patternLower.Length), normalizedName.Substring(index + patternLower.Length),
                });
            }
        }
    }
}
