/*
 * Extension methods that wrap search results in data-layer models. Path-match changes become
 * SearchResultFileData with their matches and query. Tresor inputs become SearchResultTresorData
 * with one of Cached, Added or Removed filled.
 */
using System;
using System.Collections.Generic;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Search.Data.Model;

namespace WinGuiV5.Search.Data.Mapper
{
	internal static class SearchResultDataMapper
	{
		public static SearchResultFileData ToResultData(this ProtoWrapper<SearchPathMatchesChange> searchPathMatchesChange)
		{
			return new SearchResultFileData(searchPathMatchesChange.Proto.Matches, searchPathMatchesChange.Proto.Query);
		}

		public static SearchResultTresorData ToResultData(this IEnumerable<ProtoWrapper<TresorState>> tresorList, SearchPathQuery query)
		{
			// The whole tresor list goes into Cached; Added stays null and Removed stays default.
			return new SearchResultTresorData(null, default, tresorList, query);
		}

		public static SearchResultTresorData ToResultData(this Tuple<ProtoWrapper<TresorState>, SearchPathQuery> tuple)
		{
			// A single tresor state fills Added; Cached ends up as an empty list.
			return new SearchResultTresorData(tuple.Item1, default, null, tuple.Item2);
		}

		public static SearchResultTresorData ToResultData(this Tuple<ProtoWrapper<Empty>, SearchPathQuery> tuple)
		{
			// Only the wrapper's TresorId is used, and it fills Removed.
			return new SearchResultTresorData(null, tuple.Item1.TresorId, null, tuple.Item2);
		}
	}
}
