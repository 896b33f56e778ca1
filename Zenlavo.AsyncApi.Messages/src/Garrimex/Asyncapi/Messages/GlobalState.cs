/*
 * Holds a status snapshot as a protocol buffers message (version numbers, updater path, languages,
 * network condition, drive state, sync and speed settings, refresh rate) and converts it to and
 * from the protobuf binary wire format. Writing goes through CalculateSize and WriteTo, and
 * reading goes through Parser or MergeFrom(CodedInputStream), which dispatches on wire tags. A
 * scalar or string field that holds its zero or empty default is left out of the output, and the
 * other merge path and GetHashCode skip it in the same way. The nested Types class holds the three
 * enums and the Language sub-message, which follows the same pattern on a smaller scale.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using System;
using System.Diagnostics;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace Garrimex.Asyncapi.Messages {
  #region Messages
  /// <summary>
  /// Mutable message: each field is read and written through a property, and the serialization,
  /// equality, hashing and merge methods all walk the same twenty fields in field-number order.
  /// </summary>
  public sealed class GlobalState : pb::IMessage<GlobalState> {
    /// <summary>
    /// One shared parser whose factory makes an empty GlobalState, which it then fills from input
    /// through MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<GlobalState> _parser = new pb::MessageParser<GlobalState>(() => new GlobalState());

    /// <summary>
    /// Entry point for decoding, as in GlobalState.Parser.ParseFrom(bytes); each call yields a new
    /// instance, so parsed messages share no state.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("*", "RCS1090:Call 'ConfigureAwait(false)'.", Justification = "Auto-generated code.")]
    public static pb::MessageParser<GlobalState> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("*", "RCS1090:Call 'ConfigureAwait(false)'.", Justification = "Auto-generated code.")]
    public static pbr::MessageDescriptor Descriptor {
      // Looks the descriptor up by position in the file-level descriptor's message list, so index
      // 8 depends on the order in which message types were declared in the schema; reordering the
      // schema without regenerating this index would hand back the wrong descriptor.
      get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[8]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("*", "RCS1090:Call 'ConfigureAwait(false)'.", Justification = "Auto-generated code.")]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // Explicit interface member so that reflection-based code that holds only an IMessage, such
      // as JsonFormatter in ToString, reaches the same static descriptor.
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("*", "RCS1090:Call 'ConfigureAwait(false)'.", Justification = "Auto-generated code.")]
    public GlobalState() {
    }

    /// <summary>
    /// Copy constructor used by Clone: sub-messages are cloned through their own Clone, while
    /// strings, bools, numbers and enums are assigned directly, which is enough because .NET
    /// strings are immutable and the rest are value types.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("*", "RCS1090:Call 'ConfigureAwait(false)'.", Justification = "Auto-generated code.")]
    public GlobalState(GlobalState other) : this() {
      // A null sub-message stays null in the copy instead of becoming an empty instance, so
      // presence is kept: WriteTo and Equals treat null and empty differently.
      version_ = other.version_ != null ? other.Version.Clone() : null;
      unsupported_ = other.unsupported_;
      updaterVersion_ = other.updaterVersion_ != null ? other.UpdaterVersion.Clone() : null;
      updaterPath_ = other.updaterPath_;
      language_ = other.language_ != null ? other.Language.Clone() : null;
      // The repeated field is never null (it is readonly and created at construction), so its
      // Clone can be called without a check, and the copy gets its own list; adding to one
      // afterwards does not change the other.
      supportedLanguage_ = other.supportedLanguage_.Clone();
      networkState_ = other.networkState_;
      networkError_ = other.networkError_;
      localTimeIsOff_ = other.localTimeIsOff_;
      isNpsSurveyAvailable_ = other.isNpsSurveyAvailable_;
      npsCommentLengthLimit_ = other.npsCommentLengthLimit_;
      versionSentinelUniqueId_ = other.versionSentinelUniqueId_;
      driveTransferGroupId_ = other.driveTransferGroupId_;
      driveMountPath_ = other.driveMountPath_;
      isDriveWorking_ = other.isDriveWorking_;
      minimizeNetworkUsage_ = other.minimizeNetworkUsage_;
      pauseSync_ = other.pauseSync_;
      minimumUploadSpeed_ = other.minimumUploadSpeed_;
      minimumDownloadSpeed_ = other.minimumDownloadSpeed_;
      refreshRate_ = other.refreshRate_;
    }

    /// <summary>
    /// Returns an independent copy through the copy constructor, so a caller can change the clone's
    /// scalar fields, sub-message fields and language list without affecting this instance.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("*", "RCS1090:Call 'ConfigureAwait(false)'.", Justification = "Auto-generated code.")]
    public GlobalState Clone() {
      return new GlobalState(this);
    }

    /// <summary>Field number for the "version" field.</summary>
    public const int VersionFieldNumber = 1;
    /// <summary>
    /// Message-typed field with no initializer: null means "not present", and WriteTo,
    /// CalculateSize and GetHashCode test this backing field instead of the property to decide
    /// whether to include it.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.VersionNumber version_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("*", "RCS1090:Call 'ConfigureAwait(false)'.", Justification = "Auto-generated code.")]
    public global::Garrimex.Asyncapi.Messages.VersionNumber Version {
      get { return version_; }
      set {
        version_ = value;
      }
    }

    /// <summary>Field number for the "unsupported" field.</summary>
    public const int UnsupportedFieldNumber = 2;
    private bool unsupported_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("*", "RCS1090:Call 'ConfigureAwait(false)'.", Justification = "Auto-generated code.")]
    public bool Unsupported {
      get { return unsupported_; }
      set {
        unsupported_ = value;
      }
    }

    /// <summary>Field number for the "updater_version" field.</summary>
    public const int UpdaterVersionFieldNumber = 3;
    /// <summary>
    /// Same presence rule as version_: null is left out of the output, and a non-null but empty
    /// VersionNumber is still written as a zero-length sub-message.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.VersionNumber updaterVersion_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("*", "RCS1090:Call 'ConfigureAwait(false)'.", Justification = "Auto-generated code.")]
    public global::Garrimex.Asyncapi.Messages.VersionNumber UpdaterVersion {
      get { return updaterVersion_; }
      set {
        updaterVersion_ = value;
      }
    }

    /// <summary>Field number for the "updater_path" field.</summary>
    public const int UpdaterPathFieldNumber = 4;
    /// <summary>
    /// Starts as an empty string rather than null, so Length checks elsewhere never need a null
    /// guard; the empty string counts as the default and is left out of the output.
    /// </summary>
    private string updaterPath_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("*", "RCS1090:Call 'ConfigureAwait(false)'.", Justification = "Auto-generated code.")]
    public string UpdaterPath {
      get { return updaterPath_; }
      set {
        // CheckNotNull throws ArgumentNullException on null, which keeps the field's non-null
        // invariant; to clear the path, assign "" instead.
        updaterPath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "language" field.</summary>
    public const int LanguageFieldNumber = 5;
    /// <summary>
    /// Single Language sub-message with the same null-means-absent rule as the version fields;
    /// SupportedLanguage below holds zero or more further entries of the same type.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.GlobalState.Types.Language language_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("*", "RCS1090:Call 'ConfigureAwait(false)'.", Justification = "Auto-generated code.")]
    public global::Garrimex.Asyncapi.Messages.GlobalState.Types.Language Language {
      get { return language_; }
      set {
        language_ = value;
      }
    }

    /// <summary>Field number for the "supported_language" field.</summary>
    public const int SupportedLanguageFieldNumber = 6;
    /// <summary>
    /// Codec for the repeated Language entries: 50 is the full wire tag, that is (6 &lt;&lt; 3) |
    /// 2, field 6 with length-delimited wire type, and it must match the case 50 branch in
    /// MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::FieldCodec<global::Garrimex.Asyncapi.Messages.GlobalState.Types.Language> _repeated_supportedLanguage_codec
        = pb::FieldCodec.ForMessage(50, global::Garrimex.Asyncapi.Messages.GlobalState.Types.Language.Parser);
    /// <summary>
    /// Readonly and created eagerly, so callers add or remove entries on the returned collection
    /// rather than replacing it; there is no setter.
    /// </summary>
    private readonly pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.GlobalState.Types.Language> supportedLanguage_ = new pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.GlobalState.Types.Language>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("*", "RCS1090:Call 'ConfigureAwait(false)'.", Justification = "Auto-generated code.")]
    public pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.GlobalState.Types.Language> SupportedLanguage {
      // Exposes the live collection, so changes made through it change this message directly,
      // including what WriteTo emits.
      get { return supportedLanguage_; }
    }

    /// <summary>Field number for the "network_state" field.</summary>
    public const int NetworkStateFieldNumber = 7;
    /// <summary>
    /// Initialised to Good, which is value 0 and so equal to the enum's default; Good is treated as
    /// "unset" and never written, so a reader gets Good back when the field is missing.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.GlobalState.Types.NetworkState networkState_ = global::Garrimex.Asyncapi.Messages.GlobalState.Types.NetworkState.Good;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("*", "RCS1090:Call 'ConfigureAwait(false)'.", Justification = "Auto-generated code.")]
    public global::Garrimex.Asyncapi.Messages.GlobalState.Types.NetworkState NetworkState {
      get { return networkState_; }
      set {
        networkState_ = value;
      }
    }

    /// <summary>Field number for the "network_error" field.</summary>
    public const int NetworkErrorFieldNumber = 8;
    /// <summary>
    /// NoError is value 0 and acts as the default: it is left out on write and comes back when the
    /// field is absent on read.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.GlobalState.Types.NetworkError networkError_ = global::Garrimex.Asyncapi.Messages.GlobalState.Types.NetworkError.NoError;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("*", "RCS1090:Call 'ConfigureAwait(false)'.", Justification = "Auto-generated code.")]
    public global::Garrimex.Asyncapi.Messages.GlobalState.Types.NetworkError NetworkError {
      get { return networkError_; }
      set {
        networkError_ = value;
      }
    }

    /// <summary>Field number for the "local_time_is_off" field.</summary>
    public const int LocalTimeIsOffFieldNumber = 9;
    private bool localTimeIsOff_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("*", "RCS1090:Call 'ConfigureAwait(false)'.", Justification = "Auto-generated code.")]
    public bool LocalTimeIsOff {
      get { return localTimeIsOff_; }
      set {
        localTimeIsOff_ = value;
      }
    }

    /// <summary>Field number for the "is_nps_survey_available" field.</summary>
    public const int IsNpsSurveyAvailableFieldNumber = 10;
    private bool isNpsSurveyAvailable_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("*", "RCS1090:Call 'ConfigureAwait(false)'.", Justification = "Auto-generated code.")]
    public bool IsNpsSurveyAvailable {
      get { return isNpsSurveyAvailable_; }
      set {
        isNpsSurveyAvailable_ = value;
      }
    }

    /// <summary>Field number for the "nps_comment_length_limit" field.</summary>
    public const int NpsCommentLengthLimitFieldNumber = 11;
    /// <summary>
    /// Unsigned 32-bit; 0 is the default and is not written, so a limit of 0 cannot be told apart
    /// from "no value sent".
    /// </summary>
    private uint npsCommentLengthLimit_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("*", "RCS1090:Call 'ConfigureAwait(false)'.", Justification = "Auto-generated code.")]
    public uint NpsCommentLengthLimit {
      get { return npsCommentLengthLimit_; }
      set {
        npsCommentLengthLimit_ = value;
      }
    }

    /// <summary>Field number for the "version_sentinel_unique_id" field.</summary>
    public const int VersionSentinelUniqueIdFieldNumber = 12;
    /// <summary>
    /// Non-null string with "" as its default, guarded by CheckNotNull in the setter like the other
    /// string fields.
    /// </summary>
    private string versionSentinelUniqueId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("*", "RCS1090:Call 'ConfigureAwait(false)'.", Justification = "Auto-generated code.")]
    public string VersionSentinelUniqueId {
      get { return versionSentinelUniqueId_; }
      set {
        versionSentinelUniqueId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "drive_transfer_group_id" field.</summary>
    public const int DriveTransferGroupIdFieldNumber = 13;
    /// <summary>
    /// Unsigned 64-bit value written as a plain varint; values of 0 are left out, and large values
    /// take up to 10 bytes on the wire.
    /// </summary>
    private ulong driveTransferGroupId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("*", "RCS1090:Call 'ConfigureAwait(false)'.", Justification = "Auto-generated code.")]
    public ulong DriveTransferGroupId {
      get { return driveTransferGroupId_; }
      set {
        driveTransferGroupId_ = value;
      }
    }

    /// <summary>Field number for the "drive_mount_path" field.</summary>
    public const int DriveMountPathFieldNumber = 14;
    /// <summary>
    /// Non-null string; an empty path counts as the default and is left out of the output, and
    /// MergeFrom(GlobalState) never copies it over an existing value.
    /// </summary>
    private string driveMountPath_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("*", "RCS1090:Call 'ConfigureAwait(false)'.", Justification = "Auto-generated code.")]
    public string DriveMountPath {
      get { return driveMountPath_; }
      set {
        driveMountPath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "is_drive_working" field.</summary>
    public const int IsDriveWorkingFieldNumber = 15;
    private bool isDriveWorking_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("*", "RCS1090:Call 'ConfigureAwait(false)'.", Justification = "Auto-generated code.")]
    public bool IsDriveWorking {
      get { return isDriveWorking_; }
      set {
        isDriveWorking_ = value;
      }
    }

    /// <summary>Field number for the "minimize_network_usage" field.</summary>
    public const int MinimizeNetworkUsageFieldNumber = 16;
    private bool minimizeNetworkUsage_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("*", "RCS1090:Call 'ConfigureAwait(false)'.", Justification = "Auto-generated code.")]
    public bool MinimizeNetworkUsage {
      get { return minimizeNetworkUsage_; }
      set {
        minimizeNetworkUsage_ = value;
      }
    }

    /// <summary>Field number for the "pause_sync" field.</summary>
    public const int PauseSyncFieldNumber = 17;
    private bool pauseSync_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("*", "RCS1090:Call 'ConfigureAwait(false)'.", Justification = "Auto-generated code.")]
    public bool PauseSync {
      get { return pauseSync_; }
      set {
        pauseSync_ = value;
      }
    }

    /// <summary>Field number for the "minimum_upload_speed" field.</summary>
    public const int MinimumUploadSpeedFieldNumber = 18;
    /// <summary>
    /// Unsigned 64-bit speeds; 0 is the default and is left out of the output, so a value of 0
    /// cannot be distinguished from an unset field after a round trip.
    /// </summary>
    private ulong minimumUploadSpeed_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("*", "RCS1090:Call 'ConfigureAwait(false)'.", Justification = "Auto-generated code.")]
    public ulong MinimumUploadSpeed {
      get { return minimumUploadSpeed_; }
      set {
        minimumUploadSpeed_ = value;
      }
    }

    /// <summary>Field number for the "minimum_download_speed" field.</summary>
    public const int MinimumDownloadSpeedFieldNumber = 19;
    private ulong minimumDownloadSpeed_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("*", "RCS1090:Call 'ConfigureAwait(false)'.", Justification = "Auto-generated code.")]
    public ulong MinimumDownloadSpeed {
      get { return minimumDownloadSpeed_; }
      set {
        minimumDownloadSpeed_ = value;
      }
    }

    /// <summary>Field number for the "refresh_rate" field.</summary>
    public const int RefreshRateFieldNumber = 20;
    /// <summary>
    /// Normal is value 0 and acts as the default, so only Frequent, or an unknown numeric value
    /// read off the wire, is ever written.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.GlobalState.Types.RefreshRate refreshRate_ = global::Garrimex.Asyncapi.Messages.GlobalState.Types.RefreshRate.Normal;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("*", "RCS1090:Call 'ConfigureAwait(false)'.", Justification = "Auto-generated code.")]
    public global::Garrimex.Asyncapi.Messages.GlobalState.Types.RefreshRate RefreshRate {
      get { return refreshRate_; }
      set {
        refreshRate_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("*", "RCS1090:Call 'ConfigureAwait(false)'.", Justification = "Auto-generated code.")]
    public override bool Equals(object other) {
      // The "as" cast turns any non-GlobalState argument, including null, into null, which the
      // typed overload then rejects.
      return Equals(other as GlobalState);
    }

    /// <summary>
    /// Value equality across all twenty fields; it returns at the first difference, and the field
    /// checks follow field-number order.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("*", "RCS1090:Call 'ConfigureAwait(false)'.", Justification = "Auto-generated code.")]
    public bool Equals(GlobalState other) {
      // A null argument is never equal, even to an empty message.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // Shortcut for the same instance, which skips the field-by-field comparison.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals handles nulls on either side: two null versions are equal, while null
      // against an empty VersionNumber is not equal, because the empty one is then compared by its
      // own Equals against null.
      if (!object.Equals(Version, other.Version)) return false;
      if (Unsupported != other.Unsupported) return false;
      if (!object.Equals(UpdaterVersion, other.UpdaterVersion)) return false;
      // String == compares contents ordinally in C#, so two different string instances with the
      // same characters count as equal.
      if (UpdaterPath != other.UpdaterPath) return false;
      if (!object.Equals(Language, other.Language)) return false;
      // Compares the repeated lists element by element in order, so the same languages in a
      // different order make the messages unequal.
      if(!supportedLanguage_.Equals(other.supportedLanguage_)) return false;
      if (NetworkState != other.NetworkState) return false;
      if (NetworkError != other.NetworkError) return false;
      if (LocalTimeIsOff != other.LocalTimeIsOff) return false;
      if (IsNpsSurveyAvailable != other.IsNpsSurveyAvailable) return false;
      if (NpsCommentLengthLimit != other.NpsCommentLengthLimit) return false;
      if (VersionSentinelUniqueId != other.VersionSentinelUniqueId) return false;
      if (DriveTransferGroupId != other.DriveTransferGroupId) return false;
      if (DriveMountPath != other.DriveMountPath) return false;
      if (IsDriveWorking != other.IsDriveWorking) return false;
      if (MinimizeNetworkUsage != other.MinimizeNetworkUsage) return false;
      if (PauseSync != other.PauseSync) return false;
      if (MinimumUploadSpeed != other.MinimumUploadSpeed) return false;
      if (MinimumDownloadSpeed != other.MinimumDownloadSpeed) return false;
      if (RefreshRate != other.RefreshRate) return false;
      return true;
    }

    /// <summary>
    /// Hash that agrees with Equals: fields at their default value add nothing, so two messages
    /// that compare equal also hash the same.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("*", "RCS1090:Call 'ConfigureAwait(false)'.", Justification = "Auto-generated code.")]
    public override int GetHashCode() {
      // Seed of 1; each non-default field is mixed in with XOR, so the result does not depend on
      // the order of the steps, but equal values in two fields of the same type can cancel out.
      int hash = 1;
      if (version_ != null) hash ^= Version.GetHashCode();
      if (Unsupported != false) hash ^= Unsupported.GetHashCode();
      if (updaterVersion_ != null) hash ^= UpdaterVersion.GetHashCode();
      if (UpdaterPath.Length != 0) hash ^= UpdaterPath.GetHashCode();
      if (language_ != null) hash ^= Language.GetHashCode();
      // The repeated field is mixed in unconditionally; an empty list still adds its own hash, so
      // even an all-default message does not hash to exactly 1.
      hash ^= supportedLanguage_.GetHashCode();
      // Enum defaults are compared against the named zero value (Good here), matching the
      // condition WriteTo uses to decide whether to emit the field.
      if (NetworkState != global::Garrimex.Asyncapi.Messages.GlobalState.Types.NetworkState.Good) hash ^= NetworkState.GetHashCode();
      if (NetworkError != global::Garrimex.Asyncapi.Messages.GlobalState.Types.NetworkError.NoError) hash ^= NetworkError.GetHashCode();
      if (LocalTimeIsOff != false) hash ^= LocalTimeIsOff.GetHashCode();
      if (IsNpsSurveyAvailable != false) hash ^= IsNpsSurveyAvailable.GetHashCode();
      if (NpsCommentLengthLimit != 0) hash ^= NpsCommentLengthLimit.GetHashCode();
      if (VersionSentinelUniqueId.Length != 0) hash ^= VersionSentinelUniqueId.GetHashCode();
      if (DriveTransferGroupId != 0UL) hash ^= DriveTransferGroupId.GetHashCode();
      if (DriveMountPath.Length != 0) hash ^= DriveMountPath.GetHashCode();
      if (IsDriveWorking != false) hash ^= IsDriveWorking.GetHashCode();
      if (MinimizeNetworkUsage != false) hash ^= MinimizeNetworkUsage.GetHashCode();
      if (PauseSync != false) hash ^= PauseSync.GetHashCode();
      if (MinimumUploadSpeed != 0UL) hash ^= MinimumUploadSpeed.GetHashCode();
      if (MinimumDownloadSpeed != 0UL) hash ^= MinimumDownloadSpeed.GetHashCode();
      if (RefreshRate != global::Garrimex.Asyncapi.Messages.GlobalState.Types.RefreshRate.Normal) hash ^= RefreshRate.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("*", "RCS1090:Call 'ConfigureAwait(false)'.", Justification = "Auto-generated code.")]
    public override string ToString() {
      // Renders the message as JSON for debugging through the protobuf library's diagnostic
      // formatter, which uses the descriptor from the Descriptor property.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes the fields in ascending field-number order; each non-default field is preceded by its
    /// precomputed tag bytes. CalculateSize must count exactly the same fields with the same tag
    /// lengths, or a length prefix written for this message by an enclosing writer would not match
    /// the bytes produced here.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("*", "RCS1090:Call 'ConfigureAwait(false)'.", Justification = "Auto-generated code.")]
    public void WriteTo(pb::CodedOutputStream output) {
      if (version_ != null) {
        // Tag 10 is (1 << 3) | 2: field 1, length-delimited; WriteMessage then writes the
        // sub-message's length followed by its bytes.
        output.WriteRawTag(10);
        output.WriteMessage(Version);
      }
      if (Unsupported != false) {
        // Tag 16 is (2 << 3) | 0: field 2 as a varint; a true bool is written as the single byte
        // 1, and false is never written at all.
        output.WriteRawTag(16);
        output.WriteBool(Unsupported);
      }
      if (updaterVersion_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(UpdaterVersion);
      }
      if (UpdaterPath.Length != 0) {
        // Tag 34 is (4 << 3) | 2: length-prefixed UTF-8 string for field 4.
        output.WriteRawTag(34);
        output.WriteString(UpdaterPath);
      }
      if (language_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(Language);
      }
      // The codec writes one tag-50 record per element and writes nothing for an empty list, so no
      // emptiness check is needed here.
      supportedLanguage_.WriteTo(output, _repeated_supportedLanguage_codec);
      // Enums are written as their int value in a varint; a value cast from an unknown number on
      // read is written back unchanged.
      if (NetworkState != global::Garrimex.Asyncapi.Messages.GlobalState.Types.NetworkState.Good) {
        output.WriteRawTag(56);
        // Tag 56 is (7 << 3) | 0 for field 7.
        output.WriteEnum((int) NetworkState);
      }
      if (NetworkError != global::Garrimex.Asyncapi.Messages.GlobalState.Types.NetworkError.NoError) {
        output.WriteRawTag(64);
        output.WriteEnum((int) NetworkError);
      }
      if (LocalTimeIsOff != false) {
        output.WriteRawTag(72);
        output.WriteBool(LocalTimeIsOff);
      }
      if (IsNpsSurveyAvailable != false) {
        output.WriteRawTag(80);
        output.WriteBool(IsNpsSurveyAvailable);
      }
      if (NpsCommentLengthLimit != 0) {
        // Tag 88 is (11 << 3) | 0; the uint is written as a varint, so values below 128 take one
        // byte.
        output.WriteRawTag(88);
        output.WriteUInt32(NpsCommentLengthLimit);
      }
      if (VersionSentinelUniqueId.Length != 0) {
        output.WriteRawTag(98);
        output.WriteString(VersionSentinelUniqueId);
      }
      if (DriveTransferGroupId != 0UL) {
        // Tag 104 is (13 << 3) | 0: field 13 as a varint.
        output.WriteRawTag(104);
        output.WriteUInt64(DriveTransferGroupId);
      }
      if (DriveMountPath.Length != 0) {
        // Tag 114 is (14 << 3) | 2: field 14 as a length-delimited string.
        output.WriteRawTag(114);
        output.WriteString(DriveMountPath);
      }
      if (IsDriveWorking != false) {
        // Tag 120 is (15 << 3) | 0: field 15 is the last whose tag fits in one varint byte, since
        // 120 is below 128.
        output.WriteRawTag(120);
        output.WriteBool(IsDriveWorking);
      }
      if (MinimizeNetworkUsage != false) {
        // From field 16 on, the tag needs two varint bytes: (16 << 3) | 0 = 128, whose low seven
        // bits are 0 plus the continuation bit, giving byte 128, followed by 128 >> 7 = 1.
        output.WriteRawTag(128, 1);
        output.WriteBool(MinimizeNetworkUsage);
      }
      if (PauseSync != false) {
        output.WriteRawTag(136, 1);
        output.WriteBool(PauseSync);
      }
      if (MinimumUploadSpeed != 0UL) {
        output.WriteRawTag(144, 1);
        output.WriteUInt64(MinimumUploadSpeed);
      }
      if (MinimumDownloadSpeed != 0UL) {
        output.WriteRawTag(152, 1);
        output.WriteUInt64(MinimumDownloadSpeed);
      }
      if (RefreshRate != global::Garrimex.Asyncapi.Messages.GlobalState.Types.RefreshRate.Normal) {
        // Field 20: tag (20 << 3) | 0 = 160, low seven bits 32 plus the continuation bit gives
        // 160, then 160 >> 7 = 1, hence the bytes 160, 1.
        output.WriteRawTag(160, 1);
        output.WriteEnum((int) RefreshRate);
      }
    }

    /// <summary>
    /// Returns the exact number of bytes WriteTo will produce, computed from the same
    /// defaults-are-skipped conditions. Example: only UpdaterPath = "abc" set gives 1 tag byte + 1
    /// length byte + 3 bytes = 5.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("*", "RCS1090:Call 'ConfigureAwait(false)'.", Justification = "Auto-generated code.")]
    public int CalculateSize() {
      int size = 0;
      if (version_ != null) {
        // The 1 counts the single-byte tag 10; ComputeMessageSize counts the sub-message's length
        // prefix plus its body.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Version);
      }
      if (Unsupported != false) {
        // One byte for the tag and one byte for the bool value, which is always a single varint
        // byte.
        size += 1 + 1;
      }
      if (updaterVersion_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(UpdaterVersion);
      }
      if (UpdaterPath.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(UpdaterPath);
      }
      if (language_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Language);
      }
      // The codec counts one tag byte plus a length-prefixed body for each Language entry, and 0
      // for an empty list.
      size += supportedLanguage_.CalculateSize(_repeated_supportedLanguage_codec);
      if (NetworkState != global::Garrimex.Asyncapi.Messages.GlobalState.Types.NetworkState.Good) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) NetworkState);
      }
      if (NetworkError != global::Garrimex.Asyncapi.Messages.GlobalState.Types.NetworkError.NoError) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) NetworkError);
      }
      if (LocalTimeIsOff != false) {
        size += 1 + 1;
      }
      if (IsNpsSurveyAvailable != false) {
        size += 1 + 1;
      }
      if (NpsCommentLengthLimit != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(NpsCommentLengthLimit);
      }
      if (VersionSentinelUniqueId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(VersionSentinelUniqueId);
      }
      if (DriveTransferGroupId != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(DriveTransferGroupId);
      }
      if (DriveMountPath.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DriveMountPath);
      }
      if (IsDriveWorking != false) {
        size += 1 + 1;
      }
      if (MinimizeNetworkUsage != false) {
        // Fields 16 to 20 use a 2-byte tag, as seen in WriteTo's two-byte WriteRawTag calls, so
        // these sizes start at 2 instead of 1.
        size += 2 + 1;
      }
      if (PauseSync != false) {
        size += 2 + 1;
      }
      if (MinimumUploadSpeed != 0UL) {
        // Example: MinimumUploadSpeed = 300 needs 2 tag bytes plus a 2-byte varint, since 300 is
        // at least 128 and below 16384, giving 4 bytes in total.
        size += 2 + pb::CodedOutputStream.ComputeUInt64Size(MinimumUploadSpeed);
      }
      if (MinimumDownloadSpeed != 0UL) {
        size += 2 + pb::CodedOutputStream.ComputeUInt64Size(MinimumDownloadSpeed);
      }
      if (RefreshRate != global::Garrimex.Asyncapi.Messages.GlobalState.Types.RefreshRate.Normal) {
        size += 2 + pb::CodedOutputStream.ComputeEnumSize((int) RefreshRate);
      }
      return size;
    }

    /// <summary>
    /// Merges another in-memory message into this one: non-default scalars and strings overwrite,
    /// sub-messages merge field by field, and the repeated list is appended to. A field in other
    /// that is at its default never clears a value already set here.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("*", "RCS1090:Call 'ConfigureAwait(false)'.", Justification = "Auto-generated code.")]
    public void MergeFrom(GlobalState other) {
      // Merging from null is a no-op rather than an error.
      if (other == null) {
        return;
      }
      // Tests other's backing field, so a null sub-message in other leaves this one's unchanged.
      if (other.version_ != null) {
        if (version_ == null) {
          version_ = new global::Garrimex.Asyncapi.Messages.VersionNumber();
        }
        // Merges into the existing instance instead of replacing it, so fields of this Version
        // that other's Version leaves at default keep their values; other's object is not stored
        // here.
        Version.MergeFrom(other.Version);
      }
      if (other.Unsupported != false) {
        Unsupported = other.Unsupported;
      }
      if (other.updaterVersion_ != null) {
        if (updaterVersion_ == null) {
          updaterVersion_ = new global::Garrimex.Asyncapi.Messages.VersionNumber();
        }
        UpdaterVersion.MergeFrom(other.UpdaterVersion);
      }
      // Example: this.UpdaterPath = "a", other.UpdaterPath = "" leaves "a"; other.UpdaterPath =
      // "b" gives "b".
      if (other.UpdaterPath.Length != 0) {
        UpdaterPath = other.UpdaterPath;
      }
      if (other.language_ != null) {
        if (language_ == null) {
          language_ = new global::Garrimex.Asyncapi.Messages.GlobalState.Types.Language();
        }
        Language.MergeFrom(other.Language);
      }
      // Appends other's entries after the existing ones, so merging the same message twice
      // duplicates its languages.
      supportedLanguage_.Add(other.supportedLanguage_);
      // A NetworkState of Good in other cannot reset this message back to Good, because Good is
      // the skipped default.
      if (other.NetworkState != global::Garrimex.Asyncapi.Messages.GlobalState.Types.NetworkState.Good) {
        NetworkState = other.NetworkState;
      }
      if (other.NetworkError != global::Garrimex.Asyncapi.Messages.GlobalState.Types.NetworkError.NoError) {
        NetworkError = other.NetworkError;
      }
      if (other.LocalTimeIsOff != false) {
        LocalTimeIsOff = other.LocalTimeIsOff;
      }
      if (other.IsNpsSurveyAvailable != false) {
        IsNpsSurveyAvailable = other.IsNpsSurveyAvailable;
      }
      if (other.NpsCommentLengthLimit != 0) {
        NpsCommentLengthLimit = other.NpsCommentLengthLimit;
      }
      if (other.VersionSentinelUniqueId.Length != 0) {
        VersionSentinelUniqueId = other.VersionSentinelUniqueId;
      }
      if (other.DriveTransferGroupId != 0UL) {
        DriveTransferGroupId = other.DriveTransferGroupId;
      }
      if (other.DriveMountPath.Length != 0) {
        DriveMountPath = other.DriveMountPath;
      }
      if (other.IsDriveWorking != false) {
        IsDriveWorking = other.IsDriveWorking;
      }
      if (other.MinimizeNetworkUsage != false) {
        MinimizeNetworkUsage = other.MinimizeNetworkUsage;
      }
      if (other.PauseSync != false) {
        PauseSync = other.PauseSync;
      }
      if (other.MinimumUploadSpeed != 0UL) {
        MinimumUploadSpeed = other.MinimumUploadSpeed;
      }
      if (other.MinimumDownloadSpeed != 0UL) {
        MinimumDownloadSpeed = other.MinimumDownloadSpeed;
      }
      if (other.RefreshRate != global::Garrimex.Asyncapi.Messages.GlobalState.Types.RefreshRate.Normal) {
        RefreshRate = other.RefreshRate;
      }
    }

    /// <summary>
    /// Reads tag and value pairs until the input ends, assigning or merging each known field; a
    /// field that appears more than once is overwritten for scalars and merged for sub-messages,
    /// and repeated entries accumulate.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("*", "RCS1090:Call 'ConfigureAwait(false)'.", Justification = "Auto-generated code.")]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input (or at the end of the current length-limited
      // sub-message), which ends the loop; a valid field tag is never 0.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unknown tags, including known field numbers sent with an unexpected wire type, are
            // skipped over and discarded; this class has no store for unknown fields, so they are
            // not written back out.
            input.SkipLastField();
            break;
          // If version_ already exists, for example after an earlier occurrence of tag 10 or a
          // merge, ReadMessage merges into it instead of starting from an empty message.
          case 10: {
            if (version_ == null) {
              version_ = new global::Garrimex.Asyncapi.Messages.VersionNumber();
            }
            input.ReadMessage(version_);
            break;
          }
          case 16: {
            Unsupported = input.ReadBool();
            break;
          }
          case 26: {
            if (updaterVersion_ == null) {
              updaterVersion_ = new global::Garrimex.Asyncapi.Messages.VersionNumber();
            }
            input.ReadMessage(updaterVersion_);
            break;
          }
          case 34: {
            UpdaterPath = input.ReadString();
            break;
          }
          case 42: {
            if (language_ == null) {
              language_ = new global::Garrimex.Asyncapi.Messages.GlobalState.Types.Language();
            }
            input.ReadMessage(language_);
            break;
          }
          // Each tag-50 record adds one Language entry, appended after any entries already
          // present.
          case 50: {
            supportedLanguage_.AddEntriesFrom(input, _repeated_supportedLanguage_codec);
            break;
          }
          case 56: {
            // The int is cast to the enum with no range check, so an out-of-range number from
            // newer data is kept as an unnamed enum value rather than rejected; it assigns the
            // backing field directly.
            networkState_ = (global::Garrimex.Asyncapi.Messages.GlobalState.Types.NetworkState) input.ReadEnum();
            break;
          }
          case 64: {
            networkError_ = (global::Garrimex.Asyncapi.Messages.GlobalState.Types.NetworkError) input.ReadEnum();
            break;
          }
          case 72: {
            LocalTimeIsOff = input.ReadBool();
            break;
          }
          case 80: {
            IsNpsSurveyAvailable = input.ReadBool();
            break;
          }
          case 88: {
            NpsCommentLengthLimit = input.ReadUInt32();
            break;
          }
          case 98: {
            VersionSentinelUniqueId = input.ReadString();
            break;
          }
          case 104: {
            DriveTransferGroupId = input.ReadUInt64();
            break;
          }
          case 114: {
            DriveMountPath = input.ReadString();
            break;
          }
          case 120: {
            IsDriveWorking = input.ReadBool();
            break;
          }
          // ReadTag returns the whole decoded varint tag, so the two bytes 128, 1 written for
          // field 16 arrive here as the single value 128.
          case 128: {
            MinimizeNetworkUsage = input.ReadBool();
            break;
          }
          case 136: {
            PauseSync = input.ReadBool();
            break;
          }
          case 144: {
            MinimumUploadSpeed = input.ReadUInt64();
            break;
          }
          case 152: {
            MinimumDownloadSpeed = input.ReadUInt64();
            break;
          }
          // The two-byte tag 160, 1 decodes to 160, field 20; as with the other enums, the value
          // is not range checked.
          case 160: {
            refreshRate_ = (global::Garrimex.Asyncapi.Messages.GlobalState.Types.RefreshRate) input.ReadEnum();
            break;
          }
        }
      }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the GlobalState message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("*", "RCS1090:Call 'ConfigureAwait(false)'.", Justification = "Auto-generated code.")]
    public static class Types {
      /// <summary>
      /// Values of the network_state field; Good (0) is the default and is never written.
      /// </summary>
      public enum NetworkState {
        [pbr::OriginalName("Good")] Good = 0,
        [pbr::OriginalName("Degraded")] Degraded = 1,
        [pbr::OriginalName("Lost")] Lost = 2,
      }

      /// <summary>
      /// Values of the network_error field; NoError (0) is the default. The OriginalName attributes
      /// keep the schema spelling for JSON and reflection, which matters where the C# name differs.
      /// </summary>
      public enum NetworkError {
        [pbr::OriginalName("NoError")] NoError = 0,
        [pbr::OriginalName("ServerError")] ServerError = 1,
        [pbr::OriginalName("ConnectionError")] ConnectionError = 2,
        [pbr::OriginalName("ConnectionTimeoutError")] ConnectionTimeoutError = 3,
        [pbr::OriginalName("TimeoutError")] TimeoutError = 4,
        [pbr::OriginalName("FirewallError")] FirewallError = 5,
        [pbr::OriginalName("ProxyError")] ProxyError = 6,
        /// <summary>
        /// The C# member is named Sslerror, but OriginalName keeps "SSLError" as the name the JSON
        /// formatter and descriptor lookups use.
        /// </summary>
        [pbr::OriginalName("SSLError")] Sslerror = 7,
        [pbr::OriginalName("UnknownError")] UnknownError = 8,
      }

      /// <summary>
      /// Values of the refresh_rate field; Normal (0) is the default and is never written.
      /// </summary>
      public enum RefreshRate {
        [pbr::OriginalName("Normal")] Normal = 0,
        [pbr::OriginalName("Frequent")] Frequent = 1,
      }

      /// <summary>
      /// Language sub-message with two string fields (a code and a readable form), used both for
      /// the single Language field and for each SupportedLanguage entry; its methods follow the
      /// same rules as GlobalState's.
      /// </summary>
      public sealed class Language : pb::IMessage<Language> {
        private static readonly pb::MessageParser<Language> _parser = new pb::MessageParser<Language>(() => new Language());

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("*", "RCS1090:Call 'ConfigureAwait(false)'.", Justification = "Auto-generated code.")]
        public static pb::MessageParser<Language> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("*", "RCS1090:Call 'ConfigureAwait(false)'.", Justification = "Auto-generated code.")]
        public static pbr::MessageDescriptor Descriptor {
          // Resolved as the first nested type of GlobalState's descriptor, so it relies on
          // Language being declared first inside GlobalState in the schema.
          get { return global::Garrimex.Asyncapi.Messages.GlobalState.Descriptor.NestedTypes[0]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("*", "RCS1090:Call 'ConfigureAwait(false)'.", Justification = "Auto-generated code.")]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("*", "RCS1090:Call 'ConfigureAwait(false)'.", Justification = "Auto-generated code.")]
        public Language() {
        }

        /// <summary>
        /// Both fields are immutable strings, so plain assignment gives an independent copy.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("*", "RCS1090:Call 'ConfigureAwait(false)'.", Justification = "Auto-generated code.")]
        public Language(Language other) : this() {
          languageCode_ = other.languageCode_;
          readableForm_ = other.readableForm_;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("*", "RCS1090:Call 'ConfigureAwait(false)'.", Justification = "Auto-generated code.")]
        public Language Clone() {
          return new Language(this);
        }

        /// <summary>Field number for the "language_code" field.</summary>
        public const int LanguageCodeFieldNumber = 1;
        /// <summary>
        /// Non-null string with "" as its default; the setter below rejects null with CheckNotNull.
        /// </summary>
        private string languageCode_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("*", "RCS1090:Call 'ConfigureAwait(false)'.", Justification = "Auto-generated code.")]
        public string LanguageCode {
          get { return languageCode_; }
          set {
            languageCode_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "readable_form" field.</summary>
        public const int ReadableFormFieldNumber = 2;
        private string readableForm_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("*", "RCS1090:Call 'ConfigureAwait(false)'.", Justification = "Auto-generated code.")]
        public string ReadableForm {
          get { return readableForm_; }
          set {
            readableForm_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("*", "RCS1090:Call 'ConfigureAwait(false)'.", Justification = "Auto-generated code.")]
        public override bool Equals(object other) {
          return Equals(other as Language);
        }

        /// <summary>
        /// Equal when both strings match ordinally; null is never equal, and the same instance is
        /// equal without comparing fields.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("*", "RCS1090:Call 'ConfigureAwait(false)'.", Justification = "Auto-generated code.")]
        public bool Equals(Language other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          if (LanguageCode != other.LanguageCode) return false;
          if (ReadableForm != other.ReadableForm) return false;
          return true;
        }

        /// <summary>
        /// Starts at 1 and XORs in only non-empty strings, so an all-empty Language hashes to
        /// exactly 1.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("*", "RCS1090:Call 'ConfigureAwait(false)'.", Justification = "Auto-generated code.")]
        public override int GetHashCode() {
          int hash = 1;
          if (LanguageCode.Length != 0) hash ^= LanguageCode.GetHashCode();
          if (ReadableForm.Length != 0) hash ^= ReadableForm.GetHashCode();
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("*", "RCS1090:Call 'ConfigureAwait(false)'.", Justification = "Auto-generated code.")]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        /// <summary>
        /// Writes language_code (tag 10, (1 &lt;&lt; 3) | 2) and then readable_form (tag 18, (2
        /// &lt;&lt; 3) | 2), skipping empty strings; an all-empty Language writes zero bytes.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("*", "RCS1090:Call 'ConfigureAwait(false)'.", Justification = "Auto-generated code.")]
        public void WriteTo(pb::CodedOutputStream output) {
          if (LanguageCode.Length != 0) {
            output.WriteRawTag(10);
            output.WriteString(LanguageCode);
          }
          if (ReadableForm.Length != 0) {
            output.WriteRawTag(18);
            output.WriteString(ReadableForm);
          }
        }

        /// <summary>
        /// Example: LanguageCode = "en", ReadableForm empty gives 1 tag byte + 1 length byte + 2
        /// bytes = 4.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("*", "RCS1090:Call 'ConfigureAwait(false)'.", Justification = "Auto-generated code.")]
        public int CalculateSize() {
          int size = 0;
          if (LanguageCode.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(LanguageCode);
          }
          if (ReadableForm.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(ReadableForm);
          }
          return size;
        }

        /// <summary>
        /// Non-empty strings in other overwrite this one's; empty strings leave the existing
        /// values, and a null other does nothing.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("*", "RCS1090:Call 'ConfigureAwait(false)'.", Justification = "Auto-generated code.")]
        public void MergeFrom(Language other) {
          if (other == null) {
            return;
          }
          if (other.LanguageCode.Length != 0) {
            LanguageCode = other.LanguageCode;
          }
          if (other.ReadableForm.Length != 0) {
            ReadableForm = other.ReadableForm;
          }
        }

        /// <summary>
        /// Same read loop as GlobalState: it stops when ReadTag returns 0, assigns known tags
        /// through the null-checking setters, and skips and discards anything else.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("*", "RCS1090:Call 'ConfigureAwait(false)'.", Justification = "Auto-generated code.")]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
              default:
                input.SkipLastField();
                break;
              case 10: {
                LanguageCode = input.ReadString();
                break;
              }
              case 18: {
                ReadableForm = input.ReadString();
                break;
              }
            }
          }
        }

      }

    }
    #endregion

  }
  #endregion

}

#endregion Designer generated code
