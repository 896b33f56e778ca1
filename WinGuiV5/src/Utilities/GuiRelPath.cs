using System;
using System.Collections.Generic;

namespace WinGuiV5.Utilities
{
	/// <summary>
	/// GUI relative path. Encapsulates the values which are need to identify an item in a tresor.
	/// </summary>
	public struct GuiRelPath : IComparable, IEqualityComparer<GuiRelPath>
	{
		/// <summary>
		/// The path to the item, as set by the constructor.
		/// Always backfixed path i.e. always '/' is used as delimiters and there is no '/' at the end of the string.
		/// </summary>
		public string RelPathValue { get; }

		/// <summary>
		/// If true, item is in trash and this is the original path i.e. the path in the trash root
		/// </summary>
		public bool IsTrashed { get; }

		/// <summary>
		/// Creates a new instance of the struct.
		/// All arguments are immutable, set in constructor.
		/// </summary>
		/// <param name="relPath">Path to the item relative to the root.</param>
		/// <param name="isTrashed">If true, it's referred to the trash, otherwise it's a normal location.</param>
		public GuiRelPath(string relPath, bool isTrashed)
		{
			this.IsTrashed = isTrashed;
			// The path is normalised once here, so comparing and hashing always see the same form.
			this.RelPathValue = MyPath.BackFixPath(relPath, false, false);
		}


		/// <summary>
		/// Determines if the struct identifies the root path.
		/// Root path is not trashed and points to an empty path.
		/// </summary>
		/// <returns>If true, its a root path</returns>
		public bool IsRoot()
		{
			// An empty path inside the trash is not the root.
			return RelPathValue == string.Empty && !IsTrashed;
		}

		public int CompareTo(object obj)
		{
			// A plain string is compared ordinally against the path only, and IsTrashed is
			// ignored.
			var asString = obj as string;

			if (asString != null)
			{
				string otherString = asString;
				return string.CompareOrdinal(RelPathValue, otherString);
			}

			if (obj is GuiRelPath)
			{
				GuiRelPath other = (GuiRelPath)obj;
				var nameComp = string.CompareOrdinal(RelPathValue, other.RelPathValue);
				if (nameComp == 0)
				{
					// When the paths are equal, the live item sorts before the trashed one.
					if (!IsTrashed && other.IsTrashed)
						return -1;

					if (IsTrashed && !other.IsTrashed)
						return 1;

					return 0;
				}

				return nameComp;
			}

			// Any other object, including null, sorts after this instance.
			return -1;
		}

		public bool Equals(GuiRelPath x, GuiRelPath y)
		{
			// Both the trash flag and the path must match.
			return x.IsTrashed == y.IsTrashed && CommonUtils.RelPathEquals(x.RelPathValue, y.RelPathValue, false);
		}

		public int GetHashCode(GuiRelPath obj)
		{
			return obj.GetHashCode();
		}

		public override int GetHashCode()
		{
			// A bool hashes to 0 or 1, so the modulo leaves it unchanged. A trashed path hashes
			// one higher than its live counterpart, and int addition wraps on overflow.
			return RelPathValue.GetHashCode() + (IsTrashed.GetHashCode() % 2000000001);
		}
	}
}
