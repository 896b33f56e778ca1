/*
 * Immutable file or directory match holding size, dates, trash and directory flags, highlighted
 * text and a score; its identity still comes only from tresor id and path in the base class.
 */
using Zenlavo.AsyncApi.Messages;


namespace WinGuiV5.Search.Domain.Model
{
	internal class SearchMatchFileEntity : SearchMatchEntity
	{
		public SearchMatchFileEntity(string filter, ulong fileSize, long modificationDate, long creationDate, bool isTrash, bool isDirectory,
			string relPath, ulong tresorId, HighlightedString highlight, int score) : base(tresorId, relPath, filter)
		{
			FileSize = fileSize;
			ModificationDate = modificationDate;
			CreationDate = creationDate;
			IsTrash = isTrash;
			IsDirectory = isDirectory;
			Highlight = highlight;
			Score = score;
		}

		public ulong FileSize { get; }
		/// <summary>
		/// Can hold the creation date when the source match had a modification date of 0.
		/// </summary>
		public long ModificationDate { get; }
		public long CreationDate { get; }
		public bool IsTrash { get; }
		public bool IsDirectory { get; }
		public HighlightedString Highlight { get; }
		public int Score { get; }
	}
}
