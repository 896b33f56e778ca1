/*
 * Defines two protocol buffer message classes that serialize through the Google.Protobuf runtime.
 * RemoveEncryptedEmailReplyResult holds three nested messages: a FileRequestLinkSession query, an
 * Error and an Empty result. CreateFileRequestLink holds two strings, two flags, a 64-bit number
 * and a LinkUsage enum. Both classes work the same way: a static parser makes a blank instance and
 * fills it through MergeFrom(CodedInputStream), WriteTo emits only fields that differ from their
 * defaults, and CalculateSize predicts the byte count WriteTo produces. Tags the reader does not
 * handle are kept in an UnknownFieldSet and written back out, and equality, hashing, cloning and
 * merging all include them.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
namespace Zenlavo.AsyncApi.Messages {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class RemoveEncryptedEmailReplyResult : pb::IMessage<RemoveEncryptedEmailReplyResult> {
    /// <summary>
    /// Shared parser whose factory makes a blank instance for each parse, which is then filled
    /// through MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<RemoveEncryptedEmailReplyResult> _parser = new pb::MessageParser<RemoveEncryptedEmailReplyResult>(() => new RemoveEncryptedEmailReplyResult());
    /// <summary>
    /// Holds fields read under tags this class does not handle, with their data; stays null until
    /// the first such field arrives.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<RemoveEncryptedEmailReplyResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up this message's schema by position in the reflection descriptor of the messages
      // file, so the index must point at this type's entry.
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[329]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public RemoveEncryptedEmailReplyResult() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public RemoveEncryptedEmailReplyResult(RemoveEncryptedEmailReplyResult other) : this() {
      // Each nested message is copied through its own Clone rather than shared by reference; a
      // null source field stays null.
      query_ = other.query_ != null ? other.query_.Clone() : null;
      error_ = other.error_ != null ? other.error_.Clone() : null;
      result_ = other.result_ != null ? other.result_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public RemoveEncryptedEmailReplyResult Clone() {
      return new RemoveEncryptedEmailReplyResult(this);
    }

    /// <summary>Field number for the "query" field.</summary>
    public const int QueryFieldNumber = 1;
    /// <summary>
    /// Null means the field is absent: WriteTo, CalculateSize and GetHashCode skip it, and
    /// MergeFrom creates it on demand.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.FileRequestLinkSession query_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.FileRequestLinkSession Query {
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
    private global::Zenlavo.AsyncApi.Messages.Empty result_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.Empty Result {
      get { return result_; }
      set {
        result_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      // An argument of another type becomes null through "as", and the typed overload answers
      // false for null.
      return Equals(other as RemoveEncryptedEmailReplyResult);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(RemoveEncryptedEmailReplyResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and otherwise defers to the nested type's Equals.
      if (!object.Equals(Query, other.Query)) return false;
      if (!object.Equals(Error, other.Error)) return false;
      if (!object.Equals(Result, other.Result)) return false;
      // Unrecognized data counts too, so two messages with the same known fields but different
      // unknown fields are not equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      // Starts at 1 and XORs in each present field, so absent fields leave the hash unchanged and
      // equal messages hash alike.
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tag 10 is field 1 with wire type 2 (length-delimited): (1 << 3) | 2 = 10. Likewise 18 = (2
      // << 3) | 2 and 26 = (3 << 3) | 2.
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
      // Unrecognized fields are written after all known ones.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (query_ != null) {
        // One tag byte, since field numbers below 16 fit in a single varint byte, plus
        // ComputeMessageSize, which counts the length prefix and the nested body.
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(RemoveEncryptedEmailReplyResult other) {
      if (other == null) {
        return;
      }
      // A present nested field is merged into the existing one field by field instead of replacing
      // it. A null target first gets a blank instance, so it ends up with the source's content.
      if (other.query_ != null) {
        if (query_ == null) {
          Query = new global::Zenlavo.AsyncApi.Messages.FileRequestLinkSession();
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
          Result = new global::Zenlavo.AsyncApi.Messages.Empty();
        }
        Result.MergeFrom(other.Result);
      }
      // Combines this message's unrecognized fields with those of the other message.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop; each case handles one
      // known tag.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any other tag is stored with its data so WriteTo can emit it again. This includes a
            // known field number sent with an unexpected wire type, because its tag value differs.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            // A repeated tag 10 merges into the same instance rather than starting over, which
            // follows the protobuf rule for nested message fields.
            if (query_ == null) {
              Query = new global::Zenlavo.AsyncApi.Messages.FileRequestLinkSession();
            }
            // ReadMessage reads the length prefix and fills Query from exactly that many bytes.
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
              Result = new global::Zenlavo.AsyncApi.Messages.Empty();
            }
            input.ReadMessage(Result);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Request to create a new file request link
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class CreateFileRequestLink : pb::IMessage<CreateFileRequestLink> {
    private static readonly pb::MessageParser<CreateFileRequestLink> _parser = new pb::MessageParser<CreateFileRequestLink>(() => new CreateFileRequestLink());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<CreateFileRequestLink> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[332]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public CreateFileRequestLink() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public CreateFileRequestLink(CreateFileRequestLink other) : this() {
      // Every field here is a string, bool, long or enum, so plain assignment is enough; only the
      // unknown-field set needs its own Clone.
      path_ = other.path_;
      title_ = other.title_;
      isExpirationDateSet_ = other.isExpirationDateSet_;
      expirationDate_ = other.expirationDate_;
      isVerified_ = other.isVerified_;
      usage_ = other.usage_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public CreateFileRequestLink Clone() {
      return new CreateFileRequestLink(this);
    }

    /// <summary>Field number for the "path" field.</summary>
    public const int PathFieldNumber = 1;
    /// <summary>
    /// Starts as the empty string. The setter rejects null through CheckNotNull, which throws
    /// ArgumentNullException, so the Length checks elsewhere can assume a string.
    /// </summary>
    private string path_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string Path {
      get { return path_; }
      set {
        path_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "title" field.</summary>
    public const int TitleFieldNumber = 2;
    private string title_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string Title {
      get { return title_; }
      set {
        title_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "is_expiration_date_set" field.</summary>
    public const int IsExpirationDateSetFieldNumber = 3;
    /// <summary>
    /// Stored and sent on its own; nothing in this class ties it to ExpirationDate.
    /// </summary>
    private bool isExpirationDateSet_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsExpirationDateSet {
      get { return isExpirationDateSet_; }
      set {
        isExpirationDateSet_ = value;
      }
    }

    /// <summary>Field number for the "expiration_date" field.</summary>
    public const int ExpirationDateFieldNumber = 4;
    /// <summary>
    /// Zero doubles as "not set": WriteTo omits it, and MergeFrom never copies a zero over an
    /// existing value.
    /// </summary>
    private long expirationDate_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public long ExpirationDate {
      get { return expirationDate_; }
      set {
        expirationDate_ = value;
      }
    }

    /// <summary>Field number for the "is_verified" field.</summary>
    public const int IsVerifiedFieldNumber = 5;
    private bool isVerified_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsVerified {
      get { return isVerified_; }
      set {
        isVerified_ = value;
      }
    }

    /// <summary>Field number for the "usage" field.</summary>
    public const int UsageFieldNumber = 6;
    /// <summary>
    /// Starts at the enum's zero value, which is never written to the wire.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.LinkUsage usage_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.LinkUsage Usage {
      get { return usage_; }
      set {
        usage_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as CreateFileRequestLink);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(CreateFileRequestLink other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Strings compare by value through the != operator.
      if (Path != other.Path) return false;
      if (Title != other.Title) return false;
      if (IsExpirationDateSet != other.IsExpirationDateSet) return false;
      if (ExpirationDate != other.ExpirationDate) return false;
      if (IsVerified != other.IsVerified) return false;
      if (Usage != other.Usage) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // Default values are skipped, as in WriteTo, so a message holding only defaults and no
      // unknown fields hashes to 1.
      if (Path.Length != 0) hash ^= Path.GetHashCode();
      if (Title.Length != 0) hash ^= Title.GetHashCode();
      if (IsExpirationDateSet != false) hash ^= IsExpirationDateSet.GetHashCode();
      if (ExpirationDate != 0L) hash ^= ExpirationDate.GetHashCode();
      if (IsVerified != false) hash ^= IsVerified.GetHashCode();
      if (Usage != 0) hash ^= Usage.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tags follow (field << 3) | wire type. Strings use type 2, giving 10 and 18. The bools, the
      // int64 and the enum use varint type 0, giving 24, 32, 40 and 48 for fields 3 to 6.
      if (Path.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(Path);
      }
      if (Title.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(Title);
      }
      if (IsExpirationDateSet != false) {
        output.WriteRawTag(24);
        output.WriteBool(IsExpirationDateSet);
      }
      // A negative ExpirationDate is still written, as a ten-byte varint, because only zero counts
      // as absent.
      if (ExpirationDate != 0L) {
        output.WriteRawTag(32);
        output.WriteInt64(ExpirationDate);
      }
      if (IsVerified != false) {
        output.WriteRawTag(40);
        output.WriteBool(IsVerified);
      }
      if (Usage != 0) {
        output.WriteRawTag(48);
        // The enum goes out as its int value, so any number round-trips, whether or not LinkUsage
        // names it.
        output.WriteEnum((int) Usage);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      // Example: Path "ab" adds 1 tag byte + 1 length byte + 2 UTF-8 bytes = 4.
      if (Path.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Path);
      }
      if (Title.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Title);
      }
      if (IsExpirationDateSet != false) {
        // A true bool takes one tag byte plus one value byte.
        size += 1 + 1;
      }
      if (ExpirationDate != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(ExpirationDate);
      }
      if (IsVerified != false) {
        size += 1 + 1;
      }
      if (Usage != 0) {
        // ComputeEnumSize measures the varint of the int value, so a negative enum value takes ten
        // bytes like any negative int64.
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Usage);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(CreateFileRequestLink other) {
      if (other == null) {
        return;
      }
      // Only non-default values overwrite. If this message holds IsVerified true and the other
      // holds false, the merge leaves true, because false cannot be told apart from unset.
      if (other.Path.Length != 0) {
        Path = other.Path;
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
      if (other.IsVerified != false) {
        IsVerified = other.IsVerified;
      }
      if (other.Usage != 0) {
        Usage = other.Usage;
      }
      // Unrecognized fields from both messages are kept together.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            // A field that appears twice in the input keeps the last value read.
            Path = input.ReadString();
            break;
          }
          case 18: {
            Title = input.ReadString();
            break;
          }
          case 24: {
            IsExpirationDateSet = input.ReadBool();
            break;
          }
          case 32: {
            ExpirationDate = input.ReadInt64();
            break;
          }
          case 40: {
            IsVerified = input.ReadBool();
            break;
          }
          case 48: {
            // Assigns the backing field directly. The cast keeps numbers that have no named
            // LinkUsage member unchanged, so WriteTo can send them back.
            usage_ = (global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.LinkUsage) input.ReadEnum();
            break;
          }
        }
      }
    }

  }

}

#endregion Messages
#pragma warning restore 1591, 0612, 3021
#endregion Designer generated code
