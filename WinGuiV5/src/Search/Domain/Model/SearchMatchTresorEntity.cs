/*
 * Match for a whole tresor. Its path is always empty, so two entities for the same tresor are
 * equal; the id-only constructor leaves TresorState null and Filter empty.
 */
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;


namespace WinGuiV5.Search.Domain.Model
{
	internal class SearchMatchTresorEntity : SearchMatchEntity
	{
		public SearchMatchTresorEntity(ProtoWrapper<TresorState> wrapper, string filter) : base(wrapper.TresorId.Value, "", filter)
		{
			TresorState = wrapper;
		}
		
		public SearchMatchTresorEntity(ulong tresorId) : base(tresorId, "", "") {}

		public ProtoWrapper<TresorState> TresorState { get; }
	}
}
