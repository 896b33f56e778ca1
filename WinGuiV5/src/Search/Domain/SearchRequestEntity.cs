/*
 * Value object for one search request: a pattern and whether to search the trash.
 */
namespace WinGuiV5.Search.Domain
{
	public class SearchRequestEntity
	{
		public string Pattern { get; }
		public bool IsTrash { get; }

		public SearchRequestEntity(string pattern = "", bool isTrash = false)
		{
			Pattern = pattern;
			IsTrash = isTrash;
		}
		
		/// <summary>
		/// Two requests are equal when pattern and trash flag both match, and the hash combines the
		/// same two fields, so requests can be compared or deduplicated by value.
		/// </summary>
		protected bool Equals(SearchRequestEntity other)
		{
			return Pattern == other.Pattern && IsTrash == other.IsTrash;
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			if (obj.GetType() != GetType()) return false;
			return Equals((SearchRequestEntity) obj);
		}

		public override int GetHashCode()
		{
			return ((Pattern != null ? Pattern.GetHashCode() : 0) * 397) ^ IsTrash.GetHashCode();
		}
	}
}
