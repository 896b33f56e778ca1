/*
 * Domain search result made of file and tresor match sets plus a completion flag. Null sets become
 * empty HashSets, which remove duplicates through the match entities' equality.
 */
using System.Collections.Generic;
using Zenlavo.AsyncApi.Messages;


namespace WinGuiV5.Search.Domain.Model
{
	public class SearchResultEntity
	{
		public SearchResultEntity(ISet<SearchMatchEntity> fileMatches = null,
		                          ISet<SearchMatchEntity> tresorMatches = null,
		                          bool isCompleted = false)
		{
			IsCompleted = isCompleted;
			FileMatches = fileMatches ?? new HashSet<SearchMatchEntity>();
			TresorMatches = tresorMatches ?? new HashSet<SearchMatchEntity>();
		}

		public ISet<SearchMatchEntity> FileMatches { get; }

		public ISet<SearchMatchEntity> TresorMatches { get; }

		public bool IsCompleted { get; }
	}
}
