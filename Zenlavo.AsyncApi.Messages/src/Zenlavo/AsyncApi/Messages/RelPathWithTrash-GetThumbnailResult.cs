/*
 * Defines two protobuf messages that share one pattern: RelPathWithTrash holds a relative path
 * string and a boolean flag, and GetThumbnailResult nests a RelPathWithTrash query beside an Error
 * and a Thumbnail. Each class sizes itself with CalculateSize, encodes with WriteTo and decodes
 * through its static Parser, which builds an empty instance and feeds it to
 * MergeFrom(CodedInputStream). Fields still at their default (empty string, false, null) are
 * skipped on write, hash and merge. Unrecognized tags are kept in _unknownFields, so they survive
 * a read-write round trip.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Zenlavo.AsyncApi.Messages {

#region Messages
public sealed class RelPathWithTrash : pb::IMessage<RelPathWithTrash> {
  /// <summary>
  /// Holds fields read from the wire whose tags this class does not know; it stays null until one
  /// appears and is written back after the known fields.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pb::MessageParser<RelPathWithTrash> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pbr::MessageDescriptor Descriptor {
    // The descriptor is looked up by position in the shared file descriptor, so it depends on the
    // order of message types there.
    get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[267]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public RelPathWithTrash() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public RelPathWithTrash(RelPathWithTrash other) : this() {
    relPath_ = other.relPath_;
    isTrash_ = other.isTrash_;
    // The string and bool are assigned directly, since strings are immutable; the unknown fields
    // are cloned so the copy does not share that set with the source.
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public RelPathWithTrash Clone() {
    return new RelPathWithTrash(this);
  }

  /// <summary>Field number for the "relPath" field.</summary>
  public const int RelPathFieldNumber = 1;
  /// <summary>
  /// Starts as empty rather than null, so the Length checks elsewhere never see null.
  /// </summary>
  private string relPath_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public string RelPath {
    get { return relPath_; }
    set {
      // Rejects null with an exception, which keeps the non-null rule that WriteTo, CalculateSize
      // and GetHashCode rely on.
      relPath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "isTrash" field.</summary>
  public const int IsTrashFieldNumber = 2;
  private bool isTrash_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool IsTrash {
    get { return isTrash_; }
    set {
      isTrash_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override bool Equals(object other) {
    return Equals(other as RelPathWithTrash);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Equals(RelPathWithTrash other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (RelPath != other.RelPath) return false;
    if (IsTrash != other.IsTrash) return false;
    // The static object.Equals also counts two null unknown-field sets as equal.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override int GetHashCode() {
    int hash = 1;
    // Fields at their default add nothing to the hash, so a message with RelPath "" hashes like a
    // fresh instance, matching Equals.
    if (RelPath.Length != 0) hash ^= RelPath.GetHashCode();
    if (IsTrash != false) hash ^= IsTrash.GetHashCode();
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
    // Proto3-style omission: an empty path writes no bytes at all.
    if (RelPath.Length != 0) {
      // Tag 10 is (field 1 << 3) | wire type 2, meaning a length-delimited value.
      output.WriteRawTag(10);
      output.WriteString(RelPath);
    }
    if (IsTrash != false) {
      // Tag 16 is (field 2 << 3) | wire type 0, meaning a varint; a true bool is written as the
      // single byte 1.
      output.WriteRawTag(16);
      output.WriteBool(IsTrash);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CalculateSize() {
    int size = 0;
    if (RelPath.Length != 0) {
      // One byte for tag 10 plus the length prefix and UTF-8 bytes; for "ab" that is 1 + 1 + 2 =
      // 4.
      size += 1 + pb::CodedOutputStream.ComputeStringSize(RelPath);
    }
    if (IsTrash != false) {
      // One tag byte plus one varint byte for true.
      size += 1 + 1;
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(RelPathWithTrash other) {
    if (other == null) {
      return;
    }
    // Only non-default values overwrite, so merging {RelPath "", IsTrash false} into {RelPath "a",
    // IsTrash true} leaves "a" and true; a merge can never reset a field to its default.
    if (other.RelPath.Length != 0) {
      RelPath = other.RelPath;
    }
    if (other.IsTrash != false) {
      IsTrash = other.IsTrash;
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of the input or the current length limit, which ends the loop;
    // a repeated tag simply overwrites, so the last value read wins.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Unknown tags are read and stored rather than skipped, so they are not lost.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 10: {
          RelPath = input.ReadString();
          break;
        }
        case 16: {
          IsTrash = input.ReadBool();
          break;
        }
      }
    }
  }

  /// <summary>
  /// The factory gives the parser a fresh empty message for each parse.
  /// </summary>
  private static readonly pb::MessageParser<RelPathWithTrash> _parser = new pb::MessageParser<RelPathWithTrash>(() => new RelPathWithTrash());
}

/// <summary>
/// Pairs the query that was asked with either an Error or a Thumbnail; nothing here stops both or
/// neither from being set.
/// </summary>
public sealed class GetThumbnailResult : pb::IMessage<GetThumbnailResult> {
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pb::MessageParser<GetThumbnailResult> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pbr::MessageDescriptor Descriptor {
    get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[268]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public GetThumbnailResult() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public GetThumbnailResult(GetThumbnailResult other) : this() {
    // Nested messages are deep-cloned so the copy and the source can be changed independently;
    // null stays null.
    query_ = other.query_ != null ? other.query_.Clone() : null;
    error_ = other.error_ != null ? other.error_.Clone() : null;
    result_ = other.result_ != null ? other.result_.Clone() : null;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public GetThumbnailResult Clone() {
    return new GetThumbnailResult(this);
  }

  /// <summary>Field number for the "query" field.</summary>
  public const int QueryFieldNumber = 1;
  /// <summary>
  /// Null means the field is absent; the setter accepts null, which clears it so it is no longer
  /// written.
  /// </summary>
  private global::Zenlavo.AsyncApi.Messages.RelPathWithTrash query_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public global::Zenlavo.AsyncApi.Messages.RelPathWithTrash Query {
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
  private global::Zenlavo.AsyncApi.Messages.Thumbnail result_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public global::Zenlavo.AsyncApi.Messages.Thumbnail Result {
    get { return result_; }
    set {
      result_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override bool Equals(object other) {
    return Equals(other as GetThumbnailResult);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Equals(GetThumbnailResult other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // object.Equals handles one or both sides being null before calling the nested Equals.
    if (!object.Equals(Query, other.Query)) return false;
    if (!object.Equals(Error, other.Error)) return false;
    if (!object.Equals(Result, other.Result)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override int GetHashCode() {
    int hash = 1;
    // The backing fields are tested for null because an absent submessage adds nothing to the
    // hash.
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
    if (query_ != null) {
      output.WriteRawTag(10);
      output.WriteMessage(Query);
    }
    if (error_ != null) {
      // Tags 10, 18 and 26 are fields 1, 2 and 3 with wire type 2; each nested message is written
      // with its length first.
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

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CalculateSize() {
    int size = 0;
    if (query_ != null) {
      // ComputeMessageSize counts the nested message's length prefix plus its own CalculateSize,
      // and the extra 1 is the tag byte.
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
  public void MergeFrom(GetThumbnailResult other) {
    if (other == null) {
      return;
    }
    if (other.query_ != null) {
      // A missing target is created empty first, so the nested MergeFrom folds the other value in
      // field by field instead of sharing its instance.
      if (query_ == null) {
        Query = new global::Zenlavo.AsyncApi.Messages.RelPathWithTrash();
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
        Result = new global::Zenlavo.AsyncApi.Messages.Thumbnail();
      }
      Result.MergeFrom(other.Result);
    }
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
          // A second occurrence of the same tag merges into the existing submessage rather than
          // replacing it, so split encodings combine.
          if (query_ == null) {
            Query = new global::Zenlavo.AsyncApi.Messages.RelPathWithTrash();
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
            Result = new global::Zenlavo.AsyncApi.Messages.Thumbnail();
          }
          input.ReadMessage(Result);
          break;
        }
      }
    }
  }

  /// <summary>
  /// The parser is shared, static and read-only; each parse goes through
  /// MergeFrom(CodedInputStream) on a new instance.
  /// </summary>
  private static readonly pb::MessageParser<GetThumbnailResult> _parser = new pb::MessageParser<GetThumbnailResult>(() => new GetThumbnailResult());
}
#endregion

}

#endregion Designer generated code
