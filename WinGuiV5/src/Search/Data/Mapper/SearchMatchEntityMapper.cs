/*
 * Extension methods that turn search results into domain match entities: file matches become
 * SearchMatchFileEntity, and tresor states or bare tresor ids become SearchMatchTresorEntity.
 */
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Search.Domain.Model;

namespace WinGuiV5.Search.Data.Mapper
{
	internal static class SearchMatchEntityMapper
	{
		public static SearchMatchEntity ToEntity(this SearchPathMatches.Types.Match match, string filter)
		{
			// A modification date of 0 falls back to the creation date; for example,
			// ModificationDate 0 with CreationDate 1500 passes 1500 as both dates.
			return new SearchMatchFileEntity(filter, match.FileSize, match.ModificationDate == 0 ? match.CreationDate : match.ModificationDate, match.CreationDate,
				match.IsTrash, match.IsDirectory, match.RelPath, match.TresorId, match.Highlight, match.Score);
		}

		public static SearchMatchEntity ToEntity(this ProtoWrapper<TresorState> match, string filter)
		{
			return new SearchMatchTresorEntity(match, filter);
		}

		public static SearchMatchEntity ToEntity(this ulong tresorId)
		{
			return new SearchMatchTresorEntity(tresorId);
		}
	}
}
