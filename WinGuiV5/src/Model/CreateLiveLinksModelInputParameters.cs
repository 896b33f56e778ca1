/*
 * Holds the inputs for creating or reactivating live links: target tresor, local or cloud, link
 * kind, paths and an existing link's id and state. The link-kind setters keep file links apart
 * from folder and tresor links, and file is the default.
 */
using System;
using System.Threading.Tasks;
using Zenlavo.AsyncCore.ManagedWrapper;
using Zenlavo.AsyncApi.Messages;

namespace WinGuiV5.Model
{
	class CreateLiveLinksModelInputParameters : CurrentUserInputParameters
	{
		public Func<string, TresorMemberState.Types.Permission, Task<bool>> CanInviteSomeone;

		public TresorId TresorId { get; set; }
		public bool IsLocal { get; set; }
		/// <summary>
		/// Derived from IsLocal, so local and cloud can never both be true.
		/// </summary>
		public bool IsCloud { get { return !IsLocal; }}
		public bool IsReactivateMode { get; set; }

		bool isTresorLink;	// backing field
		/// <summary>
		/// A tresor link also counts as a folder link. Setting false leaves the other kinds
		/// unchanged, so all three can end up false.
		/// </summary>
		public bool IsTresorLink
		{ 
			get { return isTresorLink; } 
			set 
			{ 
				isTresorLink = value;
				if (value)
				{
					IsFileLink = false;
					IsFolderLink = true;
				}
			} 
		}

		bool isFolderLink;	// backing field
		public bool IsFolderLink
		{
			get { return isFolderLink; }
			set
			{ 
				isFolderLink = value;
				if (value)
				{
					IsFileLink = false;
				}
			} 
		}

		bool isFileLink = true;	// backing field
		/// <summary>
		/// Setting true clears both other kinds. Their setters act only on true, so this cannot
		/// loop back here.
		/// </summary>
		public bool IsFileLink
		{ 
			get { return isFileLink; } 
			set 
			{ 
				isFileLink = value;
				if (value)
				{
					IsFolderLink = false;
					IsTresorLink = false;
				}
			} 
		}

		public string[] RelOrFullPaths { get; set; }		// Canonical paths, also full paths to local liveLinks
		public Id LinkId { get; set; }
		public LiveLinkState LinkState { get; set; }
	}
}
