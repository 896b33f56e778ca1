/*
 * Groups a tresor's uri, local path, id, name and type flag into one object, all set by the
 * constructor and still writable afterwards.
 */
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.Utilities
{
	public class TresorInfoToHandle
	{
		public string TresorUri { get; set; }
		public string LocalPath { get; set; }
		public TresorId TresorId { get; set; }
		public string Name { get; set; }

		/// <summary>
		/// If the given tresor came from <i>localClient >= 449</i>
		/// </summary>
		public bool IsNewType { get; set; }

		public TresorInfoToHandle(string tresorUri, string localPath, TresorId tresorId, string name, bool isNewType)
		{
			this.IsNewType = isNewType;
			this.TresorId = tresorId;
			TresorUri = tresorUri;
			LocalPath = localPath;
			Name = name;
		}
	}
}
