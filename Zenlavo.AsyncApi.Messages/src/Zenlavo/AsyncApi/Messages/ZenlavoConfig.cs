/*
 * Holds one large settings record as a Protocol Buffers message and converts it to and from the
 * binary wire format. The setting values live in private fields. Each field has a default: an
 * empty string, false, zero, the enum member with value 0, or null for a sub-message. A field
 * counts as present only when it differs from that default, and that one test decides what WriteTo
 * emits, what CalculateSize counts, what GetHashCode mixes in and what MergeFrom(ZenlavoConfig)
 * copies. Parsing runs through MergeFrom(CodedInputStream), which maps each wire tag to a setter.
 * Two nested entry messages, HostNameEntry and IpAddressEntry, fill the repeated override lists
 * and follow the same pattern on a smaller scale.
 */
using System;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

#region Designer generated code

namespace Zenlavo.AsyncApi.Messages {
  /// <summary>
  /// Sealed message type that implements the library's message, equality and deep-clone interfaces.
  /// Presence is implicit: only sub-messages can be null, and every other field is present exactly
  /// when it differs from its default. Equality, hashing, serialization, sizing and merging each
  /// walk the same field list. Adding a field therefore means touching the copy constructor,
  /// Equals, GetHashCode, WriteTo, CalculateSize and both MergeFrom overloads, or the methods stop
  /// agreeing.
  /// </summary>
  public sealed class ZenlavoConfig : Google.Protobuf.IMessage<ZenlavoConfig>, pb::IMessage, global::System.IEquatable<ZenlavoConfig>, pb::IDeepCloneable<ZenlavoConfig> {
    /// <summary>
    /// One parser shared by all callers. Its factory returns a fresh empty instance for every
    /// parse, and the library then fills that instance through MergeFrom(CodedInputStream), so
    /// parsing never reuses or changes an existing object.
    /// </summary>
    private static readonly pb::MessageParser<ZenlavoConfig> _parser = new pb::MessageParser<ZenlavoConfig>(() => new ZenlavoConfig());
    /// <summary>
    /// Stays null until a tag that has no case of its own is read or merged. Every method that uses
    /// it checks for null first. Whatever it holds is compared in Equals, hashed, copied by the
    /// copy constructor and written back out by WriteTo, so bytes this class cannot interpret still
    /// survive a parse-and-write round trip.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ZenlavoConfig> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Picks the fourth message type declared in the messages reflection file. The choice is by
      // position, so reordering the messages in that file changes which descriptor this returns.
      // Reflection and the JSON formatter used by ToString read field names and numbers from this
      // descriptor.
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[3]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // Forwards the instance-level interface member to the static property, so code that holds
      // only an IMessage gets the same descriptor object.
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ZenlavoConfig() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ZenlavoConfig(ZenlavoConfig other) : this() {
      clientVariant_ = other.clientVariant_;
      // A present VersionNumber is cloned rather than shared, so changing the copy's version
      // leaves the source untouched. Null stays null, which keeps the field absent.
      versionNumber_ = other.versionNumber_ != null ? other.versionNumber_.Clone() : null;
      application_ = other.application_;
      workingDirectory_ = other.workingDirectory_;
      // RepeatedField.Clone builds a new list. HostNameEntry implements IDeepCloneable, so the
      // library clones each entry as well, and adding, removing or editing entries on the copy
      // does not affect the source.
      hostNameOverride_ = other.hostNameOverride_.Clone();
      ipAddressOverride_ = other.ipAddressOverride_.Clone();
      zenlavoRootCaPolicy_ = other.zenlavoRootCaPolicy_;
      zenlavoRootCertPem_ = other.zenlavoRootCertPem_;
      sslRootCertBundlePem_ = other.sslRootCertBundlePem_;
      // The language-code list is cloned into a new list. Its strings are immutable, so the copy
      // and the source can share them.
      supportedLanguageCode_ = other.supportedLanguageCode_.Clone();
      osLanguageCode_ = other.osLanguageCode_;
      isSecondaryCore_ = other.isSecondaryCore_;
      isTresorLoadingDisabled_ = other.isTresorLoadingDisabled_;
      useSecondaryWorkingDirectory_ = other.useSecondaryWorkingDirectory_;
      secondaryWorkingDirectory_ = other.secondaryWorkingDirectory_;
      disableUpdateCheck_ = other.disableUpdateCheck_;
      disableUpdateDownload_ = other.disableUpdateDownload_;
      prefetchTypeAtStart_ = other.prefetchTypeAtStart_;
      maximumRecentsGroupCount_ = other.maximumRecentsGroupCount_;
      maximumRecentsActivityCount_ = other.maximumRecentsActivityCount_;
      maximumRecentsGroupingDelta_ = other.maximumRecentsGroupingDelta_;
      ignoreLocalDeletion_ = other.ignoreLocalDeletion_;
      onlyNewByDefault_ = other.onlyNewByDefault_;
      uploadDespiteSelectiveSync_ = other.uploadDespiteSelectiveSync_;
      enableAutoMount_ = other.enableAutoMount_;
      autoMountRootPath_ = other.autoMountRootPath_;
      excludeRootDirByDefault_ = other.excludeRootDirByDefault_;
      manualFileSystemWatcher_ = other.manualFileSystemWatcher_;
      defaultTresorMountRootPath_ = other.defaultTresorMountRootPath_;
      minimizeSyncDownloadAtStart_ = other.minimizeSyncDownloadAtStart_;
      connectionTypeAtStart_ = other.connectionTypeAtStart_;
      appleKeychainAccessGroup_ = other.appleKeychainAccessGroup_;
      appleKeychainServiceName_ = other.appleKeychainServiceName_;
      sendDebugMessages_ = other.sendDebugMessages_;
      maximumFileCountPerUpload_ = other.maximumFileCountPerUpload_;
      adhocRemainingTimeStartDisplayAfter_ = other.adhocRemainingTimeStartDisplayAfter_;
      adhocRemainingTimeUncertaintyActiveUntil_ = other.adhocRemainingTimeUncertaintyActiveUntil_;
      adhocRemainingTimeUncertaintyFactor_ = other.adhocRemainingTimeUncertaintyFactor_;
      disableContactList_ = other.disableContactList_;
      defaultNetworkChunkSize_ = other.defaultNetworkChunkSize_;
      networkChunkDownloadConcurrency_ = other.networkChunkDownloadConcurrency_;
      maxUnprocessedDownloadNetworkChunk_ = other.maxUnprocessedDownloadNetworkChunk_;
      maxCachedDownloadTokens_ = other.maxCachedDownloadTokens_;
      networkChunkUploadConcurrency_ = other.networkChunkUploadConcurrency_;
      maxPreprocessedUploadNetworkChunk_ = other.maxPreprocessedUploadNetworkChunk_;
      disableNetworkQualityRestrictions_ = other.disableNetworkQualityRestrictions_;
      disableNetworkQualityMetrics_ = other.disableNetworkQualityMetrics_;
      maxNumberOfRecentChanges_ = other.maxNumberOfRecentChanges_;
      disableDirectoryWatchChildrenRefresh_ = other.disableDirectoryWatchChildrenRefresh_;
      ssoRedirectUrl_ = other.ssoRedirectUrl_;
      disableFileRequestLinkSessionRefresh_ = other.disableFileRequestLinkSessionRefresh_;
      disableDocumentSignatureAutoFinalize_ = other.disableDocumentSignatureAutoFinalize_;
      logAllPeerCertificateChains_ = other.logAllPeerCertificateChains_;
      // Same rule as VersionNumber: the metrics sub-message is cloned when present and stays null
      // when absent.
      defaultMetricsInfo_ = other.defaultMetricsInfo_ != null ? other.defaultMetricsInfo_.Clone() : null;
      sendRelPathChangedEvents_ = other.sendRelPathChangedEvents_;
      disableSanitizeStreamEncoders_ = other.disableSanitizeStreamEncoders_;
      driveAutoMountQuiet_ = other.driveAutoMountQuiet_;
      defaultNetworkConnectTimeout_ = other.defaultNetworkConnectTimeout_;
      defaultNetworkInactivityTimeout_ = other.defaultNetworkInactivityTimeout_;
      driveIconPath_ = other.driveIconPath_;
      // The log settings sub-message is cloned when present, so the copy and the source can be
      // changed on their own.
      logSettings_ = other.logSettings_ != null ? other.logSettings_.Clone() : null;
      cbfsDllDirPath_ = other.cbfsDllDirPath_;
      haveEncryptedEmails_ = other.haveEncryptedEmails_;
      forceFingerprintValidation_ = other.forceFingerprintValidation_;
      distrustPbkdf2_ = other.distrustPbkdf2_;
      useHttp20_ = other.useHttp20_;
      disableGetCurrentTime_ = other.disableGetCurrentTime_;
      sniMode_ = other.sniMode_;
      disableLanguageCheck_ = other.disableLanguageCheck_;
      disableNotifications_ = other.disableNotifications_;
      disableExperimentals_ = other.disableExperimentals_;
      disableGamification_ = other.disableGamification_;
      disableLinks_ = other.disableLinks_;
      disableDprk_ = other.disableDprk_;
      autoAckKickedFromSubtresors_ = other.autoAckKickedFromSubtresors_;
      disableNon4096BitRsa_ = other.disableNon4096BitRsa_;
      forceSqliteEncryption_ = other.forceSqliteEncryption_;
      cryptoKeyPregenDelay_ = other.cryptoKeyPregenDelay_;
      showDataRooms_ = other.showDataRooms_;
      showUnresolvableLinks_ = other.showUnresolvableLinks_;
      showDataRoomsOnlyToOwnersAndManagers_ = other.showDataRoomsOnlyToOwnersAndManagers_;
      tresorFolderIconPath_ = other.tresorFolderIconPath_;
      enableNetworkDebugging_ = other.enableNetworkDebugging_;
      cleanupWorkingDirectories_ = other.cleanupWorkingDirectories_;
      dumpSqliteKeys_ = other.dumpSqliteKeys_;
      cloudInfoRefreshInterval_ = other.cloudInfoRefreshInterval_;
      useMemoryServer_ = other.useMemoryServer_;
      deadlockDetectionTypeGraph_ = other.deadlockDetectionTypeGraph_;
      deadlockDetectionInstanceGraph_ = other.deadlockDetectionInstanceGraph_;
      fetchChangesLastDetectedChangeThreshold_ = other.fetchChangesLastDetectedChangeThreshold_;
      noBandwidthLimitSchedulerDefaults_ = other.noBandwidthLimitSchedulerDefaults_;
      forceDebugModeInUserAgent_ = other.forceDebugModeInUserAgent_;
      canUploadDirectoriesToEveryTresorForTesting_ = other.canUploadDirectoriesToEveryTresorForTesting_;
      disableFileVersionLimitCheck_ = other.disableFileVersionLimitCheck_;
      saveDeviceTlsKeyDir_ = other.saveDeviceTlsKeyDir_;
      logAllMessages_ = other.logAllMessages_;
      forceReadOnlyServerMode_ = other.forceReadOnlyServerMode_;
      // Copies the preserved unknown fields as well, so a clone writes the same bytes its source
      // would.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ZenlavoConfig Clone() {
      // Deep copy through the copy constructor above. Calling Clone twice gives two independent
      // objects that are still equal to each other under Equals.
      return new ZenlavoConfig(this);
    }

    /// <summary>Field number for the "ClientVariant" field.</summary>
    public const int ClientVariantFieldNumber = 1;
    /// <summary>
    /// Defaults to an empty string. An empty value is skipped by WriteTo, CalculateSize and
    /// MergeFrom. When set, it is written under tag 10, computed as field 1 shifted left by 3 and
    /// OR-ed with wire type 2 (length-delimited), which is 8 + 2 = 10.
    /// </summary>
    private string clientVariant_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ClientVariant {
      get { return clientVariant_; }
      set {
        // ProtoPreconditions.CheckNotNull throws ArgumentNullException on null. To clear this
        // setting, assign an empty string. Every string setter in this class follows the same
        // rule.
        clientVariant_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "versionNumber" field.</summary>
    public const int VersionNumberFieldNumber = 2;
    /// <summary>
    /// Null means absent. Unlike the strings, this is a reference to a mutable sub-message, so the
    /// getter hands out the live object, and changes made through it show up in this message's
    /// output and equality.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.VersionNumber versionNumber_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.VersionNumber VersionNumber {
      get { return versionNumber_; }
      set {
        // There is no null check here, so assigning null is how the version is cleared. Once null,
        // the field is skipped by WriteTo, CalculateSize and GetHashCode.
        versionNumber_ = value;
      }
    }

    /// <summary>Field number for the "application" field.</summary>
    public const int ApplicationFieldNumber = 3;
    /// <summary>
    /// Field 3 string, written under tag 26 (3 shifted left by 3 is 24, plus wire type 2). An empty
    /// value is never written.
    /// </summary>
    private string application_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Application {
      get { return application_; }
      set {
        application_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "workingDirectory" field.</summary>
    public const int WorkingDirectoryFieldNumber = 4;
    /// <summary>
    /// Field 4 string with tag 34 (32 + 2). Like the other strings, a later non-empty value read
    /// from the wire or merged in replaces the current one.
    /// </summary>
    private string workingDirectory_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string WorkingDirectory {
      get { return workingDirectory_; }
      set {
        workingDirectory_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "HostNameOverride" field.</summary>
    public const int HostNameOverrideFieldNumber = 5;
    /// <summary>
    /// Codec for the repeated host-name entries. Its tag 42 is field 5 shifted left by 3 (40) plus
    /// wire type 2. WriteTo, CalculateSize and AddEntriesFrom all use this codec, so its tag has to
    /// match the case 42 branch of the stream parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.HostNameEntry> _repeated_hostNameOverride_codec
        = pb::FieldCodec.ForMessage(42, global::Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.HostNameEntry.Parser);
    /// <summary>
    /// Readonly list created once per instance. The property below is get-only, so callers can Add,
    /// Remove or Clear entries but cannot swap in a different list. Entry order is kept when
    /// writing and counts in Equals.
    /// </summary>
    private readonly pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.HostNameEntry> hostNameOverride_ = new pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.HostNameEntry>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.HostNameEntry> HostNameOverride {
      // Returns the live list. Changes made through it are part of this message at once.
      get { return hostNameOverride_; }
    }

    /// <summary>Field number for the "IpAddressOverride" field.</summary>
    public const int IpAddressOverrideFieldNumber = 6;
    /// <summary>
    /// Codec for the IP override entries. Its tag 50 is field 6 shifted left by 3 (48) plus wire
    /// type 2, and it matches the case 50 branch of the stream parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.IpAddressEntry> _repeated_ipAddressOverride_codec
        = pb::FieldCodec.ForMessage(50, global::Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.IpAddressEntry.Parser);
    /// <summary>
    /// Readonly repeated list of IpAddressEntry items with the same ownership rules as the
    /// host-name list: it can be changed in place but never replaced.
    /// </summary>
    private readonly pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.IpAddressEntry> ipAddressOverride_ = new pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.IpAddressEntry>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.IpAddressEntry> IpAddressOverride {
      get { return ipAddressOverride_; }
    }

    /// <summary>Field number for the "zenlavoRootCaPolicy" field.</summary>
    public const int ZenlavoRootCaPolicyFieldNumber = 9;
    /// <summary>
    /// The default is Basic, the member with value 0. Basic is never written, so a parsed message
    /// with no tag 72 reads back as Basic. When written, the value goes under tag 72: field 9
    /// shifted left by 3, with wire type 0 (varint).
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.CertificateVerificationPolicy zenlavoRootCaPolicy_ = global::Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.CertificateVerificationPolicy.Basic;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.CertificateVerificationPolicy ZenlavoRootCaPolicy {
      get { return zenlavoRootCaPolicy_; }
      set {
        zenlavoRootCaPolicy_ = value;
      }
    }

    /// <summary>Field number for the "ZenlavoRootCertPem" field.</summary>
    public const int ZenlavoRootCertPemFieldNumber = 10;
    /// <summary>
    /// Field 10 string, tag 82 (80 + 2). An empty value means nothing is written.
    /// </summary>
    private string zenlavoRootCertPem_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ZenlavoRootCertPem {
      get { return zenlavoRootCertPem_; }
      set {
        zenlavoRootCertPem_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "sslRootCertBundlePem" field.</summary>
    public const int SslRootCertBundlePemFieldNumber = 11;
    /// <summary>
    /// Field 11 string, tag 90 (88 + 2). It follows the same empty-means-absent rule as the other
    /// strings.
    /// </summary>
    private string sslRootCertBundlePem_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string SslRootCertBundlePem {
      get { return sslRootCertBundlePem_; }
      set {
        sslRootCertBundlePem_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "SupportedLanguageCode" field.</summary>
    public const int SupportedLanguageCodeFieldNumber = 12;
    /// <summary>
    /// ForString(98) encodes field 12 with wire type 2 (96 + 2). Each list element is written as
    /// its own tag, length and bytes. Strings are never packed, so two codes take two separate
    /// tag-98 records.
    /// </summary>
    private static readonly pb::FieldCodec<string> _repeated_supportedLanguageCode_codec
        = pb::FieldCodec.ForString(98);
    /// <summary>
    /// A repeated string list kept in insertion order. An empty list adds nothing to the output and
    /// nothing to the size.
    /// </summary>
    private readonly pbc::RepeatedField<string> supportedLanguageCode_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<string> SupportedLanguageCode {
      get { return supportedLanguageCode_; }
    }

    /// <summary>Field number for the "OsLanguageCode" field.</summary>
    public const int OsLanguageCodeFieldNumber = 13;
    /// <summary>
    /// Field 13 string, tag 106 (104 + 2).
    /// </summary>
    private string osLanguageCode_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string OsLanguageCode {
      get { return osLanguageCode_; }
      set {
        osLanguageCode_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "isSecondaryCore" field.</summary>
    public const int IsSecondaryCoreFieldNumber = 14;
    /// <summary>
    /// A bool defaults to false, and only true is written: tag 112 (field 14 shifted left by 3,
    /// wire type 0) followed by the single byte 1. A false value costs zero bytes.
    /// </summary>
    private bool isSecondaryCore_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsSecondaryCore {
      get { return isSecondaryCore_; }
      set {
        isSecondaryCore_ = value;
      }
    }

    /// <summary>Field number for the "IsTresorLoadingDisabled" field.</summary>
    public const int IsTresorLoadingDisabledFieldNumber = 15;
    /// <summary>
    /// Field 15 gets tag 120, the largest field number whose tag still fits in one byte, because 15
    /// shifted left by 3 is 120, which is below 128.
    /// </summary>
    private bool isTresorLoadingDisabled_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsTresorLoadingDisabled {
      get { return isTresorLoadingDisabled_; }
      set {
        isTresorLoadingDisabled_ = value;
      }
    }

    /// <summary>Field number for the "UseSecondaryWorkingDirectory" field.</summary>
    public const int UseSecondaryWorkingDirectoryFieldNumber = 16;
    /// <summary>
    /// Field 16 gives tag value 128. That no longer fits in 7 bits, so as a varint it takes two
    /// bytes (128, 1), and CalculateSize charges 2 + 1 bytes when it is true.
    /// </summary>
    private bool useSecondaryWorkingDirectory_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool UseSecondaryWorkingDirectory {
      get { return useSecondaryWorkingDirectory_; }
      set {
        useSecondaryWorkingDirectory_ = value;
      }
    }

    /// <summary>Field number for the "SecondaryWorkingDirectory" field.</summary>
    public const int SecondaryWorkingDirectoryFieldNumber = 17;
    /// <summary>
    /// Field 17 string, tag value 138, which is written as the two bytes (138, 1).
    /// </summary>
    private string secondaryWorkingDirectory_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string SecondaryWorkingDirectory {
      get { return secondaryWorkingDirectory_; }
      set {
        secondaryWorkingDirectory_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "DisableUpdateCheck" field.</summary>
    public const int DisableUpdateCheckFieldNumber = 18;
    /// <summary>
    /// Field 18 bool, tag value 144, written as the two bytes (144, 1).
    /// </summary>
    private bool disableUpdateCheck_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool DisableUpdateCheck {
      get { return disableUpdateCheck_; }
      set {
        disableUpdateCheck_ = value;
      }
    }

    /// <summary>Field number for the "DisableUpdateDownload" field.</summary>
    public const int DisableUpdateDownloadFieldNumber = 19;
    private bool disableUpdateDownload_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool DisableUpdateDownload {
      get { return disableUpdateDownload_; }
      set {
        disableUpdateDownload_ = value;
      }
    }

    /// <summary>Field number for the "PrefetchTypeAtStart" field.</summary>
    public const int PrefetchTypeAtStartFieldNumber = 20;
    /// <summary>
    /// The default is DirectoriesOnly, which has value 0. Manual shares the value 0, so assigning
    /// Manual also leaves the field at its default, and it is neither written nor merged.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.PrefetchType prefetchTypeAtStart_ = global::Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.PrefetchType.DirectoriesOnly;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.PrefetchType PrefetchTypeAtStart {
      get { return prefetchTypeAtStart_; }
      set {
        prefetchTypeAtStart_ = value;
      }
    }

    /// <summary>Field number for the "maximumRecentsGroupCount" field.</summary>
    public const int MaximumRecentsGroupCountFieldNumber = 22;
    /// <summary>
    /// A uint that defaults to 0 and is written as a varint only when non-zero. Its tag is field 22
    /// shifted left by 3, which is 176, written as (176, 1).
    /// </summary>
    private uint maximumRecentsGroupCount_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint MaximumRecentsGroupCount {
      get { return maximumRecentsGroupCount_; }
      set {
        maximumRecentsGroupCount_ = value;
      }
    }

    /// <summary>Field number for the "maximumRecentsActivityCount" field.</summary>
    public const int MaximumRecentsActivityCountFieldNumber = 23;
    /// <summary>
    /// Field 23 uint, tag value 184, written as (184, 1).
    /// </summary>
    private uint maximumRecentsActivityCount_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint MaximumRecentsActivityCount {
      get { return maximumRecentsActivityCount_; }
      set {
        maximumRecentsActivityCount_ = value;
      }
    }

    /// <summary>Field number for the "maximumRecentsGroupingDelta" field.</summary>
    public const int MaximumRecentsGroupingDeltaFieldNumber = 24;
    /// <summary>
    /// The only signed int32 field. Non-negative values take the normal varint size, but any
    /// negative value is sign-extended to 64 bits on the wire and costs 10 payload bytes.
    /// </summary>
    private int maximumRecentsGroupingDelta_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MaximumRecentsGroupingDelta {
      get { return maximumRecentsGroupingDelta_; }
      set {
        maximumRecentsGroupingDelta_ = value;
      }
    }

    /// <summary>Field number for the "IgnoreLocalDeletion" field.</summary>
    public const int IgnoreLocalDeletionFieldNumber = 25;
    /// <summary>
    /// Field 25 bool, tag value 200, written as (200, 1).
    /// </summary>
    private bool ignoreLocalDeletion_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IgnoreLocalDeletion {
      get { return ignoreLocalDeletion_; }
      set {
        ignoreLocalDeletion_ = value;
      }
    }

    /// <summary>Field number for the "OnlyNewByDefault" field.</summary>
    public const int OnlyNewByDefaultFieldNumber = 26;
    private bool onlyNewByDefault_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool OnlyNewByDefault {
      get { return onlyNewByDefault_; }
      set {
        onlyNewByDefault_ = value;
      }
    }

    /// <summary>Field number for the "UploadDespiteSelectiveSync" field.</summary>
    public const int UploadDespiteSelectiveSyncFieldNumber = 27;
    private bool uploadDespiteSelectiveSync_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool UploadDespiteSelectiveSync {
      get { return uploadDespiteSelectiveSync_; }
      set {
        uploadDespiteSelectiveSync_ = value;
      }
    }

    /// <summary>Field number for the "EnableAutoMount" field.</summary>
    public const int EnableAutoMountFieldNumber = 28;
    private bool enableAutoMount_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool EnableAutoMount {
      get { return enableAutoMount_; }
      set {
        enableAutoMount_ = value;
      }
    }

    /// <summary>Field number for the "AutoMountRootPath" field.</summary>
    public const int AutoMountRootPathFieldNumber = 29;
    /// <summary>
    /// Field 29 string, tag value 234 (232 + 2), written as (234, 1).
    /// </summary>
    private string autoMountRootPath_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string AutoMountRootPath {
      get { return autoMountRootPath_; }
      set {
        autoMountRootPath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ExcludeRootDirByDefault" field.</summary>
    public const int ExcludeRootDirByDefaultFieldNumber = 30;
    private bool excludeRootDirByDefault_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool ExcludeRootDirByDefault {
      get { return excludeRootDirByDefault_; }
      set {
        excludeRootDirByDefault_ = value;
      }
    }

    /// <summary>Field number for the "ManualFileSystemWatcher" field.</summary>
    public const int ManualFileSystemWatcherFieldNumber = 31;
    private bool manualFileSystemWatcher_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool ManualFileSystemWatcher {
      get { return manualFileSystemWatcher_; }
      set {
        manualFileSystemWatcher_ = value;
      }
    }

    /// <summary>Field number for the "DefaultTresorMountRootPath" field.</summary>
    public const int DefaultTresorMountRootPathFieldNumber = 32;
    /// <summary>
    /// Field 32 is the first field whose tag needs 2 in the second byte: 32 shifted left by 3, plus
    /// 2, is 258, which is 2 groups of 128 with 2 left over, so the bytes are (130, 2).
    /// </summary>
    private string defaultTresorMountRootPath_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string DefaultTresorMountRootPath {
      get { return defaultTresorMountRootPath_; }
      set {
        defaultTresorMountRootPath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "MinimizeSyncDownloadAtStart" field.</summary>
    public const int MinimizeSyncDownloadAtStartFieldNumber = 33;
    private bool minimizeSyncDownloadAtStart_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool MinimizeSyncDownloadAtStart {
      get { return minimizeSyncDownloadAtStart_; }
      set {
        minimizeSyncDownloadAtStart_ = value;
      }
    }

    /// <summary>Field number for the "connectionTypeAtStart" field.</summary>
    public const int ConnectionTypeAtStartFieldNumber = 34;
    /// <summary>
    /// Defaults to Unknown, which has value 0. When it differs, it is written under tag value 272
    /// (field 34, wire type 0), as the bytes (144, 2).
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.ConnectionType connectionTypeAtStart_ = global::Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.ConnectionType.Unknown;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.ConnectionType ConnectionTypeAtStart {
      get { return connectionTypeAtStart_; }
      set {
        connectionTypeAtStart_ = value;
      }
    }

    /// <summary>Field number for the "AppleKeychainAccessGroup" field.</summary>
    public const int AppleKeychainAccessGroupFieldNumber = 35;
    /// <summary>
    /// Field 35 string, tag value 282, written as (154, 2).
    /// </summary>
    private string appleKeychainAccessGroup_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string AppleKeychainAccessGroup {
      get { return appleKeychainAccessGroup_; }
      set {
        appleKeychainAccessGroup_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "AppleKeychainServiceName" field.</summary>
    public const int AppleKeychainServiceNameFieldNumber = 36;
    private string appleKeychainServiceName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string AppleKeychainServiceName {
      get { return appleKeychainServiceName_; }
      set {
        appleKeychainServiceName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "SendDebugMessages" field.</summary>
    public const int SendDebugMessagesFieldNumber = 37;
    /// <summary>
    /// Defaults to OptionalBool.None. Any other member is written as an enum varint under tag value
    /// 296, the bytes (168, 2). Like the other enums, None is not merged over an existing value.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.Helpers.Types.OptionalBool sendDebugMessages_ = global::Zenlavo.AsyncApi.Messages.Helpers.Types.OptionalBool.None;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.Helpers.Types.OptionalBool SendDebugMessages {
      get { return sendDebugMessages_; }
      set {
        sendDebugMessages_ = value;
      }
    }

    /// <summary>Field number for the "MaximumFileCountPerUpload" field.</summary>
    public const int MaximumFileCountPerUploadFieldNumber = 38;
    /// <summary>
    /// Field 38 uint, tag value 304, written as (176, 2).
    /// </summary>
    private uint maximumFileCountPerUpload_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint MaximumFileCountPerUpload {
      get { return maximumFileCountPerUpload_; }
      set {
        maximumFileCountPerUpload_ = value;
      }
    }

    /// <summary>Field number for the "adhocRemainingTimeStartDisplayAfter" field.</summary>
    public const int AdhocRemainingTimeStartDisplayAfterFieldNumber = 39;
    /// <summary>
    /// Field 39 uint, tag value 312, written as (184, 2).
    /// </summary>
    private uint adhocRemainingTimeStartDisplayAfter_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint AdhocRemainingTimeStartDisplayAfter {
      get { return adhocRemainingTimeStartDisplayAfter_; }
      set {
        adhocRemainingTimeStartDisplayAfter_ = value;
      }
    }

    /// <summary>Field number for the "adhocRemainingTimeUncertaintyActiveUntil" field.</summary>
    public const int AdhocRemainingTimeUncertaintyActiveUntilFieldNumber = 40;
    /// <summary>
    /// A double that goes on the wire as a fixed 8-byte value (wire type 1), not as a varint. Its
    /// tag value is 321, field 40 shifted left by 3 plus 1, written as (193, 2). It is skipped only
    /// when the value equals 0D.
    /// </summary>
    private double adhocRemainingTimeUncertaintyActiveUntil_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double AdhocRemainingTimeUncertaintyActiveUntil {
      get { return adhocRemainingTimeUncertaintyActiveUntil_; }
      set {
        adhocRemainingTimeUncertaintyActiveUntil_ = value;
      }
    }

    /// <summary>Field number for the "adhocRemainingTimeUncertaintyFactor" field.</summary>
    public const int AdhocRemainingTimeUncertaintyFactorFieldNumber = 41;
    /// <summary>
    /// Field 41 double, tag value 329, written as (201, 2). Its payload is always 8 bytes when
    /// written.
    /// </summary>
    private double adhocRemainingTimeUncertaintyFactor_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double AdhocRemainingTimeUncertaintyFactor {
      get { return adhocRemainingTimeUncertaintyFactor_; }
      set {
        adhocRemainingTimeUncertaintyFactor_ = value;
      }
    }

    /// <summary>Field number for the "DisableContactList" field.</summary>
    public const int DisableContactListFieldNumber = 42;
    private bool disableContactList_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool DisableContactList {
      get { return disableContactList_; }
      set {
        disableContactList_ = value;
      }
    }

    /// <summary>Field number for the "defaultNetworkChunkSize" field.</summary>
    public const int DefaultNetworkChunkSizeFieldNumber = 43;
    /// <summary>
    /// A uint written as a varint, so its size grows with the value. For example, 65536 needs 17
    /// bits, which is three 7-bit groups, so the field costs 2 tag bytes plus 3 payload bytes.
    /// </summary>
    private uint defaultNetworkChunkSize_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint DefaultNetworkChunkSize {
      get { return defaultNetworkChunkSize_; }
      set {
        defaultNetworkChunkSize_ = value;
      }
    }

    /// <summary>Field number for the "networkChunkDownloadConcurrency" field.</summary>
    public const int NetworkChunkDownloadConcurrencyFieldNumber = 44;
    /// <summary>
    /// Field 44 uint, tag value 352, written as (224, 2).
    /// </summary>
    private uint networkChunkDownloadConcurrency_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint NetworkChunkDownloadConcurrency {
      get { return networkChunkDownloadConcurrency_; }
      set {
        networkChunkDownloadConcurrency_ = value;
      }
    }

    /// <summary>Field number for the "MaxUnprocessedDownloadNetworkChunk" field.</summary>
    public const int MaxUnprocessedDownloadNetworkChunkFieldNumber = 45;
    private uint maxUnprocessedDownloadNetworkChunk_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint MaxUnprocessedDownloadNetworkChunk {
      get { return maxUnprocessedDownloadNetworkChunk_; }
      set {
        maxUnprocessedDownloadNetworkChunk_ = value;
      }
    }

    /// <summary>Field number for the "MaxCachedDownloadTokens" field.</summary>
    public const int MaxCachedDownloadTokensFieldNumber = 46;
    private uint maxCachedDownloadTokens_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint MaxCachedDownloadTokens {
      get { return maxCachedDownloadTokens_; }
      set {
        maxCachedDownloadTokens_ = value;
      }
    }

    /// <summary>Field number for the "networkChunkUploadConcurrency" field.</summary>
    public const int NetworkChunkUploadConcurrencyFieldNumber = 47;
    /// <summary>
    /// Field 47 uint, tag value 376, written as (248, 2).
    /// </summary>
    private uint networkChunkUploadConcurrency_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint NetworkChunkUploadConcurrency {
      get { return networkChunkUploadConcurrency_; }
      set {
        networkChunkUploadConcurrency_ = value;
      }
    }

    /// <summary>Field number for the "MaxPreprocessedUploadNetworkChunk" field.</summary>
    public const int MaxPreprocessedUploadNetworkChunkFieldNumber = 48;
    /// <summary>
    /// Field 48 is the first field whose tag needs 3 in the second byte: 48 shifted left by 3 is
    /// 384, which is 3 groups of 128, so the bytes are (128, 3).
    /// </summary>
    private uint maxPreprocessedUploadNetworkChunk_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint MaxPreprocessedUploadNetworkChunk {
      get { return maxPreprocessedUploadNetworkChunk_; }
      set {
        maxPreprocessedUploadNetworkChunk_ = value;
      }
    }

    /// <summary>Field number for the "DisableNetworkQualityRestrictions" field.</summary>
    public const int DisableNetworkQualityRestrictionsFieldNumber = 49;
    private bool disableNetworkQualityRestrictions_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool DisableNetworkQualityRestrictions {
      get { return disableNetworkQualityRestrictions_; }
      set {
        disableNetworkQualityRestrictions_ = value;
      }
    }

    /// <summary>Field number for the "DisableNetworkQualityMetrics" field.</summary>
    public const int DisableNetworkQualityMetricsFieldNumber = 50;
    private bool disableNetworkQualityMetrics_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool DisableNetworkQualityMetrics {
      get { return disableNetworkQualityMetrics_; }
      set {
        disableNetworkQualityMetrics_ = value;
      }
    }

    /// <summary>Field number for the "maxNumberOfRecentChanges" field.</summary>
    public const int MaxNumberOfRecentChangesFieldNumber = 51;
    /// <summary>
    /// Field 51 uint, tag value 408, written as (152, 3).
    /// </summary>
    private uint maxNumberOfRecentChanges_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint MaxNumberOfRecentChanges {
      get { return maxNumberOfRecentChanges_; }
      set {
        maxNumberOfRecentChanges_ = value;
      }
    }

    /// <summary>Field number for the "DisableDirectoryWatchChildrenRefresh" field.</summary>
    public const int DisableDirectoryWatchChildrenRefreshFieldNumber = 52;
    private bool disableDirectoryWatchChildrenRefresh_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool DisableDirectoryWatchChildrenRefresh {
      get { return disableDirectoryWatchChildrenRefresh_; }
      set {
        disableDirectoryWatchChildrenRefresh_ = value;
      }
    }

    /// <summary>Field number for the "SsoRedirectUrl" field.</summary>
    public const int SsoRedirectUrlFieldNumber = 53;
    /// <summary>
    /// Field 53 string, tag value 426, written as (170, 3). An empty value means no output.
    /// </summary>
    private string ssoRedirectUrl_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string SsoRedirectUrl {
      get { return ssoRedirectUrl_; }
      set {
        ssoRedirectUrl_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "DisableFileRequestLinkSessionRefresh" field.</summary>
    public const int DisableFileRequestLinkSessionRefreshFieldNumber = 54;
    private bool disableFileRequestLinkSessionRefresh_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool DisableFileRequestLinkSessionRefresh {
      get { return disableFileRequestLinkSessionRefresh_; }
      set {
        disableFileRequestLinkSessionRefresh_ = value;
      }
    }

    /// <summary>Field number for the "DisableDocumentSignatureAutoFinalize" field.</summary>
    public const int DisableDocumentSignatureAutoFinalizeFieldNumber = 55;
    private bool disableDocumentSignatureAutoFinalize_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool DisableDocumentSignatureAutoFinalize {
      get { return disableDocumentSignatureAutoFinalize_; }
      set {
        disableDocumentSignatureAutoFinalize_ = value;
      }
    }

    /// <summary>Field number for the "LogAllPeerCertificateChains" field.</summary>
    public const int LogAllPeerCertificateChainsFieldNumber = 56;
    /// <summary>
    /// A second OptionalBool field, tag value 448 (field 56, wire type 0), written as (192, 3).
    /// None is its default and is not written.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.Helpers.Types.OptionalBool logAllPeerCertificateChains_ = global::Zenlavo.AsyncApi.Messages.Helpers.Types.OptionalBool.None;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.Helpers.Types.OptionalBool LogAllPeerCertificateChains {
      get { return logAllPeerCertificateChains_; }
      set {
        logAllPeerCertificateChains_ = value;
      }
    }

    /// <summary>Field number for the "DefaultMetricsInfo" field.</summary>
    public const int DefaultMetricsInfoFieldNumber = 57;
    /// <summary>
    /// Null means absent. When set, the sub-message is written under tag value 458 (field 57, wire
    /// type 2) with a length prefix. There is no null check, so assigning null clears it.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.MetricsInfo defaultMetricsInfo_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.MetricsInfo DefaultMetricsInfo {
      get { return defaultMetricsInfo_; }
      set {
        defaultMetricsInfo_ = value;
      }
    }

    /// <summary>Field number for the "SendRelPathChangedEvents" field.</summary>
    public const int SendRelPathChangedEventsFieldNumber = 59;
    /// <summary>
    /// Field 59 bool, tag value 472, written as (216, 3). No field in this class uses number 58, so
    /// a field 58 read from the wire lands in the unknown fields.
    /// </summary>
    private bool sendRelPathChangedEvents_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool SendRelPathChangedEvents {
      get { return sendRelPathChangedEvents_; }
      set {
        sendRelPathChangedEvents_ = value;
      }
    }

    /// <summary>Field number for the "DisableSanitizeStreamEncoders" field.</summary>
    public const int DisableSanitizeStreamEncodersFieldNumber = 60;
    private bool disableSanitizeStreamEncoders_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool DisableSanitizeStreamEncoders {
      get { return disableSanitizeStreamEncoders_; }
      set {
        disableSanitizeStreamEncoders_ = value;
      }
    }

    /// <summary>Field number for the "driveAutoMountQuiet" field.</summary>
    public const int DriveAutoMountQuietFieldNumber = 61;
    private bool driveAutoMountQuiet_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool DriveAutoMountQuiet {
      get { return driveAutoMountQuiet_; }
      set {
        driveAutoMountQuiet_ = value;
      }
    }

    /// <summary>Field number for the "defaultNetworkConnectTimeout" field.</summary>
    public const int DefaultNetworkConnectTimeoutFieldNumber = 62;
    /// <summary>
    /// Field 62 uint, tag value 496, written as (240, 3).
    /// </summary>
    private uint defaultNetworkConnectTimeout_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint DefaultNetworkConnectTimeout {
      get { return defaultNetworkConnectTimeout_; }
      set {
        defaultNetworkConnectTimeout_ = value;
      }
    }

    /// <summary>Field number for the "defaultNetworkInactivityTimeout" field.</summary>
    public const int DefaultNetworkInactivityTimeoutFieldNumber = 63;
    private uint defaultNetworkInactivityTimeout_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint DefaultNetworkInactivityTimeout {
      get { return defaultNetworkInactivityTimeout_; }
      set {
        defaultNetworkInactivityTimeout_ = value;
      }
    }

    /// <summary>Field number for the "driveIconPath" field.</summary>
    public const int DriveIconPathFieldNumber = 64;
    /// <summary>
    /// Field 64 string, tag value 514, written as (130, 4).
    /// </summary>
    private string driveIconPath_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string DriveIconPath {
      get { return driveIconPath_; }
      set {
        driveIconPath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "LogSettings" field.</summary>
    public const int LogSettingsFieldNumber = 66;
    /// <summary>
    /// A nullable sub-message, tag value 530 (field 66, wire type 2), written as (146, 4). Null
    /// means absent, and assigning null clears it.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.LogSettings logSettings_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.LogSettings LogSettings {
      get { return logSettings_; }
      set {
        logSettings_ = value;
      }
    }

    /// <summary>Field number for the "CbfsDllDirPath" field.</summary>
    public const int CbfsDllDirPathFieldNumber = 68;
    /// <summary>
    /// Field 68 string, tag value 546, written as (162, 4).
    /// </summary>
    private string cbfsDllDirPath_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string CbfsDllDirPath {
      get { return cbfsDllDirPath_; }
      set {
        cbfsDllDirPath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "HaveEncryptedEmails" field.</summary>
    public const int HaveEncryptedEmailsFieldNumber = 70;
    /// <summary>
    /// Field 70 bool, tag value 560, written as (176, 4). Field numbers 71 to 75 have no case in
    /// the parser, so data under those numbers is kept only as unknown fields.
    /// </summary>
    private bool haveEncryptedEmails_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HaveEncryptedEmails {
      get { return haveEncryptedEmails_; }
      set {
        haveEncryptedEmails_ = value;
      }
    }

    /// <summary>Field number for the "ForceFingerprintValidation" field.</summary>
    public const int ForceFingerprintValidationFieldNumber = 76;
    private bool forceFingerprintValidation_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool ForceFingerprintValidation {
      get { return forceFingerprintValidation_; }
      set {
        forceFingerprintValidation_ = value;
      }
    }

    /// <summary>Field number for the "DistrustPbkdf2" field.</summary>
    public const int DistrustPbkdf2FieldNumber = 77;
    private bool distrustPbkdf2_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool DistrustPbkdf2 {
      get { return distrustPbkdf2_; }
      set {
        distrustPbkdf2_ = value;
      }
    }

    /// <summary>Field number for the "UseHttp20" field.</summary>
    public const int UseHttp20FieldNumber = 78;
    /// <summary>
    /// An OptionalBool under tag value 624 (field 78, wire type 0), written as (240, 4). Its
    /// default None is skipped.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.Helpers.Types.OptionalBool useHttp20_ = global::Zenlavo.AsyncApi.Messages.Helpers.Types.OptionalBool.None;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.Helpers.Types.OptionalBool UseHttp20 {
      get { return useHttp20_; }
      set {
        useHttp20_ = value;
      }
    }

    /// <summary>Field number for the "DisableGetCurrentTime" field.</summary>
    public const int DisableGetCurrentTimeFieldNumber = 79;
    private bool disableGetCurrentTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool DisableGetCurrentTime {
      get { return disableGetCurrentTime_; }
      set {
        disableGetCurrentTime_ = value;
      }
    }

    /// <summary>Field number for the "sniMode" field.</summary>
    public const int SniModeFieldNumber = 80;
    /// <summary>
    /// Field 80 bool, tag value 640, which starts a new second byte: (128, 5).
    /// </summary>
    private bool sniMode_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool SniMode {
      get { return sniMode_; }
      set {
        sniMode_ = value;
      }
    }

    /// <summary>Field number for the "DisableLanguageCheck" field.</summary>
    public const int DisableLanguageCheckFieldNumber = 81;
    private bool disableLanguageCheck_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool DisableLanguageCheck {
      get { return disableLanguageCheck_; }
      set {
        disableLanguageCheck_ = value;
      }
    }

    /// <summary>Field number for the "DisableNotifications" field.</summary>
    public const int DisableNotificationsFieldNumber = 82;
    private bool disableNotifications_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool DisableNotifications {
      get { return disableNotifications_; }
      set {
        disableNotifications_ = value;
      }
    }

    /// <summary>Field number for the "DisableExperimentals" field.</summary>
    public const int DisableExperimentalsFieldNumber = 83;
    private bool disableExperimentals_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool DisableExperimentals {
      get { return disableExperimentals_; }
      set {
        disableExperimentals_ = value;
      }
    }

    /// <summary>Field number for the "DisableGamification" field.</summary>
    public const int DisableGamificationFieldNumber = 84;
    private bool disableGamification_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool DisableGamification {
      get { return disableGamification_; }
      set {
        disableGamification_ = value;
      }
    }

    /// <summary>Field number for the "DisableLinks" field.</summary>
    public const int DisableLinksFieldNumber = 85;
    private bool disableLinks_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool DisableLinks {
      get { return disableLinks_; }
      set {
        disableLinks_ = value;
      }
    }

    /// <summary>Field number for the "DisableDprk" field.</summary>
    public const int DisableDprkFieldNumber = 86;
    /// <summary>
    /// Field 86 bool, tag value 688, written as (176, 5). The next field in this class is 88, so a
    /// field 87 read from the wire is treated as unknown.
    /// </summary>
    private bool disableDprk_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool DisableDprk {
      get { return disableDprk_; }
      set {
        disableDprk_ = value;
      }
    }

    /// <summary>Field number for the "AutoAckKickedFromSubtresors" field.</summary>
    public const int AutoAckKickedFromSubtresorsFieldNumber = 88;
    private bool autoAckKickedFromSubtresors_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool AutoAckKickedFromSubtresors {
      get { return autoAckKickedFromSubtresors_; }
      set {
        autoAckKickedFromSubtresors_ = value;
      }
    }

    /// <summary>Field number for the "DisableNon4096BitRsa" field.</summary>
    public const int DisableNon4096BitRsaFieldNumber = 89;
    private bool disableNon4096BitRsa_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool DisableNon4096BitRsa {
      get { return disableNon4096BitRsa_; }
      set {
        disableNon4096BitRsa_ = value;
      }
    }

    /// <summary>Field number for the "ForceSqliteEncryption" field.</summary>
    public const int ForceSqliteEncryptionFieldNumber = 90;
    private bool forceSqliteEncryption_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool ForceSqliteEncryption {
      get { return forceSqliteEncryption_; }
      set {
        forceSqliteEncryption_ = value;
      }
    }

    /// <summary>Field number for the "cryptoKeyPregenDelay" field.</summary>
    public const int CryptoKeyPregenDelayFieldNumber = 91;
    /// <summary>
    /// Field 91 uint, tag value 728, written as (216, 5).
    /// </summary>
    private uint cryptoKeyPregenDelay_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint CryptoKeyPregenDelay {
      get { return cryptoKeyPregenDelay_; }
      set {
        cryptoKeyPregenDelay_ = value;
      }
    }

    /// <summary>Field number for the "ShowDataRooms" field.</summary>
    public const int ShowDataRoomsFieldNumber = 92;
    private bool showDataRooms_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool ShowDataRooms {
      get { return showDataRooms_; }
      set {
        showDataRooms_ = value;
      }
    }

    /// <summary>Field number for the "ShowUnresolvableLinks" field.</summary>
    public const int ShowUnresolvableLinksFieldNumber = 93;
    private bool showUnresolvableLinks_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool ShowUnresolvableLinks {
      get { return showUnresolvableLinks_; }
      set {
        showUnresolvableLinks_ = value;
      }
    }

    /// <summary>Field number for the "ShowDataRoomsOnlyToOwnersAndManagers" field.</summary>
    public const int ShowDataRoomsOnlyToOwnersAndManagersFieldNumber = 94;
    private bool showDataRoomsOnlyToOwnersAndManagers_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool ShowDataRoomsOnlyToOwnersAndManagers {
      get { return showDataRoomsOnlyToOwnersAndManagers_; }
      set {
        showDataRoomsOnlyToOwnersAndManagers_ = value;
      }
    }

    /// <summary>Field number for the "TresorFolderIconPath" field.</summary>
    public const int TresorFolderIconPathFieldNumber = 95;
    /// <summary>
    /// Field 95 string, tag value 762, written as (250, 5). This is the last field with a two-byte
    /// tag.
    /// </summary>
    private string tresorFolderIconPath_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string TresorFolderIconPath {
      get { return tresorFolderIconPath_; }
      set {
        tresorFolderIconPath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "EnableNetworkDebugging" field.</summary>
    public const int EnableNetworkDebuggingFieldNumber = 20000;
    /// <summary>
    /// Starts a block of field numbers from 20000 up. Here the tag value 160000 (20000 shifted left
    /// by 3) needs three 7-bit groups, so it is written as (128, 226, 9), and CalculateSize charges
    /// 3 tag bytes for every field in this block.
    /// </summary>
    private bool enableNetworkDebugging_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool EnableNetworkDebugging {
      get { return enableNetworkDebugging_; }
      set {
        enableNetworkDebugging_ = value;
      }
    }

    /// <summary>Field number for the "CleanupWorkingDirectories" field.</summary>
    public const int CleanupWorkingDirectoriesFieldNumber = 20002;
    /// <summary>
    /// Field 20002 bool, tag value 160016. Number 20001 has no case in the parser, so data under it
    /// goes to the unknown fields.
    /// </summary>
    private bool cleanupWorkingDirectories_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CleanupWorkingDirectories {
      get { return cleanupWorkingDirectories_; }
      set {
        cleanupWorkingDirectories_ = value;
      }
    }

    /// <summary>Field number for the "DumpSqliteKeys" field.</summary>
    public const int DumpSqliteKeysFieldNumber = 20003;
    private bool dumpSqliteKeys_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool DumpSqliteKeys {
      get { return dumpSqliteKeys_; }
      set {
        dumpSqliteKeys_ = value;
      }
    }

    /// <summary>Field number for the "CloudInfoRefreshInterval" field.</summary>
    public const int CloudInfoRefreshIntervalFieldNumber = 20004;
    /// <summary>
    /// Field 20004 uint, tag value 160032, written as (160, 226, 9) followed by the varint value.
    /// </summary>
    private uint cloudInfoRefreshInterval_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint CloudInfoRefreshInterval {
      get { return cloudInfoRefreshInterval_; }
      set {
        cloudInfoRefreshInterval_ = value;
      }
    }

    /// <summary>Field number for the "UseMemoryServer" field.</summary>
    public const int UseMemoryServerFieldNumber = 20006;
    /// <summary>
    /// Field 20006 bool, tag value 160048. Number 20005 has no case in the parser.
    /// </summary>
    private bool useMemoryServer_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool UseMemoryServer {
      get { return useMemoryServer_; }
      set {
        useMemoryServer_ = value;
      }
    }

    /// <summary>Field number for the "DeadlockDetectionTypeGraph" field.</summary>
    public const int DeadlockDetectionTypeGraphFieldNumber = 20007;
    private bool deadlockDetectionTypeGraph_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool DeadlockDetectionTypeGraph {
      get { return deadlockDetectionTypeGraph_; }
      set {
        deadlockDetectionTypeGraph_ = value;
      }
    }

    /// <summary>Field number for the "DeadlockDetectionInstanceGraph" field.</summary>
    public const int DeadlockDetectionInstanceGraphFieldNumber = 20008;
    private bool deadlockDetectionInstanceGraph_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool DeadlockDetectionInstanceGraph {
      get { return deadlockDetectionInstanceGraph_; }
      set {
        deadlockDetectionInstanceGraph_ = value;
      }
    }

    /// <summary>Field number for the "FetchChangesLastDetectedChangeThreshold" field.</summary>
    public const int FetchChangesLastDetectedChangeThresholdFieldNumber = 20009;
    /// <summary>
    /// Field 20009 uint, tag value 160072, written as (200, 226, 9).
    /// </summary>
    private uint fetchChangesLastDetectedChangeThreshold_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint FetchChangesLastDetectedChangeThreshold {
      get { return fetchChangesLastDetectedChangeThreshold_; }
      set {
        fetchChangesLastDetectedChangeThreshold_ = value;
      }
    }

    /// <summary>Field number for the "NoBandwidthLimitSchedulerDefaults" field.</summary>
    public const int NoBandwidthLimitSchedulerDefaultsFieldNumber = 20010;
    private bool noBandwidthLimitSchedulerDefaults_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool NoBandwidthLimitSchedulerDefaults {
      get { return noBandwidthLimitSchedulerDefaults_; }
      set {
        noBandwidthLimitSchedulerDefaults_ = value;
      }
    }

    /// <summary>Field number for the "ForceDebugModeInUserAgent" field.</summary>
    public const int ForceDebugModeInUserAgentFieldNumber = 20011;
    private bool forceDebugModeInUserAgent_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool ForceDebugModeInUserAgent {
      get { return forceDebugModeInUserAgent_; }
      set {
        forceDebugModeInUserAgent_ = value;
      }
    }

    /// <summary>Field number for the "CanUploadDirectoriesToEveryTresorForTesting" field.</summary>
    public const int CanUploadDirectoriesToEveryTresorForTestingFieldNumber = 20013;
    /// <summary>
    /// Field 20013 bool, tag value 160104. Number 20012 has no case in the parser, so its data goes
    /// to the unknown fields.
    /// </summary>
    private bool canUploadDirectoriesToEveryTresorForTesting_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CanUploadDirectoriesToEveryTresorForTesting {
      get { return canUploadDirectoriesToEveryTresorForTesting_; }
      set {
        canUploadDirectoriesToEveryTresorForTesting_ = value;
      }
    }

    /// <summary>Field number for the "DisableFileVersionLimitCheck" field.</summary>
    public const int DisableFileVersionLimitCheckFieldNumber = 20014;
    private bool disableFileVersionLimitCheck_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool DisableFileVersionLimitCheck {
      get { return disableFileVersionLimitCheck_; }
      set {
        disableFileVersionLimitCheck_ = value;
      }
    }

    /// <summary>Field number for the "SaveDeviceTlsKeyDir" field.</summary>
    public const int SaveDeviceTlsKeyDirFieldNumber = 20015;
    /// <summary>
    /// Field 20015 string. Its tag is 20015 shifted left by 3 (160120) plus wire type 2, which
    /// gives 160122, written as (250, 226, 9).
    /// </summary>
    private string saveDeviceTlsKeyDir_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string SaveDeviceTlsKeyDir {
      get { return saveDeviceTlsKeyDir_; }
      set {
        saveDeviceTlsKeyDir_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "LogAllMessages" field.</summary>
    public const int LogAllMessagesFieldNumber = 20016;
    /// <summary>
    /// Field 20016 bool, tag value 160128. Its low bits roll over, so the bytes are (128, 227, 9).
    /// </summary>
    private bool logAllMessages_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool LogAllMessages {
      get { return logAllMessages_; }
      set {
        logAllMessages_ = value;
      }
    }

    /// <summary>Field number for the "ForceReadOnlyServerMode" field.</summary>
    public const int ForceReadOnlyServerModeFieldNumber = 20017;
    /// <summary>
    /// The highest field number in the class, 20017, with tag value 160136, written as (136, 227,
    /// 9). WriteTo emits it last, before any unknown fields.
    /// </summary>
    private bool forceReadOnlyServerMode_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool ForceReadOnlyServerMode {
      get { return forceReadOnlyServerMode_; }
      set {
        forceReadOnlyServerMode_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // Anything that is not an ZenlavoConfig becomes null through the as-cast and compares
      // unequal.
      return Equals(other as ZenlavoConfig);
    }

    /// <summary>
    /// Compares field by field in declaration order and returns false at the first difference.
    /// Because the checks use values and not presence, a field left at its default and a field set
    /// explicitly to that same value are equal. Unknown fields take part too, so two messages that
    /// differ only in unrecognised bytes are not equal.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ZenlavoConfig other) {
      // A null argument, which is also what the object overload passes for a value of another
      // type, is never equal.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // Same reference: returns true at once and skips the field-by-field walk.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // String != in C# compares by ordinal value, so case and culture both count.
      if (ClientVariant != other.ClientVariant) return false;
      // The static object.Equals returns true when both sides are null, false when exactly one is
      // null, and otherwise calls VersionNumber's own Equals.
      if (!object.Equals(VersionNumber, other.VersionNumber)) return false;
      if (Application != other.Application) return false;
      if (WorkingDirectory != other.WorkingDirectory) return false;
      // RepeatedField equality needs the same count and equal elements in the same order. For
      // example, lists [a, b] and [b, a] are not equal.
      if(!hostNameOverride_.Equals(other.hostNameOverride_)) return false;
      if(!ipAddressOverride_.Equals(other.ipAddressOverride_)) return false;
      if (ZenlavoRootCaPolicy != other.ZenlavoRootCaPolicy) return false;
      if (ZenlavoRootCertPem != other.ZenlavoRootCertPem) return false;
      if (SslRootCertBundlePem != other.SslRootCertBundlePem) return false;
      if(!supportedLanguageCode_.Equals(other.supportedLanguageCode_)) return false;
      if (OsLanguageCode != other.OsLanguageCode) return false;
      if (IsSecondaryCore != other.IsSecondaryCore) return false;
      if (IsTresorLoadingDisabled != other.IsTresorLoadingDisabled) return false;
      if (UseSecondaryWorkingDirectory != other.UseSecondaryWorkingDirectory) return false;
      if (SecondaryWorkingDirectory != other.SecondaryWorkingDirectory) return false;
      if (DisableUpdateCheck != other.DisableUpdateCheck) return false;
      if (DisableUpdateDownload != other.DisableUpdateDownload) return false;
      if (PrefetchTypeAtStart != other.PrefetchTypeAtStart) return false;
      if (MaximumRecentsGroupCount != other.MaximumRecentsGroupCount) return false;
      if (MaximumRecentsActivityCount != other.MaximumRecentsActivityCount) return false;
      if (MaximumRecentsGroupingDelta != other.MaximumRecentsGroupingDelta) return false;
      if (IgnoreLocalDeletion != other.IgnoreLocalDeletion) return false;
      if (OnlyNewByDefault != other.OnlyNewByDefault) return false;
      if (UploadDespiteSelectiveSync != other.UploadDespiteSelectiveSync) return false;
      if (EnableAutoMount != other.EnableAutoMount) return false;
      if (AutoMountRootPath != other.AutoMountRootPath) return false;
      if (ExcludeRootDirByDefault != other.ExcludeRootDirByDefault) return false;
      if (ManualFileSystemWatcher != other.ManualFileSystemWatcher) return false;
      if (DefaultTresorMountRootPath != other.DefaultTresorMountRootPath) return false;
      if (MinimizeSyncDownloadAtStart != other.MinimizeSyncDownloadAtStart) return false;
      if (ConnectionTypeAtStart != other.ConnectionTypeAtStart) return false;
      if (AppleKeychainAccessGroup != other.AppleKeychainAccessGroup) return false;
      if (AppleKeychainServiceName != other.AppleKeychainServiceName) return false;
      if (SendDebugMessages != other.SendDebugMessages) return false;
      if (MaximumFileCountPerUpload != other.MaximumFileCountPerUpload) return false;
      if (AdhocRemainingTimeStartDisplayAfter != other.AdhocRemainingTimeStartDisplayAfter) return false;
      // The bitwise comparer compares the raw 64-bit patterns. So two NaN values with the same
      // bits compare equal, while 0.0 and -0.0, whose bits differ, do not.
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(AdhocRemainingTimeUncertaintyActiveUntil, other.AdhocRemainingTimeUncertaintyActiveUntil)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(AdhocRemainingTimeUncertaintyFactor, other.AdhocRemainingTimeUncertaintyFactor)) return false;
      if (DisableContactList != other.DisableContactList) return false;
      if (DefaultNetworkChunkSize != other.DefaultNetworkChunkSize) return false;
      if (NetworkChunkDownloadConcurrency != other.NetworkChunkDownloadConcurrency) return false;
      if (MaxUnprocessedDownloadNetworkChunk != other.MaxUnprocessedDownloadNetworkChunk) return false;
      if (MaxCachedDownloadTokens != other.MaxCachedDownloadTokens) return false;
      if (NetworkChunkUploadConcurrency != other.NetworkChunkUploadConcurrency) return false;
      if (MaxPreprocessedUploadNetworkChunk != other.MaxPreprocessedUploadNetworkChunk) return false;
      if (DisableNetworkQualityRestrictions != other.DisableNetworkQualityRestrictions) return false;
      if (DisableNetworkQualityMetrics != other.DisableNetworkQualityMetrics) return false;
      if (MaxNumberOfRecentChanges != other.MaxNumberOfRecentChanges) return false;
      if (DisableDirectoryWatchChildrenRefresh != other.DisableDirectoryWatchChildrenRefresh) return false;
      if (SsoRedirectUrl != other.SsoRedirectUrl) return false;
      if (DisableFileRequestLinkSessionRefresh != other.DisableFileRequestLinkSessionRefresh) return false;
      if (DisableDocumentSignatureAutoFinalize != other.DisableDocumentSignatureAutoFinalize) return false;
      if (LogAllPeerCertificateChains != other.LogAllPeerCertificateChains) return false;
      // Same null-aware comparison as VersionNumber, applied to the metrics sub-message.
      if (!object.Equals(DefaultMetricsInfo, other.DefaultMetricsInfo)) return false;
      if (SendRelPathChangedEvents != other.SendRelPathChangedEvents) return false;
      if (DisableSanitizeStreamEncoders != other.DisableSanitizeStreamEncoders) return false;
      if (DriveAutoMountQuiet != other.DriveAutoMountQuiet) return false;
      if (DefaultNetworkConnectTimeout != other.DefaultNetworkConnectTimeout) return false;
      if (DefaultNetworkInactivityTimeout != other.DefaultNetworkInactivityTimeout) return false;
      if (DriveIconPath != other.DriveIconPath) return false;
      if (!object.Equals(LogSettings, other.LogSettings)) return false;
      if (CbfsDllDirPath != other.CbfsDllDirPath) return false;
      if (HaveEncryptedEmails != other.HaveEncryptedEmails) return false;
      if (ForceFingerprintValidation != other.ForceFingerprintValidation) return false;
      if (DistrustPbkdf2 != other.DistrustPbkdf2) return false;
      if (UseHttp20 != other.UseHttp20) return false;
      if (DisableGetCurrentTime != other.DisableGetCurrentTime) return false;
      if (SniMode != other.SniMode) return false;
      if (DisableLanguageCheck != other.DisableLanguageCheck) return false;
      if (DisableNotifications != other.DisableNotifications) return false;
      if (DisableExperimentals != other.DisableExperimentals) return false;
      if (DisableGamification != other.DisableGamification) return false;
      if (DisableLinks != other.DisableLinks) return false;
      if (DisableDprk != other.DisableDprk) return false;
      if (AutoAckKickedFromSubtresors != other.AutoAckKickedFromSubtresors) return false;
      if (DisableNon4096BitRsa != other.DisableNon4096BitRsa) return false;
      if (ForceSqliteEncryption != other.ForceSqliteEncryption) return false;
      if (CryptoKeyPregenDelay != other.CryptoKeyPregenDelay) return false;
      if (ShowDataRooms != other.ShowDataRooms) return false;
      if (ShowUnresolvableLinks != other.ShowUnresolvableLinks) return false;
      if (ShowDataRoomsOnlyToOwnersAndManagers != other.ShowDataRoomsOnlyToOwnersAndManagers) return false;
      if (TresorFolderIconPath != other.TresorFolderIconPath) return false;
      if (EnableNetworkDebugging != other.EnableNetworkDebugging) return false;
      if (CleanupWorkingDirectories != other.CleanupWorkingDirectories) return false;
      if (DumpSqliteKeys != other.DumpSqliteKeys) return false;
      if (CloudInfoRefreshInterval != other.CloudInfoRefreshInterval) return false;
      if (UseMemoryServer != other.UseMemoryServer) return false;
      if (DeadlockDetectionTypeGraph != other.DeadlockDetectionTypeGraph) return false;
      if (DeadlockDetectionInstanceGraph != other.DeadlockDetectionInstanceGraph) return false;
      if (FetchChangesLastDetectedChangeThreshold != other.FetchChangesLastDetectedChangeThreshold) return false;
      if (NoBandwidthLimitSchedulerDefaults != other.NoBandwidthLimitSchedulerDefaults) return false;
      if (ForceDebugModeInUserAgent != other.ForceDebugModeInUserAgent) return false;
      if (CanUploadDirectoriesToEveryTresorForTesting != other.CanUploadDirectoriesToEveryTresorForTesting) return false;
      if (DisableFileVersionLimitCheck != other.DisableFileVersionLimitCheck) return false;
      if (SaveDeviceTlsKeyDir != other.SaveDeviceTlsKeyDir) return false;
      if (LogAllMessages != other.LogAllMessages) return false;
      if (ForceReadOnlyServerMode != other.ForceReadOnlyServerMode) return false;
      // Two-argument Equals resolves to the static object.Equals here: both sets null counts as
      // equal, and exactly one null counts as unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Starts from 1 and XORs in the hash of each field that differs from its default, so a message
    /// with every field at its default and no unknown fields hashes to 1. The same default tests as
    /// WriteTo keep this consistent with Equals, because equal messages mix in the same set of
    /// values.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // The seed is 1 rather than 0. XOR is order-independent, so the seed only fixes the hash of
      // the all-default message.
      int hash = 1;
      // Strings are mixed in only when non-empty, so an empty string adds nothing.
      if (ClientVariant.Length != 0) hash ^= ClientVariant.GetHashCode();
      // Tests the field rather than the property, and only a present sub-message contributes its
      // own hash.
      if (versionNumber_ != null) hash ^= VersionNumber.GetHashCode();
      if (Application.Length != 0) hash ^= Application.GetHashCode();
      if (WorkingDirectory.Length != 0) hash ^= WorkingDirectory.GetHashCode();
      // Repeated lists are always mixed in, even when empty. Their hash comes from their elements.
      hash ^= hostNameOverride_.GetHashCode();
      hash ^= ipAddressOverride_.GetHashCode();
      if (ZenlavoRootCaPolicy != global::Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.CertificateVerificationPolicy.Basic) hash ^= ZenlavoRootCaPolicy.GetHashCode();
      if (ZenlavoRootCertPem.Length != 0) hash ^= ZenlavoRootCertPem.GetHashCode();
      if (SslRootCertBundlePem.Length != 0) hash ^= SslRootCertBundlePem.GetHashCode();
      hash ^= supportedLanguageCode_.GetHashCode();
      if (OsLanguageCode.Length != 0) hash ^= OsLanguageCode.GetHashCode();
      // bool.GetHashCode is 1 for true. Because XOR cancels pairs, setting two of these flags to
      // true gives 1 ^ 1 ^ 1 = 1, the same hash as the all-default message. That is only a
      // collision: Equals still tells the two apart.
      if (IsSecondaryCore != false) hash ^= IsSecondaryCore.GetHashCode();
      if (IsTresorLoadingDisabled != false) hash ^= IsTresorLoadingDisabled.GetHashCode();
      if (UseSecondaryWorkingDirectory != false) hash ^= UseSecondaryWorkingDirectory.GetHashCode();
      if (SecondaryWorkingDirectory.Length != 0) hash ^= SecondaryWorkingDirectory.GetHashCode();
      if (DisableUpdateCheck != false) hash ^= DisableUpdateCheck.GetHashCode();
      if (DisableUpdateDownload != false) hash ^= DisableUpdateDownload.GetHashCode();
      if (PrefetchTypeAtStart != global::Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.PrefetchType.DirectoriesOnly) hash ^= PrefetchTypeAtStart.GetHashCode();
      if (MaximumRecentsGroupCount != 0) hash ^= MaximumRecentsGroupCount.GetHashCode();
      if (MaximumRecentsActivityCount != 0) hash ^= MaximumRecentsActivityCount.GetHashCode();
      if (MaximumRecentsGroupingDelta != 0) hash ^= MaximumRecentsGroupingDelta.GetHashCode();
      if (IgnoreLocalDeletion != false) hash ^= IgnoreLocalDeletion.GetHashCode();
      if (OnlyNewByDefault != false) hash ^= OnlyNewByDefault.GetHashCode();
      if (UploadDespiteSelectiveSync != false) hash ^= UploadDespiteSelectiveSync.GetHashCode();
      if (EnableAutoMount != false) hash ^= EnableAutoMount.GetHashCode();
      if (AutoMountRootPath.Length != 0) hash ^= AutoMountRootPath.GetHashCode();
      if (ExcludeRootDirByDefault != false) hash ^= ExcludeRootDirByDefault.GetHashCode();
      if (ManualFileSystemWatcher != false) hash ^= ManualFileSystemWatcher.GetHashCode();
      if (DefaultTresorMountRootPath.Length != 0) hash ^= DefaultTresorMountRootPath.GetHashCode();
      if (MinimizeSyncDownloadAtStart != false) hash ^= MinimizeSyncDownloadAtStart.GetHashCode();
      if (ConnectionTypeAtStart != global::Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.ConnectionType.Unknown) hash ^= ConnectionTypeAtStart.GetHashCode();
      if (AppleKeychainAccessGroup.Length != 0) hash ^= AppleKeychainAccessGroup.GetHashCode();
      if (AppleKeychainServiceName.Length != 0) hash ^= AppleKeychainServiceName.GetHashCode();
      if (SendDebugMessages != global::Zenlavo.AsyncApi.Messages.Helpers.Types.OptionalBool.None) hash ^= SendDebugMessages.GetHashCode();
      if (MaximumFileCountPerUpload != 0) hash ^= MaximumFileCountPerUpload.GetHashCode();
      if (AdhocRemainingTimeStartDisplayAfter != 0) hash ^= AdhocRemainingTimeStartDisplayAfter.GetHashCode();
      // Uses the bitwise comparer's hash so that it agrees with the bitwise Equals above.
      if (AdhocRemainingTimeUncertaintyActiveUntil != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(AdhocRemainingTimeUncertaintyActiveUntil);
      if (AdhocRemainingTimeUncertaintyFactor != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(AdhocRemainingTimeUncertaintyFactor);
      if (DisableContactList != false) hash ^= DisableContactList.GetHashCode();
      if (DefaultNetworkChunkSize != 0) hash ^= DefaultNetworkChunkSize.GetHashCode();
      if (NetworkChunkDownloadConcurrency != 0) hash ^= NetworkChunkDownloadConcurrency.GetHashCode();
      if (MaxUnprocessedDownloadNetworkChunk != 0) hash ^= MaxUnprocessedDownloadNetworkChunk.GetHashCode();
      if (MaxCachedDownloadTokens != 0) hash ^= MaxCachedDownloadTokens.GetHashCode();
      if (NetworkChunkUploadConcurrency != 0) hash ^= NetworkChunkUploadConcurrency.GetHashCode();
      if (MaxPreprocessedUploadNetworkChunk != 0) hash ^= MaxPreprocessedUploadNetworkChunk.GetHashCode();
      if (DisableNetworkQualityRestrictions != false) hash ^= DisableNetworkQualityRestrictions.GetHashCode();
      if (DisableNetworkQualityMetrics != false) hash ^= DisableNetworkQualityMetrics.GetHashCode();
      if (MaxNumberOfRecentChanges != 0) hash ^= MaxNumberOfRecentChanges.GetHashCode();
      if (DisableDirectoryWatchChildrenRefresh != false) hash ^= DisableDirectoryWatchChildrenRefresh.GetHashCode();
      if (SsoRedirectUrl.Length != 0) hash ^= SsoRedirectUrl.GetHashCode();
      if (DisableFileRequestLinkSessionRefresh != false) hash ^= DisableFileRequestLinkSessionRefresh.GetHashCode();
      if (DisableDocumentSignatureAutoFinalize != false) hash ^= DisableDocumentSignatureAutoFinalize.GetHashCode();
      if (LogAllPeerCertificateChains != global::Zenlavo.AsyncApi.Messages.Helpers.Types.OptionalBool.None) hash ^= LogAllPeerCertificateChains.GetHashCode();
      if (defaultMetricsInfo_ != null) hash ^= DefaultMetricsInfo.GetHashCode();
      if (SendRelPathChangedEvents != false) hash ^= SendRelPathChangedEvents.GetHashCode();
      if (DisableSanitizeStreamEncoders != false) hash ^= DisableSanitizeStreamEncoders.GetHashCode();
      if (DriveAutoMountQuiet != false) hash ^= DriveAutoMountQuiet.GetHashCode();
      if (DefaultNetworkConnectTimeout != 0) hash ^= DefaultNetworkConnectTimeout.GetHashCode();
      if (DefaultNetworkInactivityTimeout != 0) hash ^= DefaultNetworkInactivityTimeout.GetHashCode();
      if (DriveIconPath.Length != 0) hash ^= DriveIconPath.GetHashCode();
      if (logSettings_ != null) hash ^= LogSettings.GetHashCode();
      if (CbfsDllDirPath.Length != 0) hash ^= CbfsDllDirPath.GetHashCode();
      if (HaveEncryptedEmails != false) hash ^= HaveEncryptedEmails.GetHashCode();
      if (ForceFingerprintValidation != false) hash ^= ForceFingerprintValidation.GetHashCode();
      if (DistrustPbkdf2 != false) hash ^= DistrustPbkdf2.GetHashCode();
      if (UseHttp20 != global::Zenlavo.AsyncApi.Messages.Helpers.Types.OptionalBool.None) hash ^= UseHttp20.GetHashCode();
      if (DisableGetCurrentTime != false) hash ^= DisableGetCurrentTime.GetHashCode();
      if (SniMode != false) hash ^= SniMode.GetHashCode();
      if (DisableLanguageCheck != false) hash ^= DisableLanguageCheck.GetHashCode();
      if (DisableNotifications != false) hash ^= DisableNotifications.GetHashCode();
      if (DisableExperimentals != false) hash ^= DisableExperimentals.GetHashCode();
      if (DisableGamification != false) hash ^= DisableGamification.GetHashCode();
      if (DisableLinks != false) hash ^= DisableLinks.GetHashCode();
      if (DisableDprk != false) hash ^= DisableDprk.GetHashCode();
      if (AutoAckKickedFromSubtresors != false) hash ^= AutoAckKickedFromSubtresors.GetHashCode();
      if (DisableNon4096BitRsa != false) hash ^= DisableNon4096BitRsa.GetHashCode();
      if (ForceSqliteEncryption != false) hash ^= ForceSqliteEncryption.GetHashCode();
      if (CryptoKeyPregenDelay != 0) hash ^= CryptoKeyPregenDelay.GetHashCode();
      if (ShowDataRooms != false) hash ^= ShowDataRooms.GetHashCode();
      if (ShowUnresolvableLinks != false) hash ^= ShowUnresolvableLinks.GetHashCode();
      if (ShowDataRoomsOnlyToOwnersAndManagers != false) hash ^= ShowDataRoomsOnlyToOwnersAndManagers.GetHashCode();
      if (TresorFolderIconPath.Length != 0) hash ^= TresorFolderIconPath.GetHashCode();
      if (EnableNetworkDebugging != false) hash ^= EnableNetworkDebugging.GetHashCode();
      if (CleanupWorkingDirectories != false) hash ^= CleanupWorkingDirectories.GetHashCode();
      if (DumpSqliteKeys != false) hash ^= DumpSqliteKeys.GetHashCode();
      if (CloudInfoRefreshInterval != 0) hash ^= CloudInfoRefreshInterval.GetHashCode();
      if (UseMemoryServer != false) hash ^= UseMemoryServer.GetHashCode();
      if (DeadlockDetectionTypeGraph != false) hash ^= DeadlockDetectionTypeGraph.GetHashCode();
      if (DeadlockDetectionInstanceGraph != false) hash ^= DeadlockDetectionInstanceGraph.GetHashCode();
      if (FetchChangesLastDetectedChangeThreshold != 0) hash ^= FetchChangesLastDetectedChangeThreshold.GetHashCode();
      if (NoBandwidthLimitSchedulerDefaults != false) hash ^= NoBandwidthLimitSchedulerDefaults.GetHashCode();
      if (ForceDebugModeInUserAgent != false) hash ^= ForceDebugModeInUserAgent.GetHashCode();
      if (CanUploadDirectoriesToEveryTresorForTesting != false) hash ^= CanUploadDirectoriesToEveryTresorForTesting.GetHashCode();
      if (DisableFileVersionLimitCheck != false) hash ^= DisableFileVersionLimitCheck.GetHashCode();
      if (SaveDeviceTlsKeyDir.Length != 0) hash ^= SaveDeviceTlsKeyDir.GetHashCode();
      if (LogAllMessages != false) hash ^= LogAllMessages.GetHashCode();
      if (ForceReadOnlyServerMode != false) hash ^= ForceReadOnlyServerMode.GetHashCode();
      // Unknown fields take part only when some were kept, matching how Equals compares them.
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Returns the message as JSON text, built with the field names from the descriptor above,
      // for logs and debugging. This text is not the binary wire form.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes the present fields in ascending field-number order and then appends any unknown
    /// fields. Each guard here must match the one in CalculateSize, because the library sizes
    /// buffers and length prefixes from CalculateSize before calling this. A guard changed in only
    /// one of the two methods corrupts the output.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (ClientVariant.Length != 0) {
        // WriteRawTag emits the tag bytes as given, with no encoding at runtime. Here 10 is the
        // one-byte tag of field 1, wire type 2, and WriteString follows it with the UTF-8 length
        // and bytes.
        output.WriteRawTag(10);
        output.WriteString(ClientVariant);
      }
      if (versionNumber_ != null) {
        output.WriteRawTag(18);
        // WriteMessage writes the sub-message's size as a varint and then its fields, so a reader
        // can find where the embedded message ends.
        output.WriteMessage(VersionNumber);
      }
      if (Application.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(Application);
      }
      if (WorkingDirectory.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(WorkingDirectory);
      }
      // Writes one tag-42 record per entry, in list order. An empty list writes nothing.
      hostNameOverride_.WriteTo(output, _repeated_hostNameOverride_codec);
      ipAddressOverride_.WriteTo(output, _repeated_ipAddressOverride_codec);
      if (ZenlavoRootCaPolicy != global::Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.CertificateVerificationPolicy.Basic) {
        output.WriteRawTag(72);
        // The enum is written as the varint of its integer value. For example, ZenlavoExtensions
        // is written as the payload byte 2 after tag 72.
        output.WriteEnum((int) ZenlavoRootCaPolicy);
      }
      if (ZenlavoRootCertPem.Length != 0) {
        output.WriteRawTag(82);
        output.WriteString(ZenlavoRootCertPem);
      }
      if (SslRootCertBundlePem.Length != 0) {
        output.WriteRawTag(90);
        output.WriteString(SslRootCertBundlePem);
      }
      // Each language code goes out as its own tag 98 record with a length and bytes.
      supportedLanguageCode_.WriteTo(output, _repeated_supportedLanguageCode_codec);
      if (OsLanguageCode.Length != 0) {
        output.WriteRawTag(106);
        output.WriteString(OsLanguageCode);
      }
      if (IsSecondaryCore != false) {
        output.WriteRawTag(112);
        // WriteBool writes the byte 1 here. The guard above already rules out false.
        output.WriteBool(IsSecondaryCore);
      }
      if (IsTresorLoadingDisabled != false) {
        output.WriteRawTag(120);
        output.WriteBool(IsTresorLoadingDisabled);
      }
      if (UseSecondaryWorkingDirectory != false) {
        // The two bytes are the varint for tag value 128: the low 7 bits are 0, with the
        // continuation bit set, giving 128, and the remaining value is 1.
        output.WriteRawTag(128, 1);
        output.WriteBool(UseSecondaryWorkingDirectory);
      }
      if (SecondaryWorkingDirectory.Length != 0) {
        output.WriteRawTag(138, 1);
        output.WriteString(SecondaryWorkingDirectory);
      }
      if (DisableUpdateCheck != false) {
        output.WriteRawTag(144, 1);
        output.WriteBool(DisableUpdateCheck);
      }
      if (DisableUpdateDownload != false) {
        output.WriteRawTag(152, 1);
        output.WriteBool(DisableUpdateDownload);
      }
      if (PrefetchTypeAtStart != global::Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.PrefetchType.DirectoriesOnly) {
        output.WriteRawTag(160, 1);
        // The prefetch enum is written only when it differs from DirectoriesOnly, and therefore
        // also from Manual, which shares the value 0.
        output.WriteEnum((int) PrefetchTypeAtStart);
      }
      if (MaximumRecentsGroupCount != 0) {
        output.WriteRawTag(176, 1);
        output.WriteUInt32(MaximumRecentsGroupCount);
      }
      if (MaximumRecentsActivityCount != 0) {
        output.WriteRawTag(184, 1);
        output.WriteUInt32(MaximumRecentsActivityCount);
      }
      if (MaximumRecentsGroupingDelta != 0) {
        output.WriteRawTag(192, 1);
        // WriteInt32 sign-extends negative values. For example, -1 goes out as ten varint bytes,
        // which CalculateSize counts through ComputeInt32Size.
        output.WriteInt32(MaximumRecentsGroupingDelta);
      }
      if (IgnoreLocalDeletion != false) {
        output.WriteRawTag(200, 1);
        output.WriteBool(IgnoreLocalDeletion);
      }
      if (OnlyNewByDefault != false) {
        output.WriteRawTag(208, 1);
        output.WriteBool(OnlyNewByDefault);
      }
      if (UploadDespiteSelectiveSync != false) {
        output.WriteRawTag(216, 1);
        output.WriteBool(UploadDespiteSelectiveSync);
      }
      if (EnableAutoMount != false) {
        output.WriteRawTag(224, 1);
        output.WriteBool(EnableAutoMount);
      }
      if (AutoMountRootPath.Length != 0) {
        output.WriteRawTag(234, 1);
        output.WriteString(AutoMountRootPath);
      }
      if (ExcludeRootDirByDefault != false) {
        output.WriteRawTag(240, 1);
        output.WriteBool(ExcludeRootDirByDefault);
      }
      if (ManualFileSystemWatcher != false) {
        output.WriteRawTag(248, 1);
        output.WriteBool(ManualFileSystemWatcher);
      }
      if (DefaultTresorMountRootPath.Length != 0) {
        // The tag value 258 for field 32 splits into a low group of 2, written with the
        // continuation bit as 130, and a high group of 2.
        output.WriteRawTag(130, 2);
        output.WriteString(DefaultTresorMountRootPath);
      }
      if (MinimizeSyncDownloadAtStart != false) {
        output.WriteRawTag(136, 2);
        output.WriteBool(MinimizeSyncDownloadAtStart);
      }
      if (ConnectionTypeAtStart != global::Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.ConnectionType.Unknown) {
        output.WriteRawTag(144, 2);
        output.WriteEnum((int) ConnectionTypeAtStart);
      }
      if (AppleKeychainAccessGroup.Length != 0) {
        output.WriteRawTag(154, 2);
        output.WriteString(AppleKeychainAccessGroup);
      }
      if (AppleKeychainServiceName.Length != 0) {
        output.WriteRawTag(162, 2);
        output.WriteString(AppleKeychainServiceName);
      }
      if (SendDebugMessages != global::Zenlavo.AsyncApi.Messages.Helpers.Types.OptionalBool.None) {
        output.WriteRawTag(168, 2);
        output.WriteEnum((int) SendDebugMessages);
      }
      if (MaximumFileCountPerUpload != 0) {
        output.WriteRawTag(176, 2);
        output.WriteUInt32(MaximumFileCountPerUpload);
      }
      if (AdhocRemainingTimeStartDisplayAfter != 0) {
        output.WriteRawTag(184, 2);
        output.WriteUInt32(AdhocRemainingTimeStartDisplayAfter);
      }
      if (AdhocRemainingTimeUncertaintyActiveUntil != 0D) {
        // Writes the double as 8 little-endian bytes, the fixed 64-bit wire type. The tag value
        // 321 already marks it as wire type 1.
        output.WriteRawTag(193, 2);
        output.WriteDouble(AdhocRemainingTimeUncertaintyActiveUntil);
      }
      if (AdhocRemainingTimeUncertaintyFactor != 0D) {
        output.WriteRawTag(201, 2);
        output.WriteDouble(AdhocRemainingTimeUncertaintyFactor);
      }
      if (DisableContactList != false) {
        output.WriteRawTag(208, 2);
        output.WriteBool(DisableContactList);
      }
      if (DefaultNetworkChunkSize != 0) {
        output.WriteRawTag(216, 2);
        output.WriteUInt32(DefaultNetworkChunkSize);
      }
      if (NetworkChunkDownloadConcurrency != 0) {
        output.WriteRawTag(224, 2);
        output.WriteUInt32(NetworkChunkDownloadConcurrency);
      }
      if (MaxUnprocessedDownloadNetworkChunk != 0) {
        output.WriteRawTag(232, 2);
        output.WriteUInt32(MaxUnprocessedDownloadNetworkChunk);
      }
      if (MaxCachedDownloadTokens != 0) {
        output.WriteRawTag(240, 2);
        output.WriteUInt32(MaxCachedDownloadTokens);
      }
      if (NetworkChunkUploadConcurrency != 0) {
        output.WriteRawTag(248, 2);
        output.WriteUInt32(NetworkChunkUploadConcurrency);
      }
      if (MaxPreprocessedUploadNetworkChunk != 0) {
        output.WriteRawTag(128, 3);
        output.WriteUInt32(MaxPreprocessedUploadNetworkChunk);
      }
      if (DisableNetworkQualityRestrictions != false) {
        output.WriteRawTag(136, 3);
        output.WriteBool(DisableNetworkQualityRestrictions);
      }
      if (DisableNetworkQualityMetrics != false) {
        output.WriteRawTag(144, 3);
        output.WriteBool(DisableNetworkQualityMetrics);
      }
      if (MaxNumberOfRecentChanges != 0) {
        output.WriteRawTag(152, 3);
        output.WriteUInt32(MaxNumberOfRecentChanges);
      }
      if (DisableDirectoryWatchChildrenRefresh != false) {
        output.WriteRawTag(160, 3);
        output.WriteBool(DisableDirectoryWatchChildrenRefresh);
      }
      if (SsoRedirectUrl.Length != 0) {
        output.WriteRawTag(170, 3);
        output.WriteString(SsoRedirectUrl);
      }
      if (DisableFileRequestLinkSessionRefresh != false) {
        output.WriteRawTag(176, 3);
        output.WriteBool(DisableFileRequestLinkSessionRefresh);
      }
      if (DisableDocumentSignatureAutoFinalize != false) {
        output.WriteRawTag(184, 3);
        output.WriteBool(DisableDocumentSignatureAutoFinalize);
      }
      if (LogAllPeerCertificateChains != global::Zenlavo.AsyncApi.Messages.Helpers.Types.OptionalBool.None) {
        output.WriteRawTag(192, 3);
        output.WriteEnum((int) LogAllPeerCertificateChains);
      }
      if (defaultMetricsInfo_ != null) {
        output.WriteRawTag(202, 3);
        // Writes the metrics sub-message with a length prefix under tag value 458, only while it
        // is non-null.
        output.WriteMessage(DefaultMetricsInfo);
      }
      if (SendRelPathChangedEvents != false) {
        output.WriteRawTag(216, 3);
        output.WriteBool(SendRelPathChangedEvents);
      }
      if (DisableSanitizeStreamEncoders != false) {
        output.WriteRawTag(224, 3);
        output.WriteBool(DisableSanitizeStreamEncoders);
      }
      if (DriveAutoMountQuiet != false) {
        output.WriteRawTag(232, 3);
        output.WriteBool(DriveAutoMountQuiet);
      }
      if (DefaultNetworkConnectTimeout != 0) {
        output.WriteRawTag(240, 3);
        output.WriteUInt32(DefaultNetworkConnectTimeout);
      }
      if (DefaultNetworkInactivityTimeout != 0) {
        output.WriteRawTag(248, 3);
        output.WriteUInt32(DefaultNetworkInactivityTimeout);
      }
      if (DriveIconPath.Length != 0) {
        output.WriteRawTag(130, 4);
        output.WriteString(DriveIconPath);
      }
      if (logSettings_ != null) {
        output.WriteRawTag(146, 4);
        // Length-prefixed log settings sub-message under tag value 530.
        output.WriteMessage(LogSettings);
      }
      if (CbfsDllDirPath.Length != 0) {
        output.WriteRawTag(162, 4);
        output.WriteString(CbfsDllDirPath);
      }
      if (HaveEncryptedEmails != false) {
        output.WriteRawTag(176, 4);
        output.WriteBool(HaveEncryptedEmails);
      }
      if (ForceFingerprintValidation != false) {
        output.WriteRawTag(224, 4);
        output.WriteBool(ForceFingerprintValidation);
      }
      if (DistrustPbkdf2 != false) {
        output.WriteRawTag(232, 4);
        output.WriteBool(DistrustPbkdf2);
      }
      if (UseHttp20 != global::Zenlavo.AsyncApi.Messages.Helpers.Types.OptionalBool.None) {
        output.WriteRawTag(240, 4);
        output.WriteEnum((int) UseHttp20);
      }
      if (DisableGetCurrentTime != false) {
        output.WriteRawTag(248, 4);
        output.WriteBool(DisableGetCurrentTime);
      }
      if (SniMode != false) {
        output.WriteRawTag(128, 5);
        output.WriteBool(SniMode);
      }
      if (DisableLanguageCheck != false) {
        output.WriteRawTag(136, 5);
        output.WriteBool(DisableLanguageCheck);
      }
      if (DisableNotifications != false) {
        output.WriteRawTag(144, 5);
        output.WriteBool(DisableNotifications);
      }
      if (DisableExperimentals != false) {
        output.WriteRawTag(152, 5);
        output.WriteBool(DisableExperimentals);
      }
      if (DisableGamification != false) {
        output.WriteRawTag(160, 5);
        output.WriteBool(DisableGamification);
      }
      if (DisableLinks != false) {
        output.WriteRawTag(168, 5);
        output.WriteBool(DisableLinks);
      }
      if (DisableDprk != false) {
        output.WriteRawTag(176, 5);
        output.WriteBool(DisableDprk);
      }
      if (AutoAckKickedFromSubtresors != false) {
        output.WriteRawTag(192, 5);
        output.WriteBool(AutoAckKickedFromSubtresors);
      }
      if (DisableNon4096BitRsa != false) {
        output.WriteRawTag(200, 5);
        output.WriteBool(DisableNon4096BitRsa);
      }
      if (ForceSqliteEncryption != false) {
        output.WriteRawTag(208, 5);
        output.WriteBool(ForceSqliteEncryption);
      }
      if (CryptoKeyPregenDelay != 0) {
        output.WriteRawTag(216, 5);
        output.WriteUInt32(CryptoKeyPregenDelay);
      }
      if (ShowDataRooms != false) {
        output.WriteRawTag(224, 5);
        output.WriteBool(ShowDataRooms);
      }
      if (ShowUnresolvableLinks != false) {
        output.WriteRawTag(232, 5);
        output.WriteBool(ShowUnresolvableLinks);
      }
      if (ShowDataRoomsOnlyToOwnersAndManagers != false) {
        output.WriteRawTag(240, 5);
        output.WriteBool(ShowDataRoomsOnlyToOwnersAndManagers);
      }
      if (TresorFolderIconPath.Length != 0) {
        output.WriteRawTag(250, 5);
        output.WriteString(TresorFolderIconPath);
      }
      if (EnableNetworkDebugging != false) {
        // The three tag bytes encode 160000: 160000 is 1250 times 128 with nothing left over, so
        // the first byte is 0 plus the continuation bit, which is 128. Then 1250 is 9 times 128
        // plus 98, which gives 98 plus 128, or 226, and finally 9.
        output.WriteRawTag(128, 226, 9);
        output.WriteBool(EnableNetworkDebugging);
      }
      if (CleanupWorkingDirectories != false) {
        output.WriteRawTag(144, 226, 9);
        output.WriteBool(CleanupWorkingDirectories);
      }
      if (DumpSqliteKeys != false) {
        output.WriteRawTag(152, 226, 9);
        output.WriteBool(DumpSqliteKeys);
      }
      if (CloudInfoRefreshInterval != 0) {
        output.WriteRawTag(160, 226, 9);
        output.WriteUInt32(CloudInfoRefreshInterval);
      }
      if (UseMemoryServer != false) {
        output.WriteRawTag(176, 226, 9);
        output.WriteBool(UseMemoryServer);
      }
      if (DeadlockDetectionTypeGraph != false) {
        output.WriteRawTag(184, 226, 9);
        output.WriteBool(DeadlockDetectionTypeGraph);
      }
      if (DeadlockDetectionInstanceGraph != false) {
        output.WriteRawTag(192, 226, 9);
        output.WriteBool(DeadlockDetectionInstanceGraph);
      }
      if (FetchChangesLastDetectedChangeThreshold != 0) {
        output.WriteRawTag(200, 226, 9);
        output.WriteUInt32(FetchChangesLastDetectedChangeThreshold);
      }
      if (NoBandwidthLimitSchedulerDefaults != false) {
        output.WriteRawTag(208, 226, 9);
        output.WriteBool(NoBandwidthLimitSchedulerDefaults);
      }
      if (ForceDebugModeInUserAgent != false) {
        output.WriteRawTag(216, 226, 9);
        output.WriteBool(ForceDebugModeInUserAgent);
      }
      if (CanUploadDirectoriesToEveryTresorForTesting != false) {
        output.WriteRawTag(232, 226, 9);
        output.WriteBool(CanUploadDirectoriesToEveryTresorForTesting);
      }
      if (DisableFileVersionLimitCheck != false) {
        output.WriteRawTag(240, 226, 9);
        output.WriteBool(DisableFileVersionLimitCheck);
      }
      if (SaveDeviceTlsKeyDir.Length != 0) {
        output.WriteRawTag(250, 226, 9);
        output.WriteString(SaveDeviceTlsKeyDir);
      }
      if (LogAllMessages != false) {
        // Tag value 160128 leaves 0 in the low group, so the first byte is 128. 1251 is 9 times
        // 128 plus 99, so the second byte is 99 plus 128, which is 227.
        output.WriteRawTag(128, 227, 9);
        output.WriteBool(LogAllMessages);
      }
      if (ForceReadOnlyServerMode != false) {
        output.WriteRawTag(136, 227, 9);
        output.WriteBool(ForceReadOnlyServerMode);
      }
      if (_unknownFields != null) {
        // Unknown fields always go last, after every known field, whatever position they had in
        // the input they were read from.
        _unknownFields.WriteTo(output);
      }
    }

    /// <summary>
    /// Adds up tag bytes plus payload bytes for each present field, under exactly the guards
    /// WriteTo uses, and then adds the unknown fields. The tag cost is 1 byte for fields 1 to 15, 2
    /// bytes for 16 to 95 and 3 bytes for the 20000 block. Bools cost one payload byte and doubles
    /// eight.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (ClientVariant.Length != 0) {
        // ComputeStringSize counts the UTF-8 byte length plus the varint length prefix. For
        // example, "abc" costs 1 + 3 = 4, so with the one-byte tag the field adds 5.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ClientVariant);
      }
      if (versionNumber_ != null) {
        // ComputeMessageSize counts the sub-message's own CalculateSize plus the varint of that
        // size, which matches what WriteMessage emits.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(VersionNumber);
      }
      if (Application.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Application);
      }
      if (WorkingDirectory.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(WorkingDirectory);
      }
      // The list adds, for each entry, the one-byte tag 42 plus that entry's length-prefixed size.
      size += hostNameOverride_.CalculateSize(_repeated_hostNameOverride_codec);
      size += ipAddressOverride_.CalculateSize(_repeated_ipAddressOverride_codec);
      if (ZenlavoRootCaPolicy != global::Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.CertificateVerificationPolicy.Basic) {
        // ComputeEnumSize is the varint size of the integer value. Every member of this enum is
        // below 128, so the payload is 1 byte and the field costs 2 in total.
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) ZenlavoRootCaPolicy);
      }
      if (ZenlavoRootCertPem.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ZenlavoRootCertPem);
      }
      if (SslRootCertBundlePem.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(SslRootCertBundlePem);
      }
      // Each language code adds 1 tag byte plus its length-prefixed string size. For example, "en"
      // adds 1 + 1 + 2 = 4.
      size += supportedLanguageCode_.CalculateSize(_repeated_supportedLanguageCode_codec);
      if (OsLanguageCode.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(OsLanguageCode);
      }
      if (IsSecondaryCore != false) {
        // A one-byte tag plus one payload byte. WriteTo only ever writes the value true, which is
        // encoded as 1.
        size += 1 + 1;
      }
      if (IsTresorLoadingDisabled != false) {
        size += 1 + 1;
      }
      if (UseSecondaryWorkingDirectory != false) {
        // Two tag bytes, because field 16's tag value 128 needs two varint bytes, plus one payload
        // byte.
        size += 2 + 1;
      }
      if (SecondaryWorkingDirectory.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(SecondaryWorkingDirectory);
      }
      if (DisableUpdateCheck != false) {
        size += 2 + 1;
      }
      if (DisableUpdateDownload != false) {
        size += 2 + 1;
      }
      if (PrefetchTypeAtStart != global::Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.PrefetchType.DirectoriesOnly) {
        size += 2 + pb::CodedOutputStream.ComputeEnumSize((int) PrefetchTypeAtStart);
      }
      if (MaximumRecentsGroupCount != 0) {
        // ComputeUInt32Size is 1 byte for values 1 to 127 and 2 bytes for 128 to 16383. For
        // example, 200 makes this field cost 2 + 2 = 4 bytes.
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(MaximumRecentsGroupCount);
      }
      if (MaximumRecentsActivityCount != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(MaximumRecentsActivityCount);
      }
      if (MaximumRecentsGroupingDelta != 0) {
        // ComputeInt32Size returns 10 for any negative value, matching the sign extension in
        // WriteInt32. So -1 costs 2 + 10 = 12 bytes in total.
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(MaximumRecentsGroupingDelta);
      }
      if (IgnoreLocalDeletion != false) {
        size += 2 + 1;
      }
      if (OnlyNewByDefault != false) {
        size += 2 + 1;
      }
      if (UploadDespiteSelectiveSync != false) {
        size += 2 + 1;
      }
      if (EnableAutoMount != false) {
        size += 2 + 1;
      }
      if (AutoMountRootPath.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(AutoMountRootPath);
      }
      if (ExcludeRootDirByDefault != false) {
        size += 2 + 1;
      }
      if (ManualFileSystemWatcher != false) {
        size += 2 + 1;
      }
      if (DefaultTresorMountRootPath.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(DefaultTresorMountRootPath);
      }
      if (MinimizeSyncDownloadAtStart != false) {
        size += 2 + 1;
      }
      if (ConnectionTypeAtStart != global::Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.ConnectionType.Unknown) {
        size += 2 + pb::CodedOutputStream.ComputeEnumSize((int) ConnectionTypeAtStart);
      }
      if (AppleKeychainAccessGroup.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(AppleKeychainAccessGroup);
      }
      if (AppleKeychainServiceName.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(AppleKeychainServiceName);
      }
      if (SendDebugMessages != global::Zenlavo.AsyncApi.Messages.Helpers.Types.OptionalBool.None) {
        size += 2 + pb::CodedOutputStream.ComputeEnumSize((int) SendDebugMessages);
      }
      if (MaximumFileCountPerUpload != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(MaximumFileCountPerUpload);
      }
      if (AdhocRemainingTimeStartDisplayAfter != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(AdhocRemainingTimeStartDisplayAfter);
      }
      if (AdhocRemainingTimeUncertaintyActiveUntil != 0D) {
        // Two tag bytes plus the fixed 8-byte double, with no varint involved.
        size += 2 + 8;
      }
      if (AdhocRemainingTimeUncertaintyFactor != 0D) {
        size += 2 + 8;
      }
      if (DisableContactList != false) {
        size += 2 + 1;
      }
      if (DefaultNetworkChunkSize != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(DefaultNetworkChunkSize);
      }
      if (NetworkChunkDownloadConcurrency != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(NetworkChunkDownloadConcurrency);
      }
      if (MaxUnprocessedDownloadNetworkChunk != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(MaxUnprocessedDownloadNetworkChunk);
      }
      if (MaxCachedDownloadTokens != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(MaxCachedDownloadTokens);
      }
      if (NetworkChunkUploadConcurrency != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(NetworkChunkUploadConcurrency);
      }
      if (MaxPreprocessedUploadNetworkChunk != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(MaxPreprocessedUploadNetworkChunk);
      }
      if (DisableNetworkQualityRestrictions != false) {
        size += 2 + 1;
      }
      if (DisableNetworkQualityMetrics != false) {
        size += 2 + 1;
      }
      if (MaxNumberOfRecentChanges != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(MaxNumberOfRecentChanges);
      }
      if (DisableDirectoryWatchChildrenRefresh != false) {
        size += 2 + 1;
      }
      if (SsoRedirectUrl.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(SsoRedirectUrl);
      }
      if (DisableFileRequestLinkSessionRefresh != false) {
        size += 2 + 1;
      }
      if (DisableDocumentSignatureAutoFinalize != false) {
        size += 2 + 1;
      }
      if (LogAllPeerCertificateChains != global::Zenlavo.AsyncApi.Messages.Helpers.Types.OptionalBool.None) {
        size += 2 + pb::CodedOutputStream.ComputeEnumSize((int) LogAllPeerCertificateChains);
      }
      if (defaultMetricsInfo_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(DefaultMetricsInfo);
      }
      if (SendRelPathChangedEvents != false) {
        size += 2 + 1;
      }
      if (DisableSanitizeStreamEncoders != false) {
        size += 2 + 1;
      }
      if (DriveAutoMountQuiet != false) {
        size += 2 + 1;
      }
      if (DefaultNetworkConnectTimeout != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(DefaultNetworkConnectTimeout);
      }
      if (DefaultNetworkInactivityTimeout != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(DefaultNetworkInactivityTimeout);
      }
      if (DriveIconPath.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(DriveIconPath);
      }
      if (logSettings_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(LogSettings);
      }
      if (CbfsDllDirPath.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(CbfsDllDirPath);
      }
      if (HaveEncryptedEmails != false) {
        size += 2 + 1;
      }
      if (ForceFingerprintValidation != false) {
        size += 2 + 1;
      }
      if (DistrustPbkdf2 != false) {
        size += 2 + 1;
      }
      if (UseHttp20 != global::Zenlavo.AsyncApi.Messages.Helpers.Types.OptionalBool.None) {
        size += 2 + pb::CodedOutputStream.ComputeEnumSize((int) UseHttp20);
      }
      if (DisableGetCurrentTime != false) {
        size += 2 + 1;
      }
      if (SniMode != false) {
        size += 2 + 1;
      }
      if (DisableLanguageCheck != false) {
        size += 2 + 1;
      }
      if (DisableNotifications != false) {
        size += 2 + 1;
      }
      if (DisableExperimentals != false) {
        size += 2 + 1;
      }
      if (DisableGamification != false) {
        size += 2 + 1;
      }
      if (DisableLinks != false) {
        size += 2 + 1;
      }
      if (DisableDprk != false) {
        size += 2 + 1;
      }
      if (AutoAckKickedFromSubtresors != false) {
        size += 2 + 1;
      }
      if (DisableNon4096BitRsa != false) {
        size += 2 + 1;
      }
      if (ForceSqliteEncryption != false) {
        size += 2 + 1;
      }
      if (CryptoKeyPregenDelay != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(CryptoKeyPregenDelay);
      }
      if (ShowDataRooms != false) {
        size += 2 + 1;
      }
      if (ShowUnresolvableLinks != false) {
        size += 2 + 1;
      }
      if (ShowDataRoomsOnlyToOwnersAndManagers != false) {
        size += 2 + 1;
      }
      if (TresorFolderIconPath.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(TresorFolderIconPath);
      }
      if (EnableNetworkDebugging != false) {
        // The 20000 block pays three tag bytes, matching the three bytes given to WriteRawTag
        // above.
        size += 3 + 1;
      }
      if (CleanupWorkingDirectories != false) {
        size += 3 + 1;
      }
      if (DumpSqliteKeys != false) {
        size += 3 + 1;
      }
      if (CloudInfoRefreshInterval != 0) {
        size += 3 + pb::CodedOutputStream.ComputeUInt32Size(CloudInfoRefreshInterval);
      }
      if (UseMemoryServer != false) {
        size += 3 + 1;
      }
      if (DeadlockDetectionTypeGraph != false) {
        size += 3 + 1;
      }
      if (DeadlockDetectionInstanceGraph != false) {
        size += 3 + 1;
      }
      if (FetchChangesLastDetectedChangeThreshold != 0) {
        size += 3 + pb::CodedOutputStream.ComputeUInt32Size(FetchChangesLastDetectedChangeThreshold);
      }
      if (NoBandwidthLimitSchedulerDefaults != false) {
        size += 3 + 1;
      }
      if (ForceDebugModeInUserAgent != false) {
        size += 3 + 1;
      }
      if (CanUploadDirectoriesToEveryTresorForTesting != false) {
        size += 3 + 1;
      }
      if (DisableFileVersionLimitCheck != false) {
        size += 3 + 1;
      }
      if (SaveDeviceTlsKeyDir.Length != 0) {
        // Three tag bytes plus the length-prefixed UTF-8 size of the directory string.
        size += 3 + pb::CodedOutputStream.ComputeStringSize(SaveDeviceTlsKeyDir);
      }
      if (LogAllMessages != false) {
        size += 3 + 1;
      }
      if (ForceReadOnlyServerMode != false) {
        size += 3 + 1;
      }
      if (_unknownFields != null) {
        // Unknown fields report the bytes they will write, tags included.
        size += _unknownFields.CalculateSize();
      }
      // The returned total is what a length prefix in front of this message holds when it is
      // embedded in another message.
      return size;
    }

    /// <summary>
    /// Overlays another instance onto this one. A null argument does nothing. Scalars and strings
    /// are copied only when the source value is non-default, so a default in the source can never
    /// clear a value here. For example, if this has IsSecondaryCore true and the source has false,
    /// it stays true. Sub-messages merge recursively, lists append and unknown fields combine.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ZenlavoConfig other) {
      if (other == null) {
        return;
      }
      if (other.ClientVariant.Length != 0) {
        // Goes through the setter, and the source's non-empty check means the null check there
        // cannot fail.
        ClientVariant = other.ClientVariant;
      }
      if (other.versionNumber_ != null) {
        // Creates an empty VersionNumber only when this side has none. A present one is merged
        // into rather than replaced, so its fields that the source leaves at defaults survive.
        if (versionNumber_ == null) {
          VersionNumber = new global::Zenlavo.AsyncApi.Messages.VersionNumber();
        }
        // Merges field by field inside the sub-message, following VersionNumber's own MergeFrom
        // rules.
        VersionNumber.MergeFrom(other.VersionNumber);
      }
      if (other.Application.Length != 0) {
        Application = other.Application;
      }
      if (other.WorkingDirectory.Length != 0) {
        WorkingDirectory = other.WorkingDirectory;
      }
      // Appends rather than replaces. Merging a source with one entry into a message with two
      // leaves three, and merging the same source twice duplicates its entries.
      hostNameOverride_.Add(other.hostNameOverride_);
      ipAddressOverride_.Add(other.ipAddressOverride_);
      // An enum is copied only when the source is not at Basic. So there is no merge that resets
      // this field to Basic. To do that, assign it directly.
      if (other.ZenlavoRootCaPolicy != global::Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.CertificateVerificationPolicy.Basic) {
        ZenlavoRootCaPolicy = other.ZenlavoRootCaPolicy;
      }
      if (other.ZenlavoRootCertPem.Length != 0) {
        ZenlavoRootCertPem = other.ZenlavoRootCertPem;
      }
      if (other.SslRootCertBundlePem.Length != 0) {
        SslRootCertBundlePem = other.SslRootCertBundlePem;
      }
      // Appends the source's language codes after the current ones. No duplicate check is made.
      supportedLanguageCode_.Add(other.supportedLanguageCode_);
      if (other.OsLanguageCode.Length != 0) {
        OsLanguageCode = other.OsLanguageCode;
      }
      if (other.IsSecondaryCore != false) {
        IsSecondaryCore = other.IsSecondaryCore;
      }
      if (other.IsTresorLoadingDisabled != false) {
        IsTresorLoadingDisabled = other.IsTresorLoadingDisabled;
      }
      if (other.UseSecondaryWorkingDirectory != false) {
        UseSecondaryWorkingDirectory = other.UseSecondaryWorkingDirectory;
      }
      if (other.SecondaryWorkingDirectory.Length != 0) {
        SecondaryWorkingDirectory = other.SecondaryWorkingDirectory;
      }
      if (other.DisableUpdateCheck != false) {
        DisableUpdateCheck = other.DisableUpdateCheck;
      }
      if (other.DisableUpdateDownload != false) {
        DisableUpdateDownload = other.DisableUpdateDownload;
      }
      if (other.PrefetchTypeAtStart != global::Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.PrefetchType.DirectoriesOnly) {
        // Skipped when the source holds DirectoriesOnly or Manual, because both have value 0.
        PrefetchTypeAtStart = other.PrefetchTypeAtStart;
      }
      if (other.MaximumRecentsGroupCount != 0) {
        MaximumRecentsGroupCount = other.MaximumRecentsGroupCount;
      }
      if (other.MaximumRecentsActivityCount != 0) {
        MaximumRecentsActivityCount = other.MaximumRecentsActivityCount;
      }
      if (other.MaximumRecentsGroupingDelta != 0) {
        MaximumRecentsGroupingDelta = other.MaximumRecentsGroupingDelta;
      }
      if (other.IgnoreLocalDeletion != false) {
        IgnoreLocalDeletion = other.IgnoreLocalDeletion;
      }
      if (other.OnlyNewByDefault != false) {
        OnlyNewByDefault = other.OnlyNewByDefault;
      }
      if (other.UploadDespiteSelectiveSync != false) {
        UploadDespiteSelectiveSync = other.UploadDespiteSelectiveSync;
      }
      if (other.EnableAutoMount != false) {
        EnableAutoMount = other.EnableAutoMount;
      }
      if (other.AutoMountRootPath.Length != 0) {
        AutoMountRootPath = other.AutoMountRootPath;
      }
      if (other.ExcludeRootDirByDefault != false) {
        ExcludeRootDirByDefault = other.ExcludeRootDirByDefault;
      }
      if (other.ManualFileSystemWatcher != false) {
        ManualFileSystemWatcher = other.ManualFileSystemWatcher;
      }
      if (other.DefaultTresorMountRootPath.Length != 0) {
        DefaultTresorMountRootPath = other.DefaultTresorMountRootPath;
      }
      if (other.MinimizeSyncDownloadAtStart != false) {
        MinimizeSyncDownloadAtStart = other.MinimizeSyncDownloadAtStart;
      }
      if (other.ConnectionTypeAtStart != global::Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.ConnectionType.Unknown) {
        ConnectionTypeAtStart = other.ConnectionTypeAtStart;
      }
      if (other.AppleKeychainAccessGroup.Length != 0) {
        AppleKeychainAccessGroup = other.AppleKeychainAccessGroup;
      }
      if (other.AppleKeychainServiceName.Length != 0) {
        AppleKeychainServiceName = other.AppleKeychainServiceName;
      }
      if (other.SendDebugMessages != global::Zenlavo.AsyncApi.Messages.Helpers.Types.OptionalBool.None) {
        SendDebugMessages = other.SendDebugMessages;
      }
      if (other.MaximumFileCountPerUpload != 0) {
        MaximumFileCountPerUpload = other.MaximumFileCountPerUpload;
      }
      if (other.AdhocRemainingTimeStartDisplayAfter != 0) {
        AdhocRemainingTimeStartDisplayAfter = other.AdhocRemainingTimeStartDisplayAfter;
      }
      if (other.AdhocRemainingTimeUncertaintyActiveUntil != 0D) {
        // A double is copied when it is not equal to 0D. A source value of -0.0 also equals 0D
        // here, so it leaves the current value unchanged.
        AdhocRemainingTimeUncertaintyActiveUntil = other.AdhocRemainingTimeUncertaintyActiveUntil;
      }
      if (other.AdhocRemainingTimeUncertaintyFactor != 0D) {
        AdhocRemainingTimeUncertaintyFactor = other.AdhocRemainingTimeUncertaintyFactor;
      }
      if (other.DisableContactList != false) {
        DisableContactList = other.DisableContactList;
      }
      if (other.DefaultNetworkChunkSize != 0) {
        DefaultNetworkChunkSize = other.DefaultNetworkChunkSize;
      }
      if (other.NetworkChunkDownloadConcurrency != 0) {
        NetworkChunkDownloadConcurrency = other.NetworkChunkDownloadConcurrency;
      }
      if (other.MaxUnprocessedDownloadNetworkChunk != 0) {
        MaxUnprocessedDownloadNetworkChunk = other.MaxUnprocessedDownloadNetworkChunk;
      }
      if (other.MaxCachedDownloadTokens != 0) {
        MaxCachedDownloadTokens = other.MaxCachedDownloadTokens;
      }
      if (other.NetworkChunkUploadConcurrency != 0) {
        NetworkChunkUploadConcurrency = other.NetworkChunkUploadConcurrency;
      }
      if (other.MaxPreprocessedUploadNetworkChunk != 0) {
        MaxPreprocessedUploadNetworkChunk = other.MaxPreprocessedUploadNetworkChunk;
      }
      if (other.DisableNetworkQualityRestrictions != false) {
        DisableNetworkQualityRestrictions = other.DisableNetworkQualityRestrictions;
      }
      if (other.DisableNetworkQualityMetrics != false) {
        DisableNetworkQualityMetrics = other.DisableNetworkQualityMetrics;
      }
      if (other.MaxNumberOfRecentChanges != 0) {
        MaxNumberOfRecentChanges = other.MaxNumberOfRecentChanges;
      }
      if (other.DisableDirectoryWatchChildrenRefresh != false) {
        DisableDirectoryWatchChildrenRefresh = other.DisableDirectoryWatchChildrenRefresh;
      }
      if (other.SsoRedirectUrl.Length != 0) {
        SsoRedirectUrl = other.SsoRedirectUrl;
      }
      if (other.DisableFileRequestLinkSessionRefresh != false) {
        DisableFileRequestLinkSessionRefresh = other.DisableFileRequestLinkSessionRefresh;
      }
      if (other.DisableDocumentSignatureAutoFinalize != false) {
        DisableDocumentSignatureAutoFinalize = other.DisableDocumentSignatureAutoFinalize;
      }
      if (other.LogAllPeerCertificateChains != global::Zenlavo.AsyncApi.Messages.Helpers.Types.OptionalBool.None) {
        LogAllPeerCertificateChains = other.LogAllPeerCertificateChains;
      }
      // Same create-then-merge pattern as VersionNumber, so existing metrics fields survive unless
      // the source sets them.
      if (other.defaultMetricsInfo_ != null) {
        if (defaultMetricsInfo_ == null) {
          DefaultMetricsInfo = new global::Zenlavo.AsyncApi.Messages.MetricsInfo();
        }
        DefaultMetricsInfo.MergeFrom(other.DefaultMetricsInfo);
      }
      if (other.SendRelPathChangedEvents != false) {
        SendRelPathChangedEvents = other.SendRelPathChangedEvents;
      }
      if (other.DisableSanitizeStreamEncoders != false) {
        DisableSanitizeStreamEncoders = other.DisableSanitizeStreamEncoders;
      }
      if (other.DriveAutoMountQuiet != false) {
        DriveAutoMountQuiet = other.DriveAutoMountQuiet;
      }
      if (other.DefaultNetworkConnectTimeout != 0) {
        DefaultNetworkConnectTimeout = other.DefaultNetworkConnectTimeout;
      }
      if (other.DefaultNetworkInactivityTimeout != 0) {
        DefaultNetworkInactivityTimeout = other.DefaultNetworkInactivityTimeout;
      }
      if (other.DriveIconPath.Length != 0) {
        DriveIconPath = other.DriveIconPath;
      }
      // Log settings are merged into the existing sub-message, or into a new empty one when this
      // side has none.
      if (other.logSettings_ != null) {
        if (logSettings_ == null) {
          LogSettings = new global::Zenlavo.AsyncApi.Messages.LogSettings();
        }
        LogSettings.MergeFrom(other.LogSettings);
      }
      if (other.CbfsDllDirPath.Length != 0) {
        CbfsDllDirPath = other.CbfsDllDirPath;
      }
      if (other.HaveEncryptedEmails != false) {
        HaveEncryptedEmails = other.HaveEncryptedEmails;
      }
      if (other.ForceFingerprintValidation != false) {
        ForceFingerprintValidation = other.ForceFingerprintValidation;
      }
      if (other.DistrustPbkdf2 != false) {
        DistrustPbkdf2 = other.DistrustPbkdf2;
      }
      if (other.UseHttp20 != global::Zenlavo.AsyncApi.Messages.Helpers.Types.OptionalBool.None) {
        UseHttp20 = other.UseHttp20;
      }
      if (other.DisableGetCurrentTime != false) {
        DisableGetCurrentTime = other.DisableGetCurrentTime;
      }
      if (other.SniMode != false) {
        SniMode = other.SniMode;
      }
      if (other.DisableLanguageCheck != false) {
        DisableLanguageCheck = other.DisableLanguageCheck;
      }
      if (other.DisableNotifications != false) {
        DisableNotifications = other.DisableNotifications;
      }
      if (other.DisableExperimentals != false) {
        DisableExperimentals = other.DisableExperimentals;
      }
      if (other.DisableGamification != false) {
        DisableGamification = other.DisableGamification;
      }
      if (other.DisableLinks != false) {
        DisableLinks = other.DisableLinks;
      }
      if (other.DisableDprk != false) {
        DisableDprk = other.DisableDprk;
      }
      if (other.AutoAckKickedFromSubtresors != false) {
        AutoAckKickedFromSubtresors = other.AutoAckKickedFromSubtresors;
      }
      if (other.DisableNon4096BitRsa != false) {
        DisableNon4096BitRsa = other.DisableNon4096BitRsa;
      }
      if (other.ForceSqliteEncryption != false) {
        ForceSqliteEncryption = other.ForceSqliteEncryption;
      }
      if (other.CryptoKeyPregenDelay != 0) {
        CryptoKeyPregenDelay = other.CryptoKeyPregenDelay;
      }
      if (other.ShowDataRooms != false) {
        ShowDataRooms = other.ShowDataRooms;
      }
      if (other.ShowUnresolvableLinks != false) {
        ShowUnresolvableLinks = other.ShowUnresolvableLinks;
      }
      if (other.ShowDataRoomsOnlyToOwnersAndManagers != false) {
        ShowDataRoomsOnlyToOwnersAndManagers = other.ShowDataRoomsOnlyToOwnersAndManagers;
      }
      if (other.TresorFolderIconPath.Length != 0) {
        TresorFolderIconPath = other.TresorFolderIconPath;
      }
      if (other.EnableNetworkDebugging != false) {
        EnableNetworkDebugging = other.EnableNetworkDebugging;
      }
      if (other.CleanupWorkingDirectories != false) {
        CleanupWorkingDirectories = other.CleanupWorkingDirectories;
      }
      if (other.DumpSqliteKeys != false) {
        DumpSqliteKeys = other.DumpSqliteKeys;
      }
      if (other.CloudInfoRefreshInterval != 0) {
        CloudInfoRefreshInterval = other.CloudInfoRefreshInterval;
      }
      if (other.UseMemoryServer != false) {
        UseMemoryServer = other.UseMemoryServer;
      }
      if (other.DeadlockDetectionTypeGraph != false) {
        DeadlockDetectionTypeGraph = other.DeadlockDetectionTypeGraph;
      }
      if (other.DeadlockDetectionInstanceGraph != false) {
        DeadlockDetectionInstanceGraph = other.DeadlockDetectionInstanceGraph;
      }
      if (other.FetchChangesLastDetectedChangeThreshold != 0) {
        FetchChangesLastDetectedChangeThreshold = other.FetchChangesLastDetectedChangeThreshold;
      }
      if (other.NoBandwidthLimitSchedulerDefaults != false) {
        NoBandwidthLimitSchedulerDefaults = other.NoBandwidthLimitSchedulerDefaults;
      }
      if (other.ForceDebugModeInUserAgent != false) {
        ForceDebugModeInUserAgent = other.ForceDebugModeInUserAgent;
      }
      if (other.CanUploadDirectoriesToEveryTresorForTesting != false) {
        CanUploadDirectoriesToEveryTresorForTesting = other.CanUploadDirectoriesToEveryTresorForTesting;
      }
      if (other.DisableFileVersionLimitCheck != false) {
        DisableFileVersionLimitCheck = other.DisableFileVersionLimitCheck;
      }
      if (other.SaveDeviceTlsKeyDir.Length != 0) {
        SaveDeviceTlsKeyDir = other.SaveDeviceTlsKeyDir;
      }
      if (other.LogAllMessages != false) {
        LogAllMessages = other.LogAllMessages;
      }
      if (other.ForceReadOnlyServerMode != false) {
        ForceReadOnlyServerMode = other.ForceReadOnlyServerMode;
      }
      // Adds the source's unknown fields to this message's own set, creating that set when it is
      // null, so both sets of unrecognised bytes are written later.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Reads tag after tag until ReadTag returns 0, which happens at the end of the input or at the
    /// end of the current embedded message. Each case matches the full tag, meaning the field
    /// number and the wire type. A known field number that arrives with a different wire type, such
    /// as field 1 as a varint (tag 8), falls to the default branch and is kept as an unknown field.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // MergeFieldFrom reads the value according to the wire type in the tag and stores it.
            // When the unknown set is null, it creates one and returns that, which is why the
            // result is assigned back.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            // A field that appears more than once ends up with the value read last, because each
            // read simply calls the setter again.
            ClientVariant = input.ReadString();
            break;
          }
          case 18: {
            // For a sub-message the rule differs from strings: a second occurrence is merged into
            // the instance the first one created, not put in its place.
            if (versionNumber_ == null) {
              VersionNumber = new global::Zenlavo.AsyncApi.Messages.VersionNumber();
            }
            // ReadMessage reads the length prefix, limits the stream to that many bytes and then
            // calls the sub-message's own MergeFrom.
            input.ReadMessage(VersionNumber);
            break;
          }
          case 26: {
            Application = input.ReadString();
            break;
          }
          case 34: {
            WorkingDirectory = input.ReadString();
            break;
          }
          case 42: {
            // Adds one entry for each tag-42 record, so entries spread through the input end up in
            // the list in input order.
            hostNameOverride_.AddEntriesFrom(input, _repeated_hostNameOverride_codec);
            break;
          }
          case 50: {
            ipAddressOverride_.AddEntriesFrom(input, _repeated_ipAddressOverride_codec);
            break;
          }
          case 72: {
            // ReadEnum returns the raw integer and the cast does not check it. For example, a
            // value of 7 from the wire is kept as (CertificateVerificationPolicy)7, which none of
            // the named members match.
            ZenlavoRootCaPolicy = (global::Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.CertificateVerificationPolicy) input.ReadEnum();
            break;
          }
          case 82: {
            ZenlavoRootCertPem = input.ReadString();
            break;
          }
          case 90: {
            SslRootCertBundlePem = input.ReadString();
            break;
          }
          case 98: {
            // Appends one string for each tag-98 record.
            supportedLanguageCode_.AddEntriesFrom(input, _repeated_supportedLanguageCode_codec);
            break;
          }
          case 106: {
            OsLanguageCode = input.ReadString();
            break;
          }
          case 112: {
            IsSecondaryCore = input.ReadBool();
            break;
          }
          case 120: {
            IsTresorLoadingDisabled = input.ReadBool();
            break;
          }
          // ReadTag returns the decoded varint, so the two wire bytes (128, 1) arrive here as the
          // single value 128.
          case 128: {
            UseSecondaryWorkingDirectory = input.ReadBool();
            break;
          }
          case 138: {
            SecondaryWorkingDirectory = input.ReadString();
            break;
          }
          case 144: {
            DisableUpdateCheck = input.ReadBool();
            break;
          }
          case 152: {
            DisableUpdateDownload = input.ReadBool();
            break;
          }
          case 160: {
            PrefetchTypeAtStart = (global::Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.PrefetchType) input.ReadEnum();
            break;
          }
          case 176: {
            MaximumRecentsGroupCount = input.ReadUInt32();
            break;
          }
          case 184: {
            MaximumRecentsActivityCount = input.ReadUInt32();
            break;
          }
          case 192: {
            // ReadInt32 reads the full varint and keeps the low 32 bits, so the ten-byte form of a
            // negative value reads back as that negative number.
            MaximumRecentsGroupingDelta = input.ReadInt32();
            break;
          }
          case 200: {
            IgnoreLocalDeletion = input.ReadBool();
            break;
          }
          case 208: {
            OnlyNewByDefault = input.ReadBool();
            break;
          }
          case 216: {
            UploadDespiteSelectiveSync = input.ReadBool();
            break;
          }
          case 224: {
            EnableAutoMount = input.ReadBool();
            break;
          }
          case 234: {
            AutoMountRootPath = input.ReadString();
            break;
          }
          case 240: {
            ExcludeRootDirByDefault = input.ReadBool();
            break;
          }
          case 248: {
            ManualFileSystemWatcher = input.ReadBool();
            break;
          }
          // Tag value 258, field 32 with wire type 2. On the wire it is the bytes (130, 2).
          case 258: {
            DefaultTresorMountRootPath = input.ReadString();
            break;
          }
          case 264: {
            MinimizeSyncDownloadAtStart = input.ReadBool();
            break;
          }
          case 272: {
            ConnectionTypeAtStart = (global::Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.ConnectionType) input.ReadEnum();
            break;
          }
          case 282: {
            AppleKeychainAccessGroup = input.ReadString();
            break;
          }
          case 290: {
            AppleKeychainServiceName = input.ReadString();
            break;
          }
          case 296: {
            SendDebugMessages = (global::Zenlavo.AsyncApi.Messages.Helpers.Types.OptionalBool) input.ReadEnum();
            break;
          }
          case 304: {
            MaximumFileCountPerUpload = input.ReadUInt32();
            break;
          }
          case 312: {
            AdhocRemainingTimeStartDisplayAfter = input.ReadUInt32();
            break;
          }
          // 321 is field 40 shifted left by 3 plus wire type 1, so this case reads the next 8
          // bytes as a double.
          case 321: {
            AdhocRemainingTimeUncertaintyActiveUntil = input.ReadDouble();
            break;
          }
          case 329: {
            AdhocRemainingTimeUncertaintyFactor = input.ReadDouble();
            break;
          }
          case 336: {
            DisableContactList = input.ReadBool();
            break;
          }
          case 344: {
            DefaultNetworkChunkSize = input.ReadUInt32();
            break;
          }
          case 352: {
            NetworkChunkDownloadConcurrency = input.ReadUInt32();
            break;
          }
          case 360: {
            MaxUnprocessedDownloadNetworkChunk = input.ReadUInt32();
            break;
          }
          case 368: {
            MaxCachedDownloadTokens = input.ReadUInt32();
            break;
          }
          case 376: {
            NetworkChunkUploadConcurrency = input.ReadUInt32();
            break;
          }
          case 384: {
            MaxPreprocessedUploadNetworkChunk = input.ReadUInt32();
            break;
          }
          case 392: {
            DisableNetworkQualityRestrictions = input.ReadBool();
            break;
          }
          case 400: {
            DisableNetworkQualityMetrics = input.ReadBool();
            break;
          }
          case 408: {
            MaxNumberOfRecentChanges = input.ReadUInt32();
            break;
          }
          case 416: {
            DisableDirectoryWatchChildrenRefresh = input.ReadBool();
            break;
          }
          case 426: {
            SsoRedirectUrl = input.ReadString();
            break;
          }
          case 432: {
            DisableFileRequestLinkSessionRefresh = input.ReadBool();
            break;
          }
          case 440: {
            DisableDocumentSignatureAutoFinalize = input.ReadBool();
            break;
          }
          case 448: {
            LogAllPeerCertificateChains = (global::Zenlavo.AsyncApi.Messages.Helpers.Types.OptionalBool) input.ReadEnum();
            break;
          }
          // Tag 458 is field 57 with wire type 2. Repeated occurrences merge into one metrics
          // object, as they do for VersionNumber.
          case 458: {
            if (defaultMetricsInfo_ == null) {
              DefaultMetricsInfo = new global::Zenlavo.AsyncApi.Messages.MetricsInfo();
            }
            input.ReadMessage(DefaultMetricsInfo);
            break;
          }
          case 472: {
            SendRelPathChangedEvents = input.ReadBool();
            break;
          }
          case 480: {
            DisableSanitizeStreamEncoders = input.ReadBool();
            break;
          }
          case 488: {
            DriveAutoMountQuiet = input.ReadBool();
            break;
          }
          case 496: {
            DefaultNetworkConnectTimeout = input.ReadUInt32();
            break;
          }
          case 504: {
            DefaultNetworkInactivityTimeout = input.ReadUInt32();
            break;
          }
          case 514: {
            DriveIconPath = input.ReadString();
            break;
          }
          // Tag 530, field 66. Log settings follow the same create-once-then-merge rule.
          case 530: {
            if (logSettings_ == null) {
              LogSettings = new global::Zenlavo.AsyncApi.Messages.LogSettings();
            }
            input.ReadMessage(LogSettings);
            break;
          }
          case 546: {
            CbfsDllDirPath = input.ReadString();
            break;
          }
          case 560: {
            HaveEncryptedEmails = input.ReadBool();
            break;
          }
          case 608: {
            ForceFingerprintValidation = input.ReadBool();
            break;
          }
          case 616: {
            DistrustPbkdf2 = input.ReadBool();
            break;
          }
          case 624: {
            UseHttp20 = (global::Zenlavo.AsyncApi.Messages.Helpers.Types.OptionalBool) input.ReadEnum();
            break;
          }
          case 632: {
            DisableGetCurrentTime = input.ReadBool();
            break;
          }
          case 640: {
            SniMode = input.ReadBool();
            break;
          }
          case 648: {
            DisableLanguageCheck = input.ReadBool();
            break;
          }
          case 656: {
            DisableNotifications = input.ReadBool();
            break;
          }
          case 664: {
            DisableExperimentals = input.ReadBool();
            break;
          }
          case 672: {
            DisableGamification = input.ReadBool();
            break;
          }
          case 680: {
            DisableLinks = input.ReadBool();
            break;
          }
          case 688: {
            DisableDprk = input.ReadBool();
            break;
          }
          case 704: {
            AutoAckKickedFromSubtresors = input.ReadBool();
            break;
          }
          case 712: {
            DisableNon4096BitRsa = input.ReadBool();
            break;
          }
          case 720: {
            ForceSqliteEncryption = input.ReadBool();
            break;
          }
          case 728: {
            CryptoKeyPregenDelay = input.ReadUInt32();
            break;
          }
          case 736: {
            ShowDataRooms = input.ReadBool();
            break;
          }
          case 744: {
            ShowUnresolvableLinks = input.ReadBool();
            break;
          }
          case 752: {
            ShowDataRoomsOnlyToOwnersAndManagers = input.ReadBool();
            break;
          }
          case 762: {
            TresorFolderIconPath = input.ReadString();
            break;
          }
          // The three wire bytes (128, 226, 9) decode to 160000, field 20000 with wire type 0.
          case 160000: {
            EnableNetworkDebugging = input.ReadBool();
            break;
          }
          case 160016: {
            CleanupWorkingDirectories = input.ReadBool();
            break;
          }
          case 160024: {
            DumpSqliteKeys = input.ReadBool();
            break;
          }
          case 160032: {
            CloudInfoRefreshInterval = input.ReadUInt32();
            break;
          }
          case 160048: {
            UseMemoryServer = input.ReadBool();
            break;
          }
          case 160056: {
            DeadlockDetectionTypeGraph = input.ReadBool();
            break;
          }
          case 160064: {
            DeadlockDetectionInstanceGraph = input.ReadBool();
            break;
          }
          case 160072: {
            FetchChangesLastDetectedChangeThreshold = input.ReadUInt32();
            break;
          }
          case 160080: {
            NoBandwidthLimitSchedulerDefaults = input.ReadBool();
            break;
          }
          case 160088: {
            ForceDebugModeInUserAgent = input.ReadBool();
            break;
          }
          case 160104: {
            CanUploadDirectoriesToEveryTresorForTesting = input.ReadBool();
            break;
          }
          case 160112: {
            DisableFileVersionLimitCheck = input.ReadBool();
            break;
          }
          // Tag 160122 is field 20015 with wire type 2, so this case reads a length-prefixed
          // string.
          case 160122: {
            SaveDeviceTlsKeyDir = input.ReadString();
            break;
          }
          case 160128: {
            LogAllMessages = input.ReadBool();
            break;
          }
          case 160136: {
            // The last known case. Any tag above it, and any number without a case, goes to the
            // default branch and is kept as unknown.
            ForceReadOnlyServerMode = input.ReadBool();
            break;
          }
        }
      }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the ZenlavoConfig message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static class Types {
      /// <summary>
      /// Wire values for the root CA policy field. Only the integers travel on the wire, while the
      /// OriginalName texts are used for JSON and reflection names. Renaming a C# member keeps
      /// binary data readable, but renumbering one changes what stored data means.
      /// </summary>
      public enum CertificateVerificationPolicy {
        [pbr::OriginalName("Basic")] Basic = 0,
        [pbr::OriginalName("CRL")] Crl = 1,
        [pbr::OriginalName("ZenlavoExtensions")] ZenlavoExtensions = 2,
        [pbr::OriginalName("ZenlavoExtensionsWithCRL")] ZenlavoExtensionsWithCrl = 3,
        /// <summary>
        /// An extra named member with value 4. The parser casts without checking, so a switch over
        /// this enum still needs a default branch for numbers beyond the named ones.
        /// </summary>
        [pbr::OriginalName("_ThisEnumIsNonExhaustiveUseDefaultClause_ZenlavoConfig_CertificateVerificationPolicy")] ThisEnumIsNonExhaustiveUseDefaultClauseZenlavoConfigCertificateVerificationPolicy = 4,
      }

      /// <summary>
      /// Values for the prefetch-at-start setting. The numbering is not contiguous with the
      /// declaration order: the member with value 3 sits between DirectoriesAndFiles (2) and
      /// TresorAndTopLevelLocalItems (4).
      /// </summary>
      public enum PrefetchType {
        [pbr::OriginalName("DirectoriesOnly")] DirectoriesOnly = 0,
        /// <summary>
        /// Shares the value 0 with DirectoriesOnly. PreferredAlias = false makes formatting use the
        /// DirectoriesOnly name, and because the two are equal as values, code cannot tell them
        /// apart.
        /// </summary>
        [pbr::OriginalName("Manual", PreferredAlias = false)] Manual = 0,
        [pbr::OriginalName("NoPrefetch")] NoPrefetch = 1,
        [pbr::OriginalName("DirectoriesAndFiles")] DirectoriesAndFiles = 2,
        [pbr::OriginalName("_ThisEnumIsNonExhaustiveUseDefaultClause_ZenlavoConfig_PrefetchType")] ThisEnumIsNonExhaustiveUseDefaultClauseZenlavoConfigPrefetchType = 3,
        [pbr::OriginalName("TresorAndTopLevelLocalItems")] TresorAndTopLevelLocalItems = 4,
      }

      /// <summary>
      /// Values for the start-up connection setting. Unknown has value 0 and is the field's
      /// default, so it is never written.
      /// </summary>
      public enum ConnectionType {
        [pbr::OriginalName("Unknown")] Unknown = 0,
        [pbr::OriginalName("MobileData")] MobileData = 1,
        [pbr::OriginalName("NotMobileData")] NotMobileData = 2,
        [pbr::OriginalName("_ThisEnumIsNonExhaustiveUseDefaultClause_ZenlavoConfig_ConnectionType")] ThisEnumIsNonExhaustiveUseDefaultClauseZenlavoConfigConnectionType = 3,
      }

      /// <summary>
      /// One item of the HostNameOverride list. It holds a server role, a host name and a string
      /// key. It follows the same conventions as the outer message: defaults are left unwritten and
      /// unmatched tags are kept. Each instance travels as a length-prefixed record under the outer
      /// tag 42.
      /// </summary>
      public sealed class HostNameEntry : pb::IMessage<HostNameEntry>, pb::IMessage, global::System.IEquatable<HostNameEntry>, pb::IDeepCloneable<HostNameEntry> {
        /// <summary>
        /// Shared parser for this entry type. The outer class's repeated codec uses it to build a
        /// new entry for each tag-42 record.
        /// </summary>
        private static readonly pb::MessageParser<HostNameEntry> _parser = new pb::MessageParser<HostNameEntry>(() => new HostNameEntry());
        /// <summary>
        /// Null until an unrecognised tag turns up inside this entry. It is then copied, compared,
        /// hashed and written like the outer message's set.
        /// </summary>
        private pb::UnknownFieldSet _unknownFields;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<HostNameEntry> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
          // This is the first type nested in ZenlavoConfig's schema. Its position, not its name,
          // selects the descriptor.
          get { return global::Zenlavo.AsyncApi.Messages.ZenlavoConfig.Descriptor.NestedTypes[0]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public HostNameEntry() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public HostNameEntry(HostNameEntry other) : this() {
          // All three fields are an enum or strings, so plain assignment already gives an
          // independent copy, and only the unknown fields need a clone call.
          serverRole_ = other.serverRole_;
          hostName_ = other.hostName_;
          ocpApimSubscriptionKey_ = other.ocpApimSubscriptionKey_;
          _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public HostNameEntry Clone() {
          return new HostNameEntry(this);
        }

        /// <summary>Field number for the "ServerRole" field.</summary>
        public const int ServerRoleFieldNumber = 1;
        /// <summary>
        /// Defaults to StorageServer, which has value 0. An entry naming StorageServer therefore
        /// writes no role at all, and a reader that finds no tag 8 gets StorageServer back.
        /// </summary>
        private global::Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.HostNameEntry.Types.ServerRole serverRole_ = global::Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.HostNameEntry.Types.ServerRole.StorageServer;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.HostNameEntry.Types.ServerRole ServerRole {
          get { return serverRole_; }
          set {
            serverRole_ = value;
          }
        }

        /// <summary>Field number for the "HostName" field.</summary>
        public const int HostNameFieldNumber = 2;
        private string hostName_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string HostName {
          get { return hostName_; }
          set {
            // Same null rule as the outer strings: null throws, and an empty string clears the
            // field.
            hostName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "OcpApimSubscriptionKey" field.</summary>
        public const int OcpApimSubscriptionKeyFieldNumber = 3;
        /// <summary>
        /// Field 3 string with tag 26 (24 + 2). Like the host name, it is written only when
        /// non-empty.
        /// </summary>
        private string ocpApimSubscriptionKey_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string OcpApimSubscriptionKey {
          get { return ocpApimSubscriptionKey_; }
          set {
            ocpApimSubscriptionKey_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
          return Equals(other as HostNameEntry);
        }

        /// <summary>
        /// Compares role, host name, key and unknown fields in that order, after the same null and
        /// same-reference shortcuts as the outer class.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(HostNameEntry other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          if (ServerRole != other.ServerRole) return false;
          if (HostName != other.HostName) return false;
          if (OcpApimSubscriptionKey != other.OcpApimSubscriptionKey) return false;
          return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
          // Seeded with 1 and built by XOR over the fields that are not at their defaults, so an
          // entry with every field at its default hashes to 1.
          int hash = 1;
          if (ServerRole != global::Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.HostNameEntry.Types.ServerRole.StorageServer) hash ^= ServerRole.GetHashCode();
          if (HostName.Length != 0) hash ^= HostName.GetHashCode();
          if (OcpApimSubscriptionKey.Length != 0) hash ^= OcpApimSubscriptionKey.GetHashCode();
          if (_unknownFields != null) {
            hash ^= _unknownFields.GetHashCode();
          }
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
          // Writes the role under tag 8, which is field 1 shifted left by 3 with wire type 0, only
          // when it is not StorageServer.
          if (ServerRole != global::Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.HostNameEntry.Types.ServerRole.StorageServer) {
            output.WriteRawTag(8);
            output.WriteEnum((int) ServerRole);
          }
          if (HostName.Length != 0) {
            // Tag 18 is field 2 with wire type 2, followed by the length-prefixed host name.
            output.WriteRawTag(18);
            output.WriteString(HostName);
          }
          if (OcpApimSubscriptionKey.Length != 0) {
            output.WriteRawTag(26);
            output.WriteString(OcpApimSubscriptionKey);
          }
          if (_unknownFields != null) {
            _unknownFields.WriteTo(output);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
          // Every field here has a one-byte tag. A role such as LoginServer (3) costs 1 + 1 = 2
          // bytes, and a host name of 11 ASCII characters costs 1 + 1 + 11 = 13.
          int size = 0;
          if (ServerRole != global::Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.HostNameEntry.Types.ServerRole.StorageServer) {
            size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) ServerRole);
          }
          if (HostName.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(HostName);
          }
          if (OcpApimSubscriptionKey.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(OcpApimSubscriptionKey);
          }
          if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(HostNameEntry other) {
          if (other == null) {
            return;
          }
          // Copies the role only when the source role is not StorageServer, so merging cannot set
          // a role back to StorageServer.
          if (other.ServerRole != global::Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.HostNameEntry.Types.ServerRole.StorageServer) {
            ServerRole = other.ServerRole;
          }
          if (other.HostName.Length != 0) {
            HostName = other.HostName;
          }
          if (other.OcpApimSubscriptionKey.Length != 0) {
            OcpApimSubscriptionKey = other.OcpApimSubscriptionKey;
          }
          // Combines unknown fields the same way the outer merge does, creating this entry's set
          // when needed.
          _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
              default:
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                break;
              case 8: {
                // The unchecked cast keeps out-of-range role numbers as raw enum values.
                ServerRole = (global::Zenlavo.AsyncApi.Messages.ZenlavoConfig.Types.HostNameEntry.Types.ServerRole) input.ReadEnum();
                break;
              }
              case 18: {
                HostName = input.ReadString();
                break;
              }
              case 26: {
                OcpApimSubscriptionKey = input.ReadString();
                break;
              }
            }
          }
        }

        #region Nested types
        /// <summary>Container for nested types declared in the HostNameEntry message type.</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static class Types {
          /// <summary>
          /// Server roles from 0 to 7, with StorageServer (0) as the default. Value 8 belongs to
          /// the extra named member, and parsed data can still hold numbers above that.
          /// </summary>
          public enum ServerRole {
            [pbr::OriginalName("StorageServer")] StorageServer = 0,
            [pbr::OriginalName("LogServer")] LogServer = 1,
            [pbr::OriginalName("ShareServer")] ShareServer = 2,
            [pbr::OriginalName("LoginServer")] LoginServer = 3,
            [pbr::OriginalName("RmsServer")] RmsServer = 4,
            [pbr::OriginalName("AccountServer")] AccountServer = 5,
            [pbr::OriginalName("WebServer")] WebServer = 6,
            [pbr::OriginalName("SubscribeServer")] SubscribeServer = 7,
            [pbr::OriginalName("_ThisEnumIsNonExhaustiveUseDefaultClause_ZenlavoConfig_HostNameEntry_ServerRole")] ThisEnumIsNonExhaustiveUseDefaultClauseZenlavoConfigHostNameEntryServerRole = 8,
          }

        }
        #endregion

      }

      /// <summary>
      /// One item of the IpAddressOverride list, holding two strings: a host name and an IP address
      /// text. The class does not parse or check the address format. Each entry travels as a
      /// length-prefixed record under the outer tag 50.
      /// </summary>
      public sealed class IpAddressEntry : pb::IMessage<IpAddressEntry>, pb::IMessage, global::System.IEquatable<IpAddressEntry>, pb::IDeepCloneable<IpAddressEntry> {
        /// <summary>
        /// Shared parser used by the outer codec with tag 50 to build one entry for each record.
        /// </summary>
        private static readonly pb::MessageParser<IpAddressEntry> _parser = new pb::MessageParser<IpAddressEntry>(() => new IpAddressEntry());
        /// <summary>
        /// Unknown fields for this entry. They stay null until an unrecognised tag appears.
        /// </summary>
        private pb::UnknownFieldSet _unknownFields;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<IpAddressEntry> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
          // This is the second type nested in ZenlavoConfig's schema, selected by position.
          get { return global::Zenlavo.AsyncApi.Messages.ZenlavoConfig.Descriptor.NestedTypes[1]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public IpAddressEntry() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public IpAddressEntry(IpAddressEntry other) : this() {
          // Both fields are immutable strings, so assigning them is enough for an independent
          // copy.
          hostName_ = other.hostName_;
          ipAddress_ = other.ipAddress_;
          _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public IpAddressEntry Clone() {
          return new IpAddressEntry(this);
        }

        /// <summary>Field number for the "HostName" field.</summary>
        public const int HostNameFieldNumber = 1;
        private string hostName_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string HostName {
          get { return hostName_; }
          set {
            // Null throws ArgumentNullException, while any non-null text, including one that is
            // not a valid host name, is accepted.
            hostName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "IpAddress" field.</summary>
        public const int IpAddressFieldNumber = 2;
        private string ipAddress_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string IpAddress {
          get { return ipAddress_; }
          set {
            // Stores whatever text it is given. Nothing here checks that the string is a
            // well-formed address.
            ipAddress_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
          return Equals(other as IpAddressEntry);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(IpAddressEntry other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          // String comparison is ordinal, so "Host" and "host" make two entries unequal.
          if (HostName != other.HostName) return false;
          if (IpAddress != other.IpAddress) return false;
          return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
          // Seeded with 1, with only non-empty strings mixed in by XOR. An entry whose host name
          // and address are equal strings XORs the same value twice and is left at hash 1, which
          // Equals still tells apart from an empty entry.
          int hash = 1;
          if (HostName.Length != 0) hash ^= HostName.GetHashCode();
          if (IpAddress.Length != 0) hash ^= IpAddress.GetHashCode();
          if (_unknownFields != null) {
            hash ^= _unknownFields.GetHashCode();
          }
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
          if (HostName.Length != 0) {
            // Tag 10 is field 1 with wire type 2, followed by the length-prefixed host name.
            output.WriteRawTag(10);
            output.WriteString(HostName);
          }
          if (IpAddress.Length != 0) {
            output.WriteRawTag(18);
            output.WriteString(IpAddress);
          }
          if (_unknownFields != null) {
            _unknownFields.WriteTo(output);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
          // Each present string costs 1 tag byte plus its length prefix and UTF-8 bytes. For
          // example, an address text of 9 characters gives 1 + 1 + 9 = 11.
          int size = 0;
          if (HostName.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(HostName);
          }
          if (IpAddress.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(IpAddress);
          }
          if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(IpAddressEntry other) {
          // A null source does nothing. Non-empty source strings overwrite this entry's values,
          // and empty ones leave them as they are.
          if (other == null) {
            return;
          }
          if (other.HostName.Length != 0) {
            HostName = other.HostName;
          }
          if (other.IpAddress.Length != 0) {
            IpAddress = other.IpAddress;
          }
          _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
          // Tag 10 sets the host name and tag 18 the address. Any other tag is read according to
          // its wire type and kept as an unknown field.
          switch(tag) {
              default:
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                break;
              case 10: {
                HostName = input.ReadString();
                break;
              }
              case 18: {
                IpAddress = input.ReadString();
                break;
              }
            }
          }
        }

      }

    }
    #endregion

  }

}

#endregion Designer generated code
