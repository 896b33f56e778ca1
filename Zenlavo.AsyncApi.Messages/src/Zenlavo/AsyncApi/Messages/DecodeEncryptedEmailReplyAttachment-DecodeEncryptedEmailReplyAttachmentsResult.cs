/*
 * Defines four protobuf message classes. DecodeEncryptedEmailReplyAttachment holds a session, a
 * download path and a list of attachments. The three result classes each pair a query message with
 * an optional Error and an optional GroupId result; two of them use
 * DecodeEncryptedEmailReplyAttachment as their query. Every class follows the same cycle: Parser
 * builds an empty instance and fills it through MergeFrom(CodedInputStream), WriteTo emits present
 * fields in field-number order, and CalculateSize must predict exactly the bytes WriteTo produces.
 * Unrecognised fields are kept in _unknownFields so they survive a read-then-write round trip.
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
  /// Message carrying a session, a download path and a repeated list of attachment entries. It
  /// serves as the query in DecodeEncryptedEmailReplyInlineAttachmentsResult and
  /// DecodeEncryptedEmailReplyAttachmentsResult, so a change to its fields changes the wire form of
  /// both.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class DecodeEncryptedEmailReplyAttachment : pb::IMessage<DecodeEncryptedEmailReplyAttachment> {
    /// <summary>
    /// One parser instance is shared by all callers. It creates an empty message through the
    /// parameterless constructor and then merges input into it, so it holds no per-parse state.
    /// </summary>
    private static readonly pb::MessageParser<DecodeEncryptedEmailReplyAttachment> _parser = new pb::MessageParser<DecodeEncryptedEmailReplyAttachment>(() => new DecodeEncryptedEmailReplyAttachment());
    /// <summary>
    /// Stays null until a tag this class does not recognise is read or merged in. Null is treated
    /// as empty by Equals, GetHashCode, WriteTo and CalculateSize.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<DecodeEncryptedEmailReplyAttachment> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Position 313 in the file-level descriptor's message list. It must match where this message
      // sits in the schema, otherwise reflection and JSON formatting would describe a different
      // type.
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[313]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public DecodeEncryptedEmailReplyAttachment() {
    }

    /// <summary>
    /// Copies other field by field. The session and the attachment list go through their own Clone
    /// calls instead of sharing references. The string is assigned directly, which is harmless
    /// because strings are immutable. A null session stays null.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public DecodeEncryptedEmailReplyAttachment(DecodeEncryptedEmailReplyAttachment other) : this() {
      session_ = other.session_ != null ? other.session_.Clone() : null;
      downloadPath_ = other.downloadPath_;
      attachment_ = other.attachment_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public DecodeEncryptedEmailReplyAttachment Clone() {
      return new DecodeEncryptedEmailReplyAttachment(this);
    }

    /// <summary>Field number for the "session" field.</summary>
    public const int SessionFieldNumber = 1;
    /// <summary>
    /// A null value means the session is absent, and every serialisation and comparison method
    /// skips it. A non-null but empty session is still written, as a tag followed by a zero length.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.FileRequestLinkSession session_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.FileRequestLinkSession Session {
      get { return session_; }
      set {
        session_ = value;
      }
    }

    /// <summary>Field number for the "download_path" field.</summary>
    public const int DownloadPathFieldNumber = 2;
    /// <summary>
    /// Starts as "" rather than null. The empty string counts as unset: WriteTo, CalculateSize,
    /// GetHashCode and MergeFrom all skip it. As a result, "" and a never-assigned path cannot be
    /// told apart after a round trip.
    /// </summary>
    private string downloadPath_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string DownloadPath {
      get { return downloadPath_; }
      set {
        // CheckNotNull throws ArgumentNullException for null, which keeps the field's non-null
        // invariant that the Length checks elsewhere rely on. To clear the path, assign "".
        downloadPath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "attachment" field.</summary>
    public const int AttachmentFieldNumber = 3;
    /// <summary>
    /// The codec's tag 26 is (3 &lt;&lt; 3) | 2: field number 3 with wire type 2, length-delimited.
    /// It must equal the case 26 label in MergeFrom(CodedInputStream), or the attachments would
    /// fall into the unknown-field path when read back.
    /// </summary>
    private static readonly pb::FieldCodec<global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailResultInner.Types.Attachment> _repeated_attachment_codec
        = pb::FieldCodec.ForMessage(26, global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailResultInner.Types.Attachment.Parser);
    /// <summary>
    /// The list is readonly and is never replaced. Callers change attachments by mutating the list
    /// returned by Attachment, and both MergeFrom overloads append to it.
    /// </summary>
    private readonly pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailResultInner.Types.Attachment> attachment_ = new pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailResultInner.Types.Attachment>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailResultInner.Types.Attachment> Attachment {
      get { return attachment_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as DecodeEncryptedEmailReplyAttachment);
    }

    /// <summary>
    /// Compares fields by value. object.Equals returns true when both sessions are null and false
    /// when only one is. The path uses ordinal string equality, the list compares its elements in
    /// order, and the unknown fields are compared last.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(DecodeEncryptedEmailReplyAttachment other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (!object.Equals(Session, other.Session)) return false;
      if (DownloadPath != other.DownloadPath) return false;
      if(!attachment_.Equals(other.attachment_)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      // Starts from 1 and XORs in each present field's hash. Absent sessions and empty paths
      // contribute nothing, which keeps the hash consistent with Equals. Because XOR is used, two
      // equal field hashes cancel each other out; this is allowed but increases collisions.
      int hash = 1;
      if (session_ != null) hash ^= Session.GetHashCode();
      if (DownloadPath.Length != 0) hash ^= DownloadPath.GetHashCode();
      hash ^= attachment_.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      // Produces a JSON rendering meant for logs and debugging, not a stable serialisation format.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes the fields in number order 1, 2, 3 and then any unknown fields. Each byte written
    /// here must be counted in CalculateSize.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      if (session_ != null) {
        // 10 is (1 << 3) | 2, meaning field 1, length-delimited. WriteMessage then writes the
        // session's length prefix followed by its bytes.
        output.WriteRawTag(10);
        output.WriteMessage(Session);
      }
      if (DownloadPath.Length != 0) {
        // 18 is (2 << 3) | 2, meaning field 2, length-delimited. WriteString writes the UTF-8 byte
        // length followed by the bytes.
        output.WriteRawTag(18);
        output.WriteString(DownloadPath);
      }
      // Writes each element with tag 26 and its own length prefix. An empty list writes nothing.
      attachment_.WriteTo(output, _repeated_attachment_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    /// <summary>
    /// Each present singular field costs 1 tag byte, because tags below 128 fit in a single varint
    /// byte, plus the length-prefixed payload. Example: a path of "abc" adds 1 + (1 length byte +
    /// 3) = 5, and an empty session adds 1 + 1 = 2.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (session_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Session);
      }
      if (DownloadPath.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DownloadPath);
      }
      size += attachment_.CalculateSize(_repeated_attachment_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// Merges other into this instance instead of replacing it. A null other does nothing. The
    /// session is merged recursively, starting from a fresh empty session if this one has none. A
    /// non-empty path overwrites the current one. Attachments and unknown fields are appended.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(DecodeEncryptedEmailReplyAttachment other) {
      if (other == null) {
        return;
      }
      if (other.session_ != null) {
        if (session_ == null) {
          // A new session is created before merging because Session.MergeFrom cannot be called on
          // null. Without this step, merging into a message that has no session would throw.
          Session = new global::Zenlavo.AsyncApi.Messages.FileRequestLinkSession();
        }
        Session.MergeFrom(other.Session);
      }
      if (other.DownloadPath.Length != 0) {
        DownloadPath = other.DownloadPath;
      }
      // This appends and does not deduplicate. Merging the same source twice leaves every
      // attachment in the list twice.
      attachment_.Add(other.attachment_);
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Reads tags until ReadTag returns 0, which marks the end of the input or of the current
    /// length limit. A repeated session tag merges into the existing session. A repeated path tag
    /// overwrites the path. Unrecognised tags are stored in _unknownFields rather than dropped.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // MergeFieldFrom reads the value for the tag that was just read and returns the set,
            // creating it on first use. This is why the field starts out null.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            if (session_ == null) {
              Session = new global::Zenlavo.AsyncApi.Messages.FileRequestLinkSession();
            }
            // ReadMessage reads a length prefix and confines parsing of the session to that many
            // bytes.
            input.ReadMessage(Session);
            break;
          }
          case 18: {
            DownloadPath = input.ReadString();
            break;
          }
          case 26: {
            // AddEntriesFrom appends the decoded attachment to the list, so several tag-26 entries
            // produce several list items in the order they were read.
            attachment_.AddEntriesFrom(input, _repeated_attachment_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Result message with three independent optional slots: a DecodeEncryptedEmailReply query, an
  /// Error and a GroupId result. They are plain fields, not a oneof, so nothing here stops Error
  /// and Result from both being set or both being null; readers must check each one.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class DecodeEncryptedEmailReplyBodyResult : pb::IMessage<DecodeEncryptedEmailReplyBodyResult> {
    private static readonly pb::MessageParser<DecodeEncryptedEmailReplyBodyResult> _parser = new pb::MessageParser<DecodeEncryptedEmailReplyBodyResult>(() => new DecodeEncryptedEmailReplyBodyResult());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<DecodeEncryptedEmailReplyBodyResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Position 314 in the file-level descriptor's message list. It must line up with the schema
      // order.
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[314]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public DecodeEncryptedEmailReplyBodyResult() {
    }

    /// <summary>
    /// Deep-copies each present sub-message through its Clone call. Null slots stay null, so
    /// absence is preserved in the copy.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public DecodeEncryptedEmailReplyBodyResult(DecodeEncryptedEmailReplyBodyResult other) : this() {
      query_ = other.query_ != null ? other.query_.Clone() : null;
      error_ = other.error_ != null ? other.error_.Clone() : null;
      result_ = other.result_ != null ? other.result_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public DecodeEncryptedEmailReplyBodyResult Clone() {
      return new DecodeEncryptedEmailReplyBodyResult(this);
    }

    /// <summary>Field number for the "query" field.</summary>
    public const int QueryFieldNumber = 1;
    /// <summary>
    /// Null means no query is attached. WriteTo and CalculateSize skip the field, and GetHashCode
    /// leaves it out.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailReply query_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailReply Query {
      get { return query_; }
      set {
        query_ = value;
      }
    }

    /// <summary>Field number for the "error" field.</summary>
    public const int ErrorFieldNumber = 2;
    /// <summary>
    /// A null value means the message carries no error.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.Error error_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.Error Error {
      get { return error_; }
      set {
        error_ = value;
      }
    }

    /// <summary>Field number for the "result" field.</summary>
    public const int ResultFieldNumber = 3;
    /// <summary>
    /// A null value means the message carries no GroupId result.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.GroupId result_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.GroupId Result {
      get { return result_; }
      set {
        result_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as DecodeEncryptedEmailReplyBodyResult);
    }

    /// <summary>
    /// Compares the three slots by value through object.Equals, which treats two nulls as equal.
    /// After that it compares the unknown fields, so two messages that differ only in unrecognised
    /// data are not equal.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(DecodeEncryptedEmailReplyBodyResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (!object.Equals(Query, other.Query)) return false;
      if (!object.Equals(Error, other.Error)) return false;
      if (!object.Equals(Result, other.Result)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      // XORs the hashes of the slots that are present into a starting value of 1. A message with
      // every slot null and no unknown fields hashes to 1.
      int hash = 1;
      if (query_ != null) hash ^= Query.GetHashCode();
      if (error_ != null) hash ^= Error.GetHashCode();
      if (result_ != null) hash ^= Result.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Tags 10, 18 and 26 are fields 1, 2 and 3 with the length-delimited wire type, written in
    /// that order. A null slot writes no bytes at all.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      if (query_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(Query);
      }
      if (error_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(Error);
      }
      if (result_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(Result);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    /// <summary>
    /// Adds 1 tag byte plus the length-prefixed size for each present slot. Example: a set but
    /// empty Error contributes 1 + 1 = 2 bytes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (query_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Query);
      }
      if (error_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Error);
      }
      if (result_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Result);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// Merges each slot that other has set into the matching slot here, creating an empty target
    /// first when needed. Slots that are null in other leave this message's values untouched.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(DecodeEncryptedEmailReplyBodyResult other) {
      if (other == null) {
        return;
      }
      if (other.query_ != null) {
        if (query_ == null) {
          Query = new global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailReply();
        }
        Query.MergeFrom(other.Query);
      }
      if (other.error_ != null) {
        if (error_ == null) {
          Error = new global::Zenlavo.AsyncApi.Messages.Error();
        }
        Error.MergeFrom(other.Error);
      }
      if (other.result_ != null) {
        if (result_ == null) {
          Result = new global::Zenlavo.AsyncApi.Messages.GroupId();
        }
        Result.MergeFrom(other.Result);
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Parses until the input is exhausted. A slot that appears more than once is merged into the
    /// existing instance rather than replaced, following the usual protobuf rule for embedded
    /// messages.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            if (query_ == null) {
              Query = new global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailReply();
            }
            input.ReadMessage(Query);
            break;
          }
          case 18: {
            if (error_ == null) {
              Error = new global::Zenlavo.AsyncApi.Messages.Error();
            }
            input.ReadMessage(Error);
            break;
          }
          case 26: {
            if (result_ == null) {
              Result = new global::Zenlavo.AsyncApi.Messages.GroupId();
            }
            input.ReadMessage(Result);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Result message with the same three-slot layout as DecodeEncryptedEmailReplyBodyResult, except
  /// that its query is a DecodeEncryptedEmailReplyAttachment. Error and Result are independent
  /// nullable fields, not mutually exclusive.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class DecodeEncryptedEmailReplyInlineAttachmentsResult : pb::IMessage<DecodeEncryptedEmailReplyInlineAttachmentsResult> {
    private static readonly pb::MessageParser<DecodeEncryptedEmailReplyInlineAttachmentsResult> _parser = new pb::MessageParser<DecodeEncryptedEmailReplyInlineAttachmentsResult>(() => new DecodeEncryptedEmailReplyInlineAttachmentsResult());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<DecodeEncryptedEmailReplyInlineAttachmentsResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Position 315 in the file-level descriptor's message list. It must line up with the schema
      // order.
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[315]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public DecodeEncryptedEmailReplyInlineAttachmentsResult() {
    }

    /// <summary>
    /// Clones each present slot so the copy and the source do not share sub-message instances
    /// through these fields.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public DecodeEncryptedEmailReplyInlineAttachmentsResult(DecodeEncryptedEmailReplyInlineAttachmentsResult other) : this() {
      query_ = other.query_ != null ? other.query_.Clone() : null;
      error_ = other.error_ != null ? other.error_.Clone() : null;
      result_ = other.result_ != null ? other.result_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public DecodeEncryptedEmailReplyInlineAttachmentsResult Clone() {
      return new DecodeEncryptedEmailReplyInlineAttachmentsResult(this);
    }

    /// <summary>Field number for the "query" field.</summary>
    public const int QueryFieldNumber = 1;
    /// <summary>
    /// Holds the attachment request this result belongs to. Null means absent, and the field is
    /// then left out of the output.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailReplyAttachment query_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailReplyAttachment Query {
      get { return query_; }
      set {
        query_ = value;
      }
    }

    /// <summary>Field number for the "error" field.</summary>
    public const int ErrorFieldNumber = 2;
    private global::Zenlavo.AsyncApi.Messages.Error error_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.Error Error {
      get { return error_; }
      set {
        error_ = value;
      }
    }

    /// <summary>Field number for the "result" field.</summary>
    public const int ResultFieldNumber = 3;
    private global::Zenlavo.AsyncApi.Messages.GroupId result_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.GroupId Result {
      get { return result_; }
      set {
        result_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as DecodeEncryptedEmailReplyInlineAttachmentsResult);
    }

    /// <summary>
    /// Compares all three slots and the unknown fields by value. A reference-equal argument returns
    /// true immediately, and a null argument returns false.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(DecodeEncryptedEmailReplyInlineAttachmentsResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (!object.Equals(Query, other.Query)) return false;
      if (!object.Equals(Error, other.Error)) return false;
      if (!object.Equals(Result, other.Result)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // A null slot adds nothing, which keeps the hash in line with Equals, where two null slots
      // compare equal.
      if (query_ != null) hash ^= Query.GetHashCode();
      if (error_ != null) hash ^= Error.GetHashCode();
      if (result_ != null) hash ^= Result.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Field order and tags match the other result classes: 10 for query, 18 for error, 26 for
    /// result, then any unknown fields.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      if (query_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(Query);
      }
      if (error_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(Error);
      }
      if (result_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(Result);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    /// <summary>
    /// Must match WriteTo exactly. Each present slot adds 1 tag byte plus its length-prefixed size.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (query_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Query);
      }
      if (error_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Error);
      }
      if (result_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Result);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// Recursively merges each slot present in other, creating an empty target first if needed. The
    /// query merge appends attachments, so merging twice duplicates them.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(DecodeEncryptedEmailReplyInlineAttachmentsResult other) {
      if (other == null) {
        return;
      }
      if (other.query_ != null) {
        if (query_ == null) {
          Query = new global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailReplyAttachment();
        }
        Query.MergeFrom(other.Query);
      }
      if (other.error_ != null) {
        if (error_ == null) {
          Error = new global::Zenlavo.AsyncApi.Messages.Error();
        }
        Error.MergeFrom(other.Error);
      }
      if (other.result_ != null) {
        if (result_ == null) {
          Result = new global::Zenlavo.AsyncApi.Messages.GroupId();
        }
        Result.MergeFrom(other.Result);
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Unknown tags are preserved. Tag 10 decodes a DecodeEncryptedEmailReplyAttachment, including
    /// its repeated attachment list.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            if (query_ == null) {
              Query = new global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailReplyAttachment();
            }
            input.ReadMessage(Query);
            break;
          }
          case 18: {
            if (error_ == null) {
              Error = new global::Zenlavo.AsyncApi.Messages.Error();
            }
            input.ReadMessage(Error);
            break;
          }
          case 26: {
            if (result_ == null) {
              Result = new global::Zenlavo.AsyncApi.Messages.GroupId();
            }
            input.ReadMessage(Result);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Has the same fields, numbers and types as DecodeEncryptedEmailReplyInlineAttachmentsResult but
  /// is a separate type with its own descriptor. The bytes written by one therefore parse cleanly
  /// as the other, so the wire data alone does not reveal which of the two was sent.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class DecodeEncryptedEmailReplyAttachmentsResult : pb::IMessage<DecodeEncryptedEmailReplyAttachmentsResult> {
    private static readonly pb::MessageParser<DecodeEncryptedEmailReplyAttachmentsResult> _parser = new pb::MessageParser<DecodeEncryptedEmailReplyAttachmentsResult>(() => new DecodeEncryptedEmailReplyAttachmentsResult());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<DecodeEncryptedEmailReplyAttachmentsResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Position 316 in the file-level descriptor's message list. It must line up with the schema
      // order.
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[316]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public DecodeEncryptedEmailReplyAttachmentsResult() {
    }

    /// <summary>
    /// Clones the query, error and result when present, and clones the unknown-field set.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public DecodeEncryptedEmailReplyAttachmentsResult(DecodeEncryptedEmailReplyAttachmentsResult other) : this() {
      query_ = other.query_ != null ? other.query_.Clone() : null;
      error_ = other.error_ != null ? other.error_.Clone() : null;
      result_ = other.result_ != null ? other.result_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public DecodeEncryptedEmailReplyAttachmentsResult Clone() {
      return new DecodeEncryptedEmailReplyAttachmentsResult(this);
    }

    /// <summary>Field number for the "query" field.</summary>
    public const int QueryFieldNumber = 1;
    /// <summary>
    /// Null means absent. When set, it is written under tag 10 with a length prefix.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailReplyAttachment query_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailReplyAttachment Query {
      get { return query_; }
      set {
        query_ = value;
      }
    }

    /// <summary>Field number for the "error" field.</summary>
    public const int ErrorFieldNumber = 2;
    /// <summary>
    /// Null means no error. The code sets no rule linking this field to Result.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.Error error_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.Error Error {
      get { return error_; }
      set {
        error_ = value;
      }
    }

    /// <summary>Field number for the "result" field.</summary>
    public const int ResultFieldNumber = 3;
    /// <summary>
    /// Null means no result. It may be set at the same time as Error.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.GroupId result_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.GroupId Result {
      get { return result_; }
      set {
        result_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as DecodeEncryptedEmailReplyAttachmentsResult);
    }

    /// <summary>
    /// Equality by value over the three slots and the unknown fields. object.Equals handles the
    /// cases where one or both sides are null.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(DecodeEncryptedEmailReplyAttachmentsResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (!object.Equals(Query, other.Query)) return false;
      if (!object.Equals(Error, other.Error)) return false;
      if (!object.Equals(Result, other.Result)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hashes of the slots that are present and of the unknown
      // fields.
      int hash = 1;
      if (query_ != null) hash ^= Query.GetHashCode();
      if (error_ != null) hash ^= Error.GetHashCode();
      if (result_ != null) hash ^= Result.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes the slots in field order and then the unknown fields, so parsing and rewriting the
    /// message keeps any data this schema does not define.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      if (query_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(Query);
      }
      if (error_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(Error);
      }
      if (result_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(Result);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    /// <summary>
    /// Example: a query whose encoded body is 10 bytes and no other fields gives 1 + (1 length byte
    /// + 10) = 12.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (query_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Query);
      }
      if (error_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Error);
      }
      if (result_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Result);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// Null other is ignored. Slots present in other are merged into this message's slots, which
    /// are created empty first if missing.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(DecodeEncryptedEmailReplyAttachmentsResult other) {
      if (other == null) {
        return;
      }
      if (other.query_ != null) {
        if (query_ == null) {
          Query = new global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailReplyAttachment();
        }
        Query.MergeFrom(other.Query);
      }
      if (other.error_ != null) {
        if (error_ == null) {
          Error = new global::Zenlavo.AsyncApi.Messages.Error();
        }
        Error.MergeFrom(other.Error);
      }
      if (other.result_ != null) {
        if (result_ == null) {
          Result = new global::Zenlavo.AsyncApi.Messages.GroupId();
        }
        Result.MergeFrom(other.Result);
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Loops until ReadTag returns 0. Each known tag fills or merges its slot, and anything else is
    /// kept as an unknown field.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            if (query_ == null) {
              Query = new global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailReplyAttachment();
            }
            input.ReadMessage(Query);
            break;
          }
          case 18: {
            if (error_ == null) {
              Error = new global::Zenlavo.AsyncApi.Messages.Error();
            }
            input.ReadMessage(Error);
            break;
          }
          case 26: {
            if (result_ == null) {
              Result = new global::Zenlavo.AsyncApi.Messages.GroupId();
            }
            input.ReadMessage(Result);
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
