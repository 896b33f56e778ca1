using System;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Describes a link item that can be selected.
    /// </summary>
    public interface ILinkViewModel : ISelectedContentOperator, IEquatable<ILinkViewModel>
    {
        /// <summary>
        /// Equality comes from IEquatable, and TresorId and Id are settable, so changing them on an
        /// item already stored in a collection changes how it compares.
        /// </summary>
        bool IsHighlighted { get; set; }
        bool IsInvitationLink { get; }
        TresorId TresorId { get; set; }
        Id Id { get; set; }
        LinkTypes LinkType { get; }
    }
}
