/*
 * Holds the metadata of one file or folder entry as a Protocol Buffers message and converts it to
 * and from the protobuf binary wire format. The entry data includes its name, directory and trash
 * flags, a status, sizes and dates, link and lock identifiers, and child and member counts.
 * WriteTo and CalculateSize must agree byte for byte: each writes or counts a field only when it
 * differs from its default (empty string, false, zero, or the enum member numbered 0), and the
 * repeated FileRequestLinkId list goes through its own codec. MergeFrom(CodedInputStream)
 * dispatches on each tag and keeps unrecognised fields in _unknownFields, which WriteTo writes
 * back out, so unknown data survives a read and write. Equals, GetHashCode, the copy constructor
 * and MergeFrom(RelPathInfo) walk the same field set, so a new field has to be added to each of
 * them and to the tag switch.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Zenlavo.AsyncApi.Messages {
#region Messages
public sealed class RelPathInfo : pb::IMessage<RelPathInfo>
{
  /// <summary>
  /// Shared by every caller through the static Parser property; its factory creates an empty
  /// RelPathInfo that parsing then fills through MergeFrom.
  /// </summary>
  private static readonly pb::MessageParser<RelPathInfo> _parser = new pb::MessageParser<RelPathInfo>(() => new RelPathInfo());
  /// <summary>
  /// Stays null until an unrecognised field is read or merged in; WriteTo, CalculateSize and
  /// GetHashCode test for null before using it.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  /// <summary>
  /// Nests the two enums used by the Status and HasThumbnail properties.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static class Types {
    /// <summary>
    /// Values go on the wire as their integer. Several names share a number: Exists,
    /// StatusProcessed and Success equal Normal (0), and NotExists equals NotYetUploaded (1).
    /// Because MergeFrom casts whatever integer it reads, a parsed status can hold a number that
    /// has no name here.
    /// </summary>
    public enum Status {
      /// <summary>
      /// A regular file is Normal
      /// </summary>
      [pbr::OriginalName("Normal")] Normal = 0,
      /// <summary>
      /// A file being uploaded is NotYetUploaded
      /// </summary>
      [pbr::OriginalName("NotYetUploaded")] NotYetUploaded = 1,
      [pbr::OriginalName("Uploading")] Uploading = 2,
      /// <summary>
      /// For files currently being deleted
      /// </summary>
      [pbr::OriginalName("PermanentlyDeleting")] PermanentlyDeleting = 3,
      /// <summary>
      /// For files currently being moved to the trash
      /// </summary>
      [pbr::OriginalName("MovingToTrash")] MovingToTrash = 4,
      /// <summary>
      /// For files currently being moved from the trash
      /// </summary>
      [pbr::OriginalName("MovingFromTrash")] MovingFromTrash = 5,
      [pbr::OriginalName("CopyingTo")] CopyingTo = 6,
      /// <summary>
      /// For folders currently being moved somewhere else, MovingFrom is used for the source, MovingTo for the
      /// destination
      /// </summary>
      [pbr::OriginalName("MovingFrom")] MovingFrom = 7,
      [pbr::OriginalName("MovingTo")] MovingTo = 8,
      [pbr::OriginalName("Temporary")] Temporary = 9,
      [pbr::OriginalName("AcceptingTo")] AcceptingTo = 10,
      /// <summary>
      /// PreferredAlias = false marks these as secondary names for a number already used above, so
      /// when a shared number is formatted by name, the first name (Normal or NotYetUploaded) is
      /// chosen.
      /// </summary>
      [pbr::OriginalName("Exists", PreferredAlias = false)] Exists = 0,
      [pbr::OriginalName("NotExists", PreferredAlias = false)] NotExists = 1,
      /// <summary>
      /// Numbering jumps from AcceptingTo at 10 to 13, so 11 and 12 have no name; an incoming 11 or
      /// 12 is still kept as that integer.
      /// </summary>
      [pbr::OriginalName("PathDoesNotExist")] PathDoesNotExist = 13,
      [pbr::OriginalName("Placeholder")] Placeholder = 14,
      [pbr::OriginalName("StatusProcessed", PreferredAlias = false)] StatusProcessed = 0,
      [pbr::OriginalName("Success", PreferredAlias = false)] Success = 0,
    }

    /// <summary>
    /// Indicates if the node has a thumbnail
    /// </summary>
    public enum ThumbnailPresence {
      [pbr::OriginalName("No")] No = 0,
      [pbr::OriginalName("Yes")] Yes = 1,
      [pbr::OriginalName("Unknown")] Unknown = 2,
      /// <summary>
      /// Both are aliases of No, the default, so a message set to HasThumbnailNo or NoThumbnail
      /// writes nothing for field 10, while Unknown (2) is written.
      /// </summary>
      [pbr::OriginalName("HasThumbnailNo", PreferredAlias = false)] HasThumbnailNo = 0,
      [pbr::OriginalName("NoThumbnail", PreferredAlias = false)] NoThumbnail = 0,
    }

  }
  #region Properties

  /// <summary>Field number for the "Name" field.</summary>
  public const int NameFieldNumber = 1;
  /// <summary>
  /// Never null: name_ starts as an empty string and the setter goes through CheckNotNull, which
  /// throws ArgumentNullException on null, so the Length checks in WriteTo, CalculateSize and
  /// GetHashCode never meet null.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Name {
    get { return name_; }
    set {
      name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "IsDirectory" field.</summary>
  public const int IsDirectoryFieldNumber = 2;
  private bool isDirectory_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool IsDirectory {
    get { return isDirectory_; }
    set {
      isDirectory_ = value;
    }
  }

  /// <summary>Field number for the "IsTrash" field.</summary>
  public const int IsTrashFieldNumber = 3;
  private bool isTrash_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool IsTrash {
    get { return isTrash_; }
    set {
      isTrash_ = value;
    }
  }

  /// <summary>Field number for the "Status" field.</summary>
  public const int StatusFieldNumber = 4;
  /// <summary>
  /// Starts at Normal, the zero value; a message whose status is Normal or any alias of 0 omits
  /// field 4 entirely and reads back as Normal.
  /// </summary>
  private global::Zenlavo.AsyncApi.Messages.RelPathInfo.Types.Status status_ = global::Zenlavo.AsyncApi.Messages.RelPathInfo.Types.Status.Normal;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::Zenlavo.AsyncApi.Messages.RelPathInfo.Types.Status Status {
    get { return status_; }
    set {
      status_ = value;
    }
  }

  /// <summary>Field number for the "IsSubjectToDrm" field.</summary>
  public const int IsSubjectToDrmFieldNumber = 5;
  private bool isSubjectToDrm_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool IsSubjectToDrm {
    get { return isSubjectToDrm_; }
    set {
      isSubjectToDrm_ = value;
    }
  }

  /// <summary>Field number for the "DrmDecryptedFileName" field.</summary>
  public const int DrmDecryptedFileNameFieldNumber = 6;
  /// <summary>
  /// Like name_, starts empty and the setter rejects null; an empty value is treated as unset and
  /// not written.
  /// </summary>
  private string drmDecryptedFileName_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string DrmDecryptedFileName {
    get { return drmDecryptedFileName_; }
    set {
      drmDecryptedFileName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "FileSize" field.</summary>
  public const int FileSizeFieldNumber = 7;
  private ulong fileSize_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ulong FileSize {
    get { return fileSize_; }
    set {
      fileSize_ = value;
    }
  }

  /// <summary>Field number for the "ModificationDate" field.</summary>
  public const int ModificationDateFieldNumber = 8;
  /// <summary>
  /// Signed value written with WriteInt64 as a plain varint, so a negative number takes ten bytes
  /// on the wire; zero counts as unset and is omitted.
  /// </summary>
  private long modificationDate_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public long ModificationDate {
    get { return modificationDate_; }
    set {
      modificationDate_ = value;
    }
  }

  /// <summary>Field number for the "FileVersion" field.</summary>
  public const int FileVersionFieldNumber = 9;
  private ulong fileVersion_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ulong FileVersion {
    get { return fileVersion_; }
    set {
      fileVersion_ = value;
    }
  }

  /// <summary>Field number for the "HasThumbnail" field.</summary>
  public const int HasThumbnailFieldNumber = 10;
  /// <summary>
  /// Defaults to No, the zero value, which is never written; only Yes or Unknown appear on the
  /// wire.
  /// </summary>
  private global::Zenlavo.AsyncApi.Messages.RelPathInfo.Types.ThumbnailPresence hasThumbnail_ = global::Zenlavo.AsyncApi.Messages.RelPathInfo.Types.ThumbnailPresence.No;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::Zenlavo.AsyncApi.Messages.RelPathInfo.Types.ThumbnailPresence HasThumbnail {
    get { return hasThumbnail_; }
    set {
      hasThumbnail_ = value;
    }
  }

  /// <summary>Field number for the "LiveLinkId" field.</summary>
  public const int LiveLinkIdFieldNumber = 11;
  private ulong liveLinkId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ulong LiveLinkId {
    get { return liveLinkId_; }
    set {
      liveLinkId_ = value;
    }
  }

  /// <summary>
  /// Wraps the raw LiveLinkId in a new Id object on each read; it is not a wire field and plays no
  /// part in Equals, GetHashCode, WriteTo or merging.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::Zenlavo.AsyncCore.ManagedWrapper.Id LiveLinkIdWrapper {
    get {
      return new global::Zenlavo.AsyncCore.ManagedWrapper.Id(LiveLinkId);
    }
  }

  /// <summary>Field number for the "SuspendedDocumentSigningLinkId" field.</summary>
  public const int SuspendedDocumentSigningLinkIdFieldNumber = 12;
  private ulong suspendedDocumentSigningLinkId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ulong SuspendedDocumentSigningLinkId {
    get { return suspendedDocumentSigningLinkId_; }
    set {
      suspendedDocumentSigningLinkId_ = value;
    }
  }

  /// <summary>Field number for the "CreationDate" field.</summary>
  public const int CreationDateFieldNumber = 13;
  private long creationDate_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public long CreationDate {
    get { return creationDate_; }
    set {
      creationDate_ = value;
    }
  }

  /// <summary>Field number for the "IsLocallyInvalid" field.</summary>
  public const int IsLocallyInvalidFieldNumber = 14;
  private bool isLocallyInvalid_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool IsLocallyInvalid {
    get { return isLocallyInvalid_; }
    set {
      isLocallyInvalid_ = value;
    }
  }

  /// <summary>Field number for the "FileLockId" field.</summary>
  public const int FileLockIdFieldNumber = 15;
  private ulong fileLockId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ulong FileLockId {
    get { return fileLockId_; }
    set {
      fileLockId_ = value;
    }
  }

  /// <summary>
  /// Same pattern as LiveLinkIdWrapper: a fresh Id built from FileLockId on each read, outside
  /// serialization and equality.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::Zenlavo.AsyncCore.ManagedWrapper.Id FileLockIdWrapper {
    get {
      return new global::Zenlavo.AsyncCore.ManagedWrapper.Id(FileLockId);
    }
  }

  /// <summary>Field number for the "FileRequestLinkId" field.</summary>
  public const int FileRequestLinkIdFieldNumber = 16;
  /// <summary>
  /// Codec for field 16 built from tag 130, which is 16 &lt;&lt; 3 | 2 (length-delimited). The list
  /// is therefore written packed: one tag, one byte-length prefix, then each value as a varint.
  /// </summary>
  private static readonly pb::FieldCodec<ulong> _repeated_fileRequestLinkId_codec
      = pb::FieldCodec.ForUInt64(130);
  /// <summary>
  /// Created once and readonly, exposed only by a getter, so callers add or clear entries on this
  /// instance instead of replacing it; an empty list writes nothing.
  /// </summary>
  private readonly pbc::RepeatedField<ulong> fileRequestLinkId_ = new pbc::RepeatedField<ulong>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<ulong> FileRequestLinkId {
    get { return fileRequestLinkId_; }
  }

  /// <summary>Field number for the "TotalPendingFileRequestFileCount" field.</summary>
  public const int TotalPendingFileRequestFileCountFieldNumber = 17;
  private ulong totalPendingFileRequestFileCount_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ulong TotalPendingFileRequestFileCount {
    get { return totalPendingFileRequestFileCount_; }
    set {
      totalPendingFileRequestFileCount_ = value;
    }
  }

  /// <summary>Field number for the "IsChildrenCountValid" field.</summary>
  public const int IsChildrenCountValidFieldNumber = 18;
  private bool isChildrenCountValid_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool IsChildrenCountValid {
    get { return isChildrenCountValid_; }
    set {
      isChildrenCountValid_ = value;
    }
  }

  /// <summary>Field number for the "ChildrenCount" field.</summary>
  public const int ChildrenCountFieldNumber = 19;
  private ulong childrenCount_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ulong ChildrenCount {
    get { return childrenCount_; }
    set {
      childrenCount_ = value;
    }
  }

  /// <summary>Field number for the "FileId" field.</summary>
  public const int FileIdFieldNumber = 20;
  /// <summary>
  /// Starts empty and the setter rejects null; written with a two-byte tag because its field number
  /// is above 15.
  /// </summary>
  private string fileId_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string FileId {
    get { return fileId_; }
    set {
      fileId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "CanMove" field.</summary>
  public const int CanMoveFieldNumber = 21;
  private bool canMove_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool CanMove {
    get { return canMove_; }
    set {
      canMove_ = value;
    }
  }

  /// <summary>Field number for the "MemberCount" field.</summary>
  public const int MemberCountFieldNumber = 22;
  private ulong memberCount_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ulong MemberCount {
    get { return memberCount_; }
    set {
      memberCount_ = value;
    }
  }

  /// <summary>Field number for the "HasSubfolderMember" field.</summary>
  public const int HasSubfolderMemberFieldNumber = 23;
  private bool hasSubfolderMember_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool HasSubfolderMember {
    get { return hasSubfolderMember_; }
    set {
      hasSubfolderMember_ = value;
    }
  }

  #endregion

  #region Static variables
  /// <summary>
  /// Entry point for parsing from bytes or streams; each parse starts from a new empty instance
  /// made by the factory in _parser.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<RelPathInfo> Parser { get { return _parser; } }

  /// <summary>
  /// Looked up by position in the MessageTypes list of MessagesReflection.Descriptor, so the index
  /// must match this message's place in that list.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[224]; }
  }
  #endregion
  /// <summary>
  /// Backing field for Name; initialised to an empty string so the message has no null strings from
  /// construction on.
  /// </summary>
  private string name_ = "";

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public RelPathInfo() {
  }

  /// <summary>
  /// Deep copy: value fields and immutable strings are copied directly, while the repeated list and
  /// the unknown field set are cloned, so adding to one message's list never changes the other.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public RelPathInfo(RelPathInfo other) : this() {
    name_ = other.name_;
    isDirectory_ = other.isDirectory_;
    isTrash_ = other.isTrash_;
    status_ = other.status_;
    isSubjectToDrm_ = other.isSubjectToDrm_;
    drmDecryptedFileName_ = other.drmDecryptedFileName_;
    fileSize_ = other.fileSize_;
    modificationDate_ = other.modificationDate_;
    fileVersion_ = other.fileVersion_;
    hasThumbnail_ = other.hasThumbnail_;
    liveLinkId_ = other.liveLinkId_;
    suspendedDocumentSigningLinkId_ = other.suspendedDocumentSigningLinkId_;
    creationDate_ = other.creationDate_;
    isLocallyInvalid_ = other.isLocallyInvalid_;
    fileLockId_ = other.fileLockId_;
    fileRequestLinkId_ = other.fileRequestLinkId_.Clone();
    totalPendingFileRequestFileCount_ = other.totalPendingFileRequestFileCount_;
    isChildrenCountValid_ = other.isChildrenCountValid_;
    childrenCount_ = other.childrenCount_;
    fileId_ = other.fileId_;
    canMove_ = other.canMove_;
    memberCount_ = other.memberCount_;
    hasSubfolderMember_ = other.hasSubfolderMember_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  /// <summary>
  /// Delegates to the copy constructor, so the clone shares no mutable collection with this
  /// instance.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public RelPathInfo Clone() {
    return new RelPathInfo(this);
  }

  /// <summary>
  /// The as cast yields null for any other type, which the typed overload turns into false.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as RelPathInfo);
  }

  /// <summary>
  /// Compares every field in declaration order and returns at the first difference; strings use
  /// ordinal ==, and the list compares its elements in order. Unknown fields must match too, so two
  /// messages parsed from inputs that differ only in unrecognised fields are not equal.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(RelPathInfo other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (Name != other.Name) return false;
    if (IsDirectory != other.IsDirectory) return false;
    if (IsTrash != other.IsTrash) return false;
    if (Status != other.Status) return false;
    if (IsSubjectToDrm != other.IsSubjectToDrm) return false;
    if (DrmDecryptedFileName != other.DrmDecryptedFileName) return false;
    if (FileSize != other.FileSize) return false;
    if (ModificationDate != other.ModificationDate) return false;
    if (FileVersion != other.FileVersion) return false;
    if (HasThumbnail != other.HasThumbnail) return false;
    if (LiveLinkId != other.LiveLinkId) return false;
    if (SuspendedDocumentSigningLinkId != other.SuspendedDocumentSigningLinkId) return false;
    if (CreationDate != other.CreationDate) return false;
    if (IsLocallyInvalid != other.IsLocallyInvalid) return false;
    if (FileLockId != other.FileLockId) return false;
    if(!fileRequestLinkId_.Equals(other.fileRequestLinkId_)) return false;
    if (TotalPendingFileRequestFileCount != other.TotalPendingFileRequestFileCount) return false;
    if (IsChildrenCountValid != other.IsChildrenCountValid) return false;
    if (ChildrenCount != other.ChildrenCount) return false;
    if (FileId != other.FileId) return false;
    if (CanMove != other.CanMove) return false;
    if (MemberCount != other.MemberCount) return false;
    if (HasSubfolderMember != other.HasSubfolderMember) return false;
    // The static object.Equals returns true when both sets are null, so two messages with no
    // unknown fields compare equal here.
    return Equals(_unknownFields, other._unknownFields);
  }

  /// <summary>
  /// Starts from 1 and XORs in the hash of each field that differs from its default, the same test
  /// WriteTo uses, so messages equal under Equals get equal hashes. Example: with only IsDirectory
  /// true and nothing else set, the result is 1 ^ true.GetHashCode() ^ the empty list's hash.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    if (Name.Length != 0) hash ^= Name.GetHashCode();
    if (IsDirectory != false) hash ^= IsDirectory.GetHashCode();
    if (IsTrash != false) hash ^= IsTrash.GetHashCode();
    if (Status != global::Zenlavo.AsyncApi.Messages.RelPathInfo.Types.Status.Normal) hash ^= Status.GetHashCode();
    if (IsSubjectToDrm != false) hash ^= IsSubjectToDrm.GetHashCode();
    if (DrmDecryptedFileName.Length != 0) hash ^= DrmDecryptedFileName.GetHashCode();
    if (FileSize != 0UL) hash ^= FileSize.GetHashCode();
    if (ModificationDate != 0L) hash ^= ModificationDate.GetHashCode();
    if (FileVersion != 0UL) hash ^= FileVersion.GetHashCode();
    if (HasThumbnail != global::Zenlavo.AsyncApi.Messages.RelPathInfo.Types.ThumbnailPresence.No) hash ^= HasThumbnail.GetHashCode();
    if (LiveLinkId != 0UL) hash ^= LiveLinkId.GetHashCode();
    if (SuspendedDocumentSigningLinkId != 0UL) hash ^= SuspendedDocumentSigningLinkId.GetHashCode();
    if (CreationDate != 0L) hash ^= CreationDate.GetHashCode();
    if (IsLocallyInvalid != false) hash ^= IsLocallyInvalid.GetHashCode();
    if (FileLockId != 0UL) hash ^= FileLockId.GetHashCode();
    // Mixed in without a default check; an empty list still contributes its own hash.
    hash ^= fileRequestLinkId_.GetHashCode();
    if (TotalPendingFileRequestFileCount != 0UL) hash ^= TotalPendingFileRequestFileCount.GetHashCode();
    if (IsChildrenCountValid != false) hash ^= IsChildrenCountValid.GetHashCode();
    if (ChildrenCount != 0UL) hash ^= ChildrenCount.GetHashCode();
    if (FileId.Length != 0) hash ^= FileId.GetHashCode();
    if (CanMove != false) hash ^= CanMove.GetHashCode();
    if (MemberCount != 0UL) hash ^= MemberCount.GetHashCode();
    if (HasSubfolderMember != false) hash ^= HasSubfolderMember.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  /// <summary>
  /// Renders the message as JSON text through the protobuf JsonFormatter for logs and debugging;
  /// the binary path does not use it.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  /// <summary>
  /// Writes fields in ascending field-number order, each as a tag followed by its value, and skips
  /// any field equal to its default. A tag is field &lt;&lt; 3 | wire type: Name is 1 &lt;&lt; 3 |
  /// 2 = 10 (length-delimited) and IsDirectory is 2 &lt;&lt; 3 | 0 = 16 (varint). The bytes written
  /// must match CalculateSize exactly.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    if (Name.Length != 0) {
      output.WriteRawTag(10);
      output.WriteString(Name);
    }
    if (IsDirectory != false) {
      output.WriteRawTag(16);
      output.WriteBool(IsDirectory);
    }
    if (IsTrash != false) {
      output.WriteRawTag(24);
      output.WriteBool(IsTrash);
    }
    if (Status != global::Zenlavo.AsyncApi.Messages.RelPathInfo.Types.Status.Normal) {
      output.WriteRawTag(32);
      // The enum is cast to its integer and written as a varint, so unnamed numbers read from
      // input are written back unchanged.
      output.WriteEnum((int) Status);
    }
    if (IsSubjectToDrm != false) {
      output.WriteRawTag(40);
      output.WriteBool(IsSubjectToDrm);
    }
    if (DrmDecryptedFileName.Length != 0) {
      output.WriteRawTag(50);
      output.WriteString(DrmDecryptedFileName);
    }
    if (FileSize != 0UL) {
      output.WriteRawTag(56);
      output.WriteUInt64(FileSize);
    }
    if (ModificationDate != 0L) {
      output.WriteRawTag(64);
      output.WriteInt64(ModificationDate);
    }
    if (FileVersion != 0UL) {
      output.WriteRawTag(72);
      output.WriteUInt64(FileVersion);
    }
    if (HasThumbnail != global::Zenlavo.AsyncApi.Messages.RelPathInfo.Types.ThumbnailPresence.No) {
      output.WriteRawTag(80);
      output.WriteEnum((int) HasThumbnail);
    }
    if (LiveLinkId != 0UL) {
      output.WriteRawTag(88);
      output.WriteUInt64(LiveLinkId);
    }
    if (SuspendedDocumentSigningLinkId != 0UL) {
      output.WriteRawTag(96);
      output.WriteUInt64(SuspendedDocumentSigningLinkId);
    }
    if (CreationDate != 0L) {
      output.WriteRawTag(104);
      output.WriteInt64(CreationDate);
    }
    if (IsLocallyInvalid != false) {
      output.WriteRawTag(112);
      output.WriteBool(IsLocallyInvalid);
    }
    if (FileLockId != 0UL) {
      // Tag 120 is 15 << 3 with wire type 0.
      output.WriteRawTag(120);
      output.WriteUInt64(FileLockId);
    }
    // The codec writes the packed tag, the length and the values, or nothing at all when the list
    // is empty.
    fileRequestLinkId_.WriteTo(output, _repeated_fileRequestLinkId_codec);
    if (TotalPendingFileRequestFileCount != 0UL) {
      // From field 17 on, the tag exceeds 127 and needs two varint bytes: 17 << 3 = 136 is sent as
      // 0x88 (low seven bits 8 plus the continuation bit), then 0x01 for the remaining 136 >> 7 =
      // 1.
      output.WriteRawTag(136, 1);
      output.WriteUInt64(TotalPendingFileRequestFileCount);
    }
    if (IsChildrenCountValid != false) {
      output.WriteRawTag(144, 1);
      output.WriteBool(IsChildrenCountValid);
    }
    if (ChildrenCount != 0UL) {
      output.WriteRawTag(152, 1);
      output.WriteUInt64(ChildrenCount);
    }
    if (FileId.Length != 0) {
      output.WriteRawTag(162, 1);
      output.WriteString(FileId);
    }
    if (CanMove != false) {
      output.WriteRawTag(168, 1);
      output.WriteBool(CanMove);
    }
    if (MemberCount != 0UL) {
      output.WriteRawTag(176, 1);
      output.WriteUInt64(MemberCount);
    }
    if (HasSubfolderMember != false) {
      output.WriteRawTag(184, 1);
      output.WriteBool(HasSubfolderMember);
    }
    // Unknown fields are appended after all known fields, whatever their position in the input
    // was.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  /// <summary>
  /// Returns the byte length WriteTo will produce for the same state. Each present field adds its
  /// tag length, 1 byte for fields 1 to 15 and 2 bytes for 16 and up, plus its encoded value.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (Name.Length != 0) {
      // ComputeStringSize covers the length prefix and the UTF-8 bytes: Name "ab" costs 1 + (1 +
      // 2) = 4 bytes.
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
    }
    if (IsDirectory != false) {
      // One tag byte plus one byte, because a true bool is always the single varint byte 1.
      size += 1 + 1;
    }
    if (IsTrash != false) {
      size += 1 + 1;
    }
    if (Status != global::Zenlavo.AsyncApi.Messages.RelPathInfo.Types.Status.Normal) {
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Status);
    }
    if (IsSubjectToDrm != false) {
      size += 1 + 1;
    }
    if (DrmDecryptedFileName.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(DrmDecryptedFileName);
    }
    if (FileSize != 0UL) {
      size += 1 + pb::CodedOutputStream.ComputeUInt64Size(FileSize);
    }
    if (ModificationDate != 0L) {
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(ModificationDate);
    }
    if (FileVersion != 0UL) {
      size += 1 + pb::CodedOutputStream.ComputeUInt64Size(FileVersion);
    }
    if (HasThumbnail != global::Zenlavo.AsyncApi.Messages.RelPathInfo.Types.ThumbnailPresence.No) {
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) HasThumbnail);
    }
    if (LiveLinkId != 0UL) {
      size += 1 + pb::CodedOutputStream.ComputeUInt64Size(LiveLinkId);
    }
    if (SuspendedDocumentSigningLinkId != 0UL) {
      size += 1 + pb::CodedOutputStream.ComputeUInt64Size(SuspendedDocumentSigningLinkId);
    }
    if (CreationDate != 0L) {
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(CreationDate);
    }
    if (IsLocallyInvalid != false) {
      size += 1 + 1;
    }
    if (FileLockId != 0UL) {
      size += 1 + pb::CodedOutputStream.ComputeUInt64Size(FileLockId);
    }
    // Includes the list's own tag and length prefix, and adds 0 when the list is empty.
    size += fileRequestLinkId_.CalculateSize(_repeated_fileRequestLinkId_codec);
    if (TotalPendingFileRequestFileCount != 0UL) {
      // The 2 is the two-byte tag for field 17 shown in WriteTo.
      size += 2 + pb::CodedOutputStream.ComputeUInt64Size(TotalPendingFileRequestFileCount);
    }
    if (IsChildrenCountValid != false) {
      size += 2 + 1;
    }
    if (ChildrenCount != 0UL) {
      size += 2 + pb::CodedOutputStream.ComputeUInt64Size(ChildrenCount);
    }
    if (FileId.Length != 0) {
      size += 2 + pb::CodedOutputStream.ComputeStringSize(FileId);
    }
    if (CanMove != false) {
      size += 2 + 1;
    }
    if (MemberCount != 0UL) {
      size += 2 + pb::CodedOutputStream.ComputeUInt64Size(MemberCount);
    }
    if (HasSubfolderMember != false) {
      size += 2 + 1;
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  /// <summary>
  /// Overlays other onto this message: a scalar or string is copied only when other holds a
  /// non-default value, so merging can set a field but never clear it. Example: this has FileSize
  /// 10; merging an other with 0 keeps 10, and merging one with 20 gives 20. A null other leaves
  /// this message unchanged.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(RelPathInfo other) {
    if (other == null) {
      return;
    }
    if (other.Name.Length != 0) {
      Name = other.Name;
    }
    if (other.IsDirectory != false) {
      IsDirectory = other.IsDirectory;
    }
    if (other.IsTrash != false) {
      IsTrash = other.IsTrash;
    }
    if (other.Status != global::Zenlavo.AsyncApi.Messages.RelPathInfo.Types.Status.Normal) {
      Status = other.Status;
    }
    if (other.IsSubjectToDrm != false) {
      IsSubjectToDrm = other.IsSubjectToDrm;
    }
    if (other.DrmDecryptedFileName.Length != 0) {
      DrmDecryptedFileName = other.DrmDecryptedFileName;
    }
    if (other.FileSize != 0UL) {
      FileSize = other.FileSize;
    }
    if (other.ModificationDate != 0L) {
      ModificationDate = other.ModificationDate;
    }
    if (other.FileVersion != 0UL) {
      FileVersion = other.FileVersion;
    }
    if (other.HasThumbnail != global::Zenlavo.AsyncApi.Messages.RelPathInfo.Types.ThumbnailPresence.No) {
      HasThumbnail = other.HasThumbnail;
    }
    if (other.LiveLinkId != 0UL) {
      LiveLinkId = other.LiveLinkId;
    }
    if (other.SuspendedDocumentSigningLinkId != 0UL) {
      SuspendedDocumentSigningLinkId = other.SuspendedDocumentSigningLinkId;
    }
    if (other.CreationDate != 0L) {
      CreationDate = other.CreationDate;
    }
    if (other.IsLocallyInvalid != false) {
      IsLocallyInvalid = other.IsLocallyInvalid;
    }
    if (other.FileLockId != 0UL) {
      FileLockId = other.FileLockId;
    }
    // Appends instead of replacing: [1, 2] merged with [3] gives [1, 2, 3], and duplicate ids are
    // kept.
    fileRequestLinkId_.Add(other.fileRequestLinkId_);
    if (other.TotalPendingFileRequestFileCount != 0UL) {
      TotalPendingFileRequestFileCount = other.TotalPendingFileRequestFileCount;
    }
    if (other.IsChildrenCountValid != false) {
      IsChildrenCountValid = other.IsChildrenCountValid;
    }
    if (other.ChildrenCount != 0UL) {
      ChildrenCount = other.ChildrenCount;
    }
    if (other.FileId.Length != 0) {
      FileId = other.FileId;
    }
    if (other.CanMove != false) {
      CanMove = other.CanMove;
    }
    if (other.MemberCount != 0UL) {
      MemberCount = other.MemberCount;
    }
    if (other.HasSubfolderMember != false) {
      HasSubfolderMember = other.HasSubfolderMember;
    }
    // Combines both unknown field sets into this message.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  /// <summary>
  /// Reads tags until ReadTag returns 0 at the end of input and dispatches on the full tag value,
  /// so fields may arrive in any order. A scalar seen twice keeps the later value. Reading into an
  /// existing instance merges into its current state instead of resetting it.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Any tag not matched below, including a known field number that arrives with another
          // wire type, is stored with its value bytes in _unknownFields for WriteTo to emit again.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 10: {
          Name = input.ReadString();
          break;
        }
        case 16: {
          IsDirectory = input.ReadBool();
          break;
        }
        case 24: {
          IsTrash = input.ReadBool();
          break;
        }
        case 32: {
          // Cast straight into the backing field, so any integer read is kept, whether or not the
          // enum names it.
          status_ = (global::Zenlavo.AsyncApi.Messages.RelPathInfo.Types.Status) input.ReadEnum();
          break;
        }
        case 40: {
          IsSubjectToDrm = input.ReadBool();
          break;
        }
        case 50: {
          DrmDecryptedFileName = input.ReadString();
          break;
        }
        case 56: {
          FileSize = input.ReadUInt64();
          break;
        }
        case 64: {
          ModificationDate = input.ReadInt64();
          break;
        }
        case 72: {
          FileVersion = input.ReadUInt64();
          break;
        }
        case 80: {
          hasThumbnail_ = (global::Zenlavo.AsyncApi.Messages.RelPathInfo.Types.ThumbnailPresence) input.ReadEnum();
          break;
        }
        case 88: {
          LiveLinkId = input.ReadUInt64();
          break;
        }
        case 96: {
          SuspendedDocumentSigningLinkId = input.ReadUInt64();
          break;
        }
        case 104: {
          CreationDate = input.ReadInt64();
          break;
        }
        case 112: {
          IsLocallyInvalid = input.ReadBool();
          break;
        }
        case 120: {
          FileLockId = input.ReadUInt64();
          break;
        }
        // Field 16 is accepted packed (130, wire type 2) and as single varint entries (128, wire
        // type 0); AddEntriesFrom reads either form and appends to the list.
        case 130:
        case 128: {
          fileRequestLinkId_.AddEntriesFrom(input, _repeated_fileRequestLinkId_codec);
          break;
        }
        // ReadTag returns the decoded tag number, so the two bytes 136, 1 written by WriteTo
        // arrive here as the single value 136, and likewise for the other fields above 15.
        case 136: {
          TotalPendingFileRequestFileCount = input.ReadUInt64();
          break;
        }
        case 144: {
          IsChildrenCountValid = input.ReadBool();
          break;
        }
        case 152: {
          ChildrenCount = input.ReadUInt64();
          break;
        }
        case 162: {
          FileId = input.ReadString();
          break;
        }
        case 168: {
          CanMove = input.ReadBool();
          break;
        }
        case 176: {
          MemberCount = input.ReadUInt64();
          break;
        }
        case 184: {
          HasSubfolderMember = input.ReadBool();
          break;
        }
      }
    }
  }

}
#endregion

}

#endregion Designer generated code
