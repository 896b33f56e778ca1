/*
 * Holds one protobuf message with twenty-one scalar, string, enum and nested-message fields, and
 * implements the Google.Protobuf message contract for it: cloning, value equality and hashing,
 * binary writing, size calculation, and merging from another instance or from a coded input
 * stream. The properties are the only state, and Equals, GetHashCode, WriteTo, CalculateSize and
 * both MergeFrom overloads all walk the fields in field-number order. Zero, false, an empty string
 * and a null Creator all count as absent. When this message is embedded in another, the enclosing
 * writer uses CalculateSize as the length prefix and then calls WriteTo, so the two must agree
 * byte for byte.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Garrimex.Asyncapi.Messages {
  #region Messages
  public sealed class LiveLinkState : pb::IMessage<LiveLinkState> {
    /// <summary>
    /// Shared parser; its factory creates an empty instance that MergeFrom(CodedInputStream) then
    /// fills, so every parsed message starts with each field at its default.
    /// </summary>
    private static readonly pb::MessageParser<LiveLinkState> _parser = new pb::MessageParser<LiveLinkState>(() => new LiveLinkState());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<LiveLinkState> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up this message's descriptor by its position in the file-level descriptor's message
      // list; the index must match that list's order, or reflection and JSON formatting would
      // describe a different message.
      get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[209]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LiveLinkState() {
    }

    /// <summary>
    /// Copy constructor used by Clone: value fields and strings are assigned directly, which is
    /// harmless for strings because they are immutable. Creator is the one reference to a mutable
    /// object, so the copy gets its own instance from Clone() instead of sharing it, and a null
    /// creator stays null.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LiveLinkState(LiveLinkState other) : this() {
      state_ = other.state_;
      relPath_ = other.relPath_;
      isDirectory_ = other.isDirectory_;
      url_ = other.url_;
      creationDate_ = other.creationDate_;
      Creator = other.creator_ != null ? other.Creator.Clone() : null;
      isExpirationDateSet_ = other.isExpirationDateSet_;
      expirationDate_ = other.expirationDate_;
      openCount_ = other.openCount_;
      isOpenLimitSet_ = other.isOpenLimitSet_;
      openLimit_ = other.openLimit_;
      isUnknownOpenCount_ = other.isUnknownOpenCount_;
      isPasswordProtected_ = other.isPasswordProtected_;
      totalBadPasswordTryCount_ = other.totalBadPasswordTryCount_;
      isBadPasswordLimitExceeded_ = other.isBadPasswordLimitExceeded_;
      canRemove_ = other.canRemove_;
      canModify_ = other.canModify_;
      fileName_ = other.fileName_;
      realExpirationDate_ = other.realExpirationDate_;
      trackingState_ = other.trackingState_;
      canViewAccessLog_ = other.canViewAccessLog_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LiveLinkState Clone() {
      return new LiveLinkState(this);
    }

    /// <summary>Field number for the "state" field.</summary>
    public const int StateFieldNumber = 1;
    /// <summary>
    /// Defaults to 0, which is State.Active; because writing skips zero, an Active state never
    /// appears on the wire and a reader sees it only as the default.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.LiveLinkState.Types.State state_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.LiveLinkState.Types.State State {
      get { return state_; }
      set {
        state_ = value;
      }
    }

    /// <summary>Field number for the "rel_path" field.</summary>
    public const int RelPathFieldNumber = 2;
    /// <summary>
    /// Starts as an empty string rather than null; the Length checks in GetHashCode, WriteTo,
    /// CalculateSize and MergeFrom depend on that.
    /// </summary>
    private string relPath_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string RelPath {
      get { return relPath_; }
      set {
        // CheckNotNull throws ArgumentNullException on null, so an absent path must be given as
        // "".
        relPath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "is_directory" field.</summary>
    public const int IsDirectoryFieldNumber = 3;
    private bool isDirectory_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsDirectory {
      get { return isDirectory_; }
      set {
        isDirectory_ = value;
      }
    }

    /// <summary>Field number for the "url" field.</summary>
    public const int UrlFieldNumber = 4;
    /// <summary>
    /// Same empty-string rule as RelPath: the setter refuses null, and an empty Url is treated as
    /// absent when writing and merging.
    /// </summary>
    private string url_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Url {
      get { return url_; }
      set {
        url_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "creation_date" field.</summary>
    public const int CreationDateFieldNumber = 5;
    /// <summary>
    /// Signed 64-bit value written as a plain varint: 127 fits in one byte and 300 in two, but any
    /// negative value takes ten bytes, and zero is not written at all.
    /// </summary>
    private long creationDate_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long CreationDate {
      get { return creationDate_; }
      set {
        creationDate_ = value;
      }
    }

    /// <summary>Field number for the "creator" field.</summary>
    public const int CreatorFieldNumber = 6;
    /// <summary>
    /// Null means no creator; unlike the scalar fields, absence here is null rather than a default
    /// value, so every method tests creator_ != null.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.User creator_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.User Creator {
      get { return creator_; }
      set {
        creator_ = value;
      }
    }

    /// <summary>Field number for the "is_expiration_date_set" field.</summary>
    public const int IsExpirationDateSetFieldNumber = 7;
    /// <summary>
    /// Stored and serialized independently of ExpirationDate; nothing in this class checks or
    /// clears one when the other changes.
    /// </summary>
    private bool isExpirationDateSet_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsExpirationDateSet {
      get { return isExpirationDateSet_; }
      set {
        isExpirationDateSet_ = value;
      }
    }

    /// <summary>Field number for the "expiration_date" field.</summary>
    public const int ExpirationDateFieldNumber = 8;
    private long expirationDate_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long ExpirationDate {
      get { return expirationDate_; }
      set {
        expirationDate_ = value;
      }
    }

    /// <summary>Field number for the "open_count" field.</summary>
    public const int OpenCountFieldNumber = 9;
    /// <summary>
    /// Unsigned count written as a varint: values up to 127 take one byte, and 300 takes two (0xAC
    /// 0x02).
    /// </summary>
    private uint openCount_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint OpenCount {
      get { return openCount_; }
      set {
        openCount_ = value;
      }
    }

    /// <summary>Field number for the "is_open_limit_set" field.</summary>
    public const int IsOpenLimitSetFieldNumber = 10;
    private bool isOpenLimitSet_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsOpenLimitSet {
      get { return isOpenLimitSet_; }
      set {
        isOpenLimitSet_ = value;
      }
    }

    /// <summary>Field number for the "open_limit" field.</summary>
    public const int OpenLimitFieldNumber = 11;
    /// <summary>
    /// Kept apart from IsOpenLimitSet; a limit of 0 is never written, so on the wire it cannot be
    /// told apart from a missing limit.
    /// </summary>
    private uint openLimit_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint OpenLimit {
      get { return openLimit_; }
      set {
        openLimit_ = value;
      }
    }

    /// <summary>Field number for the "is_unknown_open_count" field.</summary>
    public const int IsUnknownOpenCountFieldNumber = 12;
    private bool isUnknownOpenCount_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsUnknownOpenCount {
      get { return isUnknownOpenCount_; }
      set {
        isUnknownOpenCount_ = value;
      }
    }

    /// <summary>Field number for the "is_password_protected" field.</summary>
    public const int IsPasswordProtectedFieldNumber = 13;
    private bool isPasswordProtected_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsPasswordProtected {
      get { return isPasswordProtected_; }
      set {
        isPasswordProtected_ = value;
      }
    }

    /// <summary>Field number for the "total_bad_password_try_count" field.</summary>
    public const int TotalBadPasswordTryCountFieldNumber = 14;
    /// <summary>
    /// Unsigned varint like OpenCount; it is only stored here, and this class never counts or
    /// limits tries itself.
    /// </summary>
    private uint totalBadPasswordTryCount_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint TotalBadPasswordTryCount {
      get { return totalBadPasswordTryCount_; }
      set {
        totalBadPasswordTryCount_ = value;
      }
    }

    /// <summary>Field number for the "is_bad_password_limit_exceeded" field.</summary>
    public const int IsBadPasswordLimitExceededFieldNumber = 15;
    private bool isBadPasswordLimitExceeded_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsBadPasswordLimitExceeded {
      get { return isBadPasswordLimitExceeded_; }
      set {
        isBadPasswordLimitExceeded_ = value;
      }
    }

    /// <summary>Field number for the "can_remove" field.</summary>
    public const int CanRemoveFieldNumber = 16;
    /// <summary>
    /// Field 16 is the first whose tag needs two bytes: (16 &lt;&lt; 3) | 0 = 128, which
    /// varint-encodes as 0x80 0x01. From this field on, WriteTo emits two tag bytes and
    /// CalculateSize adds 2 instead of 1.
    /// </summary>
    private bool canRemove_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CanRemove {
      get { return canRemove_; }
      set {
        canRemove_ = value;
      }
    }

    /// <summary>Field number for the "can_modify" field.</summary>
    public const int CanModifyFieldNumber = 17;
    private bool canModify_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CanModify {
      get { return canModify_; }
      set {
        canModify_ = value;
      }
    }

    /// <summary>Field number for the "file_name" field.</summary>
    public const int FileNameFieldNumber = 18;
    /// <summary>
    /// Same null-rejecting setter and empty-string default as RelPath.
    /// </summary>
    private string fileName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string FileName {
      get { return fileName_; }
      set {
        fileName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "real_expiration_date" field.</summary>
    public const int RealExpirationDateFieldNumber = 19;
    /// <summary>
    /// Written as an int64 varint like CreationDate, in its own field and with no link to
    /// ExpirationDate in this class.
    /// </summary>
    private long realExpirationDate_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long RealExpirationDate {
      get { return realExpirationDate_; }
      set {
        realExpirationDate_ = value;
      }
    }

    /// <summary>Field number for the "tracking_state" field.</summary>
    public const int TrackingStateFieldNumber = 20;
    /// <summary>
    /// Defaults to 0, TrackingState.NoTracking, which, like State.Active, is never written and is
    /// what a reader gets when the field is missing.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.LiveLinkState.Types.TrackingState trackingState_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.LiveLinkState.Types.TrackingState TrackingState {
      get { return trackingState_; }
      set {
        trackingState_ = value;
      }
    }

    /// <summary>Field number for the "can_view_access_log" field.</summary>
    public const int CanViewAccessLogFieldNumber = 21;
    /// <summary>
    /// The highest field number: its tag is (21 &lt;&lt; 3) | 0 = 168, written as the two bytes
    /// 168, 1.
    /// </summary>
    private bool canViewAccessLog_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CanViewAccessLog {
      get { return canViewAccessLog_; }
      set {
        canViewAccessLog_ = value;
      }
    }

    /// <summary>
    /// The as cast turns a null or non-LiveLinkState argument into null, which the typed overload
    /// answers with false.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as LiveLinkState);
    }

    /// <summary>
    /// Short-cuts null and self comparisons, then compares every field in field-number order and
    /// stops at the first difference. Strings compare by value, and Creator goes through
    /// object.Equals, which treats two nulls as equal and otherwise defers to the nested message's
    /// own Equals.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(LiveLinkState other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (State != other.State) return false;
      if (RelPath != other.RelPath) return false;
      if (IsDirectory != other.IsDirectory) return false;
      if (Url != other.Url) return false;
      if (CreationDate != other.CreationDate) return false;
      if (!object.Equals(Creator, other.Creator)) return false;
      if (IsExpirationDateSet != other.IsExpirationDateSet) return false;
      if (ExpirationDate != other.ExpirationDate) return false;
      if (OpenCount != other.OpenCount) return false;
      if (IsOpenLimitSet != other.IsOpenLimitSet) return false;
      if (OpenLimit != other.OpenLimit) return false;
      if (IsUnknownOpenCount != other.IsUnknownOpenCount) return false;
      if (IsPasswordProtected != other.IsPasswordProtected) return false;
      if (TotalBadPasswordTryCount != other.TotalBadPasswordTryCount) return false;
      if (IsBadPasswordLimitExceeded != other.IsBadPasswordLimitExceeded) return false;
      if (CanRemove != other.CanRemove) return false;
      if (CanModify != other.CanModify) return false;
      if (FileName != other.FileName) return false;
      if (RealExpirationDate != other.RealExpirationDate) return false;
      if (TrackingState != other.TrackingState) return false;
      if (CanViewAccessLog != other.CanViewAccessLog) return false;
      return true;
    }

    /// <summary>
    /// Starts from 1 and XORs in the hash of each field that differs from its default. Skipping
    /// defaults keeps the result consistent with Equals, since equal messages have the same
    /// non-default fields. For example, a message with only IsDirectory set to true hashes to 1 ^
    /// true.GetHashCode(), which is 1 ^ 1 = 0.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (State != 0) hash ^= State.GetHashCode();
      if (RelPath.Length != 0) hash ^= RelPath.GetHashCode();
      if (IsDirectory != false) hash ^= IsDirectory.GetHashCode();
      if (Url.Length != 0) hash ^= Url.GetHashCode();
      if (CreationDate != 0L) hash ^= CreationDate.GetHashCode();
      if (creator_ != null) hash ^= Creator.GetHashCode();
      if (IsExpirationDateSet != false) hash ^= IsExpirationDateSet.GetHashCode();
      if (ExpirationDate != 0L) hash ^= ExpirationDate.GetHashCode();
      if (OpenCount != 0) hash ^= OpenCount.GetHashCode();
      if (IsOpenLimitSet != false) hash ^= IsOpenLimitSet.GetHashCode();
      if (OpenLimit != 0) hash ^= OpenLimit.GetHashCode();
      if (IsUnknownOpenCount != false) hash ^= IsUnknownOpenCount.GetHashCode();
      if (IsPasswordProtected != false) hash ^= IsPasswordProtected.GetHashCode();
      if (TotalBadPasswordTryCount != 0) hash ^= TotalBadPasswordTryCount.GetHashCode();
      if (IsBadPasswordLimitExceeded != false) hash ^= IsBadPasswordLimitExceeded.GetHashCode();
      if (CanRemove != false) hash ^= CanRemove.GetHashCode();
      if (CanModify != false) hash ^= CanModify.GetHashCode();
      if (FileName.Length != 0) hash ^= FileName.GetHashCode();
      if (RealExpirationDate != 0L) hash ^= RealExpirationDate.GetHashCode();
      if (TrackingState != 0) hash ^= TrackingState.GetHashCode();
      if (CanViewAccessLog != false) hash ^= CanViewAccessLog.GetHashCode();
      return hash;
    }

    /// <summary>
    /// Renders the message as JSON text for logs and debugging through the protobuf diagnostic
    /// formatter.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes each non-default field as a tag followed by its value, in ascending field-number
    /// order. Each tag is (field number &lt;&lt; 3) | wire type: State is field 1 as a varint,
    /// giving 8, and RelPath is field 2, length-delimited, giving (2 &lt;&lt; 3) | 2 = 18. Fields
    /// at zero, false, "" or null are omitted, so a reader cannot tell a default from an absent
    /// field.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (State != 0) {
        output.WriteRawTag(8);
        // The enum goes out as its underlying int, so a raw number read earlier that is not a
        // declared member is written back unchanged.
        output.WriteEnum((int) State);
      }
      if (RelPath.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(RelPath);
      }
      if (IsDirectory != false) {
        output.WriteRawTag(24);
        output.WriteBool(IsDirectory);
      }
      if (Url.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(Url);
      }
      if (CreationDate != 0L) {
        output.WriteRawTag(40);
        output.WriteInt64(CreationDate);
      }
      if (creator_ != null) {
        // Tag 50 is field 6 with wire type 2; WriteMessage puts the nested user's length ahead of
        // its bytes.
        output.WriteRawTag(50);
        output.WriteMessage(Creator);
      }
      if (IsExpirationDateSet != false) {
        output.WriteRawTag(56);
        output.WriteBool(IsExpirationDateSet);
      }
      if (ExpirationDate != 0L) {
        output.WriteRawTag(64);
        output.WriteInt64(ExpirationDate);
      }
      if (OpenCount != 0) {
        output.WriteRawTag(72);
        output.WriteUInt32(OpenCount);
      }
      if (IsOpenLimitSet != false) {
        output.WriteRawTag(80);
        output.WriteBool(IsOpenLimitSet);
      }
      if (OpenLimit != 0) {
        output.WriteRawTag(88);
        output.WriteUInt32(OpenLimit);
      }
      if (IsUnknownOpenCount != false) {
        output.WriteRawTag(96);
        output.WriteBool(IsUnknownOpenCount);
      }
      if (IsPasswordProtected != false) {
        output.WriteRawTag(104);
        output.WriteBool(IsPasswordProtected);
      }
      if (TotalBadPasswordTryCount != 0) {
        output.WriteRawTag(112);
        output.WriteUInt32(TotalBadPasswordTryCount);
      }
      if (IsBadPasswordLimitExceeded != false) {
        output.WriteRawTag(120);
        output.WriteBool(IsBadPasswordLimitExceeded);
      }
      if (CanRemove != false) {
        // Two-byte tag for field 16: 128 carries the low seven bits with the continuation bit set,
        // and 1 carries the remaining bit.
        output.WriteRawTag(128, 1);
        output.WriteBool(CanRemove);
      }
      if (CanModify != false) {
        output.WriteRawTag(136, 1);
        output.WriteBool(CanModify);
      }
      if (FileName.Length != 0) {
        output.WriteRawTag(146, 1);
        output.WriteString(FileName);
      }
      if (RealExpirationDate != 0L) {
        output.WriteRawTag(152, 1);
        output.WriteInt64(RealExpirationDate);
      }
      if (TrackingState != 0) {
        output.WriteRawTag(160, 1);
        output.WriteEnum((int) TrackingState);
      }
      if (CanViewAccessLog != false) {
        output.WriteRawTag(168, 1);
        output.WriteBool(CanViewAccessLog);
      }
    }

    /// <summary>
    /// Mirrors WriteTo field by field. For each non-default field it adds the tag length (1 byte
    /// for fields 1 to 15, 2 for 16 to 21) and the encoded value length, with every bool costing
    /// one value byte. For a RelPath of "a/b.txt", ComputeStringSize gives 1 length byte plus 7
    /// UTF-8 bytes, so that field adds 1 + 8 = 9. Any change to WriteTo must be repeated here.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (State != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) State);
      }
      if (RelPath.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(RelPath);
      }
      if (IsDirectory != false) {
        size += 1 + 1;
      }
      if (Url.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Url);
      }
      if (CreationDate != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(CreationDate);
      }
      if (creator_ != null) {
        // ComputeMessageSize counts the nested user's length prefix as well as its body, matching
        // what WriteMessage writes.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Creator);
      }
      if (IsExpirationDateSet != false) {
        size += 1 + 1;
      }
      if (ExpirationDate != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(ExpirationDate);
      }
      if (OpenCount != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(OpenCount);
      }
      if (IsOpenLimitSet != false) {
        size += 1 + 1;
      }
      if (OpenLimit != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(OpenLimit);
      }
      if (IsUnknownOpenCount != false) {
        size += 1 + 1;
      }
      if (IsPasswordProtected != false) {
        size += 1 + 1;
      }
      if (TotalBadPasswordTryCount != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(TotalBadPasswordTryCount);
      }
      if (IsBadPasswordLimitExceeded != false) {
        size += 1 + 1;
      }
      if (CanRemove != false) {
        // Two tag bytes plus one value byte, matching WriteRawTag(128, 1) and WriteBool.
        size += 2 + 1;
      }
      if (CanModify != false) {
        size += 2 + 1;
      }
      if (FileName.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(FileName);
      }
      if (RealExpirationDate != 0L) {
        size += 2 + pb::CodedOutputStream.ComputeInt64Size(RealExpirationDate);
      }
      if (TrackingState != 0) {
        size += 2 + pb::CodedOutputStream.ComputeEnumSize((int) TrackingState);
      }
      if (CanViewAccessLog != false) {
        size += 2 + 1;
      }
      return size;
    }

    /// <summary>
    /// Overlays only the non-default fields of other onto this instance, so a merge can never reset
    /// a field to 0, false or "". A null other leaves this instance unchanged, and scalar and
    /// string values from other replace the current ones.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(LiveLinkState other) {
      if (other == null) {
        return;
      }
      if (other.State != 0) {
        State = other.State;
      }
      if (other.RelPath.Length != 0) {
        RelPath = other.RelPath;
      }
      if (other.IsDirectory != false) {
        IsDirectory = other.IsDirectory;
      }
      if (other.Url.Length != 0) {
        Url = other.Url;
      }
      if (other.CreationDate != 0L) {
        CreationDate = other.CreationDate;
      }
      // Creator is merged, not replaced: a missing local creator is first created empty, then
      // other's creator is merged into it, so fields of the existing creator that other leaves at
      // default survive.
      if (other.creator_ != null) {
        if (creator_ == null) {
          creator_ = new global::Garrimex.Asyncapi.Messages.User();
        }
        Creator.MergeFrom(other.Creator);
      }
      if (other.IsExpirationDateSet != false) {
        IsExpirationDateSet = other.IsExpirationDateSet;
      }
      if (other.ExpirationDate != 0L) {
        ExpirationDate = other.ExpirationDate;
      }
      if (other.OpenCount != 0) {
        OpenCount = other.OpenCount;
      }
      if (other.IsOpenLimitSet != false) {
        IsOpenLimitSet = other.IsOpenLimitSet;
      }
      if (other.OpenLimit != 0) {
        OpenLimit = other.OpenLimit;
      }
      if (other.IsUnknownOpenCount != false) {
        IsUnknownOpenCount = other.IsUnknownOpenCount;
      }
      if (other.IsPasswordProtected != false) {
        IsPasswordProtected = other.IsPasswordProtected;
      }
      if (other.TotalBadPasswordTryCount != 0) {
        TotalBadPasswordTryCount = other.TotalBadPasswordTryCount;
      }
      if (other.IsBadPasswordLimitExceeded != false) {
        IsBadPasswordLimitExceeded = other.IsBadPasswordLimitExceeded;
      }
      if (other.CanRemove != false) {
        CanRemove = other.CanRemove;
      }
      if (other.CanModify != false) {
        CanModify = other.CanModify;
      }
      if (other.FileName.Length != 0) {
        FileName = other.FileName;
      }
      if (other.RealExpirationDate != 0L) {
        RealExpirationDate = other.RealExpirationDate;
      }
      if (other.TrackingState != 0) {
        TrackingState = other.TrackingState;
      }
      if (other.CanViewAccessLog != false) {
        CanViewAccessLog = other.CanViewAccessLog;
      }
    }

    /// <summary>
    /// Reads tags until ReadTag returns 0 at the end of input, and switches on the full tag value.
    /// A field that occurs more than once keeps its last value, except Creator, which is merged.
    /// Unrecognized tags, including a known field number arriving with a different wire type, are
    /// skipped and not kept, so writing the message again drops them.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            // The enum is cast without a range check, so a number outside State's declared members
            // is kept as that raw integer.
            state_ = (global::Garrimex.Asyncapi.Messages.LiveLinkState.Types.State) input.ReadEnum();
            break;
          }
          case 18: {
            RelPath = input.ReadString();
            break;
          }
          case 24: {
            IsDirectory = input.ReadBool();
            break;
          }
          case 34: {
            Url = input.ReadString();
            break;
          }
          case 40: {
            CreationDate = input.ReadInt64();
            break;
          }
          case 50: {
            // Reuses an existing creator, so repeated occurrences of field 6 merge into one
            // instance instead of the last one replacing the others.
            if (creator_ == null) {
              creator_ = new global::Garrimex.Asyncapi.Messages.User();
            }
            input.ReadMessage(creator_);
            break;
          }
          case 56: {
            IsExpirationDateSet = input.ReadBool();
            break;
          }
          case 64: {
            ExpirationDate = input.ReadInt64();
            break;
          }
          case 72: {
            OpenCount = input.ReadUInt32();
            break;
          }
          case 80: {
            IsOpenLimitSet = input.ReadBool();
            break;
          }
          case 88: {
            OpenLimit = input.ReadUInt32();
            break;
          }
          case 96: {
            IsUnknownOpenCount = input.ReadBool();
            break;
          }
          case 104: {
            IsPasswordProtected = input.ReadBool();
            break;
          }
          case 112: {
            TotalBadPasswordTryCount = input.ReadUInt32();
            break;
          }
          case 120: {
            IsBadPasswordLimitExceeded = input.ReadBool();
            break;
          }
          // ReadTag returns the decoded varint, so the two bytes 128, 1 written for CanRemove
          // arrive here as the single value 128; the same holds for the cases up to 168.
          case 128: {
            CanRemove = input.ReadBool();
            break;
          }
          case 136: {
            CanModify = input.ReadBool();
            break;
          }
          case 146: {
            FileName = input.ReadString();
            break;
          }
          case 152: {
            RealExpirationDate = input.ReadInt64();
            break;
          }
          case 160: {
            // Cast without a range check, like State, so a tracking value that is not a declared
            // member is kept as its number.
            trackingState_ = (global::Garrimex.Asyncapi.Messages.LiveLinkState.Types.TrackingState) input.ReadEnum();
            break;
          }
          case 168: {
            CanViewAccessLog = input.ReadBool();
            break;
          }
        }
      }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the LiveLinkState message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static class Types {
      /// <summary>
      /// Wire values for the state field; Active is 0, so it is the default and is never written.
      /// </summary>
      public enum State {
        [pbr::OriginalName("Active")] Active = 0,
        [pbr::OriginalName("Creating")] Creating = 1,
        [pbr::OriginalName("Expired")] Expired = 2,
      }

      /// <summary>
      /// Wire values for the tracking_state field; NoTracking is 0, so it is the default and is
      /// omitted when writing.
      /// </summary>
      public enum TrackingState {
        [pbr::OriginalName("NoTracking")] NoTracking = 0,
        [pbr::OriginalName("Minimal")] Minimal = 1,
        [pbr::OriginalName("Detailed")] Detailed = 2,
      }

    }
    #endregion

  }

  #endregion

}

#endregion Designer generated code
