#region

using System;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.ViewModel;

#endregion

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// ILinkViewModel interface to add a link type enum slot to every link viewmodel.
    /// </summary>
    public interface ILinkViewModel : ISelectedContentOperator, IEquatable<ILinkViewModel>
    {
        bool IsHighlighted { get; set; }

        bool IsHighlightedSelected { get; set; }

        bool IsInvitationLink { get; }

        bool IsExpired { get; }

        /// <summary>
        /// TresorId can be set, while Id and LinkType are read-only.
        /// </summary>
        TresorId TresorId { get; set; }

        /// <summary>
        /// If Equals from IEquatable is used in hashed collections, it must stay consistent with
        /// GetHashCode.
        /// </summary>
        Id Id { get; }

        LinkTypes LinkType { get; }
        string FileName { get; }
        LinkGroupTypes GroupType { get; }
    }
}
