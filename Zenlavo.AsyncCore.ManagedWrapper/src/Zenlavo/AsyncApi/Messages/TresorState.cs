/*
 * Holds one tresor's client-side state as a Protocol Buffers (proto3) message: lifecycle and
 * special-type enums, names and paths, sizes, permission flags, ErrorCode-typed capability values,
 * invitation details, member counts, link ids, sync statistics with an optional sync error, and
 * indexing flags. Bytes come in through Parser, which creates an empty TresorState and calls
 * MergeFrom(CodedInputStream). They go out through CalculateSize and WriteTo, which must agree
 * byte for byte. Clone and the copy constructor give an independent copy, and Equals and
 * GetHashCode cover every field plus preserved unknown fields. A field holding its default (0,
 * false, empty string, empty list, null message) is never written, so on the wire "unset" and
 * "default" cannot be told apart; the nested SyncStats message follows the same pattern and is
 * embedded as field 34.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Zenlavo.AsyncApi.Messages {

  #region Messages
  /// <summary>
  /// Every scalar backing field starts at its proto3 default, the two repeated fields start as
  /// empty lists and the two message fields start as null. The members below rely on these starting
  /// values: string properties are read with .Length and never checked for null, because the field
  /// initializers and the CheckNotNull setters keep them non-null.
  /// </summary>
  public sealed class TresorState : pb::IMessage<TresorState> {
    /// <summary>
    /// Stays null until MergeFrom meets a tag it has no case for, or until a merged or copied
    /// message brings unknown fields along. WriteTo and CalculateSize emit its contents after all
    /// known fields, so data in fields this class does not declare survives a parse-and-write round
    /// trip.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    /// <summary>
    /// Shared entry point for decoding. Its factory (the _parser field declared after the nested
    /// types) creates an empty TresorState, and the parse methods fill it through
    /// MergeFrom(CodedInputStream), so parsing and merging always follow the same tag rules.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<TresorState> Parser { get { return _parser; } }

    /// <summary>
    /// Looked up by position 162 in the message list of the MessagesReflection file descriptor
    /// rather than by name, so it resolves to this message only while that index matches where
    /// TresorState sits in the descriptor data.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[162]; }
    }

    /// <summary>
    /// Explicit interface implementation so that code holding a plain IMessage reaches the same
    /// static descriptor; reflection-based tools such as the JSON formatter used by ToString read
    /// field names and numbers from it.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Needs no body: field initializers already set strings to empty, lists to new empty
    /// RepeatedField instances and messages to null, which is the state MergeFrom and the parser
    /// expect to start from.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TresorState() {
    }

    /// <summary>
    /// Builds a copy that shares no mutable state with the source, so editing the copy never
    /// changes the original. The two repeated fields and the two nested messages are the only
    /// mutable members, and each of them is cloned below.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TresorState(TresorState other) : this() {
      // Enums, numbers and bools are copied by value; strings are shared by reference, which is
      // harmless because .NET strings are immutable and the setters replace rather than modify
      // them.
      state_ = other.state_;
      name_ = other.name_;
      usedSize_ = other.usedSize_;
      trashSize_ = other.trashSize_;
      syncIsSelective_ = other.syncIsSelective_;
      syncPath_ = other.syncPath_;
      permission_ = other.permission_;
      datacenterId_ = other.datacenterId_;
      datacenterName_ = other.datacenterName_;
      specialTresorType_ = other.specialTresorType_;
      isPinned_ = other.isPinned_;
      isExcludedFromTheRecents_ = other.isExcludedFromTheRecents_;
      canBrowse_ = other.canBrowse_;
      canSync_ = other.canSync_;
      canLeave_ = other.canLeave_;
      canDelete_ = other.canDelete_;
      canEdit_ = other.canEdit_;
      canRenameTresor_ = other.canRenameTresor_;
      // Cloned rather than shared: RepeatedField is mutable, and a shared list would let Add or
      // Clear on one message change the other. The readonly field can still be assigned here
      // because this is a constructor.
      canInviteUserWithPermission_ = other.canInviteUserWithPermission_.Clone();
      canCreatePasswordProtectedInvitationLink_ = other.canCreatePasswordProtectedInvitationLink_;
      canCreateFileLiveLink_ = other.canCreateFileLiveLink_;
      canCreateDirectoryLiveLink_ = other.canCreateDirectoryLiveLink_;
      canCreateTresorLevelLiveLink_ = other.canCreateTresorLevelLiveLink_;
      canCreateSubtresor_ = other.canCreateSubtresor_;
      isSubtresor_ = other.isSubtresor_;
      inviterEmail_ = other.inviterEmail_;
      inviterFirstName_ = other.inviterFirstName_;
      inviterLastName_ = other.inviterLastName_;
      inviteMessage_ = other.inviteMessage_;
      activityState_ = other.activityState_;
      invitedMemberCount_ = other.invitedMemberCount_;
      readyMemberCount_ = other.readyMemberCount_;
      liveLinkId_ = other.liveLinkId_;
      // Null stays null so the copy still reports field 34 as absent; otherwise the nested message
      // is cloned deeply. SyncError two lines down follows the same rule.
      SyncStats = other.syncStats_ != null ? other.SyncStats.Clone() : null;
      syncTransferGroupId_ = other.syncTransferGroupId_;
      SyncError = other.syncError_ != null ? other.SyncError.Clone() : null;
      hasFilesystemWatcher_ = other.hasFilesystemWatcher_;
      isFullyIndexed_ = other.isFullyIndexed_;
      // Same reason as the permission list: the file request link ids are cloned so the copy owns
      // its own entries.
      fileRequestLinkId_ = other.fileRequestLinkId_.Clone();
      totalPendingFileRequestFileCount_ = other.totalPendingFileRequestFileCount_;
      canCreateFileRequestLink_ = other.canCreateFileRequestLink_;
      isChildrenCountValid_ = other.isChildrenCountValid_;
      childrenCount_ = other.childrenCount_;
      driveRelPath_ = other.driveRelPath_;
      isHidden_ = other.isHidden_;
      canMove_ = other.canMove_;
      canCopy_ = other.canCopy_;
      canMoveToTrash_ = other.canMoveToTrash_;
      canMbtFrom_ = other.canMbtFrom_;
      canMbtTo_ = other.canMbtTo_;
      containerId_ = other.containerId_;
      rootDirectoryFileId_ = other.rootDirectoryFileId_;
      canCreateEsignRequest_ = other.canCreateEsignRequest_;
      transferredFromEmail_ = other.transferredFromEmail_;
      originalName_ = other.originalName_;
      isDrm_ = other.isDrm_;
      isFullyIndexedWithFilePrefetch_ = other.isFullyIndexedWithFilePrefetch_;
      hasFullHierarchy_ = other.hasFullHierarchy_;
      parentPath_ = other.parentPath_;
      isDataRoom_ = other.isDataRoom_;
      canDeleteTresor_ = other.canDeleteTresor_;
      canRestoreDeletedItemsOnTresor_ = other.canRestoreDeletedItemsOnTresor_;
      canEmptyTrash_ = other.canEmptyTrash_;
      canCreateZenlavoPath_ = other.canCreateZenlavoPath_;
      canUseFileLocking_ = other.canUseFileLocking_;
      canMoveTresor_ = other.canMoveTresor_;
      canAliasTresor_ = other.canAliasTresor_;
      canViewActivity_ = other.canViewActivity_;
      tresorSchemaVersion_ = other.tresorSchemaVersion_;
      dataRoomState_ = other.dataRoomState_;
      // Unknown fields are carried into the copy as well, so a cloned message writes the same
      // bytes as its source, including fields this class does not declare.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    /// <summary>
    /// Delegates to the copy constructor, so Clone and new TresorState(other) always produce the
    /// same deep copy.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TresorState Clone() {
      return new TresorState(this);
    }

    #region Nested types
    /// <summary>
    /// Container for the enums and the SyncStats message declared inside TresorState in the schema;
    /// it has no state of its own.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static class Types {
      /// <summary>
      /// Several names share a number: aliases marked PreferredAlias = false reuse the value of a
      /// primary name, e.g. Active, Mounted, Normal, Ok and Ready all equal Loaded (1), and None
      /// and Pending equal Loading (0). Because C# compares enum values by number, State ==
      /// State.Ready is true for a Loaded tresor, a switch cannot list two names of the same value
      /// as separate cases, and Enum.ToString may print any one of the names for a shared value.
      /// The field defaults to 0, so an unset state reads as Loading.
      /// </summary>
      public enum State {

        [pbr::OriginalName("Loading")] Loading = 0,

        [pbr::OriginalName("Loaded")] Loaded = 1,

        [pbr::OriginalName("KickedOut")] KickedOut = 2,

        [pbr::OriginalName("Deleted")] Deleted = 3,

        [pbr::OriginalName("Invited")] Invited = 4,

        [pbr::OriginalName("InvitationRevoked")] InvitationRevoked = 5,

        [pbr::OriginalName("InvitationExpired")] InvitationExpired = 6,

        [pbr::OriginalName("Leaving")] Leaving = 7,

        [pbr::OriginalName("AcceptingInvitation")] AcceptingInvitation = 8,

        [pbr::OriginalName("Deleting")] Deleting = 9,

        [pbr::OriginalName("Broken")] Broken = 10,

        [pbr::OriginalName("Disabled")] Disabled = 11,
        /// <summary>
        /// From here on, entries either alias an earlier number (Accepting is AcceptingInvitation,
        /// 8) or add a new number of their own; the list is not in numeric order, so check values,
        /// not positions, before adding a member.
        /// </summary>
        [pbr::OriginalName("Accepting", PreferredAlias = false)] Accepting = 8,
        [pbr::OriginalName("Active", PreferredAlias = false)] Active = 1,
        /// <summary>
        /// Approved starts the entries with new numbers. The numbers 12, 24, 25, 37, 38, 40, 42, 44
        /// and 46 have no name in this enum; a value like that read from the wire is still kept as
        /// a plain number.
        /// </summary>
        [pbr::OriginalName("Approved")] Approved = 13,
        [pbr::OriginalName("Available")] Available = 14,
        [pbr::OriginalName("Cached")] Cached = 15,
        [pbr::OriginalName("Cancelled")] Cancelled = 16,
        [pbr::OriginalName("Declined")] Declined = 17,
        [pbr::OriginalName("DeniedArchivedRolledover")] DeniedArchivedRolledover = 18,
        [pbr::OriginalName("DeniedDeviceNotAvailable")] DeniedDeviceNotAvailable = 19,
        [pbr::OriginalName("DeniedDrowned")] DeniedDrowned = 20,
        [pbr::OriginalName("DeniedLegal")] DeniedLegal = 21,
        [pbr::OriginalName("DeniedOther")] DeniedOther = 22,
        [pbr::OriginalName("DeniedVacation")] DeniedVacation = 23,
        /// <summary>
        /// Error aliases Broken (10), so a tresor reported as Broken also matches comparisons
        /// against Error.
        /// </summary>
        [pbr::OriginalName("Error", PreferredAlias = false)] Error = 10,
        [pbr::OriginalName("Expired", PreferredAlias = false)] Expired = 6,
        [pbr::OriginalName("Fired", PreferredAlias = false)] Fired = 2,
        /// <summary>
        /// Invited (4) has four aliases: ForApprovalInvitation, Invitation, InvitationReceived and
        /// MemberPending. Once parsed they are one value, so the wire format cannot tell which of
        /// these names a sender meant.
        /// </summary>
        [pbr::OriginalName("ForApprovalInvitation", PreferredAlias = false)] ForApprovalInvitation = 4,
        [pbr::OriginalName("Invitation", PreferredAlias = false)] Invitation = 4,
        [pbr::OriginalName("InvitationDeclined")] InvitationDeclined = 26,
        [pbr::OriginalName("InvitationOpenedShareLink")] InvitationOpenedShareLink = 27,
        [pbr::OriginalName("InvitationReceived", PreferredAlias = false)] InvitationReceived = 4,
        [pbr::OriginalName("InvitationReceivedAutoDecline")] InvitationReceivedAutoDecline = 28,
        [pbr::OriginalName("InvitationReceivedInSync")] InvitationReceivedInSync = 29,
        [pbr::OriginalName("InvitedDeviceNotAvailable")] InvitedDeviceNotAvailable = 30,
        [pbr::OriginalName("InvitedDrowned")] InvitedDrowned = 31,
        [pbr::OriginalName("InvitedLegal")] InvitedLegal = 32,
        [pbr::OriginalName("InvitedVacation")] InvitedVacation = 33,
        [pbr::OriginalName("KeyAccessError")] KeyAccessError = 34,
        [pbr::OriginalName("Left")] Left = 35,
        [pbr::OriginalName("MemberLimitExceeded")] MemberLimitExceeded = 36,
        [pbr::OriginalName("MemberPending", PreferredAlias = false)] MemberPending = 4,
        [pbr::OriginalName("Mounted", PreferredAlias = false)] Mounted = 1,
        /// <summary>
        /// The C# name None differs from its schema name State_None; the attribute keeps the schema
        /// name, which is what name-based lookups such as JSON parsing use.
        /// </summary>
        [pbr::OriginalName("State_None", PreferredAlias = false)] None = 0,
        [pbr::OriginalName("Normal", PreferredAlias = false)] Normal = 1,
        [pbr::OriginalName("NotAMember")] NotAMember = 39,
        [pbr::OriginalName("Ok", PreferredAlias = false)] Ok = 1,
        /// <summary>
        /// Open is a primary name with its own number (41) but a schema name of State_Open, so its
        /// JSON text is State_Open while C# code writes State.Open. It is unrelated to
        /// DataRoomState.Open, which is 4.
        /// </summary>
        [pbr::OriginalName("State_Open")] Open = 41,
        [pbr::OriginalName("Pending", PreferredAlias = false)] Pending = 0,
        [pbr::OriginalName("QuotaLimitExceeded")] QuotaLimitExceeded = 43,
        [pbr::OriginalName("Ready", PreferredAlias = false)] Ready = 1,
        [pbr::OriginalName("Rejected")] Rejected = 45,
        [pbr::OriginalName("Removed", PreferredAlias = false)] Removed = 3,
        [pbr::OriginalName("Revoked", PreferredAlias = false)] Revoked = 5,
        [pbr::OriginalName("SyncLimitExceeded")] SyncLimitExceeded = 47,
        [pbr::OriginalName("UnverifiedInviter")] UnverifiedInviter = 48,
        [pbr::OriginalName("UnverifiedPotentialInviter")] UnverifiedPotentialInviter = 49,
        [pbr::OriginalName("UserRemoved")] UserRemoved = 50,
        [pbr::OriginalName("Waiting")] Waiting = 51,
      }

      /// <summary>
      /// Zero is shared by NotSpecial, Unset, None, Personal and SpecialNone, so a tresor whose
      /// type was never set reads as all of them and WriteTo leaves the field out. Other numbers
      /// also carry several names (4: OtherUpload, OtherUploads, CloudBrowserExternal,
      /// SpecialChunkUpload, Syncopen; 7: TemporaryUploads plus six aliases), and the same
      /// comparison and switch rules as in State apply.
      /// </summary>
      public enum SpecialTresorType {

        [pbr::OriginalName("NotSpecial")] NotSpecial = 0,
        [pbr::OriginalName("Unset", PreferredAlias = false)] Unset = 0,
        [pbr::OriginalName("None", PreferredAlias = false)] None = 0,
        /// <summary>
        /// Listed among the zero-valued names but carries 42, so Invalid is a real nonzero value
        /// that is serialized and does not mean unset.
        /// </summary>
        [pbr::OriginalName("Invalid")] Invalid = 42,

        /// <summary>
        /// CameraUploads is an alias of CameraUpload (1); the same singular and plural pairing
        /// recurs for OtherUpload/OtherUploads (4) and TemporaryUploads/Temporaryuploads (7).
        /// </summary>
        [pbr::OriginalName("CameraUpload")] CameraUpload = 1,
        [pbr::OriginalName("CameraUploads", PreferredAlias = false)] CameraUploads = 1,

        [pbr::OriginalName("EncryptedLinks")] EncryptedLinks = 2,

        [pbr::OriginalName("Default")] Default = 3,

        [pbr::OriginalName("OtherUpload")] OtherUpload = 4,
        [pbr::OriginalName("OtherUploads", PreferredAlias = false)] OtherUploads = 4,

        [pbr::OriginalName("Root")] Root = 5,

        [pbr::OriginalName("EncryptedEmails")] EncryptedEmails = 6,
        [pbr::OriginalName("Encryptedemail", PreferredAlias = false)] Encryptedemail = 6,

        [pbr::OriginalName("TemporaryUploads")] TemporaryUploads = 7,
        [pbr::OriginalName("Temporaryuploads", PreferredAlias = false)] Temporaryuploads = 7,

        [pbr::OriginalName("EdxRoot")] EdxRoot = 8,

        /// <summary>
        /// A regular member with value 9. Its long schema name is kept in the attribute, so it
        /// appears under that name in JSON output, and a parsed 9 maps to this member.
        /// </summary>
        [pbr::OriginalName("_ThisEnumIsNonExhaustiveUseDefaultClause_TresorState_SpecialTresorType")] ThisEnumIsNonExhaustiveUseDefaultClauseTresorStateSpecialTresorType = 9,
        [pbr::OriginalName("Aml")] Aml = 10,
        [pbr::OriginalName("AmlPersonal")] AmlPersonal = 11,
        [pbr::OriginalName("Application")] Application = 12,
        [pbr::OriginalName("Archived")] Archived = 13,
        [pbr::OriginalName("Attachment")] Attachment = 14,
        [pbr::OriginalName("ClassicBackup")] ClassicBackup = 15,
        [pbr::OriginalName("CloudBrowserExternal", PreferredAlias = false)] CloudBrowserExternal = 4,
        [pbr::OriginalName("CloudOnlyFile", PreferredAlias = false)] CloudOnlyFile = 7,
        [pbr::OriginalName("Custom")] Custom = 18,
        [pbr::OriginalName("DecodedEemailBundles")] DecodedEemailBundles = 19,
        [pbr::OriginalName("DeletionRuleRoot")] DeletionRuleRoot = 20,
        [pbr::OriginalName("EmailEncryption")] EmailEncryption = 21,
        [pbr::OriginalName("EncryptedemailTresors", PreferredAlias = false)] EncryptedemailTresors = 6,
        [pbr::OriginalName("ExternalLiveLink")] ExternalLiveLink = 22,
        [pbr::OriginalName("Favorite")] Favorite = 23,
        [pbr::OriginalName("FileRequestOnly")] FileRequestOnly = 24,
        [pbr::OriginalName("Invoice")] Invoice = 25,
        /// <summary>
        /// MainUserMachineBackups, Private and RootTresor all alias Root (5), so a check such as
        /// SpecialTresorType == Root holds for every one of them.
        /// </summary>
        [pbr::OriginalName("MainUserMachineBackups", PreferredAlias = false)] MainUserMachineBackups = 5,
        [pbr::OriginalName("New", PreferredAlias = false)] New = 3,
        [pbr::OriginalName("OtherUsers")] OtherUsers = 28,
        [pbr::OriginalName("Personal", PreferredAlias = false)] Personal = 0,
        [pbr::OriginalName("Private", PreferredAlias = false)] Private = 5,
        [pbr::OriginalName("Room", PreferredAlias = false)] Room = 7,
        [pbr::OriginalName("RootTresor", PreferredAlias = false)] RootTresor = 5,
        [pbr::OriginalName("SharedIn")] SharedIn = 32,
        [pbr::OriginalName("Sharedwithme")] Sharedwithme = 33,
        [pbr::OriginalName("Simplesharedwithme")] Simplesharedwithme = 34,
        [pbr::OriginalName("SpecialChunkUpload", PreferredAlias = false)] SpecialChunkUpload = 4,
        [pbr::OriginalName("SpecialNone", PreferredAlias = false)] SpecialNone = 0,
        [pbr::OriginalName("SubfolderParent")] SubfolderParent = 36,
        [pbr::OriginalName("Subtresor")] Subtresor = 37,
        [pbr::OriginalName("Syncopen", PreferredAlias = false)] Syncopen = 4,
        [pbr::OriginalName("Temp", PreferredAlias = false)] Temp = 7,
        [pbr::OriginalName("TemporaryDropBox", PreferredAlias = false)] TemporaryDropBox = 7,
        [pbr::OriginalName("TemporaryUploadTresor", PreferredAlias = false)] TemporaryUploadTresor = 7,
        [pbr::OriginalName("TresorPublic")] TresorPublic = 41,
      }

      /// <summary>
      /// Zero, Uninitialized, is the default, so a message that never set this field reads as
      /// Uninitialized. The lower-case names alias the first numbers (Gettinginitialdata = 1,
      /// Finishedgettinginitialdata = 2, Continuedataexpansioncausehistoryislimited = 3), while
      /// Continuedataexpansionnormalcase adds 4.
      /// </summary>
      public enum ActivityState {

        [pbr::OriginalName("Uninitialized")] Uninitialized = 0,

        [pbr::OriginalName("LoadingActivities")] LoadingActivities = 1,

        [pbr::OriginalName("AllLoaded")] AllLoaded = 2,

        [pbr::OriginalName("LimitReached")] LimitReached = 3,
        [pbr::OriginalName("Continuedataexpansioncausehistoryislimited", PreferredAlias = false)] Continuedataexpansioncausehistoryislimited = 3,
        [pbr::OriginalName("Continuedataexpansionnormalcase")] Continuedataexpansionnormalcase = 4,
        [pbr::OriginalName("Finishedgettinginitialdata", PreferredAlias = false)] Finishedgettinginitialdata = 2,
        [pbr::OriginalName("Gettinginitialdata", PreferredAlias = false)] Gettinginitialdata = 1,
      }

      /// <summary>
      /// V2 is 0, the default, so WriteTo omits the field for a V2 tresor and a reader that finds
      /// no field 112 gets V2; only V3 produces bytes on the wire.
      /// </summary>
      public enum TresorSchemaVersion {

        [pbr::OriginalName("V2")] V2 = 0,

        [pbr::OriginalName("V3")] V3 = 1,
      }

      /// <summary>
      /// NotApplicable is 0 and is what a message without field 113 reads as; it differs from
      /// Unknown (1), which is a real value that gets serialized. Open here is 4 and belongs to a
      /// different enum from State.Open.
      /// </summary>
      public enum DataRoomState {

        [pbr::OriginalName("NotApplicable")] NotApplicable = 0,

        [pbr::OriginalName("Unknown")] Unknown = 1,

        [pbr::OriginalName("Draft")] Draft = 2,

        [pbr::OriginalName("Template")] Template = 3,

        [pbr::OriginalName("Open")] Open = 4,

        [pbr::OriginalName("Closed")] Closed = 5,
      }

      /// <summary>
      /// SyncStats.State holds this enum. Idle (0) is the default; Checking aliases Indexing (1)
      /// and ChangeNotification aliases Syncing (2), while Collectingfiles takes 5, leaving 3 and 4
      /// without names. A 3 or 4 read from the wire is still stored as that number.
      /// </summary>
      public enum SyncState {

        [pbr::OriginalName("Idle")] Idle = 0,

        [pbr::OriginalName("Indexing")] Indexing = 1,

        [pbr::OriginalName("Syncing")] Syncing = 2,
        [pbr::OriginalName("ChangeNotification", PreferredAlias = false)] ChangeNotification = 2,
        [pbr::OriginalName("Checking", PreferredAlias = false)] Checking = 1,
        [pbr::OriginalName("Collectingfiles")] Collectingfiles = 5,
      }

      /// <summary>
      /// Counters for a tresor's sync, carried inside TresorState as field 34. It follows the same
      /// pattern as the outer message: defaults are skipped on write, zero values do not overwrite
      /// on merge, and unknown fields are preserved. Its ten fields use numbers 1 to 10, so every
      /// tag fits in one byte.
      /// </summary>
      public sealed class SyncStats : pb::IMessage<SyncStats> {
        /// <summary>
        /// The factory creates an empty SyncStats that ParseFrom then fills through
        /// MergeFrom(CodedInputStream).
        /// </summary>
        private static readonly pb::MessageParser<SyncStats> _parser = new pb::MessageParser<SyncStats>(() => new SyncStats());
        /// <summary>
        /// Null until an unrecognized tag is read or merged; its contents are written back after
        /// the ten known fields.
        /// </summary>
        private pb::UnknownFieldSet _unknownFields;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<SyncStats> Parser { get { return _parser; } }

        /// <summary>
        /// The first nested message in TresorState's descriptor; the index has to follow the order
        /// of nested messages in the schema.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
          get { return global::Zenlavo.AsyncApi.Messages.TresorState.Descriptor.NestedTypes[0]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public SyncStats() {
        }

        /// <summary>
        /// Every field is an enum or a uint, so plain assignment makes an independent copy; only
        /// the unknown-field set needs its own clone.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public SyncStats(SyncStats other) : this() {
          state_ = other.state_;
          downloadedNewFiles_ = other.downloadedNewFiles_;
          downloadedChangedFiles_ = other.downloadedChangedFiles_;
          downloadedConflictFiles_ = other.downloadedConflictFiles_;
          uploadedNewFiles_ = other.uploadedNewFiles_;
          uploadedChangedFiles_ = other.uploadedChangedFiles_;
          deletedFilesFromCloud_ = other.deletedFilesFromCloud_;
          deletedFilesLocally_ = other.deletedFilesLocally_;
          movedFilesInCloud_ = other.movedFilesInCloud_;
          remainingFiles_ = other.remainingFiles_;
          _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        /// <summary>
        /// Delegates to the copy constructor, so both ways of copying give the same result.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public SyncStats Clone() {
          return new SyncStats(this);
        }

        /// <summary>Field number for the "state" field.</summary>
        public const int StateFieldNumber = 1;
        /// <summary>
        /// Defaults to Idle (0); like the counters below, a field at its default is not written and
        /// cannot be told apart from a missing one.
        /// </summary>
        private global::Zenlavo.AsyncApi.Messages.TresorState.Types.SyncState state_ = 0;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::Zenlavo.AsyncApi.Messages.TresorState.Types.SyncState State {
          get { return state_; }
          set {
            state_ = value;
          }
        }

        /// <summary>Field number for the "downloadedNewFiles" field.</summary>
        public const int DownloadedNewFilesFieldNumber = 2;
        /// <summary>
        /// Counters are uint and encoded as varints, so their wire size grows with the value: 100
        /// takes 1 byte, 300 takes 2, and the largest uint takes 5.
        /// </summary>
        private uint downloadedNewFiles_;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public uint DownloadedNewFiles {
          get { return downloadedNewFiles_; }
          set {
            downloadedNewFiles_ = value;
          }
        }

        /// <summary>Field number for the "downloadedChangedFiles" field.</summary>
        public const int DownloadedChangedFilesFieldNumber = 3;
        private uint downloadedChangedFiles_;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public uint DownloadedChangedFiles {
          get { return downloadedChangedFiles_; }
          set {
            downloadedChangedFiles_ = value;
          }
        }

        /// <summary>Field number for the "downloadedConflictFiles" field.</summary>
        public const int DownloadedConflictFilesFieldNumber = 4;
        private uint downloadedConflictFiles_;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public uint DownloadedConflictFiles {
          get { return downloadedConflictFiles_; }
          set {
            downloadedConflictFiles_ = value;
          }
        }

        /// <summary>Field number for the "uploadedNewFiles" field.</summary>
        public const int UploadedNewFilesFieldNumber = 5;
        private uint uploadedNewFiles_;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public uint UploadedNewFiles {
          get { return uploadedNewFiles_; }
          set {
            uploadedNewFiles_ = value;
          }
        }

        /// <summary>Field number for the "uploadedChangedFiles" field.</summary>
        public const int UploadedChangedFilesFieldNumber = 6;
        private uint uploadedChangedFiles_;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public uint UploadedChangedFiles {
          get { return uploadedChangedFiles_; }
          set {
            uploadedChangedFiles_ = value;
          }
        }

        /// <summary>Field number for the "deletedFilesFromCloud" field.</summary>
        public const int DeletedFilesFromCloudFieldNumber = 7;
        private uint deletedFilesFromCloud_;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public uint DeletedFilesFromCloud {
          get { return deletedFilesFromCloud_; }
          set {
            deletedFilesFromCloud_ = value;
          }
        }

        /// <summary>Field number for the "deletedFilesLocally" field.</summary>
        public const int DeletedFilesLocallyFieldNumber = 8;
        private uint deletedFilesLocally_;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public uint DeletedFilesLocally {
          get { return deletedFilesLocally_; }
          set {
            deletedFilesLocally_ = value;
          }
        }

        /// <summary>Field number for the "movedFilesInCloud" field.</summary>
        public const int MovedFilesInCloudFieldNumber = 9;
        private uint movedFilesInCloud_;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public uint MovedFilesInCloud {
          get { return movedFilesInCloud_; }
          set {
            movedFilesInCloud_ = value;
          }
        }

        /// <summary>Field number for the "remainingFiles" field.</summary>
        public const int RemainingFilesFieldNumber = 10;
        /// <summary>
        /// Follows the same rules as the other counters: a sync with 0 remaining files writes no
        /// field 10, and readers see 0 from the default.
        /// </summary>
        private uint remainingFiles_;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public uint RemainingFiles {
          get { return remainingFiles_; }
          set {
            remainingFiles_ = value;
          }
        }

        /// <summary>
        /// Routes object comparisons to the typed overload; an argument of any other type becomes
        /// null through 'as' and yields false.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
          return Equals(other as SyncStats);
        }

        /// <summary>
        /// Reference checks first, then each field in field-number order, returning false at the
        /// first difference. Unknown fields are compared last, so two messages differing only in
        /// unrecognized data are not equal.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(SyncStats other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          if (State != other.State) return false;
          if (DownloadedNewFiles != other.DownloadedNewFiles) return false;
          if (DownloadedChangedFiles != other.DownloadedChangedFiles) return false;
          if (DownloadedConflictFiles != other.DownloadedConflictFiles) return false;
          if (UploadedNewFiles != other.UploadedNewFiles) return false;
          if (UploadedChangedFiles != other.UploadedChangedFiles) return false;
          if (DeletedFilesFromCloud != other.DeletedFilesFromCloud) return false;
          if (DeletedFilesLocally != other.DeletedFilesLocally) return false;
          if (MovedFilesInCloud != other.MovedFilesInCloud) return false;
          if (RemainingFiles != other.RemainingFiles) return false;
          return Equals(_unknownFields, other._unknownFields);
        }

        /// <summary>
        /// Starts at 1 and XORs in the hash of each field that differs from its default, so fields
        /// left at zero contribute nothing and two equal messages hash the same. The unknown-field
        /// set is folded in when present, matching Equals.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
          int hash = 1;
          if (State != 0) hash ^= State.GetHashCode();
          if (DownloadedNewFiles != 0) hash ^= DownloadedNewFiles.GetHashCode();
          if (DownloadedChangedFiles != 0) hash ^= DownloadedChangedFiles.GetHashCode();
          if (DownloadedConflictFiles != 0) hash ^= DownloadedConflictFiles.GetHashCode();
          if (UploadedNewFiles != 0) hash ^= UploadedNewFiles.GetHashCode();
          if (UploadedChangedFiles != 0) hash ^= UploadedChangedFiles.GetHashCode();
          if (DeletedFilesFromCloud != 0) hash ^= DeletedFilesFromCloud.GetHashCode();
          if (DeletedFilesLocally != 0) hash ^= DeletedFilesLocally.GetHashCode();
          if (MovedFilesInCloud != 0) hash ^= MovedFilesInCloud.GetHashCode();
          if (RemainingFiles != 0) hash ^= RemainingFiles.GetHashCode();
          if (_unknownFields != null) {
            hash ^= _unknownFields.GetHashCode();
          }
          return hash;
        }

        /// <summary>
        /// Produces JSON through the library's diagnostic formatter for logs and debugging; enum
        /// values appear under their preferred schema names.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        /// <summary>
        /// Writes each non-default field as a tag followed by its value, in field-number order. A
        /// tag is (field number &lt;&lt; 3) | wire type, so State is 1 &lt;&lt; 3 | 0 = 8 and
        /// RemainingFiles is 10 &lt;&lt; 3 = 80; the case labels in MergeFrom(CodedInputStream) use
        /// the same numbers. Unknown fields go last.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
          if (State != 0) {
            output.WriteRawTag(8);
            output.WriteEnum((int) State);
          }
          if (DownloadedNewFiles != 0) {
            output.WriteRawTag(16);
            output.WriteUInt32(DownloadedNewFiles);
          }
          if (DownloadedChangedFiles != 0) {
            output.WriteRawTag(24);
            output.WriteUInt32(DownloadedChangedFiles);
          }
          if (DownloadedConflictFiles != 0) {
            output.WriteRawTag(32);
            output.WriteUInt32(DownloadedConflictFiles);
          }
          if (UploadedNewFiles != 0) {
            output.WriteRawTag(40);
            output.WriteUInt32(UploadedNewFiles);
          }
          if (UploadedChangedFiles != 0) {
            output.WriteRawTag(48);
            output.WriteUInt32(UploadedChangedFiles);
          }
          if (DeletedFilesFromCloud != 0) {
            output.WriteRawTag(56);
            output.WriteUInt32(DeletedFilesFromCloud);
          }
          if (DeletedFilesLocally != 0) {
            output.WriteRawTag(64);
            output.WriteUInt32(DeletedFilesLocally);
          }
          if (MovedFilesInCloud != 0) {
            output.WriteRawTag(72);
            output.WriteUInt32(MovedFilesInCloud);
          }
          if (RemainingFiles != 0) {
            output.WriteRawTag(80);
            output.WriteUInt32(RemainingFiles);
          }
          if (_unknownFields != null) {
            _unknownFields.WriteTo(output);
          }
        }

        /// <summary>
        /// Must match WriteTo exactly, because a parent message writes this value as the length
        /// prefix before the bytes WriteTo emits. Each field costs one tag byte plus its varint
        /// size; e.g. DownloadedNewFiles = 300 adds 1 + 2 = 3 bytes.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
          int size = 0;
          if (State != 0) {
            size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) State);
          }
          if (DownloadedNewFiles != 0) {
            size += 1 + pb::CodedOutputStream.ComputeUInt32Size(DownloadedNewFiles);
          }
          if (DownloadedChangedFiles != 0) {
            size += 1 + pb::CodedOutputStream.ComputeUInt32Size(DownloadedChangedFiles);
          }
          if (DownloadedConflictFiles != 0) {
            size += 1 + pb::CodedOutputStream.ComputeUInt32Size(DownloadedConflictFiles);
          }
          if (UploadedNewFiles != 0) {
            size += 1 + pb::CodedOutputStream.ComputeUInt32Size(UploadedNewFiles);
          }
          if (UploadedChangedFiles != 0) {
            size += 1 + pb::CodedOutputStream.ComputeUInt32Size(UploadedChangedFiles);
          }
          if (DeletedFilesFromCloud != 0) {
            size += 1 + pb::CodedOutputStream.ComputeUInt32Size(DeletedFilesFromCloud);
          }
          if (DeletedFilesLocally != 0) {
            size += 1 + pb::CodedOutputStream.ComputeUInt32Size(DeletedFilesLocally);
          }
          if (MovedFilesInCloud != 0) {
            size += 1 + pb::CodedOutputStream.ComputeUInt32Size(MovedFilesInCloud);
          }
          if (RemainingFiles != 0) {
            size += 1 + pb::CodedOutputStream.ComputeUInt32Size(RemainingFiles);
          }
          if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
          }
          return size;
        }

        /// <summary>
        /// Copies only the fields of other that are not zero, so merging cannot reset a counter: if
        /// this has RemainingFiles = 12 and other has 0, the result keeps 12. A null other is
        /// ignored, and the unknown fields of both are combined.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(SyncStats other) {
          if (other == null) {
            return;
          }
          if (other.State != 0) {
            State = other.State;
          }
          if (other.DownloadedNewFiles != 0) {
            DownloadedNewFiles = other.DownloadedNewFiles;
          }
          if (other.DownloadedChangedFiles != 0) {
            DownloadedChangedFiles = other.DownloadedChangedFiles;
          }
          if (other.DownloadedConflictFiles != 0) {
            DownloadedConflictFiles = other.DownloadedConflictFiles;
          }
          if (other.UploadedNewFiles != 0) {
            UploadedNewFiles = other.UploadedNewFiles;
          }
          if (other.UploadedChangedFiles != 0) {
            UploadedChangedFiles = other.UploadedChangedFiles;
          }
          if (other.DeletedFilesFromCloud != 0) {
            DeletedFilesFromCloud = other.DeletedFilesFromCloud;
          }
          if (other.DeletedFilesLocally != 0) {
            DeletedFilesLocally = other.DeletedFilesLocally;
          }
          if (other.MovedFilesInCloud != 0) {
            MovedFilesInCloud = other.MovedFilesInCloud;
          }
          if (other.RemainingFiles != 0) {
            RemainingFiles = other.RemainingFiles;
          }
          _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        /// <summary>
        /// Reads tags until ReadTag returns 0 at the end of the input or of the current length
        /// limit. Each known tag overwrites its field, so a field seen twice keeps the later value;
        /// any other tag, including a known number sent with an unexpected wire type, is kept in
        /// _unknownFields rather than rejected.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
              default:
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                break;
              case 8: {
                // The int from the wire is cast without a range check, so a number with no name in
                // SyncState is kept as that number.
                State = (global::Zenlavo.AsyncApi.Messages.TresorState.Types.SyncState) input.ReadEnum();
                break;
              }
              case 16: {
                DownloadedNewFiles = input.ReadUInt32();
                break;
              }
              case 24: {
                DownloadedChangedFiles = input.ReadUInt32();
                break;
              }
              case 32: {
                DownloadedConflictFiles = input.ReadUInt32();
                break;
              }
              case 40: {
                UploadedNewFiles = input.ReadUInt32();
                break;
              }
              case 48: {
                UploadedChangedFiles = input.ReadUInt32();
                break;
              }
              case 56: {
                DeletedFilesFromCloud = input.ReadUInt32();
                break;
              }
              case 64: {
                DeletedFilesLocally = input.ReadUInt32();
                break;
              }
              case 72: {
                MovedFilesInCloud = input.ReadUInt32();
                break;
              }
              case 80: {
                RemainingFiles = input.ReadUInt32();
                break;
              }
            }
          }
        }
      }
      #endregion
    }

    /// <summary>
    /// Declared here, after the nested types, but read by the Parser property near the top; its
    /// factory produces the empty instance that parsing fills.
    /// </summary>
    private static readonly pb::MessageParser<TresorState> _parser = new pb::MessageParser<TresorState>(() => new TresorState());
    /// <summary>Field number for the "state" field.</summary>
    public const int StateFieldNumber = 1;
    /// <summary>
    /// The zero default means a fresh or unparsed message reports Loading and its zero-valued
    /// aliases.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.TresorState.Types.State state_ = 0;

    /// <summary>
    /// the state of the tresor
    /// </summary>  
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.TresorState.Types.State State {
      get { return state_; }
      set {
        state_ = value;
      }
    }

    /// <summary>Field number for the "name" field.</summary>
    public const int NameFieldNumber = 2;
    /// <summary>
    /// Starts empty and is guarded by CheckNotNull in the setter, so it is never null; an empty
    /// name is not serialized.
    /// </summary>
    private string name_ = "";

    /// <summary>
    /// the (human readable) name of the tresor
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Name {
      get { return name_; }
      set {
        // Assigning null throws ArgumentNullException here instead of storing null, which keeps
        // the .Length checks in WriteTo, CalculateSize, GetHashCode and MergeFrom from failing.
        // Every string property of this message has the same guard.
        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "usedSize" field.</summary>
    public const int UsedSizeFieldNumber = 3;
    /// <summary>
    /// Encoded as a varint, so 0 costs nothing on the wire and larger sizes take up to ten bytes.
    /// </summary>
    private ulong usedSize_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong UsedSize {
      get { return usedSize_; }
      set {
        usedSize_ = value;
      }
    }

    /// <summary>Field number for the "trashSize" field.</summary>
    public const int TrashSizeFieldNumber = 4;
    private ulong trashSize_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong TrashSize {
      get { return trashSize_; }
      set {
        trashSize_ = value;
      }
    }

    /// <summary>Field number for the "syncIsSelective" field.</summary>
    public const int SyncIsSelectiveFieldNumber = 5;
    private bool syncIsSelective_;

    /// <summary>
    /// whether sync is in selective sync mode (derived field)
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool SyncIsSelective {
      get { return syncIsSelective_; }
      set {
        syncIsSelective_ = value;
      }
    }

    /// <summary>Field number for the "syncPath" field.</summary>
    public const int SyncPathFieldNumber = 6;
    private string syncPath_ = "";

    /// <summary>
    /// the sync path, if any
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string SyncPath {
      get { return syncPath_; }
      set {
        syncPath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "permission" field.</summary>
    public const int PermissionFieldNumber = 7;
    /// <summary>
    /// Typed with the permission enum of TresorMemberState; 0 is the default and is not written.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.TresorMemberState.Types.Permission permission_ = 0;

    /// <summary>
    /// the member's permission
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.TresorMemberState.Types.Permission Permission {
      get { return permission_; }
      set {
        permission_ = value;
      }
    }

    /// <summary>Field number for the "datacenterId" field.</summary>
    public const int DatacenterIdFieldNumber = 8;
    private string datacenterId_ = "";

    /// <summary>
    /// the id of the datacenter this tresor is in
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string DatacenterId {
      get { return datacenterId_; }
      set {
        datacenterId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "datacenterName" field.</summary>
    public const int DatacenterNameFieldNumber = 9;
    private string datacenterName_ = "";

    /// <summary>
    /// the (human readable) name of the datacenter this tresor is in
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string DatacenterName {
      get { return datacenterName_; }
      set {
        datacenterName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "specialTresorType" field.</summary>
    public const int SpecialTresorTypeFieldNumber = 10;
    /// <summary>
    /// The zero default reads as NotSpecial and its aliases, and MergeFrom only overwrites this
    /// with a nonzero type.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.TresorState.Types.SpecialTresorType specialTresorType_ = 0;

    /// <summary>
    /// whether this tresor is a special one such as the standard tresor
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.TresorState.Types.SpecialTresorType SpecialTresorType {
      get { return specialTresorType_; }
      set {
        specialTresorType_ = value;
      }
    }

    /// <summary>Field number for the "isPinned" field.</summary>
    public const int IsPinnedFieldNumber = 11;
    private bool isPinned_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsPinned {
      get { return isPinned_; }
      set {
        isPinned_ = value;
      }
    }

    /// <summary>Field number for the "isExcludedFromTheRecents" field.</summary>
    public const int IsExcludedFromTheRecentsFieldNumber = 12;
    private bool isExcludedFromTheRecents_;

    /// <summary>
    /// whether this tresor is excluded from the recents
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsExcludedFromTheRecents {
      get { return isExcludedFromTheRecents_; }
      set {
        isExcludedFromTheRecents_ = value;
      }
    }

    /// <summary>Field number for the "canBrowse" field.</summary>
    public const int CanBrowseFieldNumber = 13;
    private bool canBrowse_;

    /// <summary>
    /// whether this tresor is browsable
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CanBrowse {
      get { return canBrowse_; }
      set {
        canBrowse_ = value;
      }
    }

    /// <summary>Field number for the "canSync" field.</summary>
    public const int CanSyncFieldNumber = 14;
    private bool canSync_;

    /// <summary>
    /// whether we can sync this tresor
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CanSync {
      get { return canSync_; }
      set {
        canSync_ = value;
      }
    }

    /// <summary>Field number for the "canLeave" field.</summary>
    public const int CanLeaveFieldNumber = 15;
    private bool canLeave_;

    /// <summary>
    /// whether this tresor supports Tresor.Leave()
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CanLeave {
      get { return canLeave_; }
      set {
        canLeave_ = value;
      }
    }

    /// <summary>Field number for the "canDelete" field.</summary>
    public const int CanDeleteFieldNumber = 16;
    /// <summary>
    /// Holds an ErrorCode, not a bool: the zero code is the default and is skipped on write, and
    /// any other code is serialized as an enum under field 16.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode canDelete_ = 0;

    /// <summary>
    /// whether this tresor supports Tresor.Delete()
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode CanDelete {
      get { return canDelete_; }
      set {
        canDelete_ = value;
      }
    }

    /// <summary>Field number for the "canEdit" field.</summary>
    public const int CanEditFieldNumber = 17;
    private bool canEdit_;

    /// <summary>
    /// whether the tresor can be edited
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CanEdit {
      get { return canEdit_; }
      set {
        canEdit_ = value;
      }
    }

    /// <summary>Field number for the "canRenameTresor" field.</summary>
    public const int CanRenameTresorFieldNumber = 18;
    private bool canRenameTresor_;

    /// <summary>
    /// whether the tresor can be renamed
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CanRenameTresor {
      get { return canRenameTresor_; }
      set {
        canRenameTresor_ = value;
      }
    }

    /// <summary>Field number for the "canInviteUserWithPermission" field.</summary>
    public const int CanInviteUserWithPermissionFieldNumber = 19;
    /// <summary>
    /// Codec for the packed encoding of field 19: tag 154 is 19 &lt;&lt; 3 | 2, one
    /// length-delimited block of varint enum values. It converts each value to and from int on the
    /// way in and out.
    /// </summary>
    private static readonly pb::FieldCodec<global::Zenlavo.AsyncApi.Messages.TresorMemberState.Types.Permission> _repeated_canInviteUserWithPermission_codec
        = pb::FieldCodec.ForEnum(154, x => (int) x, x => (global::Zenlavo.AsyncApi.Messages.TresorMemberState.Types.Permission) x);
    /// <summary>
    /// Readonly and created up front, so the list is never null. The property below has no setter;
    /// callers change the contents with Add, Clear or the indexer instead of replacing the list.
    /// </summary>
    private readonly pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.TresorMemberState.Types.Permission> canInviteUserWithPermission_ = new pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.TresorMemberState.Types.Permission>();

    /// <summary>
    /// what are the permissions which the user can invite others to this tresor
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.TresorMemberState.Types.Permission> CanInviteUserWithPermission {
      get { return canInviteUserWithPermission_; }
    }

    /// <summary>Field number for the "canCreatePasswordProtectedInvitationLink" field.</summary>
    public const int CanCreatePasswordProtectedInvitationLinkFieldNumber = 20;
    private bool canCreatePasswordProtectedInvitationLink_;

    /// <summary>
    /// whether user can create an invite link to this tresor
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CanCreatePasswordProtectedInvitationLink {
      get { return canCreatePasswordProtectedInvitationLink_; }
      set {
        canCreatePasswordProtectedInvitationLink_ = value;
      }
    }

    /// <summary>Field number for the "canCreateFileLiveLink" field.</summary>
    public const int CanCreateFileLiveLinkFieldNumber = 21;
    private bool canCreateFileLiveLink_;

    /// <summary>
    /// whether user can create a live link for this tresor
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CanCreateFileLiveLink {
      get { return canCreateFileLiveLink_; }
      set {
        canCreateFileLiveLink_ = value;
      }
    }

    /// <summary>Field number for the "canCreateDirectoryLiveLink" field.</summary>
    public const int CanCreateDirectoryLiveLinkFieldNumber = 22;
    private bool canCreateDirectoryLiveLink_;

    /// <summary>
    /// whether user can create a directory live link for this tresor
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CanCreateDirectoryLiveLink {
      get { return canCreateDirectoryLiveLink_; }
      set {
        canCreateDirectoryLiveLink_ = value;
      }
    }

    /// <summary>Field number for the "canCreateTresorLevelLiveLink" field.</summary>
    public const int CanCreateTresorLevelLiveLinkFieldNumber = 23;
    private bool canCreateTresorLevelLiveLink_;

    /// <summary>
    /// whether user can create a Tresor level live link for this tresor
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CanCreateTresorLevelLiveLink {
      get { return canCreateTresorLevelLiveLink_; }
      set {
        canCreateTresorLevelLiveLink_ = value;
      }
    }

    /// <summary>Field number for the "canCreateSubtresor" field.</summary>
    public const int CanCreateSubtresorFieldNumber = 24;
    private bool canCreateSubtresor_;

    /// <summary>
    /// whether user can create subtresors (empty or root directory tlink-based) for this tresor
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CanCreateSubtresor {
      get { return canCreateSubtresor_; }
      set {
        canCreateSubtresor_ = value;
      }
    }

    /// <summary>Field number for the "isSubtresor" field.</summary>
    public const int IsSubtresorFieldNumber = 25;
    private bool isSubtresor_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsSubtresor {
      get { return isSubtresor_; }
      set {
        isSubtresor_ = value;
      }
    }

    /// <summary>Field number for the "inviterEmail" field.</summary>
    public const int InviterEmailFieldNumber = 26;
    private string inviterEmail_ = "";

    /// <summary>
    /// the email address of the inviter (for invited tresors)
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string InviterEmail {
      get { return inviterEmail_; }
      set {
        inviterEmail_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "inviterFirstName" field.</summary>
    public const int InviterFirstNameFieldNumber = 27;
    private string inviterFirstName_ = "";

    /// <summary>
    /// the first name of the inviter (for invited tresors)
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string InviterFirstName {
      get { return inviterFirstName_; }
      set {
        inviterFirstName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "inviterLastName" field.</summary>
    public const int InviterLastNameFieldNumber = 28;
    private string inviterLastName_ = "";

    /// <summary>
    /// the last name of the inviter (for invited tresors)
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string InviterLastName {
      get { return inviterLastName_; }
      set {
        inviterLastName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "inviteMessage" field.</summary>
    public const int InviteMessageFieldNumber = 29;
    private string inviteMessage_ = "";

    /// <summary>
    /// the invite message (for invited tresors)
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string InviteMessage {
      get { return inviteMessage_; }
      set {
        inviteMessage_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "activityState" field.</summary>
    public const int ActivityStateFieldNumber = 30;
    /// <summary>
    /// The zero default reads as Uninitialized and is not written.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.TresorState.Types.ActivityState activityState_ = 0;

    /// <summary>
    /// the state of the activities loaded
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.TresorState.Types.ActivityState ActivityState {
      get { return activityState_; }
      set {
        activityState_ = value;
      }
    }

    /// <summary>Field number for the "invitedMemberCount" field.</summary>
    public const int InvitedMemberCountFieldNumber = 31;
    private uint invitedMemberCount_;

    /// <summary>
    /// the number of users we have an invitation for to this tresor, but they haven't joined yet
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint InvitedMemberCount {
      get { return invitedMemberCount_; }
      set {
        invitedMemberCount_ = value;
      }
    }

    /// <summary>Field number for the "readyMemberCount" field.</summary>
    public const int ReadyMemberCountFieldNumber = 32;
    /// <summary>
    /// Stored separately from InvitedMemberCount; nothing in this class ties the two counts
    /// together.
    /// </summary>
    private uint readyMemberCount_;

    /// <summary>
    /// the number of users in this tresor, who have joined already
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint ReadyMemberCount {
      get { return readyMemberCount_; }
      set {
        readyMemberCount_ = value;
      }
    }

    /// <summary>Field number for the "liveLinkId" field.</summary>
    public const int LiveLinkIdFieldNumber = 33;
    /// <summary>
    /// Zero is the default and means field 33 is not written; LiveLinkIdWrapper at the end of the
    /// class wraps this value.
    /// </summary>
    private ulong liveLinkId_;

    /// <summary>
    /// id of the live link associated with this tresor, present if tresor is root of an active, tresor level live link
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong LiveLinkId {
      get { return liveLinkId_; }
      set {
        liveLinkId_ = value;
      }
    }

    /// <summary>Field number for the "syncStats" field.</summary>
    public const int SyncStatsFieldNumber = 34;
    /// <summary>
    /// Null means field 34 is absent. WriteTo, CalculateSize and GetHashCode test this backing
    /// field for null, and MergeFrom creates an empty SyncStats before merging into it.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.TresorState.Types.SyncStats syncStats_;

    /// <summary>
    /// stats for current or last sync state
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.TresorState.Types.SyncStats SyncStats {
      get { return syncStats_; }
      set {
        syncStats_ = value;
      }
    }

    /// <summary>Field number for the "syncTransferGroupId" field.</summary>
    public const int SyncTransferGroupIdFieldNumber = 35;
    /// <summary>
    /// Zero default, not written; SyncTransferGroupIdWrapper at the end of the class wraps it.
    /// </summary>
    private ulong syncTransferGroupId_;

    /// <summary>
    /// id of the sync transfer group, which all loaded sync transfers belong to
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong SyncTransferGroupId {
      get { return syncTransferGroupId_; }
      set {
        syncTransferGroupId_ = value;
      }
    }

    /// <summary>Field number for the "syncError" field.</summary>
    public const int SyncErrorFieldNumber = 36;
    /// <summary>
    /// Same null rule as syncStats_: null means no error is present and field 36 is not written.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.Error syncError_;

    /// <summary>
    /// current sync error, present if last sync ended with an error
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.Error SyncError {
      get { return syncError_; }
      set {
        syncError_ = value;
      }
    }

    /// <summary>Field number for the "hasFilesystemWatcher" field.</summary>
    public const int HasFilesystemWatcherFieldNumber = 37;
    private bool hasFilesystemWatcher_;

    /// <summary>
    /// whether this tresor has an associated filesystem watcher (true if filesystem watcher has been started for this tresor, not related to the limitations set for it)
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasFilesystemWatcher {
      get { return hasFilesystemWatcher_; }
      set {
        hasFilesystemWatcher_ = value;
      }
    }

    /// <summary>Field number for the "isFullyIndexed" field.</summary>
    public const int IsFullyIndexedFieldNumber = 38;
    private bool isFullyIndexed_;

    /// <summary>
    /// whether all file hierarchy information has been downloaded for this tresor
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsFullyIndexed {
      get { return isFullyIndexed_; }
      set {
        isFullyIndexed_ = value;
      }
    }

    /// <summary>Field number for the "fileRequestLinkId" field.</summary>
    public const int FileRequestLinkIdFieldNumber = 39;
    /// <summary>
    /// Packed codec for field 39: 314 is 39 &lt;&lt; 3 | 2, so all ids are written as one
    /// length-delimited block of varints.
    /// </summary>
    private static readonly pb::FieldCodec<ulong> _repeated_fileRequestLinkId_codec
        = pb::FieldCodec.ForUInt64(314);
    /// <summary>
    /// Never null for the same reason as the permission list; MergeFrom appends to it rather than
    /// replacing it.
    /// </summary>
    private readonly pbc::RepeatedField<ulong> fileRequestLinkId_ = new pbc::RepeatedField<ulong>();

    /// <summary>
    /// the current file request link IDs associated with this tresor, if any
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<ulong> FileRequestLinkId {
      get { return fileRequestLinkId_; }
    }

    /// <summary>Field number for the "totalPendingFileRequestFileCount" field.</summary>
    public const int TotalPendingFileRequestFileCountFieldNumber = 40;
    private ulong totalPendingFileRequestFileCount_;

    /// <summary>
    /// the number of pending files over all file request links associated with this tresor, up to a limit (currently 100), stored in the database
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong TotalPendingFileRequestFileCount {
      get { return totalPendingFileRequestFileCount_; }
      set {
        totalPendingFileRequestFileCount_ = value;
      }
    }

    /// <summary>Field number for the "canCreateFileRequestLink" field.</summary>
    public const int CanCreateFileRequestLinkFieldNumber = 41;
    /// <summary>
    /// Another ErrorCode used as a capability value, like CanDelete: zero is not written and any
    /// other code is sent as field 41.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode canCreateFileRequestLink_ = 0;

    /// <summary>
    /// whether creating file request links are allowed for this tresor
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode CanCreateFileRequestLink {
      get { return canCreateFileRequestLink_; }
      set {
        canCreateFileRequestLink_ = value;
      }
    }

    /// <summary>Field number for the "isChildrenCountValid" field.</summary>
    public const int IsChildrenCountValidFieldNumber = 42;
    /// <summary>
    /// IsChildrenCountValid and ChildrenCount are independent fields; nothing in this class keeps
    /// them consistent, so check the flag before relying on the count.
    /// </summary>
    private bool isChildrenCountValid_;

    /// <summary>
    /// whether the children count is up-to-date
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsChildrenCountValid {
      get { return isChildrenCountValid_; }
      set {
        isChildrenCountValid_ = value;
      }
    }

    /// <summary>Field number for the "childrenCount" field.</summary>
    public const int ChildrenCountFieldNumber = 43;
    private ulong childrenCount_;

    /// <summary>
    /// the number of children
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong ChildrenCount {
      get { return childrenCount_; }
      set {
        childrenCount_ = value;
      }
    }

    /// <summary>Field number for the "driveRelPath" field.</summary>
    public const int DriveRelPathFieldNumber = 44;
    private string driveRelPath_ = "";

    /// <summary>
    /// drive path; empty if no drive enabled on device, or not on Windows
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string DriveRelPath {
      get { return driveRelPath_; }
      set {
        driveRelPath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "isHidden" field.</summary>
    public const int IsHiddenFieldNumber = 45;
    private bool isHidden_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsHidden {
      get { return isHidden_; }
      set {
        isHidden_ = value;
      }
    }

    /// <summary>Field number for the "canMove" field.</summary>
    public const int CanMoveFieldNumber = 46;
    private bool canMove_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CanMove {
      get { return canMove_; }
      set {
        canMove_ = value;
      }
    }

    /// <summary>Field number for the "canCopy" field.</summary>
    public const int CanCopyFieldNumber = 47;
    private bool canCopy_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CanCopy {
      get { return canCopy_; }
      set {
        canCopy_ = value;
      }
    }

    /// <summary>Field number for the "canMoveToTrash" field.</summary>
    public const int CanMoveToTrashFieldNumber = 48;
    private bool canMoveToTrash_;

    /// <summary>
    /// whether or not this item can be moved to trash
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CanMoveToTrash {
      get { return canMoveToTrash_; }
      set {
        canMoveToTrash_ = value;
      }
    }

    /// <summary>Field number for the "canMbtFrom" field.</summary>
    public const int CanMbtFromFieldNumber = 49;
    private bool canMbtFrom_;

    /// <summary>
    /// whether this tresor can be moved to another tresor
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CanMbtFrom {
      get { return canMbtFrom_; }
      set {
        canMbtFrom_ = value;
      }
    }

    /// <summary>Field number for the "canMbtTo" field.</summary>
    public const int CanMbtToFieldNumber = 50;
    private bool canMbtTo_;

    /// <summary>
    /// whether another tresor can be moved to this location
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CanMbtTo {
      get { return canMbtTo_; }
      set {
        canMbtTo_ = value;
      }
    }

    /// <summary>Field number for the "containerId" field.</summary>
    public const int ContainerIdFieldNumber = 51;
    private string containerId_ = "";

    /// <summary>
    /// container this tresor belongs to
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ContainerId {
      get { return containerId_; }
      set {
        containerId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "rootDirectoryFileId" field.</summary>
    public const int RootDirectoryFileIdFieldNumber = 52;
    private string rootDirectoryFileId_ = "";

    /// <summary>
    /// root directory of this tresor, only set for root subtresors not local to this device
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string RootDirectoryFileId {
      get { return rootDirectoryFileId_; }
      set {
        rootDirectoryFileId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "canCreateEsignRequest" field.</summary>
    public const int CanCreateEsignRequestFieldNumber = 53;
    private bool canCreateEsignRequest_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CanCreateEsignRequest {
      get { return canCreateEsignRequest_; }
      set {
        canCreateEsignRequest_ = value;
      }
    }

    /// <summary>Field number for the "transferredFromEmail" field.</summary>
    public const int TransferredFromEmailFieldNumber = 54;
    private string transferredFromEmail_ = "";

    /// <summary>
    /// email of the zenlavo user who transferred the tresor
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string TransferredFromEmail {
      get { return transferredFromEmail_; }
      set {
        transferredFromEmail_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "originalName" field.</summary>
    public const int OriginalNameFieldNumber = 55;
    private string originalName_ = "";

    /// <summary>
    /// the original name of the tresor before transfer
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string OriginalName {
      get { return originalName_; }
      set {
        originalName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "isDrm" field.</summary>
    public const int IsDrmFieldNumber = 56;
    private bool isDrm_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsDrm {
      get { return isDrm_; }
      set {
        isDrm_ = value;
      }
    }

    /// <summary>Field number for the "isFullyIndexedWithFilePrefetch" field.</summary>
    public const int IsFullyIndexedWithFilePrefetchFieldNumber = 100;
    /// <summary>
    /// Field numbers jump from 56 to 100 here. Fields 100 to 113 need two-byte tags, e.g. 100
    /// &lt;&lt; 3 = 800, written as the bytes 160 and 6.
    /// </summary>
    private bool isFullyIndexedWithFilePrefetch_;

    /// <summary>
    /// Whether all files have been fetched in this tresor. This is a derived value based on the tresor's file download mode and IsFullyIndexed.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsFullyIndexedWithFilePrefetch {
      get { return isFullyIndexedWithFilePrefetch_; }
      set {
        isFullyIndexedWithFilePrefetch_ = value;
      }
    }

    /// <summary>Field number for the "hasFullHierarchy" field.</summary>
    public const int HasFullHierarchyFieldNumber = 101;
    private bool hasFullHierarchy_;

    /// <summary>
    /// Whether all file information have been fetched in this tresor. Folder information is always fetched, so this means whether all files have been fetched.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasFullHierarchy {
      get { return hasFullHierarchy_; }
      set {
        hasFullHierarchy_ = value;
      }
    }

    /// <summary>Field number for the "parentPath" field.</summary>
    public const int ParentPathFieldNumber = 102;
    private string parentPath_ = "";

    /// <summary>
    /// Logical absolute path of the container directory of tresor.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ParentPath {
      get { return parentPath_; }
      set {
        parentPath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "isDataRoom" field.</summary>
    public const int IsDataRoomFieldNumber = 103;
    private bool isDataRoom_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsDataRoom {
      get { return isDataRoom_; }
      set {
        isDataRoom_ = value;
      }
    }

    /// <summary>Field number for the "canDeleteTresor" field.</summary>
    public const int CanDeleteTresorFieldNumber = 104;
    /// <summary>
    /// ErrorCode-valued like CanDelete (field 16) but a separate field, 104; the two are
    /// serialized, compared and merged independently.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode canDeleteTresor_ = 0;

    /// <summary>
    /// whether the user can delete explicitly this tresor
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode CanDeleteTresor {
      get { return canDeleteTresor_; }
      set {
        canDeleteTresor_ = value;
      }
    }

    /// <summary>Field number for the "canRestoreDeletedItemsOnTresor" field.</summary>
    public const int CanRestoreDeletedItemsOnTresorFieldNumber = 105;
    private bool canRestoreDeletedItemsOnTresor_;

    /// <summary>
    /// whether a user can restore deleted files on a tresor
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CanRestoreDeletedItemsOnTresor {
      get { return canRestoreDeletedItemsOnTresor_; }
      set {
        canRestoreDeletedItemsOnTresor_ = value;
      }
    }

    /// <summary>Field number for the "canEmptyTrash" field.</summary>
    public const int CanEmptyTrashFieldNumber = 106;
    private bool canEmptyTrash_;

    /// <summary>
    /// whether a user can empty trash on a tresor
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CanEmptyTrash {
      get { return canEmptyTrash_; }
      set {
        canEmptyTrash_ = value;
      }
    }

    /// <summary>Field number for the "canCreateZenlavoPath" field.</summary>
    public const int CanCreateZenlavoPathFieldNumber = 107;
    private bool canCreateZenlavoPath_;

    /// <summary>
    /// whether the user can create Zenlavo paths for this tresor
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CanCreateZenlavoPath {
      get { return canCreateZenlavoPath_; }
      set {
        canCreateZenlavoPath_ = value;
      }
    }

    /// <summary>Field number for the "canUseFileLocking" field.</summary>
    public const int CanUseFileLockingFieldNumber = 108;
    /// <summary>
    /// ErrorCode-valued; zero is the default and is not written.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode canUseFileLocking_ = 0;

    /// <summary>
    /// whether the user can use file locking on this tresor
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode CanUseFileLocking {
      get { return canUseFileLocking_; }
      set {
        canUseFileLocking_ = value;
      }
    }

    /// <summary>Field number for the "canMoveTresor" field.</summary>
    public const int CanMoveTresorFieldNumber = 109;
    private bool canMoveTresor_;

    /// <summary>
    /// whether the user can move this tresor locally (ie. to another partition on the same devices)
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CanMoveTresor {
      get { return canMoveTresor_; }
      set {
        canMoveTresor_ = value;
      }
    }

    /// <summary>Field number for the "canAliasTresor" field.</summary>
    public const int CanAliasTresorFieldNumber = 110;
    private bool canAliasTresor_;

    /// <summary>
    /// whether the user can change the alias of this tresor
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CanAliasTresor {
      get { return canAliasTresor_; }
      set {
        canAliasTresor_ = value;
      }
    }

    /// <summary>Field number for the "canViewActivity" field.</summary>
    public const int CanViewActivityFieldNumber = 111;
    private bool canViewActivity_;

    /// <summary>
    /// whether this tresor has a supported activity tracker or activities are list-enumerable at all
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CanViewActivity {
      get { return canViewActivity_; }
      set {
        canViewActivity_ = value;
      }
    }

    /// <summary>Field number for the "tresorSchemaVersion" field.</summary>
    public const int TresorSchemaVersionFieldNumber = 112;
    private global::Zenlavo.AsyncApi.Messages.TresorState.Types.TresorSchemaVersion tresorSchemaVersion_ = 0;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.TresorState.Types.TresorSchemaVersion TresorSchemaVersion {
      get { return tresorSchemaVersion_; }
      set {
        tresorSchemaVersion_ = value;
      }
    }

    /// <summary>Field number for the "dataRoomState" field.</summary>
    public const int DataRoomStateFieldNumber = 113;
    private global::Zenlavo.AsyncApi.Messages.TresorState.Types.DataRoomState dataRoomState_ = 0;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.TresorState.Types.DataRoomState DataRoomState {
      get { return dataRoomState_; }
      set {
        dataRoomState_ = value;
      }
    }

    /// <summary>
    /// Uses 'as' so any argument that is not a TresorState, including null, ends up as false in the
    /// typed overload.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as TresorState);
    }

    /// <summary>
    /// Compares every field in declaration order and stops at the first difference. Strings compare
    /// by value, the two nested messages through object.Equals so that two nulls are equal and null
    /// against a message is not, and the repeated fields element by element in order, so [1, 2] and
    /// [2, 1] differ. Unknown fields are compared last.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(TresorState other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (State != other.State) return false;
      if (Name != other.Name) return false;
      if (UsedSize != other.UsedSize) return false;
      if (TrashSize != other.TrashSize) return false;
      if (SyncIsSelective != other.SyncIsSelective) return false;
      if (SyncPath != other.SyncPath) return false;
      if (Permission != other.Permission) return false;
      if (DatacenterId != other.DatacenterId) return false;
      if (DatacenterName != other.DatacenterName) return false;
      if (SpecialTresorType != other.SpecialTresorType) return false;
      if (IsPinned != other.IsPinned) return false;
      if (IsExcludedFromTheRecents != other.IsExcludedFromTheRecents) return false;
      if (CanBrowse != other.CanBrowse) return false;
      if (CanSync != other.CanSync) return false;
      if (CanLeave != other.CanLeave) return false;
      if (CanDelete != other.CanDelete) return false;
      if (CanEdit != other.CanEdit) return false;
      if (CanRenameTresor != other.CanRenameTresor) return false;
      if(!canInviteUserWithPermission_.Equals(other.canInviteUserWithPermission_)) return false;
      if (CanCreatePasswordProtectedInvitationLink != other.CanCreatePasswordProtectedInvitationLink) return false;
      if (CanCreateFileLiveLink != other.CanCreateFileLiveLink) return false;
      if (CanCreateDirectoryLiveLink != other.CanCreateDirectoryLiveLink) return false;
      if (CanCreateTresorLevelLiveLink != other.CanCreateTresorLevelLiveLink) return false;
      if (CanCreateSubtresor != other.CanCreateSubtresor) return false;
      if (IsSubtresor != other.IsSubtresor) return false;
      if (InviterEmail != other.InviterEmail) return false;
      if (InviterFirstName != other.InviterFirstName) return false;
      if (InviterLastName != other.InviterLastName) return false;
      if (InviteMessage != other.InviteMessage) return false;
      if (ActivityState != other.ActivityState) return false;
      if (InvitedMemberCount != other.InvitedMemberCount) return false;
      if (ReadyMemberCount != other.ReadyMemberCount) return false;
      if (LiveLinkId != other.LiveLinkId) return false;
      // object.Equals handles nulls first and then calls SyncStats.Equals, so an absent field 34
      // equals only another absent field 34.
      if (!object.Equals(SyncStats, other.SyncStats)) return false;
      if (SyncTransferGroupId != other.SyncTransferGroupId) return false;
      if (!object.Equals(SyncError, other.SyncError)) return false;
      if (HasFilesystemWatcher != other.HasFilesystemWatcher) return false;
      if (IsFullyIndexed != other.IsFullyIndexed) return false;
      if(!fileRequestLinkId_.Equals(other.fileRequestLinkId_)) return false;
      if (TotalPendingFileRequestFileCount != other.TotalPendingFileRequestFileCount) return false;
      if (CanCreateFileRequestLink != other.CanCreateFileRequestLink) return false;
      if (IsChildrenCountValid != other.IsChildrenCountValid) return false;
      if (ChildrenCount != other.ChildrenCount) return false;
      if (DriveRelPath != other.DriveRelPath) return false;
      if (IsHidden != other.IsHidden) return false;
      if (CanMove != other.CanMove) return false;
      if (CanCopy != other.CanCopy) return false;
      if (CanMoveToTrash != other.CanMoveToTrash) return false;
      if (CanMbtFrom != other.CanMbtFrom) return false;
      if (CanMbtTo != other.CanMbtTo) return false;
      if (ContainerId != other.ContainerId) return false;
      if (RootDirectoryFileId != other.RootDirectoryFileId) return false;
      if (CanCreateEsignRequest != other.CanCreateEsignRequest) return false;
      if (TransferredFromEmail != other.TransferredFromEmail) return false;
      if (OriginalName != other.OriginalName) return false;
      if (IsDrm != other.IsDrm) return false;
      if (IsFullyIndexedWithFilePrefetch != other.IsFullyIndexedWithFilePrefetch) return false;
      if (HasFullHierarchy != other.HasFullHierarchy) return false;
      if (ParentPath != other.ParentPath) return false;
      if (IsDataRoom != other.IsDataRoom) return false;
      if (CanDeleteTresor != other.CanDeleteTresor) return false;
      if (CanRestoreDeletedItemsOnTresor != other.CanRestoreDeletedItemsOnTresor) return false;
      if (CanEmptyTrash != other.CanEmptyTrash) return false;
      if (CanCreateZenlavoPath != other.CanCreateZenlavoPath) return false;
      if (CanUseFileLocking != other.CanUseFileLocking) return false;
      if (CanMoveTresor != other.CanMoveTresor) return false;
      if (CanAliasTresor != other.CanAliasTresor) return false;
      if (CanViewActivity != other.CanViewActivity) return false;
      if (TresorSchemaVersion != other.TresorSchemaVersion) return false;
      if (DataRoomState != other.DataRoomState) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // XOR of the hash of each non-default field, starting from 1. Fields at their default are
      // skipped just as WriteTo skips them, so a message and its parsed copy hash alike.
      int hash = 1;
      if (State != 0) hash ^= State.GetHashCode();
      if (Name.Length != 0) hash ^= Name.GetHashCode();
      if (UsedSize != 0UL) hash ^= UsedSize.GetHashCode();
      if (TrashSize != 0UL) hash ^= TrashSize.GetHashCode();
      if (SyncIsSelective != false) hash ^= SyncIsSelective.GetHashCode();
      if (SyncPath.Length != 0) hash ^= SyncPath.GetHashCode();
      if (Permission != 0) hash ^= Permission.GetHashCode();
      if (DatacenterId.Length != 0) hash ^= DatacenterId.GetHashCode();
      if (DatacenterName.Length != 0) hash ^= DatacenterName.GetHashCode();
      if (SpecialTresorType != 0) hash ^= SpecialTresorType.GetHashCode();
      if (IsPinned != false) hash ^= IsPinned.GetHashCode();
      if (IsExcludedFromTheRecents != false) hash ^= IsExcludedFromTheRecents.GetHashCode();
      if (CanBrowse != false) hash ^= CanBrowse.GetHashCode();
      if (CanSync != false) hash ^= CanSync.GetHashCode();
      if (CanLeave != false) hash ^= CanLeave.GetHashCode();
      if (CanDelete != 0) hash ^= CanDelete.GetHashCode();
      if (CanEdit != false) hash ^= CanEdit.GetHashCode();
      if (CanRenameTresor != false) hash ^= CanRenameTresor.GetHashCode();
      // Repeated fields are always mixed in, even when empty, since equal lists give equal hashes
      // whatever their length.
      hash ^= canInviteUserWithPermission_.GetHashCode();
      if (CanCreatePasswordProtectedInvitationLink != false) hash ^= CanCreatePasswordProtectedInvitationLink.GetHashCode();
      if (CanCreateFileLiveLink != false) hash ^= CanCreateFileLiveLink.GetHashCode();
      if (CanCreateDirectoryLiveLink != false) hash ^= CanCreateDirectoryLiveLink.GetHashCode();
      if (CanCreateTresorLevelLiveLink != false) hash ^= CanCreateTresorLevelLiveLink.GetHashCode();
      if (CanCreateSubtresor != false) hash ^= CanCreateSubtresor.GetHashCode();
      if (IsSubtresor != false) hash ^= IsSubtresor.GetHashCode();
      if (InviterEmail.Length != 0) hash ^= InviterEmail.GetHashCode();
      if (InviterFirstName.Length != 0) hash ^= InviterFirstName.GetHashCode();
      if (InviterLastName.Length != 0) hash ^= InviterLastName.GetHashCode();
      if (InviteMessage.Length != 0) hash ^= InviteMessage.GetHashCode();
      if (ActivityState != 0) hash ^= ActivityState.GetHashCode();
      if (InvitedMemberCount != 0) hash ^= InvitedMemberCount.GetHashCode();
      if (ReadyMemberCount != 0) hash ^= ReadyMemberCount.GetHashCode();
      if (LiveLinkId != 0UL) hash ^= LiveLinkId.GetHashCode();
      // Tests the backing field so an absent SyncStats adds nothing; a present one mixes in the
      // nested message's own hash.
      if (syncStats_ != null) hash ^= SyncStats.GetHashCode();
      if (SyncTransferGroupId != 0UL) hash ^= SyncTransferGroupId.GetHashCode();
      if (syncError_ != null) hash ^= SyncError.GetHashCode();
      if (HasFilesystemWatcher != false) hash ^= HasFilesystemWatcher.GetHashCode();
      if (IsFullyIndexed != false) hash ^= IsFullyIndexed.GetHashCode();
      hash ^= fileRequestLinkId_.GetHashCode();
      if (TotalPendingFileRequestFileCount != 0UL) hash ^= TotalPendingFileRequestFileCount.GetHashCode();
      if (CanCreateFileRequestLink != 0) hash ^= CanCreateFileRequestLink.GetHashCode();
      if (IsChildrenCountValid != false) hash ^= IsChildrenCountValid.GetHashCode();
      if (ChildrenCount != 0UL) hash ^= ChildrenCount.GetHashCode();
      if (DriveRelPath.Length != 0) hash ^= DriveRelPath.GetHashCode();
      if (IsHidden != false) hash ^= IsHidden.GetHashCode();
      if (CanMove != false) hash ^= CanMove.GetHashCode();
      if (CanCopy != false) hash ^= CanCopy.GetHashCode();
      if (CanMoveToTrash != false) hash ^= CanMoveToTrash.GetHashCode();
      if (CanMbtFrom != false) hash ^= CanMbtFrom.GetHashCode();
      if (CanMbtTo != false) hash ^= CanMbtTo.GetHashCode();
      if (ContainerId.Length != 0) hash ^= ContainerId.GetHashCode();
      if (RootDirectoryFileId.Length != 0) hash ^= RootDirectoryFileId.GetHashCode();
      if (CanCreateEsignRequest != false) hash ^= CanCreateEsignRequest.GetHashCode();
      if (TransferredFromEmail.Length != 0) hash ^= TransferredFromEmail.GetHashCode();
      if (OriginalName.Length != 0) hash ^= OriginalName.GetHashCode();
      if (IsDrm != false) hash ^= IsDrm.GetHashCode();
      if (IsFullyIndexedWithFilePrefetch != false) hash ^= IsFullyIndexedWithFilePrefetch.GetHashCode();
      if (HasFullHierarchy != false) hash ^= HasFullHierarchy.GetHashCode();
      if (ParentPath.Length != 0) hash ^= ParentPath.GetHashCode();
      if (IsDataRoom != false) hash ^= IsDataRoom.GetHashCode();
      if (CanDeleteTresor != 0) hash ^= CanDeleteTresor.GetHashCode();
      if (CanRestoreDeletedItemsOnTresor != false) hash ^= CanRestoreDeletedItemsOnTresor.GetHashCode();
      if (CanEmptyTrash != false) hash ^= CanEmptyTrash.GetHashCode();
      if (CanCreateZenlavoPath != false) hash ^= CanCreateZenlavoPath.GetHashCode();
      if (CanUseFileLocking != 0) hash ^= CanUseFileLocking.GetHashCode();
      if (CanMoveTresor != false) hash ^= CanMoveTresor.GetHashCode();
      if (CanAliasTresor != false) hash ^= CanAliasTresor.GetHashCode();
      if (CanViewActivity != false) hash ^= CanViewActivity.GetHashCode();
      if (TresorSchemaVersion != 0) hash ^= TresorSchemaVersion.GetHashCode();
      if (DataRoomState != 0) hash ^= DataRoomState.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // JSON text for diagnostics, including SyncStats and SyncError when present; fields at their
      // default values are left out of the output.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Emits fields in ascending number, 1 to 56 and then 100 to 113, followed by unknown fields.
    /// Fields 1 to 15 take a one-byte tag and the rest two bytes. The byte count must equal
    /// CalculateSize, because callers that serialize to a buffer, and parents writing a length
    /// prefix, size the output from it.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Enums are written as their int value; a State of 0 (Loading and its aliases) is skipped.
      if (State != 0) {
        output.WriteRawTag(8);
        output.WriteEnum((int) State);
      }
      if (Name.Length != 0) {
        // The tag comes from CanRenameTresorFieldNumber, whose value 18 equals (2 << 3) | 2, field
        // 2 with the length-delimited wire type, the same number MergeFrom matches for Name; this
        // tag stays correct only while that constant is 18.
        output.WriteRawTag(CanRenameTresorFieldNumber);
        output.WriteString(Name);
      }
      if (UsedSize != 0UL) {
        // CanCreateSubtresorFieldNumber is 24, which equals (3 << 3) | 0, the varint tag MergeFrom
        // reads as UsedSize.
        output.WriteRawTag(CanCreateSubtresorFieldNumber);
        output.WriteUInt64(UsedSize);
      }
      if (TrashSize != 0UL) {
        // ReadyMemberCountFieldNumber is 32, which equals (4 << 3) | 0, the varint tag of field 4,
        // TrashSize.
        output.WriteRawTag(ReadyMemberCountFieldNumber);
        output.WriteUInt64(TrashSize);
      }
      if (SyncIsSelective != false) {
        // TotalPendingFileRequestFileCountFieldNumber is 40, which equals (5 << 3) | 0, the tag of
        // field 5; the bool itself is written as the single varint byte 1.
        output.WriteRawTag(TotalPendingFileRequestFileCountFieldNumber);
        output.WriteBool(SyncIsSelective);
      }
      if (SyncPath.Length != 0) {
        // CanMbtToFieldNumber is 50, which equals (6 << 3) | 2, the length-delimited tag of field
        // 6, SyncPath.
        output.WriteRawTag(CanMbtToFieldNumber);
        output.WriteString(SyncPath);
      }
      if (Permission != 0) {
        // Raw numbers are used again from here: 56 is (7 << 3) | 0 for Permission, and 66 and 74
        // are the length-delimited tags of fields 8 and 9.
        output.WriteRawTag(56);
        output.WriteEnum((int) Permission);
      }
      if (DatacenterId.Length != 0) {
        output.WriteRawTag(66);
        output.WriteString(DatacenterId);
      }
      if (DatacenterName.Length != 0) {
        output.WriteRawTag(74);
        output.WriteString(DatacenterName);
      }
      if (SpecialTresorType != 0) {
        output.WriteRawTag(80);
        output.WriteEnum((int) SpecialTresorType);
      }
      if (IsPinned != false) {
        output.WriteRawTag(88);
        output.WriteBool(IsPinned);
      }
      if (IsExcludedFromTheRecents != false) {
        output.WriteRawTag(96);
        output.WriteBool(IsExcludedFromTheRecents);
      }
      if (CanBrowse != false) {
        // CanDeleteTresorFieldNumber is 104, which equals (13 << 3) | 0, the varint tag of field
        // 13, CanBrowse.
        output.WriteRawTag(CanDeleteTresorFieldNumber);
        output.WriteBool(CanBrowse);
      }
      if (CanSync != false) {
        // TresorSchemaVersionFieldNumber is 112, which equals (14 << 3) | 0, the varint tag of
        // field 14, CanSync.
        output.WriteRawTag(TresorSchemaVersionFieldNumber);
        output.WriteBool(CanSync);
      }
      if (CanLeave != false) {
        output.WriteRawTag(120);
        output.WriteBool(CanLeave);
      }
      if (CanDelete != 0) {
        // Field 16 is the first with a two-byte tag: 16 << 3 = 128, which as a varint is the bytes
        // 128 and 1; MergeFrom sees it as the single decoded value 128.
        output.WriteRawTag(128, 1);
        output.WriteEnum((int) CanDelete);
      }
      if (CanEdit != false) {
        output.WriteRawTag(136, 1);
        output.WriteBool(CanEdit);
      }
      if (CanRenameTresor != false) {
        output.WriteRawTag(144, 1);
        output.WriteBool(CanRenameTresor);
      }
      // Writes the permissions as one packed block under tag 154 when the list has entries and
      // nothing when it is empty; the codec also writes the block's length prefix.
      canInviteUserWithPermission_.WriteTo(output, _repeated_canInviteUserWithPermission_codec);
      if (CanCreatePasswordProtectedInvitationLink != false) {
        output.WriteRawTag(160, 1);
        output.WriteBool(CanCreatePasswordProtectedInvitationLink);
      }
      if (CanCreateFileLiveLink != false) {
        output.WriteRawTag(168, 1);
        output.WriteBool(CanCreateFileLiveLink);
      }
      if (CanCreateDirectoryLiveLink != false) {
        output.WriteRawTag(176, 1);
        output.WriteBool(CanCreateDirectoryLiveLink);
      }
      if (CanCreateTresorLevelLiveLink != false) {
        output.WriteRawTag(184, 1);
        output.WriteBool(CanCreateTresorLevelLiveLink);
      }
      if (CanCreateSubtresor != false) {
        output.WriteRawTag(192, 1);
        output.WriteBool(CanCreateSubtresor);
      }
      if (IsSubtresor != false) {
        output.WriteRawTag(200, 1);
        output.WriteBool(IsSubtresor);
      }
      if (InviterEmail.Length != 0) {
        output.WriteRawTag(210, 1);
        output.WriteString(InviterEmail);
      }
      if (InviterFirstName.Length != 0) {
        output.WriteRawTag(218, 1);
        output.WriteString(InviterFirstName);
      }
      if (InviterLastName.Length != 0) {
        output.WriteRawTag(226, 1);
        output.WriteString(InviterLastName);
      }
      if (InviteMessage.Length != 0) {
        output.WriteRawTag(234, 1);
        output.WriteString(InviteMessage);
      }
      if (ActivityState != 0) {
        output.WriteRawTag(240, 1);
        output.WriteEnum((int) ActivityState);
      }
      if (InvitedMemberCount != 0) {
        output.WriteRawTag(248, 1);
        output.WriteUInt32(InvitedMemberCount);
      }
      if (ReadyMemberCount != 0) {
        // Field 32 moves the tag into the next range: 32 << 3 = 256, encoded as 128 and 2.
        output.WriteRawTag(128, 2);
        output.WriteUInt32(ReadyMemberCount);
      }
      if (LiveLinkId != 0UL) {
        output.WriteRawTag(136, 2);
        output.WriteUInt64(LiveLinkId);
      }
      // A nested message is written as tag 146, 2 (34 << 3 | 2 = 274), then its length and its own
      // bytes; an empty but non-null SyncStats still writes the tag and a zero length, unlike a
      // null one.
      if (syncStats_ != null) {
        output.WriteRawTag(146, 2);
        output.WriteMessage(SyncStats);
      }
      if (SyncTransferGroupId != 0UL) {
        output.WriteRawTag(152, 2);
        output.WriteUInt64(SyncTransferGroupId);
      }
      if (syncError_ != null) {
        // Same layout as SyncStats, with tag 290 (36 << 3 | 2) written as 162, 2.
        output.WriteRawTag(162, 2);
        output.WriteMessage(SyncError);
      }
      if (HasFilesystemWatcher != false) {
        output.WriteRawTag(168, 2);
        output.WriteBool(HasFilesystemWatcher);
      }
      if (IsFullyIndexed != false) {
        output.WriteRawTag(176, 2);
        output.WriteBool(IsFullyIndexed);
      }
      // Packed block for field 39 under tag 314, written only when the list holds ids.
      fileRequestLinkId_.WriteTo(output, _repeated_fileRequestLinkId_codec);
      if (TotalPendingFileRequestFileCount != 0UL) {
        output.WriteRawTag(192, 2);
        output.WriteUInt64(TotalPendingFileRequestFileCount);
      }
      if (CanCreateFileRequestLink != 0) {
        output.WriteRawTag(200, 2);
        output.WriteEnum((int) CanCreateFileRequestLink);
      }
      if (IsChildrenCountValid != false) {
        output.WriteRawTag(208, 2);
        output.WriteBool(IsChildrenCountValid);
      }
      if (ChildrenCount != 0UL) {
        output.WriteRawTag(216, 2);
        output.WriteUInt64(ChildrenCount);
      }
      if (DriveRelPath.Length != 0) {
        output.WriteRawTag(226, 2);
        output.WriteString(DriveRelPath);
      }
      if (IsHidden != false) {
        output.WriteRawTag(232, 2);
        output.WriteBool(IsHidden);
      }
      if (CanMove != false) {
        output.WriteRawTag(240, 2);
        output.WriteBool(CanMove);
      }
      if (CanCopy != false) {
        output.WriteRawTag(248, 2);
        output.WriteBool(CanCopy);
      }
      if (CanMoveToTrash != false) {
        output.WriteRawTag(128, 3);
        output.WriteBool(CanMoveToTrash);
      }
      if (CanMbtFrom != false) {
        output.WriteRawTag(136, 3);
        output.WriteBool(CanMbtFrom);
      }
      if (CanMbtTo != false) {
        output.WriteRawTag(144, 3);
        output.WriteBool(CanMbtTo);
      }
      if (ContainerId.Length != 0) {
        output.WriteRawTag(154, 3);
        output.WriteString(ContainerId);
      }
      if (RootDirectoryFileId.Length != 0) {
        output.WriteRawTag(162, 3);
        output.WriteString(RootDirectoryFileId);
      }
      if (CanCreateEsignRequest != false) {
        output.WriteRawTag(168, 3);
        output.WriteBool(CanCreateEsignRequest);
      }
      if (TransferredFromEmail.Length != 0) {
        output.WriteRawTag(178, 3);
        output.WriteString(TransferredFromEmail);
      }
      if (OriginalName.Length != 0) {
        output.WriteRawTag(186, 3);
        output.WriteString(OriginalName);
      }
      if (IsDrm != false) {
        output.WriteRawTag(192, 3);
        output.WriteBool(IsDrm);
      }
      if (IsFullyIndexedWithFilePrefetch != false) {
        // Field 100: its tag 800 is written as 160, 6 (800 & 127 = 32, plus the continuation bit
        // 128, then 800 >> 7 = 6).
        output.WriteRawTag(160, 6);
        output.WriteBool(IsFullyIndexedWithFilePrefetch);
      }
      if (HasFullHierarchy != false) {
        output.WriteRawTag(168, 6);
        output.WriteBool(HasFullHierarchy);
      }
      if (ParentPath.Length != 0) {
        output.WriteRawTag(178, 6);
        output.WriteString(ParentPath);
      }
      if (IsDataRoom != false) {
        output.WriteRawTag(184, 6);
        output.WriteBool(IsDataRoom);
      }
      if (CanDeleteTresor != 0) {
        output.WriteRawTag(192, 6);
        output.WriteEnum((int) CanDeleteTresor);
      }
      if (CanRestoreDeletedItemsOnTresor != false) {
        output.WriteRawTag(200, 6);
        output.WriteBool(CanRestoreDeletedItemsOnTresor);
      }
      if (CanEmptyTrash != false) {
        output.WriteRawTag(208, 6);
        output.WriteBool(CanEmptyTrash);
      }
      if (CanCreateZenlavoPath != false) {
        output.WriteRawTag(216, 6);
        output.WriteBool(CanCreateZenlavoPath);
      }
      if (CanUseFileLocking != 0) {
        output.WriteRawTag(224, 6);
        output.WriteEnum((int) CanUseFileLocking);
      }
      if (CanMoveTresor != false) {
        output.WriteRawTag(232, 6);
        output.WriteBool(CanMoveTresor);
      }
      if (CanAliasTresor != false) {
        output.WriteRawTag(240, 6);
        output.WriteBool(CanAliasTresor);
      }
      if (CanViewActivity != false) {
        output.WriteRawTag(248, 6);
        output.WriteBool(CanViewActivity);
      }
      if (TresorSchemaVersion != 0) {
        output.WriteRawTag(128, 7);
        output.WriteEnum((int) TresorSchemaVersion);
      }
      if (DataRoomState != 0) {
        // The last known field, 113: 113 << 3 = 904 becomes 136, 7.
        output.WriteRawTag(136, 7);
        output.WriteEnum((int) DataRoomState);
      }
      if (_unknownFields != null) {
        // Unknown fields are appended after every known field, so they keep the bytes they were
        // read with.
        _unknownFields.WriteTo(output);
      }
    }

    /// <summary>
    /// Adds up the same fields WriteTo writes, with the same default checks, so the two must be
    /// changed together. Tags cost 1 byte for fields 1 to 15 and 2 bytes from 16 on (tags below
    /// 16384 fit in two varint bytes, and the highest here is 904). Example: Name = "abc" costs 1
    /// tag byte + 1 length byte + 3 bytes = 5.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (State != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) State);
      }
      if (Name.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
      }
      if (UsedSize != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(UsedSize);
      }
      if (TrashSize != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(TrashSize);
      }
      if (SyncIsSelective != false) {
        // A true bool is one tag byte plus one value byte, so its size is a constant rather than
        // computed.
        size += 1 + 1;
      }
      if (SyncPath.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(SyncPath);
      }
      if (Permission != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Permission);
      }
      if (DatacenterId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DatacenterId);
      }
      if (DatacenterName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DatacenterName);
      }
      if (SpecialTresorType != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) SpecialTresorType);
      }
      if (IsPinned != false) {
        size += 1 + 1;
      }
      if (IsExcludedFromTheRecents != false) {
        size += 1 + 1;
      }
      if (CanBrowse != false) {
        size += 1 + 1;
      }
      if (CanSync != false) {
        size += 1 + 1;
      }
      if (CanLeave != false) {
        size += 1 + 1;
      }
      if (CanDelete != 0) {
        // Two tag bytes from field 16 on; an enum costs the varint size of its int value, and a
        // negative int would take ten bytes.
        size += 2 + pb::CodedOutputStream.ComputeEnumSize((int) CanDelete);
      }
      if (CanEdit != false) {
        size += 2 + 1;
      }
      if (CanRenameTresor != false) {
        size += 2 + 1;
      }
      // The codec sizes the whole packed block: tag, length prefix and the varint of each value,
      // or 0 for an empty list.
      size += canInviteUserWithPermission_.CalculateSize(_repeated_canInviteUserWithPermission_codec);
      if (CanCreatePasswordProtectedInvitationLink != false) {
        size += 2 + 1;
      }
      if (CanCreateFileLiveLink != false) {
        size += 2 + 1;
      }
      if (CanCreateDirectoryLiveLink != false) {
        size += 2 + 1;
      }
      if (CanCreateTresorLevelLiveLink != false) {
        size += 2 + 1;
      }
      if (CanCreateSubtresor != false) {
        size += 2 + 1;
      }
      if (IsSubtresor != false) {
        size += 2 + 1;
      }
      if (InviterEmail.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(InviterEmail);
      }
      if (InviterFirstName.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(InviterFirstName);
      }
      if (InviterLastName.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(InviterLastName);
      }
      if (InviteMessage.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(InviteMessage);
      }
      if (ActivityState != 0) {
        size += 2 + pb::CodedOutputStream.ComputeEnumSize((int) ActivityState);
      }
      if (InvitedMemberCount != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(InvitedMemberCount);
      }
      if (ReadyMemberCount != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(ReadyMemberCount);
      }
      if (LiveLinkId != 0UL) {
        size += 2 + pb::CodedOutputStream.ComputeUInt64Size(LiveLinkId);
      }
      if (syncStats_ != null) {
        // ComputeMessageSize already includes the nested message's length prefix, so the extra 2
        // covers only the tag bytes 146, 2.
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(SyncStats);
      }
      if (SyncTransferGroupId != 0UL) {
        size += 2 + pb::CodedOutputStream.ComputeUInt64Size(SyncTransferGroupId);
      }
      if (syncError_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(SyncError);
      }
      if (HasFilesystemWatcher != false) {
        size += 2 + 1;
      }
      if (IsFullyIndexed != false) {
        size += 2 + 1;
      }
      size += fileRequestLinkId_.CalculateSize(_repeated_fileRequestLinkId_codec);
      if (TotalPendingFileRequestFileCount != 0UL) {
        size += 2 + pb::CodedOutputStream.ComputeUInt64Size(TotalPendingFileRequestFileCount);
      }
      if (CanCreateFileRequestLink != 0) {
        size += 2 + pb::CodedOutputStream.ComputeEnumSize((int) CanCreateFileRequestLink);
      }
      if (IsChildrenCountValid != false) {
        size += 2 + 1;
      }
      if (ChildrenCount != 0UL) {
        size += 2 + pb::CodedOutputStream.ComputeUInt64Size(ChildrenCount);
      }
      if (DriveRelPath.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(DriveRelPath);
      }
      if (IsHidden != false) {
        size += 2 + 1;
      }
      if (CanMove != false) {
        size += 2 + 1;
      }
      if (CanCopy != false) {
        size += 2 + 1;
      }
      if (CanMoveToTrash != false) {
        size += 2 + 1;
      }
      if (CanMbtFrom != false) {
        size += 2 + 1;
      }
      if (CanMbtTo != false) {
        size += 2 + 1;
      }
      if (ContainerId.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(ContainerId);
      }
      if (RootDirectoryFileId.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(RootDirectoryFileId);
      }
      if (CanCreateEsignRequest != false) {
        size += 2 + 1;
      }
      if (TransferredFromEmail.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(TransferredFromEmail);
      }
      if (OriginalName.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(OriginalName);
      }
      if (IsDrm != false) {
        size += 2 + 1;
      }
      if (IsFullyIndexedWithFilePrefetch != false) {
        // Fields 100 and above still need only two tag bytes, since their tags 800 to 904 are
        // below 16384.
        size += 2 + 1;
      }
      if (HasFullHierarchy != false) {
        size += 2 + 1;
      }
      if (ParentPath.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(ParentPath);
      }
      if (IsDataRoom != false) {
        size += 2 + 1;
      }
      if (CanDeleteTresor != 0) {
        size += 2 + pb::CodedOutputStream.ComputeEnumSize((int) CanDeleteTresor);
      }
      if (CanRestoreDeletedItemsOnTresor != false) {
        size += 2 + 1;
      }
      if (CanEmptyTrash != false) {
        size += 2 + 1;
      }
      if (CanCreateZenlavoPath != false) {
        size += 2 + 1;
      }
      if (CanUseFileLocking != 0) {
        size += 2 + pb::CodedOutputStream.ComputeEnumSize((int) CanUseFileLocking);
      }
      if (CanMoveTresor != false) {
        size += 2 + 1;
      }
      if (CanAliasTresor != false) {
        size += 2 + 1;
      }
      if (CanViewActivity != false) {
        size += 2 + 1;
      }
      if (TresorSchemaVersion != 0) {
        size += 2 + pb::CodedOutputStream.ComputeEnumSize((int) TresorSchemaVersion);
      }
      if (DataRoomState != 0) {
        size += 2 + pb::CodedOutputStream.ComputeEnumSize((int) DataRoomState);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// Merges other into this message with proto3 rules: a scalar or string from other replaces the
    /// current value only when it is not its default, repeated fields are appended, and nested
    /// messages are merged field by field, created empty first if absent here. Passing null does
    /// nothing. Because defaults never overwrite, merging cannot clear a field: with CanSync true
    /// here and false in other, the result stays true.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(TresorState other) {
      if (other == null) {
        return;
      }
      if (other.State != 0) {
        State = other.State;
      }
      // Empty strings count as unset, so an empty other.Name keeps the current name.
      if (other.Name.Length != 0) {
        Name = other.Name;
      }
      if (other.UsedSize != 0UL) {
        UsedSize = other.UsedSize;
      }
      if (other.TrashSize != 0UL) {
        TrashSize = other.TrashSize;
      }
      if (other.SyncIsSelective != false) {
        SyncIsSelective = other.SyncIsSelective;
      }
      if (other.SyncPath.Length != 0) {
        SyncPath = other.SyncPath;
      }
      if (other.Permission != 0) {
        Permission = other.Permission;
      }
      if (other.DatacenterId.Length != 0) {
        DatacenterId = other.DatacenterId;
      }
      if (other.DatacenterName.Length != 0) {
        DatacenterName = other.DatacenterName;
      }
      if (other.SpecialTresorType != 0) {
        SpecialTresorType = other.SpecialTresorType;
      }
      if (other.IsPinned != false) {
        IsPinned = other.IsPinned;
      }
      if (other.IsExcludedFromTheRecents != false) {
        IsExcludedFromTheRecents = other.IsExcludedFromTheRecents;
      }
      if (other.CanBrowse != false) {
        CanBrowse = other.CanBrowse;
      }
      if (other.CanSync != false) {
        CanSync = other.CanSync;
      }
      if (other.CanLeave != false) {
        CanLeave = other.CanLeave;
      }
      if (other.CanDelete != 0) {
        CanDelete = other.CanDelete;
      }
      if (other.CanEdit != false) {
        CanEdit = other.CanEdit;
      }
      if (other.CanRenameTresor != false) {
        CanRenameTresor = other.CanRenameTresor;
      }
      // Appends rather than replaces: a list with one entry merged with a list of two gives three
      // entries, and merging the same message twice doubles the entries; duplicates are not
      // removed.
      canInviteUserWithPermission_.Add(other.canInviteUserWithPermission_);
      if (other.CanCreatePasswordProtectedInvitationLink != false) {
        CanCreatePasswordProtectedInvitationLink = other.CanCreatePasswordProtectedInvitationLink;
      }
      if (other.CanCreateFileLiveLink != false) {
        CanCreateFileLiveLink = other.CanCreateFileLiveLink;
      }
      if (other.CanCreateDirectoryLiveLink != false) {
        CanCreateDirectoryLiveLink = other.CanCreateDirectoryLiveLink;
      }
      if (other.CanCreateTresorLevelLiveLink != false) {
        CanCreateTresorLevelLiveLink = other.CanCreateTresorLevelLiveLink;
      }
      if (other.CanCreateSubtresor != false) {
        CanCreateSubtresor = other.CanCreateSubtresor;
      }
      if (other.IsSubtresor != false) {
        IsSubtresor = other.IsSubtresor;
      }
      if (other.InviterEmail.Length != 0) {
        InviterEmail = other.InviterEmail;
      }
      if (other.InviterFirstName.Length != 0) {
        InviterFirstName = other.InviterFirstName;
      }
      if (other.InviterLastName.Length != 0) {
        InviterLastName = other.InviterLastName;
      }
      if (other.InviteMessage.Length != 0) {
        InviteMessage = other.InviteMessage;
      }
      if (other.ActivityState != 0) {
        ActivityState = other.ActivityState;
      }
      if (other.InvitedMemberCount != 0) {
        InvitedMemberCount = other.InvitedMemberCount;
      }
      if (other.ReadyMemberCount != 0) {
        ReadyMemberCount = other.ReadyMemberCount;
      }
      if (other.LiveLinkId != 0UL) {
        LiveLinkId = other.LiveLinkId;
      }
      // Only when other has a SyncStats: a missing one is created empty, then the counters of
      // other are merged in through SyncStats.MergeFrom, so zero counters in other leave existing
      // counters as they are.
      if (other.syncStats_ != null) {
        if (syncStats_ == null) {
          SyncStats = new global::Zenlavo.AsyncApi.Messages.TresorState.Types.SyncStats();
        }
        SyncStats.MergeFrom(other.SyncStats);
      }
      if (other.SyncTransferGroupId != 0UL) {
        SyncTransferGroupId = other.SyncTransferGroupId;
      }
      // SyncError follows the same create-then-merge steps through the Error message's MergeFrom.
      if (other.syncError_ != null) {
        if (syncError_ == null) {
          SyncError = new global::Zenlavo.AsyncApi.Messages.Error();
        }
        SyncError.MergeFrom(other.SyncError);
      }
      if (other.HasFilesystemWatcher != false) {
        HasFilesystemWatcher = other.HasFilesystemWatcher;
      }
      if (other.IsFullyIndexed != false) {
        IsFullyIndexed = other.IsFullyIndexed;
      }
      // Appends the ids of other; ids already present are not filtered out.
      fileRequestLinkId_.Add(other.fileRequestLinkId_);
      if (other.TotalPendingFileRequestFileCount != 0UL) {
        TotalPendingFileRequestFileCount = other.TotalPendingFileRequestFileCount;
      }
      if (other.CanCreateFileRequestLink != 0) {
        CanCreateFileRequestLink = other.CanCreateFileRequestLink;
      }
      if (other.IsChildrenCountValid != false) {
        IsChildrenCountValid = other.IsChildrenCountValid;
      }
      if (other.ChildrenCount != 0UL) {
        ChildrenCount = other.ChildrenCount;
      }
      if (other.DriveRelPath.Length != 0) {
        DriveRelPath = other.DriveRelPath;
      }
      if (other.IsHidden != false) {
        IsHidden = other.IsHidden;
      }
      if (other.CanMove != false) {
        CanMove = other.CanMove;
      }
      if (other.CanCopy != false) {
        CanCopy = other.CanCopy;
      }
      if (other.CanMoveToTrash != false) {
        CanMoveToTrash = other.CanMoveToTrash;
      }
      if (other.CanMbtFrom != false) {
        CanMbtFrom = other.CanMbtFrom;
      }
      if (other.CanMbtTo != false) {
        CanMbtTo = other.CanMbtTo;
      }
      if (other.ContainerId.Length != 0) {
        ContainerId = other.ContainerId;
      }
      if (other.RootDirectoryFileId.Length != 0) {
        RootDirectoryFileId = other.RootDirectoryFileId;
      }
      if (other.CanCreateEsignRequest != false) {
        CanCreateEsignRequest = other.CanCreateEsignRequest;
      }
      if (other.TransferredFromEmail.Length != 0) {
        TransferredFromEmail = other.TransferredFromEmail;
      }
      if (other.OriginalName.Length != 0) {
        OriginalName = other.OriginalName;
      }
      if (other.IsDrm != false) {
        IsDrm = other.IsDrm;
      }
      if (other.IsFullyIndexedWithFilePrefetch != false) {
        IsFullyIndexedWithFilePrefetch = other.IsFullyIndexedWithFilePrefetch;
      }
      if (other.HasFullHierarchy != false) {
        HasFullHierarchy = other.HasFullHierarchy;
      }
      if (other.ParentPath.Length != 0) {
        ParentPath = other.ParentPath;
      }
      if (other.IsDataRoom != false) {
        IsDataRoom = other.IsDataRoom;
      }
      if (other.CanDeleteTresor != 0) {
        CanDeleteTresor = other.CanDeleteTresor;
      }
      if (other.CanRestoreDeletedItemsOnTresor != false) {
        CanRestoreDeletedItemsOnTresor = other.CanRestoreDeletedItemsOnTresor;
      }
      if (other.CanEmptyTrash != false) {
        CanEmptyTrash = other.CanEmptyTrash;
      }
      if (other.CanCreateZenlavoPath != false) {
        CanCreateZenlavoPath = other.CanCreateZenlavoPath;
      }
      if (other.CanUseFileLocking != 0) {
        CanUseFileLocking = other.CanUseFileLocking;
      }
      if (other.CanMoveTresor != false) {
        CanMoveTresor = other.CanMoveTresor;
      }
      if (other.CanAliasTresor != false) {
        CanAliasTresor = other.CanAliasTresor;
      }
      if (other.CanViewActivity != false) {
        CanViewActivity = other.CanViewActivity;
      }
      if (other.TresorSchemaVersion != 0) {
        TresorSchemaVersion = other.TresorSchemaVersion;
      }
      if (other.DataRoomState != 0) {
        DataRoomState = other.DataRoomState;
      }
      // Unknown fields of other are merged into this message's set, which is created when needed.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Decodes fields from input until ReadTag returns 0. A scalar seen twice keeps its last
    /// occurrence, a nested message seen twice is merged, and repeated fields accumulate. Called on
    /// a message that already holds data, it merges into that data rather than resetting it.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // A tag with no case, such as a field this class does not declare or a known number
            // with a different wire type, is stored in _unknownFields so WriteTo can emit it
            // again.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            // Cast from the int on the wire without validation: a State number with no name is
            // stored as that number.
            State = (global::Zenlavo.AsyncApi.Messages.TresorState.Types.State) input.ReadEnum();
            break;
          }
          case 18: {
            // ReadString returns a non-null string, so the CheckNotNull in the setter passes here.
            Name = input.ReadString();
            break;
          }
          case 24: {
            UsedSize = input.ReadUInt64();
            break;
          }
          case 32: {
            TrashSize = input.ReadUInt64();
            break;
          }
          case 40: {
            SyncIsSelective = input.ReadBool();
            break;
          }
          case 50: {
            SyncPath = input.ReadString();
            break;
          }
          case 56: {
            Permission = (global::Zenlavo.AsyncApi.Messages.TresorMemberState.Types.Permission) input.ReadEnum();
            break;
          }
          case 66: {
            DatacenterId = input.ReadString();
            break;
          }
          case 74: {
            DatacenterName = input.ReadString();
            break;
          }
          case 80: {
            SpecialTresorType = (global::Zenlavo.AsyncApi.Messages.TresorState.Types.SpecialTresorType) input.ReadEnum();
            break;
          }
          case 88: {
            IsPinned = input.ReadBool();
            break;
          }
          case 96: {
            IsExcludedFromTheRecents = input.ReadBool();
            break;
          }
          case 104: {
            CanBrowse = input.ReadBool();
            break;
          }
          case 112: {
            CanSync = input.ReadBool();
            break;
          }
          case 120: {
            CanLeave = input.ReadBool();
            break;
          }
          // ReadTag returns the decoded varint, so the two-byte tag 128, 1 arrives here as 128,
          // matching WriteRawTag(128, 1) in WriteTo.
          case 128: {
            CanDelete = (global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode) input.ReadEnum();
            break;
          }
          case 136: {
            CanEdit = input.ReadBool();
            break;
          }
          case 144: {
            CanRenameTresor = input.ReadBool();
            break;
          }
          // Both encodings of field 19 are accepted: 154 is the packed block WriteTo produces and
          // 152 (19 << 3 | 0) is a single unpacked value; AddEntriesFrom reads either and appends.
          case 154:
          case 152: {
            canInviteUserWithPermission_.AddEntriesFrom(input, _repeated_canInviteUserWithPermission_codec);
            break;
          }
          case 160: {
            CanCreatePasswordProtectedInvitationLink = input.ReadBool();
            break;
          }
          case 168: {
            CanCreateFileLiveLink = input.ReadBool();
            break;
          }
          case 176: {
            CanCreateDirectoryLiveLink = input.ReadBool();
            break;
          }
          case 184: {
            CanCreateTresorLevelLiveLink = input.ReadBool();
            break;
          }
          case 192: {
            CanCreateSubtresor = input.ReadBool();
            break;
          }
          case 200: {
            IsSubtresor = input.ReadBool();
            break;
          }
          case 210: {
            InviterEmail = input.ReadString();
            break;
          }
          case 218: {
            InviterFirstName = input.ReadString();
            break;
          }
          case 226: {
            InviterLastName = input.ReadString();
            break;
          }
          case 234: {
            InviteMessage = input.ReadString();
            break;
          }
          case 240: {
            ActivityState = (global::Zenlavo.AsyncApi.Messages.TresorState.Types.ActivityState) input.ReadEnum();
            break;
          }
          case 248: {
            InvitedMemberCount = input.ReadUInt32();
            break;
          }
          case 256: {
            ReadyMemberCount = input.ReadUInt32();
            break;
          }
          case 264: {
            LiveLinkId = input.ReadUInt64();
            break;
          }
          // 274 is field 34 as a length-delimited message. An existing SyncStats is reused, so
          // repeated occurrences of the field merge together instead of replacing each other.
          case 274: {
            if (syncStats_ == null) {
              SyncStats = new global::Zenlavo.AsyncApi.Messages.TresorState.Types.SyncStats();
            }
            // ReadMessage reads the length prefix, limits the stream to that many bytes and merges
            // them into SyncStats, then restores the outer limit.
            input.ReadMessage(SyncStats);
            break;
          }
          case 280: {
            SyncTransferGroupId = input.ReadUInt64();
            break;
          }
          // Same reuse-and-merge handling for SyncError, tag 290.
          case 290: {
            if (syncError_ == null) {
              SyncError = new global::Zenlavo.AsyncApi.Messages.Error();
            }
            input.ReadMessage(SyncError);
            break;
          }
          case 296: {
            HasFilesystemWatcher = input.ReadBool();
            break;
          }
          case 304: {
            IsFullyIndexed = input.ReadBool();
            break;
          }
          // Field 39 in packed (314) or unpacked (312) form; both append to the id list.
          case 314:
          case 312: {
            fileRequestLinkId_.AddEntriesFrom(input, _repeated_fileRequestLinkId_codec);
            break;
          }
          case 320: {
            TotalPendingFileRequestFileCount = input.ReadUInt64();
            break;
          }
          case 328: {
            CanCreateFileRequestLink = (global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode) input.ReadEnum();
            break;
          }
          case 336: {
            IsChildrenCountValid = input.ReadBool();
            break;
          }
          case 344: {
            ChildrenCount = input.ReadUInt64();
            break;
          }
          case 354: {
            DriveRelPath = input.ReadString();
            break;
          }
          case 360: {
            IsHidden = input.ReadBool();
            break;
          }
          case 368: {
            CanMove = input.ReadBool();
            break;
          }
          case 376: {
            CanCopy = input.ReadBool();
            break;
          }
          case 384: {
            CanMoveToTrash = input.ReadBool();
            break;
          }
          case 392: {
            CanMbtFrom = input.ReadBool();
            break;
          }
          case 400: {
            CanMbtTo = input.ReadBool();
            break;
          }
          case 410: {
            ContainerId = input.ReadString();
            break;
          }
          case 418: {
            RootDirectoryFileId = input.ReadString();
            break;
          }
          case 424: {
            CanCreateEsignRequest = input.ReadBool();
            break;
          }
          case 434: {
            TransferredFromEmail = input.ReadString();
            break;
          }
          case 442: {
            OriginalName = input.ReadString();
            break;
          }
          case 448: {
            IsDrm = input.ReadBool();
            break;
          }
          // First of the fields numbered from 100: 100 << 3 = 800.
          case 800: {
            IsFullyIndexedWithFilePrefetch = input.ReadBool();
            break;
          }
          case 808: {
            HasFullHierarchy = input.ReadBool();
            break;
          }
          case 818: {
            ParentPath = input.ReadString();
            break;
          }
          case 824: {
            IsDataRoom = input.ReadBool();
            break;
          }
          case 832: {
            CanDeleteTresor = (global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode) input.ReadEnum();
            break;
          }
          case 840: {
            CanRestoreDeletedItemsOnTresor = input.ReadBool();
            break;
          }
          case 848: {
            CanEmptyTrash = input.ReadBool();
            break;
          }
          case 856: {
            CanCreateZenlavoPath = input.ReadBool();
            break;
          }
          case 864: {
            CanUseFileLocking = (global::Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode) input.ReadEnum();
            break;
          }
          case 872: {
            CanMoveTresor = input.ReadBool();
            break;
          }
          case 880: {
            CanAliasTresor = input.ReadBool();
            break;
          }
          case 888: {
            CanViewActivity = input.ReadBool();
            break;
          }
          case 896: {
            TresorSchemaVersion = (global::Zenlavo.AsyncApi.Messages.TresorState.Types.TresorSchemaVersion) input.ReadEnum();
            break;
          }
          case 904: {
            DataRoomState = (global::Zenlavo.AsyncApi.Messages.TresorState.Types.DataRoomState) input.ReadEnum();
            break;
          }
        }
      }
    }
    /// <summary>
    /// ManagedWrapper specific getters
    /// </summary>
    public global::Zenlavo.AsyncCore.ManagedWrapper.Id LiveLinkIdWrapper {
      // Builds a new instance from the current LiveLinkId on every read; nothing is cached, so
      // later changes to LiveLinkId show up in the next read, and the zero default is passed to
      // the constructor as is.
      get { return new global::Zenlavo.AsyncCore.ManagedWrapper.Id(LiveLinkId); }
    }
    /// <summary>
    /// Same as LiveLinkIdWrapper but for SyncTransferGroupId; neither wrapper property is a message
    /// field, so WriteTo, Equals and GetHashCode ignore them.
    /// </summary>
    public global::Zenlavo.AsyncCore.ManagedWrapper.Id SyncTransferGroupIdWrapper {
      get { return new global::Zenlavo.AsyncCore.ManagedWrapper.Id(SyncTransferGroupId); }
    }
  }

  #endregion

}

#pragma warning restore 1591, 0612, 3021
#endregion
