/*
 * Base class of search matches, carrying tresor id, relative path and the filter that found the
 * match.
 */
namespace WinGuiV5.Search.Domain.Model
{
	public abstract class SearchMatchEntity
	{
		protected SearchMatchEntity(ulong tresorId, string relPath, string filter)
		{
			TresorId = tresorId;
			RelPath = relPath;
			Filter = filter;
		}

		public string RelPath { get; }
		public string Filter { get; }
		public ulong TresorId { get; }


		/// <summary>
		/// Equality ignores Filter, and Equals(object) also requires the same runtime type, so a
		/// file match never equals a tresor match. A set of matches therefore keeps one entry for
		/// an item that several filters found.
		/// </summary>
		protected bool Equals(SearchMatchEntity other)
		{
			return RelPath == other.RelPath && TresorId == other.TresorId;
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			if (obj.GetType() != this.GetType()) return false;
			return Equals((SearchMatchEntity) obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				return ((RelPath != null ? RelPath.GetHashCode() : 0) * 397) ^ TresorId.GetHashCode();
			}
		}
	}
}
