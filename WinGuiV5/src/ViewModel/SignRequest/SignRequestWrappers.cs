/*
 * Wrapper types that present a SignRequestItemViewModel, or a not-available view model, under a
 * different type. This lets the same underlying view model be offered for several uses, such as
 * file actions, signers, details and the various feature or license notices.
 * SignRequestFsFileWrapper makes a sign request look like a file entry by passing its identity and
 * link through to the item. Each of the other wrappers only holds the item in Item, and the
 * classes differ only in their type and in which item type their constructor accepts.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using Google.Protobuf.WellKnownTypes;
using Zenlavo.AsyncApi;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.MarkupExtensions;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Services.Share;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.Observables;
using WinGuiV5.ViewModel.Share;
using Path = System.IO.Path;

namespace WinGuiV5.ViewModel.SignRequest
{
    /// <summary>
    /// Every file member reads the item live, so changes to the item show through. The wrapper
    /// always reports a file (not a directory) with an active link, and the link ID comes from the
    /// item.
    /// </summary>
    public class SignRequestFsFileWrapper : FsFileViewModelBase
    {
        public SignRequestItemViewModel Item { get; }

        public override TresorId TresorId => Item.TresorId;
        public override string RelPath => Item.RelPath;
        public override string Name => Item.FileName;
        public override bool IsDirectory => false;
        public override bool HasActiveLink => true;
        public override string LinkUrl => Item.Url;
        public override Id LinkIdActiveOrExpired => Item.LinkId;

        public SignRequestFsFileWrapper(SignRequestItemViewModel item)
        {
            Item = item;
        }
    }

    /// <summary>
    /// Exposes the request as a plain ViewModelBase through IWrapper. Any consumer needs a cast to
    /// reach members specific to the sign request.
    /// </summary>
    public class SignRequestSignersWrapper : ViewModelBase, IWrapper
    {
        public ViewModelBase Item { get; }

        public SignRequestSignersWrapper(SignRequestItemViewModel item)
        {
            Item = item;
        }
    }

    /// <summary>
    /// Holds the same kind of item as the signers wrapper. Only the wrapper's type sets the two
    /// apart.
    /// </summary>
    public class SignRequestDetailsWrapper : ViewModelBase, IWrapper
    {
        public ViewModelBase Item { get; }

        public SignRequestDetailsWrapper(SignRequestItemViewModel item)
        {
            Item = item;
        }
    }

    /// <summary>
    /// The upsell wrapper and the assigned wrapper both accept a SignFeatureNotAvailableViewModel.
    /// </summary>
    public class SignFeatureNotAvailableUpSellWrapper : ViewModelBase, IWrapper
    {
        public ViewModelBase Item { get; }

        public SignFeatureNotAvailableUpSellWrapper(SignFeatureNotAvailableViewModel item)
        {
            Item = item;
        }
    }

    public class SignFeatureNotAvailableAssignedWrapper : ViewModelBase, IWrapper
    {
        public ViewModelBase Item { get; }

        public SignFeatureNotAvailableAssignedWrapper(SignFeatureNotAvailableViewModel item)
        {
            Item = item;
        }
    }

    /// <summary>
    /// All four license-based wrappers accept a SignLicenseBasedNotAvailableViewModel and differ
    /// only by their type.
    /// </summary>
    public class SignLicenseBasedFeatureNotAvailableAssignedWrapper : ViewModelBase, IWrapper
    {
        public ViewModelBase Item { get; }

        public SignLicenseBasedFeatureNotAvailableAssignedWrapper(SignLicenseBasedNotAvailableViewModel item) => Item = item;
    }

    public class SignLicenseBasedFeatureNotAvailableCommonWrapper : ViewModelBase, IWrapper
    {
        public ViewModelBase Item { get; }

        public SignLicenseBasedFeatureNotAvailableCommonWrapper(SignLicenseBasedNotAvailableViewModel item) => Item = item;
    }

    public class SignLicenseBasedFeatureNotAvailableUpsellWrapper : ViewModelBase, IWrapper
    {
        public ViewModelBase Item { get; }

        public SignLicenseBasedFeatureNotAvailableUpsellWrapper(SignLicenseBasedNotAvailableViewModel item) => Item = item;
    }

    public class SignLicenseBasedLimitReachedWrapper : ViewModelBase, IWrapper
    {
        public ViewModelBase Item { get; }

        public SignLicenseBasedLimitReachedWrapper(SignLicenseBasedNotAvailableViewModel item) => Item = item;
    }
}
