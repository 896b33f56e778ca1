/*
 * Holds two sets of tresor ids that are not yet indexed, a new one and an old one. Null arguments
 * become empty sets, so neither property is ever null.
 */
using System.Collections.Generic;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;


namespace WinGuiV5.Search.Data.Model
{
	internal class IndexingStateData
	{
		public ISet<TresorId> NewNotIndexedTresorIds { get; }
		public ISet<TresorId> OldNotIndexedTresorIds { get; }

		public IndexingStateData(ISet<TresorId> newNotIndexedTresorIds = null, ISet<TresorId> oldNotIndexedTresorIds = null)
		{
			NewNotIndexedTresorIds = newNotIndexedTresorIds ?? new HashSet<TresorId>();
			OldNotIndexedTresorIds = oldNotIndexedTresorIds ?? new HashSet<TresorId>();
		}
	}
}
