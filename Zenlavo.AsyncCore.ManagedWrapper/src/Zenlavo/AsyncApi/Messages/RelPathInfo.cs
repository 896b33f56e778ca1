/*
 * Holds the metadata of one disk item (name, directory and trash flags, status, size, hash, dates,
 * link and lock ids, child and member counts) as a protobuf message, and converts it to and from
 * the protobuf binary wire format. Each value lives in a private backing field behind a property,
 * and string setters reject null, so the Length checks elsewhere never meet a null. A value equal
 * to its proto3 default (empty string, false, zero, or the zero enum member) counts as absent:
 * WriteTo and CalculateSize skip it, MergeFrom(RelPathInfo) does not copy it, and GetHashCode
 * leaves it out. CalculateSize must predict exactly the bytes WriteTo emits, field by field.
 * MergeFrom(CodedInputStream) reads tags until it gets 0 and keeps unrecognised ones in
 * _unknownFields, which WriteTo writes back out so unknown data survives a round trip.
 */
#pragma warning disable 1591
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Zenlavo.AsyncApi.Messages {

  #region Messages
  /// <summary>
  /// Represents a disk path, including metadata.
  /// </summary>
  public sealed partial class RelPathInfo : pb::IMessage<RelPathInfo> {

    /// <summary>
    /// Stays null until an unrecognised tag is read or merged in; WriteTo, CalculateSize and
    /// GetHashCode test for null, and Equals uses the static object.Equals, which treats two nulls
    /// as equal.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    /// <summary>
    /// Field number 1 with wire type 2 (length-delimited) gives the tag (1 &lt;&lt; 3) | 2 = 10
    /// used by WriteTo and MergeFrom.
    /// </summary>
    public const int NameFieldNumber = 1;
    /// <summary>
    /// Starts as the proto3 default, the empty string, which is never written to the wire.
    /// </summary>
    private string name_ = "";
    /// <summary>
    /// name of the item with extension and relative path
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Name {
      get { return name_; }
      set {
        // CheckNotNull throws on null, so Name is never null.
        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// Wire type 0 (varint) gives the tag (2 &lt;&lt; 3) | 0 = 16.
    /// </summary>
    public const int IsDirectoryFieldNumber = 2;
    private bool isDirectory_;
    /// <summary>
    /// true if this is a directory, false if this is a file
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsDirectory {
      get { return isDirectory_; }
      set {
        isDirectory_ = value;
      }
    }

    public const int IsTrashFieldNumber = 3;
    private bool isTrash_;
    /// <summary>
    /// true if the item is in the trash
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsTrash {
      get { return isTrash_; }
      set {
        isTrash_ = value;
      }
    }

    public const int StatusFieldNumber = 4;
    /// <summary>
    /// Defaults to Normal, the enum member with value 0, so a Normal status is never sent and
    /// cannot be told apart from an unset one.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.RelPathInfo.Types.Status status_ = global::Zenlavo.AsyncApi.Messages.RelPathInfo.Types.Status.Normal;
    /// <summary>
    /// Status of the item
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.RelPathInfo.Types.Status Status {
      get { return status_; }
      set {
        status_ = value;
      }
    }

    public const int FileSizeFieldNumber = 5;
    /// <summary>
    /// Written as an unsigned varint: 1 byte for values up to 127, and up to 10 bytes for the
    /// largest ulong.
    /// </summary>
    private ulong fileSize_;
    /// <summary>
    /// The size of the item
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong FileSize {
      get { return fileSize_; }
      set {
        fileSize_ = value;
      }
    }

    public const int FileHashFieldNumber = 6;
    /// <summary>
    /// The same null rule as Name holds; an empty hash is treated as absent.
    /// </summary>
    private string fileHash_ = "";
    /// <summary>
    /// SHA256 fingerprint of the file
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string FileHash {
      get { return fileHash_; }
      set {
        fileHash_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int ModificationDateFieldNumber = 7;
    /// <summary>
    /// Encoded as int64, so any negative value takes the full 10 varint bytes on the wire.
    /// </summary>
    private long modificationDate_;
    /// <summary>
    /// Last modification date as a Unix timestamp (UTC seconds)
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long ModificationDate {
      get { return modificationDate_; }
      set {
        modificationDate_ = value;
      }
    }

    public const int FileVersionFieldNumber = 8;
    private ulong fileVersion_;
    /// <summary>
    /// The file version of the item on the server
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong FileVersion {
      get { return fileVersion_; }
      set {
        fileVersion_ = value;
      }
    }

    public const int HasThumbnailFieldNumber = 9;
    /// <summary>
    /// Defaults to No (0), so No is never sent; Unknown is a distinct non-zero value and is written
    /// like Yes.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.RelPathInfo.Types.ThumbnailPresence hasThumbnail_ = global::Zenlavo.AsyncApi.Messages.RelPathInfo.Types.ThumbnailPresence.No;
    /// <summary>
    /// Shows wether the item has a preview thumbnail
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.RelPathInfo.Types.ThumbnailPresence HasThumbnail {
      get { return hasThumbnail_; }
      set {
        hasThumbnail_ = value;
      }
    }

    public const int LiveLinkIdFieldNumber = 10;
    /// <summary>
    /// Zero is the default and is not sent, so a zero id and a missing id look the same once
    /// parsed.
    /// </summary>
    private ulong liveLinkId_;
    /// <summary>
    /// Live link Id
    /// The id of the existing live link for this file or directory
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong LiveLinkId {
      get { return liveLinkId_; }
      set {
        liveLinkId_ = value;
      }
    }

    public const int SuspendedDocumentSigningLinkIdFieldNumber = 11;
    private ulong suspendedDocumentSigningLinkId_;
    /// <summary>
    /// The id of the suspended document signing live link for this file
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong SuspendedDocumentSigningLinkId {
      get { return suspendedDocumentSigningLinkId_; }
      set {
        suspendedDocumentSigningLinkId_ = value;
      }
    }

    public const int CreationDateFieldNumber = 12;
    private long creationDate_;
    /// <summary>
    /// Creation date as a Unix timestamp (UTC seconds)
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long CreationDate {
      get { return creationDate_; }
      set {
        creationDate_ = value;
      }
    }

    /// <summary>
    /// Field number 13 is not defined here; a field 13 in the input (tag 104) falls into the
    /// default branch of MergeFrom and is kept in _unknownFields.
    /// </summary>
    public const int FileLockIdFieldNumber = 14;
    private ulong fileLockId_;
    /// <summary>
    /// Lock Id
    /// The id of the existing current ongoing lock on the server for this file or directory
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong FileLockId {
      get { return fileLockId_; }
      set {
        fileLockId_ = value;
      }
    }

    public const int FileRequestLinkIdFieldNumber = 15;
    /// <summary>
    /// The codec's tag 122 is (15 &lt;&lt; 3) | 2, the packed form: one tag, a byte length, then
    /// the varints back to back.
    /// </summary>
    private static readonly pb::FieldCodec<ulong> _repeated_fileRequestLinkId_codec
        = pb::FieldCodec.ForUInt64(122);
    /// <summary>
    /// Readonly with no setter, so callers change the list in place; the copy constructor clones it
    /// so that copies never share it.
    /// </summary>
    private readonly pbc::RepeatedField<ulong> fileRequestLinkId_ = new pbc::RepeatedField<ulong>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<ulong> FileRequestLinkId {
      get { return fileRequestLinkId_; }
    }

    /// <summary>
    /// Field 16 gives the tag (16 &lt;&lt; 3) | 0 = 128, which needs two varint bytes: 128 (low
    /// seven bits 0 plus the continuation bit) and then 1.
    /// </summary>
    public const int TotalPendingFileRequestFileCountFieldNumber = 16;
    private ulong totalPendingFileRequestFileCount_;
    /// <summary>
    /// The total number of pending file uploads
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong TotalPendingFileRequestFileCount {
      get { return totalPendingFileRequestFileCount_; }
      set {
        totalPendingFileRequestFileCount_ = value;
      }
    }

    /// <summary>
    /// Kept apart from ChildrenCount, whose zero value is skipped on the wire and so cannot by
    /// itself be told apart from an unset count.
    /// </summary>
    public const int IsChildrenCountValidFieldNumber = 17;
    private bool isChildrenCountValid_;
    /// <summary>
    /// Children interval value is valid
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsChildrenCountValid {
      get { return isChildrenCountValid_; }
      set {
        isChildrenCountValid_ = value;
      }
    }

    public const int ChildrenCountFieldNumber = 18;
    private ulong childrenCount_;
    /// <summary>
    /// Number of children
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong ChildrenCount {
      get { return childrenCount_; }
      set {
        childrenCount_ = value;
      }
    }

    public const int FileIdFieldNumber = 19;
    /// <summary>
    /// Field 19 is length-delimited, giving the tag (19 &lt;&lt; 3) | 2 = 154, written as the two
    /// bytes 154 and 1.
    /// </summary>
    private string fileId_ = "";
    /// <summary>
    /// Id of the file
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string FileId {
      get { return fileId_; }
      set {
        fileId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int CanMoveFieldNumber = 20;
    /// <summary>
    /// A plain stored flag; nothing in this class computes it from FileLockId or any other field.
    /// </summary>
    private bool canMove_;
    /// <summary>
    /// Indicates whether the item can be moved regardless of lock status.
    /// Returns false if lock client is different from current client and item is locked.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CanMove {
      get { return canMove_; }
      set {
        canMove_ = value;
      }
    }

    public const int MemberCountFieldNumber = 21;
    /// <summary>
    /// Zero is not sent, so a directory with no members and a non-directory both come back with 0.
    /// </summary>
    private ulong memberCount_;
    /// <summary>
    /// If the entry is a directory this field contains the number of members in the directory
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong MemberCount {
      get { return memberCount_; }
      set {
        memberCount_ = value;
      }
    }

    public const int HasSubfolderMemberFieldNumber = 22;
    /// <summary>
    /// A false value is the default and is not written; only true reaches the wire.
    /// </summary>
    private bool hasSubfolderMember_;
    /// <summary>
    /// If this is true then this folder has a subfolder from another member
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HasSubfolderMember {
      get { return hasSubfolderMember_; }
      set {
        hasSubfolderMember_ = value;
      }
    }

    /// <summary>
    /// Live link Id
    /// The id of the existing live link for this file or directory
    /// </summary>
    public global::Zenlavo.AsyncCore.ManagedWrapper.Id LiveLinkIdWrapper {
      // Builds a new Id from the current LiveLinkId on every read; it has no backing field and
      // takes no part in the wire form, Equals or GetHashCode.
      get {
        return new global::Zenlavo.AsyncCore.ManagedWrapper.Id(LiveLinkId);
      }
    }

    /// <summary>
    /// Lock Id
    /// The id of the existing current ongoing lock on the server for this file or directory
    /// </summary>
    public global::Zenlavo.AsyncCore.ManagedWrapper.Id FileLockIdWrapper {
      // Works like LiveLinkIdWrapper, but wraps FileLockId.
      get {
        return new global::Zenlavo.AsyncCore.ManagedWrapper.Id(FileLockId);
      }
    }

    /// <summary>
    /// The factory hands the parser a fresh, empty instance, and MergeFrom(CodedInputStream) then
    /// fills it from the input.
    /// </summary>
    private static readonly pb::MessageParser<RelPathInfo> _parser = new pb::MessageParser<RelPathInfo>(() => new RelPathInfo());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<RelPathInfo> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looks the message up by its position in the list of message types held by the shared
      // reflection descriptor, so that index must match the order of messages in that descriptor.
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[222]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public RelPathInfo() {
      // The hook runs for every instance, including copies, because the copy constructor chains to
      // this constructor.
      OnConstruction();
    }

    /// <summary>
    /// A partial method with no body here; if no other part of the class defines it, C# drops the
    /// calls.
    /// </summary>
    partial void OnConstruction();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public RelPathInfo(RelPathInfo other) : this() {
      name_ = other.name_;
      isDirectory_ = other.isDirectory_;
      isTrash_ = other.isTrash_;
      status_ = other.status_;
      fileSize_ = other.fileSize_;
      fileHash_ = other.fileHash_;
      modificationDate_ = other.modificationDate_;
      fileVersion_ = other.fileVersion_;
      hasThumbnail_ = other.hasThumbnail_;
      liveLinkId_ = other.liveLinkId_;
      suspendedDocumentSigningLinkId_ = other.suspendedDocumentSigningLinkId_;
      creationDate_ = other.creationDate_;
      fileLockId_ = other.fileLockId_;
      // Cloning gives this instance its own list, so adding ids to the copy leaves the source
      // unchanged.
      fileRequestLinkId_ = other.fileRequestLinkId_.Clone();
      totalPendingFileRequestFileCount_ = other.totalPendingFileRequestFileCount_;
      isChildrenCountValid_ = other.isChildrenCountValid_;
      childrenCount_ = other.childrenCount_;
      fileId_ = other.fileId_;
      canMove_ = other.canMove_;
      memberCount_ = other.memberCount_;
      hasSubfolderMember_ = other.hasSubfolderMember_;
      // Clone keeps null as null, so a source with no unknown fields gives a copy with none.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public RelPathInfo Clone() {
      // Goes through the copy constructor, so the result equals this instance but shares no
      // mutable collection with it.
      return new RelPathInfo(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // The as cast yields null for any other type, and the typed overload then returns false.
      return Equals(other as RelPathInfo);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(RelPathInfo other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // String inequality compares contents ordinally, not references.
      if (Name != other.Name) return false;
      if (IsDirectory != other.IsDirectory) return false;
      if (IsTrash != other.IsTrash) return false;
      if (Status != other.Status) return false;
      if (FileSize != other.FileSize) return false;
      if (FileHash != other.FileHash) return false;
      if (ModificationDate != other.ModificationDate) return false;
      if (FileVersion != other.FileVersion) return false;
      if (HasThumbnail != other.HasThumbnail) return false;
      if (LiveLinkId != other.LiveLinkId) return false;
      if (SuspendedDocumentSigningLinkId != other.SuspendedDocumentSigningLinkId) return false;
      if (CreationDate != other.CreationDate) return false;
      if (FileLockId != other.FileLockId) return false;
      // RepeatedField equality compares the ids one by one in order, so [1, 2] and [2, 1] are not
      // equal.
      if(!fileRequestLinkId_.Equals(other.fileRequestLinkId_)) return false;
      if (TotalPendingFileRequestFileCount != other.TotalPendingFileRequestFileCount) return false;
      if (IsChildrenCountValid != other.IsChildrenCountValid) return false;
      if (ChildrenCount != other.ChildrenCount) return false;
      if (FileId != other.FileId) return false;
      if (CanMove != other.CanMove) return false;
      if (MemberCount != other.MemberCount) return false;
      if (HasSubfolderMember != other.HasSubfolderMember) return false;
      // Two null sets count as equal; a null set against a non-null one does not.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Default values are skipped, so two instances that Equals treats as equal also get the same
      // hash; XOR ignores order, so swapping two field values of the same type can collide.
      int hash = 1;
      if (Name.Length != 0) hash ^= Name.GetHashCode();
      if (IsDirectory != false) hash ^= IsDirectory.GetHashCode();
      if (IsTrash != false) hash ^= IsTrash.GetHashCode();
      if (Status != global::Zenlavo.AsyncApi.Messages.RelPathInfo.Types.Status.Normal) hash ^= Status.GetHashCode();
      if (FileSize != 0UL) hash ^= FileSize.GetHashCode();
      if (FileHash.Length != 0) hash ^= FileHash.GetHashCode();
      if (ModificationDate != 0L) hash ^= ModificationDate.GetHashCode();
      if (FileVersion != 0UL) hash ^= FileVersion.GetHashCode();
      if (HasThumbnail != global::Zenlavo.AsyncApi.Messages.RelPathInfo.Types.ThumbnailPresence.No) hash ^= HasThumbnail.GetHashCode();
      if (LiveLinkId != 0UL) hash ^= LiveLinkId.GetHashCode();
      if (SuspendedDocumentSigningLinkId != 0UL) hash ^= SuspendedDocumentSigningLinkId.GetHashCode();
      if (CreationDate != 0L) hash ^= CreationDate.GetHashCode();
      if (FileLockId != 0UL) hash ^= FileLockId.GetHashCode();
      // Always mixed in, even when the list is empty.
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Produces the JSON form of the message for logs and debugging; it is not meant to be parsed
      // back.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields go out in ascending field-number order, and each one is written only when it
      // differs from its default.
      if (Name.Length != 0) {
        output.WriteRawTag(10);
        // WriteString puts a varint byte length ahead of the UTF-8 bytes.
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
        // The enum goes out as its integer value, so a value with no named member is written just
        // the same.
        output.WriteEnum((int) Status);
      }
      if (FileSize != 0UL) {
        output.WriteRawTag(40);
        output.WriteUInt64(FileSize);
      }
      if (FileHash.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(FileHash);
      }
      if (ModificationDate != 0L) {
        output.WriteRawTag(56);
        output.WriteInt64(ModificationDate);
      }
      if (FileVersion != 0UL) {
        output.WriteRawTag(64);
        output.WriteUInt64(FileVersion);
      }
      if (HasThumbnail != global::Zenlavo.AsyncApi.Messages.RelPathInfo.Types.ThumbnailPresence.No) {
        output.WriteRawTag(72);
        output.WriteEnum((int) HasThumbnail);
      }
      if (LiveLinkId != 0UL) {
        output.WriteRawTag(80);
        output.WriteUInt64(LiveLinkId);
      }
      if (SuspendedDocumentSigningLinkId != 0UL) {
        output.WriteRawTag(88);
        output.WriteUInt64(SuspendedDocumentSigningLinkId);
      }
      if (CreationDate != 0L) {
        output.WriteRawTag(96);
        output.WriteInt64(CreationDate);
      }
      if (FileLockId != 0UL) {
        output.WriteRawTag(112);
        output.WriteUInt64(FileLockId);
      }
      // An empty list writes nothing at all, not even its tag.
      fileRequestLinkId_.WriteTo(output, _repeated_fileRequestLinkId_codec);
      if (TotalPendingFileRequestFileCount != 0UL) {
        // The two arguments are the two bytes of the varint tag 128 described at the field
        // declaration.
        output.WriteRawTag(128, 1);
        output.WriteUInt64(TotalPendingFileRequestFileCount);
      }
      if (IsChildrenCountValid != false) {
        output.WriteRawTag(136, 1);
        output.WriteBool(IsChildrenCountValid);
      }
      if (ChildrenCount != 0UL) {
        output.WriteRawTag(144, 1);
        output.WriteUInt64(ChildrenCount);
      }
      if (FileId.Length != 0) {
        output.WriteRawTag(154, 1);
        output.WriteString(FileId);
      }
      if (CanMove != false) {
        output.WriteRawTag(160, 1);
        output.WriteBool(CanMove);
      }
      if (MemberCount != 0UL) {
        output.WriteRawTag(168, 1);
        output.WriteUInt64(MemberCount);
      }
      if (HasSubfolderMember != false) {
        output.WriteRawTag(176, 1);
        output.WriteBool(HasSubfolderMember);
      }
      if (_unknownFields != null) {
        // Unknown fields always come last, whatever their position in the original input.
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Each term is the size of the tag plus the size of the payload and must match the branch of
      // WriteTo for the same field.
      int size = 0;
      if (Name.Length != 0) {
        // ComputeStringSize includes the length prefix: for "a.txt" that is 5 bytes plus 1 length
        // byte, and with the tag the total is 7.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
      }
      if (IsDirectory != false) {
        // One tag byte and one byte for the bool value.
        size += 1 + 1;
      }
      if (IsTrash != false) {
        size += 1 + 1;
      }
      if (Status != global::Zenlavo.AsyncApi.Messages.RelPathInfo.Types.Status.Normal) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Status);
      }
      if (FileSize != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(FileSize);
      }
      if (FileHash.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(FileHash);
      }
      if (ModificationDate != 0L) {
        // A negative date costs 1 + 10 = 11 bytes; a small positive one such as 100 costs 1 + 1.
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
      if (FileLockId != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(FileLockId);
      }
      // Includes the packed tag and its length prefix, and is 0 for an empty list.
      size += fileRequestLinkId_.CalculateSize(_repeated_fileRequestLinkId_codec);
      if (TotalPendingFileRequestFileCount != 0UL) {
        // The 2 is the two-byte tag used by every field numbered 16 or higher.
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(RelPathInfo other) {
      // Merging null is a no-op and does not throw.
      if (other == null) {
        return;
      }
      // Only non-default values overwrite, so a merge can never reset a field: if this instance
      // has IsTrash true and other has false, it stays true.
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
      if (other.FileSize != 0UL) {
        FileSize = other.FileSize;
      }
      if (other.FileHash.Length != 0) {
        FileHash = other.FileHash;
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
      if (other.FileLockId != 0UL) {
        FileLockId = other.FileLockId;
      }
      // Ids are appended, not replaced: [1, 2] merged with [3] becomes [1, 2, 3], and duplicates
      // are kept.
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
      // Combines the two unknown-field sets, keeping null only when both are null.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // This branch receives every tag not listed below, including a known field number sent
            // with an unexpected wire type.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            // When a field appears more than once in the input, each later value overwrites the
            // earlier one, so the last one wins.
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
            // The cast keeps numbers that have no named member: a status of 42 is held as
            // (Status)42, and WriteTo writes 42 back out.
            Status = (global::Zenlavo.AsyncApi.Messages.RelPathInfo.Types.Status) input.ReadEnum();
            break;
          }
          case 40: {
            FileSize = input.ReadUInt64();
            break;
          }
          case 50: {
            FileHash = input.ReadString();
            break;
          }
          case 56: {
            ModificationDate = input.ReadInt64();
            break;
          }
          case 64: {
            FileVersion = input.ReadUInt64();
            break;
          }
          case 72: {
            HasThumbnail = (global::Zenlavo.AsyncApi.Messages.RelPathInfo.Types.ThumbnailPresence) input.ReadEnum();
            break;
          }
          case 80: {
            LiveLinkId = input.ReadUInt64();
            break;
          }
          case 88: {
            SuspendedDocumentSigningLinkId = input.ReadUInt64();
            break;
          }
          case 96: {
            CreationDate = input.ReadInt64();
            break;
          }
          case 112: {
            FileLockId = input.ReadUInt64();
            break;
          }
          // Both encodings of field 15 are accepted: 122 for the packed form and 120 for single
          // unpacked varints, and both append to the list.
          case 122:
          case 120: {
            fileRequestLinkId_.AddEntriesFrom(input, _repeated_fileRequestLinkId_codec);
            break;
          }
          case 128: {
            // 128 is the tag after varint decoding; on the wire it was the two bytes 128 and 1.
            TotalPendingFileRequestFileCount = input.ReadUInt64();
            break;
          }
          case 136: {
            IsChildrenCountValid = input.ReadBool();
            break;
          }
          case 144: {
            ChildrenCount = input.ReadUInt64();
            break;
          }
          case 154: {
            FileId = input.ReadString();
            break;
          }
          case 160: {
            CanMove = input.ReadBool();
            break;
          }
          case 168: {
            MemberCount = input.ReadUInt64();
            break;
          }
          case 176: {
            HasSubfolderMember = input.ReadBool();
            break;
          }
        }
      }
    }

    #region Nested types
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static partial class Types {
      /// <summary>
      /// Values 0 to 10 are named; Normal (0) is the default and is never written to the wire.
      /// </summary>
      public enum Status {
        [pbr::OriginalName("Normal")] Normal = 0,
        [pbr::OriginalName("NotYetUploaded")] NotYetUploaded = 1,
        [pbr::OriginalName("Uploading")] Uploading = 2,
        [pbr::OriginalName("PermanentlyDeleting")] PermanentlyDeleting = 3,
        [pbr::OriginalName("MovingToTrash")] MovingToTrash = 4,
        [pbr::OriginalName("MovingFromTrash")] MovingFromTrash = 5,
        [pbr::OriginalName("CopyingTo")] CopyingTo = 6,
        [pbr::OriginalName("MovingFrom")] MovingFrom = 7,
        [pbr::OriginalName("MovingTo")] MovingTo = 8,
        [pbr::OriginalName("Temporary")] Temporary = 9,
        [pbr::OriginalName("AcceptingTo")] AcceptingTo = 10,
      }

      /// <summary>
      /// Only No (0) is the default; Yes and Unknown are both written explicitly.
      /// </summary>
      public enum ThumbnailPresence {
        /// <summary>
        /// No
        /// </summary>
        [pbr::OriginalName("No")] No = 0,
        /// <summary>
        /// Yes
        /// </summary>
        [pbr::OriginalName("Yes")] Yes = 1,
        /// <summary>
        /// Unknown
        /// </summary>
        [pbr::OriginalName("Unknown")] Unknown = 2,
      }
    }

    #endregion

  }

  #endregion

}

#endregion Designer generated code
