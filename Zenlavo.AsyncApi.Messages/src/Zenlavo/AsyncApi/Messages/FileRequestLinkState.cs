/*
 * Holds the state of one file request link as a Protocol Buffers message and converts it to and
 * from the binary wire format with Google.Protobuf. Values live in private backing fields behind
 * plain properties. WriteTo, CalculateSize and MergeFrom(CodedInputStream) all walk the same field
 * numbers and tags, so they must change together. A field left at its default (Active, General,
 * zero, false, empty string or null Creator) is skipped when writing, hashing and merging, so a
 * default value cannot be told apart from an absent field. Tags not recognised while reading are
 * kept in _unknownFields, which is then copied, compared, hashed, written and merged alongside the
 * known fields, so they survive a round trip.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Zenlavo.AsyncApi.Messages {

/// <summary>
/// A mutable message. Assigning it shares one instance, so use Clone when an independent copy is
/// needed.
/// </summary>
public sealed class FileRequestLinkState : pb::IMessage<FileRequestLinkState> {
  /// <summary>
  /// One shared parser. Its factory makes an empty instance, and parsing then merges input into
  /// that instance.
  /// </summary>
  private static readonly pb::MessageParser<FileRequestLinkState> _parser = new pb::MessageParser<FileRequestLinkState>(() => new FileRequestLinkState());
  /// <summary>
  /// Stays null until a parse or merge meets a tag it does not recognise. Every member that uses it
  /// checks for null first or passes it to UnknownFieldSet helpers.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<FileRequestLinkState> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Finds the descriptor by position in the message list of MessagesReflection, so index 337
    // must match this type's place in that list.
    get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[337]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public FileRequestLinkState() {
  }

  /// <summary>
  /// Makes a deep copy. The nested Creator is cloned, so changing the copy's creator leaves the
  /// original alone. Strings are immutable, so sharing them is enough, and value-type fields copy
  /// by assignment.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public FileRequestLinkState(FileRequestLinkState other) : this() {
    state_ = other.state_;
    // A null creator stays null, so the copy also writes no field 2.
    creator_ = other.creator_ != null ? other.creator_.Clone() : null;
    creationDate_ = other.creationDate_;
    url_ = other.url_;
    path_ = other.path_;
    isPathResolved_ = other.isPathResolved_;
    directoryName_ = other.directoryName_;
    title_ = other.title_;
    isExpirationDateSet_ = other.isExpirationDateSet_;
    expirationDate_ = other.expirationDate_;
    revocationDate_ = other.revocationDate_;
    lastUploadedDate_ = other.lastUploadedDate_;
    canHandleFiles_ = other.canHandleFiles_;
    canModify_ = other.canModify_;
    canRemove_ = other.canRemove_;
    canRevoke_ = other.canRevoke_;
    databaseId_ = other.databaseId_;
    isVerified_ = other.isVerified_;
    pendingFileCount_ = other.pendingFileCount_;
    linkUsage_ = other.linkUsage_;
    liveLinkId_ = other.liveLinkId_;
    isBroken_ = other.isBroken_;
    // Cloned rather than shared, so tags kept from parsing are carried into the copy independently
    // of the original.
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  /// <summary>
  /// Delegates to the copy constructor, so it gets the same deep copy of Creator and of the unknown
  /// fields.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public FileRequestLinkState Clone() {
    return new FileRequestLinkState(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static class Types {
    /// <summary>
    /// Wire values for the link's state. Zero is the default, so a link in state Active sends no
    /// field 1 at all.
    /// </summary>
    public enum State {
      [pbr::OriginalName("Active")] Active = 0,
      [pbr::OriginalName("Revoked")] Revoked = 1,
      [pbr::OriginalName("Expired")] Expired = 2,
      /// <summary>
      /// Enabled has the same value 0 as Active, so the two compare equal everywhere. Marking it
      /// not preferred leaves Active as the name to use for 0.
      /// </summary>
      [pbr::OriginalName("Enabled", PreferredAlias = false)] Enabled = 0,
    }

  }
  #region Fields

  /// <summary>Field number for the "State" field.</summary>
  public const int StateFieldNumber = 1;
  /// <summary>
  /// Starts at Active, the zero value, which every default check in this class compares against.
  /// </summary>
  private global::Zenlavo.AsyncApi.Messages.FileRequestLinkState.Types.State state_ = global::Zenlavo.AsyncApi.Messages.FileRequestLinkState.Types.State.Active;

  /// <summary>Field number for the "Creator" field.</summary>
  public const int CreatorFieldNumber = 2;
  /// <summary>
  /// The only message-typed field, and null means absent. Merges combine it field by field instead
  /// of overwriting it.
  /// </summary>
  private global::Zenlavo.AsyncApi.Messages.User creator_;

  /// <summary>Field number for the "CreationDate" field.</summary>
  public const int CreationDateFieldNumber = 3;
  private long creationDate_;

  /// <summary>Field number for the "Url" field.</summary>
  public const int UrlFieldNumber = 4;
  /// <summary>
  /// Strings start empty rather than null, so the Length checks elsewhere never meet null. The
  /// string setters keep this rule.
  /// </summary>
  private string url_ = "";

  /// <summary>Field number for the "Path" field.</summary>
  public const int PathFieldNumber = 5;
  private string path_ = "";

  /// <summary>Field number for the "IsPathResolved" field.</summary>
  public const int IsPathResolvedFieldNumber = 6;
  private bool isPathResolved_;

  /// <summary>Field number for the "DirectoryName" field.</summary>
  public const int DirectoryNameFieldNumber = 7;
  private string directoryName_ = "";

  /// <summary>Field number for the "Title" field.</summary>
  public const int TitleFieldNumber = 8;
  private string title_ = "";

  /// <summary>Field number for the "IsExpirationDateSet" field.</summary>
  public const int IsExpirationDateSetFieldNumber = 9;
  private bool isExpirationDateSet_;

  /// <summary>Field number for the "ExpirationDate" field.</summary>
  public const int ExpirationDateFieldNumber = 10;
  private long expirationDate_;

  /// <summary>Field number for the "RevocationDate" field.</summary>
  public const int RevocationDateFieldNumber = 11;
  private long revocationDate_;

  /// <summary>Field number for the "LastUploadedDate" field.</summary>
  public const int LastUploadedDateFieldNumber = 12;
  private long lastUploadedDate_;

  /// <summary>Field number for the "CanHandleFiles" field.</summary>
  public const int CanHandleFilesFieldNumber = 13;
  private bool canHandleFiles_;

  /// <summary>Field number for the "CanModify" field.</summary>
  public const int CanModifyFieldNumber = 14;
  private bool canModify_;

  /// <summary>Field number for the "CanRemove" field.</summary>
  public const int CanRemoveFieldNumber = 15;
  private bool canRemove_;

  /// <summary>Field number for the "CanRevoke" field.</summary>
  public const int CanRevokeFieldNumber = 16;
  private bool canRevoke_;

  /// <summary>Field number for the "DatabaseId" field.</summary>
  public const int DatabaseIdFieldNumber = 17;
  private string databaseId_ = "";

  /// <summary>Field number for the "IsVerified" field.</summary>
  public const int IsVerifiedFieldNumber = 18;
  private bool isVerified_;

  /// <summary>Field number for the "PendingFileCount" field.</summary>
  public const int PendingFileCountFieldNumber = 19;
  /// <summary>
  /// Written as an unsigned varint. For example, a count of 300 takes 2 value bytes after its
  /// 2-byte tag.
  /// </summary>
  private ulong pendingFileCount_;

  /// <summary>Field number for the "LinkUsage" field.</summary>
  public const int LinkUsageFieldNumber = 20;
  /// <summary>
  /// Typed with an enum of LiveLinkState. It starts at General, and every write, hash and merge
  /// check treats General as the unwritten default.
  /// </summary>
  private global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.LinkUsage linkUsage_ = global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.LinkUsage.General;

  /// <summary>Field number for the "LiveLinkId" field.</summary>
  public const int LiveLinkIdFieldNumber = 21;
  private ulong liveLinkId_;

  /// <summary>Field number for the "IsBroken" field.</summary>
  public const int IsBrokenFieldNumber = 22;
  private bool isBroken_;

  #endregion

  #region Properties
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::Zenlavo.AsyncApi.Messages.FileRequestLinkState.Types.State State {
    get { return state_; }
    set {
      state_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::Zenlavo.AsyncApi.Messages.User Creator {
    get { return creator_; }
    // Accepts null, which removes the creator. WriteTo then skips field 2, and GetHashCode leaves
    // it out.
    set {
      creator_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public long CreationDate {
    get { return creationDate_; }
    set {
      creationDate_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Url {
    get { return url_; }
    // CheckNotNull throws ArgumentNullException on null, so set "" to clear the value. The other
    // string setters follow the same rule.
    set {
      url_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Path {
    get { return path_; }
    set {
      path_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool IsPathResolved {
    get { return isPathResolved_; }
    set {
      isPathResolved_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string DirectoryName {
    get { return directoryName_; }
    set {
      directoryName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Title {
    get { return title_; }
    set {
      title_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool IsExpirationDateSet {
    get { return isExpirationDateSet_; }
    set {
      isExpirationDateSet_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public long ExpirationDate {
    get { return expirationDate_; }
    set {
      expirationDate_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public long RevocationDate {
    get { return revocationDate_; }
    set {
      revocationDate_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public long LastUploadedDate {
    get { return lastUploadedDate_; }
    set {
      lastUploadedDate_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool CanHandleFiles {
    get { return canHandleFiles_; }
    set {
      canHandleFiles_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool CanModify {
    get { return canModify_; }
    set {
      canModify_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool CanRemove {
    get { return canRemove_; }
    set {
      canRemove_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool CanRevoke {
    get { return canRevoke_; }
    set {
      canRevoke_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string DatabaseId {
    get { return databaseId_; }
    set {
      databaseId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool IsVerified {
    get { return isVerified_; }
    set {
      isVerified_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ulong PendingFileCount {
    get { return pendingFileCount_; }
    set {
      pendingFileCount_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.LinkUsage LinkUsage {
    get { return linkUsage_; }
    set {
      linkUsage_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ulong LiveLinkId {
    get { return liveLinkId_; }
    set {
      liveLinkId_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool IsBroken {
    get { return isBroken_; }
    set {
      isBroken_ = value;
    }
  }
  #endregion

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    // The as cast gives null for any other type, and the typed overload returns false for null.
    return Equals(other as FileRequestLinkState);
  }

  /// <summary>
  /// Compares every field in field-number order and then the unknown fields. Messages differing
  /// only in tags this type does not know are therefore unequal.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(FileRequestLinkState other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (State != other.State) return false;
    // object.Equals handles one or both creators being null before it calls the nested type's
    // Equals.
    if (!object.Equals(Creator, other.Creator)) return false;
    if (CreationDate != other.CreationDate) return false;
    if (Url != other.Url) return false;
    if (Path != other.Path) return false;
    if (IsPathResolved != other.IsPathResolved) return false;
    if (DirectoryName != other.DirectoryName) return false;
    if (Title != other.Title) return false;
    if (IsExpirationDateSet != other.IsExpirationDateSet) return false;
    if (ExpirationDate != other.ExpirationDate) return false;
    if (RevocationDate != other.RevocationDate) return false;
    if (LastUploadedDate != other.LastUploadedDate) return false;
    if (CanHandleFiles != other.CanHandleFiles) return false;
    if (CanModify != other.CanModify) return false;
    if (CanRemove != other.CanRemove) return false;
    if (CanRevoke != other.CanRevoke) return false;
    if (DatabaseId != other.DatabaseId) return false;
    if (IsVerified != other.IsVerified) return false;
    if (PendingFileCount != other.PendingFileCount) return false;
    if (LinkUsage != other.LinkUsage) return false;
    if (LiveLinkId != other.LiveLinkId) return false;
    if (IsBroken != other.IsBroken) return false;
    // The static object.Equals is used, so two null sets are equal, while a null set differs from
    // a non-null one.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Starts at 1 and XORs in the hash of each non-default field. A field at its default adds
    // nothing, which keeps equal messages at equal hashes. Because XOR cancels, two true bool
    // fields such as CanModify and CanRemove add true's hash twice and leave the result as if both
    // were false. This is allowed, since only equal messages must share a hash.
    int hash = 1;
    if (State != global::Zenlavo.AsyncApi.Messages.FileRequestLinkState.Types.State.Active) hash ^= State.GetHashCode();
    if (creator_ != null) hash ^= Creator.GetHashCode();
    if (CreationDate != 0L) hash ^= CreationDate.GetHashCode();
    if (Url.Length != 0) hash ^= Url.GetHashCode();
    if (Path.Length != 0) hash ^= Path.GetHashCode();
    if (IsPathResolved != false) hash ^= IsPathResolved.GetHashCode();
    if (DirectoryName.Length != 0) hash ^= DirectoryName.GetHashCode();
    if (Title.Length != 0) hash ^= Title.GetHashCode();
    if (IsExpirationDateSet != false) hash ^= IsExpirationDateSet.GetHashCode();
    if (ExpirationDate != 0L) hash ^= ExpirationDate.GetHashCode();
    if (RevocationDate != 0L) hash ^= RevocationDate.GetHashCode();
    if (LastUploadedDate != 0L) hash ^= LastUploadedDate.GetHashCode();
    if (CanHandleFiles != false) hash ^= CanHandleFiles.GetHashCode();
    if (CanModify != false) hash ^= CanModify.GetHashCode();
    if (CanRemove != false) hash ^= CanRemove.GetHashCode();
    if (CanRevoke != false) hash ^= CanRevoke.GetHashCode();
    if (DatabaseId.Length != 0) hash ^= DatabaseId.GetHashCode();
    if (IsVerified != false) hash ^= IsVerified.GetHashCode();
    if (PendingFileCount != 0UL) hash ^= PendingFileCount.GetHashCode();
    if (LinkUsage != global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.LinkUsage.General) hash ^= LinkUsage.GetHashCode();
    if (LiveLinkId != 0UL) hash ^= LiveLinkId.GetHashCode();
    if (IsBroken != false) hash ^= IsBroken.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    // Renders the message as JSON text for display. Parsing works only through the binary
    // MergeFrom.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  /// <summary>
  /// Writes the non-default fields in ascending field-number order, then the unknown fields. Each
  /// branch has a twin in CalculateSize, and a new field needs a branch here, in CalculateSize, in
  /// both MergeFrom overloads, in Equals and in GetHashCode.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    if (State != global::Zenlavo.AsyncApi.Messages.FileRequestLinkState.Types.State.Active) {
      // A tag is the field number shifted left by three, ORed with the wire type. Field 1 as a
      // varint (type 0) gives 1<<3|0 = 8.
      output.WriteRawTag(8);
      output.WriteEnum((int) State);
    }
    if (creator_ != null) {
      // Field 2 is length-delimited (type 2), so its tag is 2<<3|2 = 18. WriteMessage writes the
      // creator's length prefix and then its bytes.
      output.WriteRawTag(18);
      output.WriteMessage(Creator);
    }
    if (CreationDate != 0L) {
      output.WriteRawTag(24);
      output.WriteInt64(CreationDate);
    }
    if (Url.Length != 0) {
      output.WriteRawTag(34);
      output.WriteString(Url);
    }
    if (Path.Length != 0) {
      output.WriteRawTag(42);
      output.WriteString(Path);
    }
    if (IsPathResolved != false) {
      output.WriteRawTag(48);
      output.WriteBool(IsPathResolved);
    }
    if (DirectoryName.Length != 0) {
      output.WriteRawTag(58);
      output.WriteString(DirectoryName);
    }
    if (Title.Length != 0) {
      output.WriteRawTag(66);
      output.WriteString(Title);
    }
    if (IsExpirationDateSet != false) {
      output.WriteRawTag(72);
      output.WriteBool(IsExpirationDateSet);
    }
    if (ExpirationDate != 0L) {
      output.WriteRawTag(80);
      output.WriteInt64(ExpirationDate);
    }
    if (RevocationDate != 0L) {
      output.WriteRawTag(88);
      output.WriteInt64(RevocationDate);
    }
    if (LastUploadedDate != 0L) {
      output.WriteRawTag(96);
      output.WriteInt64(LastUploadedDate);
    }
    if (CanHandleFiles != false) {
      output.WriteRawTag(104);
      output.WriteBool(CanHandleFiles);
    }
    if (CanModify != false) {
      output.WriteRawTag(112);
      output.WriteBool(CanModify);
    }
    if (CanRemove != false) {
      output.WriteRawTag(120);
      output.WriteBool(CanRemove);
    }
    if (CanRevoke != false) {
      // Field 16 gives tag 16<<3 = 128, which needs two varint bytes. The low seven bits are 0
      // with the continuation bit set, giving 128, and then 128>>7 = 1. Every field from 16 on
      // uses a two-byte tag.
      output.WriteRawTag(128, 1);
      output.WriteBool(CanRevoke);
    }
    if (DatabaseId.Length != 0) {
      output.WriteRawTag(138, 1);
      output.WriteString(DatabaseId);
    }
    if (IsVerified != false) {
      output.WriteRawTag(144, 1);
      output.WriteBool(IsVerified);
    }
    if (PendingFileCount != 0UL) {
      output.WriteRawTag(152, 1);
      output.WriteUInt64(PendingFileCount);
    }
    if (LinkUsage != global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.LinkUsage.General) {
      output.WriteRawTag(160, 1);
      output.WriteEnum((int) LinkUsage);
    }
    if (LiveLinkId != 0UL) {
      output.WriteRawTag(168, 1);
      output.WriteUInt64(LiveLinkId);
    }
    if (IsBroken != false) {
      output.WriteRawTag(176, 1);
      output.WriteBool(IsBroken);
    }
    // Unknown fields are written last, as the raw bytes that were read.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  /// <summary>
  /// Must agree byte for byte with WriteTo. Each present field adds its tag length plus the size of
  /// its encoded value.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (State != global::Zenlavo.AsyncApi.Messages.FileRequestLinkState.Types.State.Active) {
      // One byte covers the tag for fields 1 to 15. An enum costs the varint size of its int
      // value.
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) State);
    }
    if (creator_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Creator);
    }
    if (CreationDate != 0L) {
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(CreationDate);
    }
    if (Url.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Url);
    }
    if (Path.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Path);
    }
    if (IsPathResolved != false) {
      // A bool takes one tag byte plus one value byte.
      size += 1 + 1;
    }
    if (DirectoryName.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(DirectoryName);
    }
    if (Title.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Title);
    }
    if (IsExpirationDateSet != false) {
      size += 1 + 1;
    }
    if (ExpirationDate != 0L) {
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(ExpirationDate);
    }
    if (RevocationDate != 0L) {
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(RevocationDate);
    }
    if (LastUploadedDate != 0L) {
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(LastUploadedDate);
    }
    if (CanHandleFiles != false) {
      size += 1 + 1;
    }
    if (CanModify != false) {
      size += 1 + 1;
    }
    if (CanRemove != false) {
      size += 1 + 1;
    }
    if (CanRevoke != false) {
      // Fields 16 and up cost two tag bytes, as in WriteTo.
      size += 2 + 1;
    }
    if (DatabaseId.Length != 0) {
      // ComputeStringSize counts the UTF-8 bytes plus their length prefix. A 10-character ASCII id
      // adds 2 + 1 + 10 = 13.
      size += 2 + pb::CodedOutputStream.ComputeStringSize(DatabaseId);
    }
    if (IsVerified != false) {
      size += 2 + 1;
    }
    if (PendingFileCount != 0UL) {
      size += 2 + pb::CodedOutputStream.ComputeUInt64Size(PendingFileCount);
    }
    if (LinkUsage != global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.LinkUsage.General) {
      size += 2 + pb::CodedOutputStream.ComputeEnumSize((int) LinkUsage);
    }
    if (LiveLinkId != 0UL) {
      size += 2 + pb::CodedOutputStream.ComputeUInt64Size(LiveLinkId);
    }
    if (IsBroken != false) {
      size += 2 + 1;
    }
    // Adds the bytes of tags kept from earlier parsing, which WriteTo copies out unchanged.
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(FileRequestLinkState other) {
    // Merging null does nothing.
    if (other == null) {
      return;
    }
    // Only non-default values overwrite, so a merge can never reset a field to its default. If
    // other has IsBroken false, this instance keeps IsBroken true.
    if (other.State != global::Zenlavo.AsyncApi.Messages.FileRequestLinkState.Types.State.Active) {
      State = other.State;
    }
    // Merges other's creator field by field into this one. An empty User is made first if this
    // instance has none, so the result never shares other's instance.
    if (other.creator_ != null) {
      if (creator_ == null) {
        Creator = new global::Zenlavo.AsyncApi.Messages.User();
      }
      Creator.MergeFrom(other.Creator);
    }
    if (other.CreationDate != 0L) {
      CreationDate = other.CreationDate;
    }
    if (other.Url.Length != 0) {
      Url = other.Url;
    }
    if (other.Path.Length != 0) {
      Path = other.Path;
    }
    if (other.IsPathResolved != false) {
      IsPathResolved = other.IsPathResolved;
    }
    if (other.DirectoryName.Length != 0) {
      DirectoryName = other.DirectoryName;
    }
    if (other.Title.Length != 0) {
      Title = other.Title;
    }
    if (other.IsExpirationDateSet != false) {
      IsExpirationDateSet = other.IsExpirationDateSet;
    }
    if (other.ExpirationDate != 0L) {
      ExpirationDate = other.ExpirationDate;
    }
    if (other.RevocationDate != 0L) {
      RevocationDate = other.RevocationDate;
    }
    if (other.LastUploadedDate != 0L) {
      LastUploadedDate = other.LastUploadedDate;
    }
    if (other.CanHandleFiles != false) {
      CanHandleFiles = other.CanHandleFiles;
    }
    if (other.CanModify != false) {
      CanModify = other.CanModify;
    }
    if (other.CanRemove != false) {
      CanRemove = other.CanRemove;
    }
    if (other.CanRevoke != false) {
      CanRevoke = other.CanRevoke;
    }
    if (other.DatabaseId.Length != 0) {
      DatabaseId = other.DatabaseId;
    }
    if (other.IsVerified != false) {
      IsVerified = other.IsVerified;
    }
    if (other.PendingFileCount != 0UL) {
      PendingFileCount = other.PendingFileCount;
    }
    if (other.LinkUsage != global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.LinkUsage.General) {
      LinkUsage = other.LinkUsage;
    }
    if (other.LiveLinkId != 0UL) {
      LiveLinkId = other.LiveLinkId;
    }
    if (other.IsBroken != false) {
      IsBroken = other.IsBroken;
    }
    // Adds other's unknown fields to this set. The helper returns the set to keep, which may be
    // newly created when this one was null.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of input, which stops the loop. Each case reads exactly its own
    // value, so the next ReadTag starts at a tag boundary.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Stores any tag not listed, including a known field number arriving with a different
          // wire type. Such tags come back out on WriteTo.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          // The cast accepts any int, so an unlisted number is kept in State as it is, not
          // rejected.
          State = (global::Zenlavo.AsyncApi.Messages.FileRequestLinkState.Types.State) input.ReadEnum();
          break;
        }
        case 18: {
          // Repeated occurrences of field 2 merge into the same Creator rather than replacing it.
          if (creator_ == null) {
            Creator = new global::Zenlavo.AsyncApi.Messages.User();
          }
          input.ReadMessage(Creator);
          break;
        }
        case 24: {
          // A scalar field seen twice keeps the later value, because each read simply overwrites
          // through the setter.
          CreationDate = input.ReadInt64();
          break;
        }
        case 34: {
          Url = input.ReadString();
          break;
        }
        case 42: {
          Path = input.ReadString();
          break;
        }
        case 48: {
          IsPathResolved = input.ReadBool();
          break;
        }
        case 58: {
          DirectoryName = input.ReadString();
          break;
        }
        case 66: {
          Title = input.ReadString();
          break;
        }
        case 72: {
          IsExpirationDateSet = input.ReadBool();
          break;
        }
        case 80: {
          ExpirationDate = input.ReadInt64();
          break;
        }
        case 88: {
          RevocationDate = input.ReadInt64();
          break;
        }
        case 96: {
          LastUploadedDate = input.ReadInt64();
          break;
        }
        case 104: {
          CanHandleFiles = input.ReadBool();
          break;
        }
        case 112: {
          CanModify = input.ReadBool();
          break;
        }
        case 120: {
          CanRemove = input.ReadBool();
          break;
        }
        // 128 is the decoded two-byte tag for field 16 (bytes 128 and 1 in WriteTo), not a single
        // byte. The cases below are decoded the same way.
        case 128: {
          CanRevoke = input.ReadBool();
          break;
        }
        case 138: {
          DatabaseId = input.ReadString();
          break;
        }
        case 144: {
          IsVerified = input.ReadBool();
          break;
        }
        case 152: {
          PendingFileCount = input.ReadUInt64();
          break;
        }
        case 160: {
          // As with State, any int survives the cast into LinkUsage, even one the enum does not
          // name.
          LinkUsage = (global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.LinkUsage) input.ReadEnum();
          break;
        }
        case 168: {
          LiveLinkId = input.ReadUInt64();
          break;
        }
        case 176: {
          IsBroken = input.ReadBool();
          break;
        }
      }
    }
  }

}

}
