/*
 * Carries, as a protobuf message, an AddUsersToGroup query together with an Error and an Empty
 * result, each an optional sub-message. A field that is null counts as absent and is left out of
 * hashing, sizing and output, so presence needs no separate flags. Nothing here stops Error and
 * Result from being set at the same time, so readers must check each one for null. Reading and
 * merging create missing sub-messages on demand and then merge into them, so repeated input
 * combines rather than overwrites.
 */
namespace Zenlavo.AsyncApi.Messages {
  public sealed class AddUsersToGroupResult : Google.Protobuf.IMessage<AddUsersToGroupResult> {
    private Google.Protobuf.UnknownFieldSet _unknownFields;

  /// <summary>Field number for the "Query" field.</summary>
  public const int QueryFieldNumber = 1;
  private AddUsersToGroup query_;

  /// <summary>Field number for the "Error" field.</summary>
  public const int ErrorFieldNumber = 2;
  private Error error_;

  /// <summary>Field number for the "Result" field.</summary>
  public const int ResultFieldNumber = 3;
  private Empty result_;
  private static readonly Google.Protobuf.MessageParser<AddUsersToGroupResult> _parser = new Google.Protobuf.MessageParser<AddUsersToGroupResult>(() => new AddUsersToGroupResult());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static Google.Protobuf.MessageParser<AddUsersToGroupResult> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
    get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[373]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public AddUsersToGroupResult() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public AddUsersToGroupResult(AddUsersToGroupResult other) : this() {
    // Present sub-messages go through their own Clone methods instead of sharing the source's
    // references, and a null field stays null in the copy; for Query this copies the id list, as
    // AddUsersToGroup's copy constructor shows.
    query_ = other.query_ != null ? other.query_.Clone() : null;
    error_ = other.error_ != null ? other.error_.Clone() : null;
    result_ = other.result_ != null ? other.result_.Clone() : null;
    _unknownFields = Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public AddUsersToGroupResult Clone() {
    return new AddUsersToGroupResult(this);
  }

  /// <summary>
  /// The setters accept null, and setting null clears the field so WriteTo and CalculateSize skip
  /// it.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public AddUsersToGroup Query {
    get { return query_; }
    set {
      query_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public Error Error {
    get { return error_; }
    set {
      error_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public Empty Result {
    get { return result_; }
    set {
      result_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as AddUsersToGroupResult);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(AddUsersToGroupResult other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // object.Equals treats two nulls as equal and a null against a set field as unequal; otherwise
    // it defers to the sub-message's own Equals.
    if (!object.Equals(Query, other.Query)) return false;
    if (!object.Equals(Error, other.Error)) return false;
    if (!object.Equals(Result, other.Result)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    if (query_ != null) hash ^= Query.GetHashCode();
    if (error_ != null) hash ^= Error.GetHashCode();
    if (result_ != null) hash ^= Result.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(Google.Protobuf.CodedOutputStream output) {
    if (query_ != null) {
      // Tag 10 is field 1 as length-delimited, (1 << 3) | 2; tags 18 and 26 follow the same rule
      // for fields 2 and 3, and WriteMessage puts the body's length before the body.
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

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (query_ != null) {
      // Each set field costs one tag byte plus ComputeMessageSize, which counts the length prefix
      // and the body; a Query holding ids [1, 300] (5 bytes) adds 1 + 1 + 5 = 7.
      size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(Query);
    }
    if (error_ != null) {
      size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(Error);
    }
    if (result_ != null) {
      size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(Result);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(AddUsersToGroupResult other) {
    if (other == null) {
      return;
    }
    if (other.query_ != null) {
      // A missing sub-message is first created empty and then merged into, so this message never
      // takes over the other message's instance.
      if (query_ == null) {
        Query = new global::Zenlavo.AsyncApi.Messages.AddUsersToGroup();
      }
      // When Query already exists, this appends the other's ids to it, so nested merges add up
      // rather than replace.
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
    _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(Google.Protobuf.CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        // Unrecognized tags are kept in _unknownFields rather than thrown away.
        default:
          _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        // If field 1 appears more than once in the input, ReadMessage merges each occurrence into
        // the same Query, so their id lists are joined.
        case 10: {
          if (query_ == null) {
            Query = new global::Zenlavo.AsyncApi.Messages.AddUsersToGroup();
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
            Result = new global::Zenlavo.AsyncApi.Messages.Empty();
          }
          input.ReadMessage(Result);
          break;
        }
      }
    }
  }
  }
}
