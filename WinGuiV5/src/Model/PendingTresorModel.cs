/*
 * Holds the details of one pending tresor invitation, copied once in the constructor from a
 * TresorState with its TresorId.
 */
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.Model
{
    public class PendingTresorModel
    {
        public TresorId Id { get; set; }

        public string TresorName { get; set; }

        public string UniqueId { get; set; }

        public string InviterEmail { get; set; }

        public string InviterName { get; set; }

        // ReSharper disable once InconsistentNaming
        public TresorState.Types.State State { get; set; }

        public string ShareMessage { get; set; }

        public PendingTresorModel(TresorId tresorId, TresorState tresorState)
        {
            Id = tresorId;
            InviterEmail = tresorState.InviterEmail;
            // The inviter's first and last names are joined with a single space.
            InviterName = tresorState.InviterFirstName + " " + tresorState.InviterLastName;
            ShareMessage = tresorState.InviteMessage;
            State = tresorState.State;
            TresorName = tresorState.Name;
            UniqueId = tresorState.ContainerId;
        }
    }
}
