/*
 * Data-layer search results. A base class holds the query. A file variant holds path matches and a
 * completion flag, and a tresor variant holds added, removed or cached tresor states. The
 * constructors replace null inputs, so Request, Matches and Cached are never null.
 */
using System.Collections.Generic;
using System.Linq;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;


namespace WinGuiV5.Search.Data.Model
{
	internal class SearchResultData
	{
		public SearchResultData()
		{
			Request = new SearchPathQuery();
		}
		
		public SearchResultData(SearchPathQuery request)
		{
			Request = request ?? new SearchPathQuery();
		}

		public SearchPathQuery Request { get; }
	}

	internal class SearchResultFileData : SearchResultData
	{
		public SearchResultFileData(SearchPathMatches matches = null, SearchPathQuery request = null) : base(request)
		{
			Matches = matches ?? new SearchPathMatches();
			// Completion comes from the matches themselves; when no matches are given, the result
			// counts as not completed.
			IsCompleted = matches?.Completed ?? false;
		}

		public SearchPathMatches Matches { get; }

		public bool IsCompleted { get; }
	}

	internal class SearchResultTresorData : SearchResultData
	{
		public SearchResultTresorData(ProtoWrapper<TresorState> added = null,
		                              TresorId removed = default,
		                              IEnumerable<ProtoWrapper<TresorState>> cached = null,
		                              SearchPathQuery request = null) : base(request)
		{
			Added = added;
			Removed = removed;
			// Copies the sequence into a new list. Added may stay null and Removed may stay
			// default, depending on which mapper built the object.
			Cached = cached?.ToList() ?? new List<ProtoWrapper<TresorState>>();
		}
		
		public List<ProtoWrapper<TresorState>> Cached { get; }
		public ProtoWrapper<TresorState> Added { get; }
		public TresorId Removed { get; }
	}
}
