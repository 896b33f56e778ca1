/*
 * Defines five protobuf message classes. SetTresorRecentsExclusion and DownloadToSyncPath carry
 * plain scalar fields, while the three Result classes each wrap a query message, an Error and a
 * result message as optional submessages. Every class pairs WriteTo with CalculateSize, which must
 * count exactly the bytes WriteTo emits, and both skip fields still at their default (false, empty
 * string or null). Parsing goes through the static Parser, which builds an empty instance and
 * fills it through MergeFrom(CodedInputStream); that method reads tags until the stream ends and
 * skips any tag it does not know. Clone, the copy constructors and MergeFrom(other) give deep
 * copies and field-by-field merges, and Descriptor links each class to its entry in
 * MessagesReflection.
 */
using System;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using pb = global::Google.Protobuf;

namespace Garrimex.Asyncapi.Messages {
#region Messages

/// <summary>
/// SetTresorRecentsExclusion message exclude query
/// </summary>
public sealed class SetTresorRecentsExclusion : IMessage<SetTresorRecentsExclusion>, IDeepCloneable<SetTresorRecentsExclusion> {
  /// <summary>Field number for the Exclude field.</summary>
  public const int ExcludeFieldNumber = 1;
  /// <summary>
  /// Defaults to false. WriteTo and CalculateSize leave out a false value, so an explicit false and
  /// a field that was never set look the same on the wire and after parsing.
  /// </summary>
  private bool exclude_;

  /// <summary>
  /// One parser is shared by all callers. Its factory returns a fresh empty message, so each parse
  /// starts from defaults before MergeFrom fills it in.
  /// </summary>
  private static readonly MessageParser<SetTresorRecentsExclusion> _parser =
      new MessageParser<SetTresorRecentsExclusion>(() => new SetTresorRecentsExclusion());
  public static MessageParser<SetTresorRecentsExclusion> Parser { get { return _parser; } }

  public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
    // The index selects this message from the descriptor list built in MessagesReflection. It has
    // to match this message's position there, or reflection and the JSON formatting in ToString
    // would describe a different type.
    get { return MessagesReflection.Descriptor.MessageTypes[154]; }
  }

  Google.Protobuf.Reflection.MessageDescriptor IMessage.Descriptor {
    get { return Descriptor; }
  }

  public SetTresorRecentsExclusion() {
  }

  /// <summary>
  /// Copying the bool is a full copy, because the message holds no reference fields.
  /// </summary>
  public SetTresorRecentsExclusion(SetTresorRecentsExclusion other) : this() {
    exclude_ = other.exclude_;
  }

  public SetTresorRecentsExclusion Clone() {
    return new SetTresorRecentsExclusion(this);
  }

  public bool Exclude {
    get { return exclude_; }
    set {
      exclude_ = value;
    }
  }

  /// <summary>
  /// The as cast turns any object of another type into null, and the typed overload treats null as
  /// unequal.
  /// </summary>
  public override bool Equals(object other) {
    return Equals(other as SetTresorRecentsExclusion);
  }

  public bool Equals(SetTresorRecentsExclusion other) {
    if (other == null) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (Exclude != other.Exclude) return false;
    return true;
  }

  /// <summary>
  /// Starts from 1 and XORs in a field only when it is set. A message with Exclude false therefore
  /// hashes to 1, matching Equals, which treats it like any other default instance.
  /// </summary>
  public override int GetHashCode() {
    int hash = 1;
    if (Exclude != false) hash ^= Exclude.GetHashCode();
    return hash;
  }

  public override string ToString() {
    return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
  }

  public void WriteTo(pb::CodedOutputStream output) {
    if (Exclude != false) {
      // Tag 8 is field 1 with wire type 0 (varint), that is (1 << 3) | 0.
      output.WriteRawTag(8);
      output.WriteBool(Exclude);
    }
  }

  public int CalculateSize() {
    int size = 0;
    if (Exclude != false) {
      // One byte goes to tag 8 and one to the bool varint, so a true Exclude costs 2 bytes and a
      // false one costs 0.
      size += 1 + 1;
    }
    return size;
  }

  public void MergeFrom(SetTresorRecentsExclusion other) {
    if (other == null) {
      return;
    }
    // Only a true value is copied, so merging from a message whose Exclude is false never clears a
    // true here.
    if (other.Exclude != false) {
      Exclude = other.Exclude;
    }
  }

  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 once the input is used up, which ends the loop. An empty input leaves
    // every field at its default.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Unknown tags are skipped rather than rejected, including field 1 arriving with another
          // wire type, so the message still parses when extra fields are present.
          input.SkipLastField();
          break;
        // If field 1 appears more than once, the last value read wins.
        case 8: {
          Exclude = input.ReadBool();
          break;
        }
      }
    }
  }

}

/// <summary>
/// SetTresorRecentsExclusion result result
/// </summary>
public sealed class SetTresorRecentsExclusionResult : IMessage<SetTresorRecentsExclusionResult>, IDeepCloneable<SetTresorRecentsExclusionResult> {
  /// <summary>Field number for the Query field.</summary>
  public const int QueryFieldNumber = 1;
  /// <summary>
  /// The three submessage fields start as null, meaning absent. A null field is left out of the
  /// hash, the output and the size. Equals compares these fields with object.Equals, so null
  /// matches only null.
  /// </summary>
  private SetTresorRecentsExclusion query_;

  /// <summary>Field number for the Error field.</summary>
  public const int ErrorFieldNumber = 2;
  private Error error_;

  /// <summary>Field number for the Result field.</summary>
  public const int ResultFieldNumber = 3;
  private Empty result_;

  private static readonly MessageParser<SetTresorRecentsExclusionResult> _parser =
      new MessageParser<SetTresorRecentsExclusionResult>(() => new SetTresorRecentsExclusionResult());
  public static MessageParser<SetTresorRecentsExclusionResult> Parser { get { return _parser; } }

  public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
    get { return MessagesReflection.Descriptor.MessageTypes[155]; }
  }

  Google.Protobuf.Reflection.MessageDescriptor IMessage.Descriptor {
    get { return Descriptor; }
  }

  public SetTresorRecentsExclusionResult() {
  }

  public SetTresorRecentsExclusionResult(SetTresorRecentsExclusionResult other) : this() {
    // Each present submessage is cloned, so the copy shares no mutable objects with the source.
    // Absent submessages stay null.
    Query = other.query_ != null ? other.Query.Clone() : null;
    Error = other.error_ != null ? other.Error.Clone() : null;
    Result = other.result_ != null ? other.Result.Clone() : null;
  }

  public SetTresorRecentsExclusionResult Clone() {
    return new SetTresorRecentsExclusionResult(this);
  }

  /// <summary>
  /// The setter stores the given reference as is, with no copy and no null check, so later changes
  /// to the assigned object show through this message. Assigning null clears the field.
  /// </summary>
  public SetTresorRecentsExclusion Query {
    get { return query_; }
    set {
      query_ = value;
    }
  }

  public Error Error {
    get { return error_; }
    set {
      error_ = value;
    }
  }

  public Empty Result {
    get { return result_; }
    set {
      result_ = value;
    }
  }

  public override bool Equals(object other) {
    return Equals(other as SetTresorRecentsExclusionResult);
  }

  public bool Equals(SetTresorRecentsExclusionResult other) {
    if (other == null) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (!object.Equals(Query, other.Query)) return false;
    if (!object.Equals(Error, other.Error)) return false;
    if (!object.Equals(Result, other.Result)) return false;
    return true;
  }

  public override int GetHashCode() {
    int hash = 1;
    if (query_ != null) hash ^= Query.GetHashCode();
    if (error_ != null) hash ^= Error.GetHashCode();
    if (result_ != null) hash ^= Result.GetHashCode();
    return hash;
  }

  public override string ToString() {
    return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
  }

  public void WriteTo(pb::CodedOutputStream output) {
    if (query_ != null) {
      // Tags 10, 18 and 26 are fields 1, 2 and 3 with wire type 2 (length-delimited). WriteMessage
      // writes the submessage's length before its bytes.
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
  }

  public int CalculateSize() {
    int size = 0;
    if (query_ != null) {
      // Counts one tag byte plus ComputeMessageSize, which includes the length prefix. For a Query
      // holding Exclude true that is 1 + (1 + 2) = 4 bytes.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Query);
    }
    if (error_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Error);
    }
    if (result_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Result);
    }
    return size;
  }

  public void MergeFrom(SetTresorRecentsExclusionResult other) {
    if (other == null) {
      return;
    }
    // A present submessage is merged into the existing one rather than replacing it; if this side
    // has none, an empty target is created first. Fields absent in other leave this message's
    // fields untouched.
    if (other.query_ != null) {
      if (query_ == null) {
        query_ = new SetTresorRecentsExclusion();
      }
      Query.MergeFrom(other.Query);
    }
    if (other.error_ != null) {
      if (error_ == null) {
        error_ = new Error();
      }
      Error.MergeFrom(other.Error);
    }
    if (other.result_ != null) {
      if (result_ == null) {
        result_ = new Empty();
      }
      Result.MergeFrom(other.Result);
    }
  }

  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          input.SkipLastField();
          break;
        case 10: {
          // Reading into the existing instance means a repeated field 1 merges with the earlier
          // one instead of overwriting it. A null field gets a fresh empty message first.
          if (query_ == null) {
            query_ = new SetTresorRecentsExclusion();
          }
          input.ReadMessage(query_);
          break;
        }
        case 18: {
          if (error_ == null) {
            error_ = new Error();
          }
          input.ReadMessage(error_);
          break;
        }
        case 26: {
          if (result_ == null) {
            result_ = new Empty();
          }
          input.ReadMessage(result_);
          break;
        }
      }
    }
  }

}

/// <summary>
/// Same layout, tags and merge rules as SetTresorRecentsExclusionResult, with three nullable
/// submessages at fields 1 to 3, except that Query holds a SetVariable. Error and the Empty Result
/// sit at fields 2 and 3, and a null field is never written, hashed or counted.
/// </summary>
public sealed class SetTresorVariableResult : IMessage<SetTresorVariableResult>, IDeepCloneable<SetTresorVariableResult> {
  /// <summary>Field number for the Query field.</summary>
  public const int QueryFieldNumber = 1;
  private SetVariable query_;

  /// <summary>Field number for the Error field.</summary>
  public const int ErrorFieldNumber = 2;
  private Error error_;

  /// <summary>Field number for the Result field.</summary>
  public const int ResultFieldNumber = 3;
  private Empty result_;

  private static readonly MessageParser<SetTresorVariableResult> _parser =
      new MessageParser<SetTresorVariableResult>(() => new SetTresorVariableResult());
  public static MessageParser<SetTresorVariableResult> Parser { get { return _parser; } }

  public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
    get { return MessagesReflection.Descriptor.MessageTypes[156]; }
  }

  Google.Protobuf.Reflection.MessageDescriptor IMessage.Descriptor {
    get { return Descriptor; }
  }

  public SetTresorVariableResult() {
  }

  public SetTresorVariableResult(SetTresorVariableResult other) : this() {
    // Each present submessage is deep-copied through its own Clone, so editing the copy's
    // SetVariable does not touch the source's.
    Query = other.query_ != null ? other.Query.Clone() : null;
    Error = other.error_ != null ? other.Error.Clone() : null;
    Result = other.result_ != null ? other.Result.Clone() : null;
  }

  public SetTresorVariableResult Clone() {
    return new SetTresorVariableResult(this);
  }

  public SetVariable Query {
    get { return query_; }
    set {
      query_ = value;
    }
  }

  public Error Error {
    get { return error_; }
    set {
      error_ = value;
    }
  }

  public Empty Result {
    get { return result_; }
    set {
      result_ = value;
    }
  }

  public override bool Equals(object other) {
    return Equals(other as SetTresorVariableResult);
  }

  public bool Equals(SetTresorVariableResult other) {
    if (other == null) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (!object.Equals(Query, other.Query)) return false;
    if (!object.Equals(Error, other.Error)) return false;
    if (!object.Equals(Result, other.Result)) return false;
    return true;
  }

  public override int GetHashCode() {
    int hash = 1;
    if (query_ != null) hash ^= Query.GetHashCode();
    if (error_ != null) hash ^= Error.GetHashCode();
    if (result_ != null) hash ^= Result.GetHashCode();
    return hash;
  }

  public override string ToString() {
    return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
  }

  public void WriteTo(pb::CodedOutputStream output) {
    if (query_ != null) {
      // The wire tags are the same as in the other result classes. Only the content of the Query
      // submessage tells the two Set result types apart in the bytes.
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
  }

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
    return size;
  }

  public void MergeFrom(SetTresorVariableResult other) {
    if (other == null) {
      return;
    }
    if (other.query_ != null) {
      if (query_ == null) {
        query_ = new SetVariable();
      }
      Query.MergeFrom(other.Query);
    }
    if (other.error_ != null) {
      if (error_ == null) {
        error_ = new Error();
      }
      Error.MergeFrom(other.Error);
    }
    // A present Result in other makes this side's Result non-null as well, so the presence of the
    // result carries over through the merge.
    if (other.result_ != null) {
      if (result_ == null) {
        result_ = new Empty();
      }
      Result.MergeFrom(other.Result);
    }
  }

  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          input.SkipLastField();
          break;
        case 10: {
          if (query_ == null) {
            query_ = new SetVariable();
          }
          input.ReadMessage(query_);
          break;
        }
        case 18: {
          if (error_ == null) {
            error_ = new Error();
          }
          input.ReadMessage(error_);
          break;
        }
        case 26: {
          if (result_ == null) {
            result_ = new Empty();
          }
          input.ReadMessage(result_);
          break;
        }
      }
    }
  }

}

/// <summary>
/// Follows the same pattern as the other result classes, with a GetVariable at field 1, an Error at
/// field 2 and a ByteArray result at field 3.
/// </summary>
public sealed class GetTresorVariableResult : IMessage<GetTresorVariableResult>, IDeepCloneable<GetTresorVariableResult> {
  /// <summary>Field number for the Query field.</summary>
  public const int QueryFieldNumber = 1;
  private GetVariable query_;

  /// <summary>Field number for the Error field.</summary>
  public const int ErrorFieldNumber = 2;
  private Error error_;

  /// <summary>Field number for the Result field.</summary>
  public const int ResultFieldNumber = 3;
  private ByteArray result_;

  private static readonly MessageParser<GetTresorVariableResult> _parser =
      new MessageParser<GetTresorVariableResult>(() => new GetTresorVariableResult());
  public static MessageParser<GetTresorVariableResult> Parser { get { return _parser; } }

  public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
    get { return MessagesReflection.Descriptor.MessageTypes[157]; }
  }

  Google.Protobuf.Reflection.MessageDescriptor IMessage.Descriptor {
    get { return Descriptor; }
  }

  public GetTresorVariableResult() {
  }

  /// <summary>
  /// The ByteArray result is copied through its own Clone, so the new message does not share it
  /// with the source.
  /// </summary>
  public GetTresorVariableResult(GetTresorVariableResult other) : this() {
    Query = other.query_ != null ? other.Query.Clone() : null;
    Error = other.error_ != null ? other.Error.Clone() : null;
    Result = other.result_ != null ? other.Result.Clone() : null;
  }

  public GetTresorVariableResult Clone() {
    return new GetTresorVariableResult(this);
  }

  public GetVariable Query {
    get { return query_; }
    set {
      query_ = value;
    }
  }

  public Error Error {
    get { return error_; }
    set {
      error_ = value;
    }
  }

  public ByteArray Result {
    get { return result_; }
    set {
      result_ = value;
    }
  }

  public override bool Equals(object other) {
    return Equals(other as GetTresorVariableResult);
  }

  public bool Equals(GetTresorVariableResult other) {
    if (other == null) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (!object.Equals(Query, other.Query)) return false;
    if (!object.Equals(Error, other.Error)) return false;
    if (!object.Equals(Result, other.Result)) return false;
    return true;
  }

  public override int GetHashCode() {
    int hash = 1;
    if (query_ != null) hash ^= Query.GetHashCode();
    if (error_ != null) hash ^= Error.GetHashCode();
    if (result_ != null) hash ^= Result.GetHashCode();
    return hash;
  }

  public override string ToString() {
    return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
  }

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
  }

  public int CalculateSize() {
    int size = 0;
    if (query_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Query);
    }
    if (error_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Error);
    }
    if (result_ != null) {
      // The ByteArray result is sized like any other submessage: one tag byte, its length prefix
      // and its body.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Result);
    }
    return size;
  }

  public void MergeFrom(GetTresorVariableResult other) {
    if (other == null) {
      return;
    }
    if (other.query_ != null) {
      if (query_ == null) {
        query_ = new GetVariable();
      }
      Query.MergeFrom(other.Query);
    }
    if (other.error_ != null) {
      if (error_ == null) {
        error_ = new Error();
      }
      Error.MergeFrom(other.Error);
    }
    if (other.result_ != null) {
      if (result_ == null) {
        result_ = new ByteArray();
      }
      // If both sides carry a result, this merges the other ByteArray into the existing one
      // through its MergeFrom instead of swapping in the other's instance.
      Result.MergeFrom(other.Result);
    }
  }

  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          input.SkipLastField();
          break;
        case 10: {
          if (query_ == null) {
            query_ = new GetVariable();
          }
          input.ReadMessage(query_);
          break;
        }
        case 18: {
          if (error_ == null) {
            error_ = new Error();
          }
          input.ReadMessage(error_);
          break;
        }
        case 26: {
          // If field 3 appears twice in the input, the second occurrence is merged into the
          // ByteArray built from the first.
          if (result_ == null) {
            result_ = new ByteArray();
          }
          input.ReadMessage(result_);
          break;
        }
      }
    }
  }

}

/// <summary>
/// DownloadToSyncPath message
/// </summary>
public sealed class DownloadToSyncPath : IMessage<DownloadToSyncPath>, IDeepCloneable<DownloadToSyncPath> {
  /// <summary>Field number for the RelPath field.</summary>
  public const int RelPathFieldNumber = 1;
  /// <summary>
  /// Starts as the empty string, not null, so RelPath.Length can be read in the hash, WriteTo,
  /// CalculateSize and the merge checks.
  /// </summary>
  private string relPath_ = "";

  /// <summary>Field number for the OnlyNew field.</summary>
  public const int OnlyNewFieldNumber = 2;
  private bool onlyNew_;

  private static readonly MessageParser<DownloadToSyncPath> _parser =
      new MessageParser<DownloadToSyncPath>(() => new DownloadToSyncPath());
  public static MessageParser<DownloadToSyncPath> Parser { get { return _parser; } }

  public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
    get { return MessagesReflection.Descriptor.MessageTypes[158]; }
  }

  Google.Protobuf.Reflection.MessageDescriptor IMessage.Descriptor {
    get { return Descriptor; }
  }

  public DownloadToSyncPath() {
  }

  public DownloadToSyncPath(DownloadToSyncPath other) : this() {
    relPath_ = other.relPath_;
    onlyNew_ = other.onlyNew_;
  }

  public DownloadToSyncPath Clone() {
    return new DownloadToSyncPath(this);
  }

  /// <summary>
  ///* Relative path of downloaded item
  /// </summary>
  public string RelPath {
    get { return relPath_; }
    set {
      // CheckNotNull throws ArgumentNullException for null, keeping the field non-null. To clear
      // the path, assign the empty string.
      relPath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>
  ///* Skip existing items
  /// </summary>
  public bool OnlyNew {
    get { return onlyNew_; }
    set {
      onlyNew_ = value;
    }
  }

  public override bool Equals(object other) {
    return Equals(other as DownloadToSyncPath);
  }

  public bool Equals(DownloadToSyncPath other) {
    if (other == null) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (RelPath != other.RelPath) return false;
    if (OnlyNew != other.OnlyNew) return false;
    return true;
  }

  public override int GetHashCode() {
    int hash = 1;
    // An empty path and a false flag add nothing, so a default DownloadToSyncPath hashes to 1.
    if (RelPath.Length != 0) hash ^= RelPath.GetHashCode();
    if (OnlyNew != false) hash ^= OnlyNew.GetHashCode();
    return hash;
  }

  public override string ToString() {
    return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
  }

  public void WriteTo(pb::CodedOutputStream output) {
    // Tag 10 is field 1 as length-delimited, the wire type used for strings. Tag 16 below is field
    // 2 as a varint.
    if (RelPath.Length != 0) {
      output.WriteRawTag(10);
      output.WriteString(RelPath);
    }
    if (OnlyNew != false) {
      output.WriteRawTag(16);
      output.WriteBool(OnlyNew);
    }
  }

  public int CalculateSize() {
    int size = 0;
    if (RelPath.Length != 0) {
      // ComputeStringSize counts the length prefix plus the UTF-8 bytes. For example, the path
      // "a/b" gives 1 + (1 + 3) = 5 bytes, and with OnlyNew true the total is 7.
      size += 1 + pb::CodedOutputStream.ComputeStringSize(RelPath);
    }
    if (OnlyNew != false) {
      size += 1 + 1;
    }
    return size;
  }

  public void MergeFrom(DownloadToSyncPath other) {
    if (other == null) {
      return;
    }
    // An empty path in other does not overwrite this one, and a false OnlyNew does not clear a
    // true one. Only non-default values are copied.
    if (other.RelPath.Length != 0) {
      RelPath = other.RelPath;
    }
    if (other.OnlyNew != false) {
      OnlyNew = other.OnlyNew;
    }
  }

  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          input.SkipLastField();
          break;
        case 10: {
          // The parsed string goes through the RelPath setter and its null check. If field 1
          // repeats, the last string read is kept.
          RelPath = input.ReadString();
          break;
        }
        case 16: {
          OnlyNew = input.ReadBool();
          break;
        }
      }
    }
  }

}

#endregion
}
