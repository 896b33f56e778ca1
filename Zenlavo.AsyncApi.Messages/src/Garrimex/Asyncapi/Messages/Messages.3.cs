/*
 * Defines five protocol buffer message classes: response envelopes for logout, setting a user
 * variable and reading one, plus a tresor-creation request and its response. Each response carries
 * the originating request in field 1, an Error in field 2 and a typed result in field 3.
 * CreateTresorResult embeds CreateTresor as its request, so that class is both sent on its own and
 * echoed back inside the response. Every class works the same way. Parser creates an empty
 * instance and fills it through MergeFrom(CodedInputStream). CalculateSize and WriteTo must agree
 * byte for byte when encoding. Clone produces an independent deep copy.
 */
namespace Garrimex.Asyncapi.Messages {
  /// <summary>
  /// Pairs a Logout request with an Error and an Empty result. The three fields are set, compared
  /// and serialized independently, so nothing here prevents Error and Result from both being
  /// present or both being absent.
  /// </summary>
  public sealed class LogoutResult : Google.Protobuf.IMessage<LogoutResult> {
    /// <summary>
    /// Shared parser whose factory lambda creates a fresh LogoutResult for every parse, so parsed
    /// messages never share state with each other.
    /// </summary>
    private static readonly Google.Protobuf.MessageParser<LogoutResult> _parser = new Google.Protobuf.MessageParser<LogoutResult>(() => new LogoutResult());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static Google.Protobuf.MessageParser<LogoutResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
      // Looks this type up by its position in the file descriptor's message list. The index has to
      // match the schema's declaration order, or reflection and JSON formatting will describe the
      // wrong type.
      get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[81]; }
    }

    /// <summary>
    /// Explicit IMessage implementation, so callers holding only the interface reach the same
    /// static descriptor.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LogoutResult() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LogoutResult(LogoutResult other) : this() {
      // Deep copy: each present submessage is cloned, so later edits to the copy or to the source
      // never affect the other. Absent fields stay null.
      Query = other.query_ != null ? other.Query.Clone() : null;
      Error = other.error_ != null ? other.Error.Clone() : null;
      Result = other.result_ != null ? other.Result.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LogoutResult Clone() {
      // Delegates to the copy constructor, so the clone has the same deep-copy behaviour.
      return new LogoutResult(this);
    }

    /// <summary>Field number for the "Query" field.</summary>
    public const int QueryFieldNumber = 1;
    /// <summary>
    /// Null means field 1 is absent. WriteTo, CalculateSize and GetHashCode all skip the field in
    /// that case.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.Logout query_;
    /// <summary>
    /// the request that generated this response
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.Logout Query {
      get { return query_; }
      set {
        // Stores the reference without copying, so the caller and this message share one Logout
        // instance afterwards. Assigning null clears the field.
        query_ = value;
      }
    }

    /// <summary>Field number for the "Error" field.</summary>
    public const int ErrorFieldNumber = 2;
    private global::Garrimex.Asyncapi.Messages.Error error_;
    /// <summary>
    /// error encountered while executing the request
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.Error Error {
      get { return error_; }
      set {
        error_ = value;
      }
    }

    /// <summary>Field number for the "Result" field.</summary>
    public const int ResultFieldNumber = 3;
    private global::Garrimex.Asyncapi.Messages.Empty result_;
    /// <summary>
    /// result of the logout
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.Empty Result {
      get { return result_; }
      set {
        result_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // The as cast yields null for any other type, and the typed overload reports null as
      // unequal.
      return Equals(other as LogoutResult);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(LogoutResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and one null as unequal. Otherwise it defers to
      // the submessage's own Equals, giving value equality rather than reference equality.
      if (!object.Equals(Query, other.Query)) return false;
      if (!object.Equals(Error, other.Error)) return false;
      if (!object.Equals(Result, other.Result)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each present field, so absent fields leave the value
      // untouched. Messages that are equal under Equals therefore produce the same hash.
      int hash = 1;
      if (query_ != null) hash ^= Query.GetHashCode();
      if (error_ != null) hash ^= Error.GetHashCode();
      if (result_ != null) hash ^= Result.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Renders the message as JSON text for logs and debugging.
      return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(Google.Protobuf.CodedOutputStream output) {
      if (query_ != null) {
        // Tag 10 is the field number shifted left three bits, combined with wire type 2
        // (length-delimited): (1 << 3) | 2 = 10. In the same way, 18 = (2 << 3) | 2 and 26 = (3 <<
        // 3) | 2. WriteMessage then writes the submessage's length followed by its bytes.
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (query_ != null) {
        // Counts one byte for the tag, since every tag below 128 fits in a single varint byte,
        // plus ComputeMessageSize, which covers the length prefix and the body. For example, a
        // Query whose body is 5 bytes costs 1 + 1 + 5 = 7. This total must equal what WriteTo
        // emits.
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(Query);
      }
      if (error_ != null) {
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(Error);
      }
      if (result_ != null) {
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(Result);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(LogoutResult other) {
      // A null source is a no-op rather than an error.
      if (other == null) {
        return;
      }
      if (other.query_ != null) {
        // A present submessage is combined through its own MergeFrom rather than by copying the
        // reference, so this message never ends up sharing the source's instance. An empty
        // instance is created first when this side has none.
        if (query_ == null) {
          query_ = new global::Garrimex.Asyncapi.Messages.Logout();
        }
        Query.MergeFrom(other.Query);
      }
      if (other.error_ != null) {
        if (error_ == null) {
          error_ = new global::Garrimex.Asyncapi.Messages.Error();
        }
        Error.MergeFrom(other.Error);
      }
      if (other.result_ != null) {
        if (result_ == null) {
          result_ = new global::Garrimex.Asyncapi.Messages.Empty();
        }
        Result.MergeFrom(other.Result);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(Google.Protobuf.CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, or at the end of the enclosing length-limited
      // section, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any other tag is skipped, including a known field number arriving with a different
            // wire type. This class has no store for unknown fields, so such data is dropped and
            // does not reappear when the message is re-encoded.
            input.SkipLastField();
            break;
          case 10: {
            if (query_ == null) {
              query_ = new global::Garrimex.Asyncapi.Messages.Logout();
            }
            // ReadMessage reads a length prefix and merges that many bytes into the existing
            // instance. If field 1 appears twice on the wire, the two occurrences combine rather
            // than the later one replacing the earlier.
            input.ReadMessage(query_);
            break;
          }
          case 18: {
            if (error_ == null) {
              error_ = new global::Garrimex.Asyncapi.Messages.Error();
            }
            input.ReadMessage(error_);
            break;
          }
          case 26: {
            if (result_ == null) {
              result_ = new global::Garrimex.Asyncapi.Messages.Empty();
            }
            input.ReadMessage(result_);
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Same envelope as LogoutResult, but Query holds a SetVariable request and Result holds an Empty
  /// message.
  /// </summary>
  public sealed class SetUserVariableResult : Google.Protobuf.IMessage<SetUserVariableResult> {
    private static readonly Google.Protobuf.MessageParser<SetUserVariableResult> _parser = new Google.Protobuf.MessageParser<SetUserVariableResult>(() => new SetUserVariableResult());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static Google.Protobuf.MessageParser<SetUserVariableResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
      // Position 82 in the file descriptor's message list; it must stay in step with the schema's
      // order.
      get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[82]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SetUserVariableResult() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SetUserVariableResult(SetUserVariableResult other) : this() {
      // Deep-copies all three submessages, exactly as in LogoutResult.
      Query = other.query_ != null ? other.Query.Clone() : null;
      Error = other.error_ != null ? other.Error.Clone() : null;
      Result = other.result_ != null ? other.Result.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SetUserVariableResult Clone() {
      return new SetUserVariableResult(this);
    }

    /// <summary>Field number for the "Query" field.</summary>
    public const int QueryFieldNumber = 1;
    private global::Garrimex.Asyncapi.Messages.SetVariable query_;
    /// <summary>
    /// the request that generated this response
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.SetVariable Query {
      get { return query_; }
      set {
        // The SetVariable reference is shared with the caller, not copied.
        query_ = value;
      }
    }

    /// <summary>Field number for the "Error" field.</summary>
    public const int ErrorFieldNumber = 2;
    private global::Garrimex.Asyncapi.Messages.Error error_;
    /// <summary>
    /// error encountered while executing the request
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.Error Error {
      get { return error_; }
      set {
        error_ = value;
      }
    }

    /// <summary>Field number for the "Result" field.</summary>
    public const int ResultFieldNumber = 3;
    private global::Garrimex.Asyncapi.Messages.Empty result_;
    /// <summary>
    /// result of the saving
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.Empty Result {
      get { return result_; }
      set {
        result_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as SetUserVariableResult);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SetUserVariableResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Compares field by field, with null-safe comparison of each submessage.
      if (!object.Equals(Query, other.Query)) return false;
      if (!object.Equals(Error, other.Error)) return false;
      if (!object.Equals(Result, other.Result)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Hash contributions come only from present fields, which keeps the hash consistent with
      // Equals.
      if (query_ != null) hash ^= Query.GetHashCode();
      if (error_ != null) hash ^= Error.GetHashCode();
      if (result_ != null) hash ^= Result.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(Google.Protobuf.CodedOutputStream output) {
      if (query_ != null) {
        // Tags 10, 18 and 26 are written in field-number order, each followed by a length-prefixed
        // submessage. CalculateSize counts the same three pieces.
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (query_ != null) {
        // Counts one tag byte plus the length-prefixed size of the SetVariable body.
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(Query);
      }
      if (error_ != null) {
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(Error);
      }
      if (result_ != null) {
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(Result);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SetUserVariableResult other) {
      // A null source leaves this message unchanged.
      if (other == null) {
        return;
      }
      if (other.query_ != null) {
        if (query_ == null) {
          // Creates an empty SetVariable before merging, so merging into a message with no Query
          // still produces a Query.
          query_ = new global::Garrimex.Asyncapi.Messages.SetVariable();
        }
        Query.MergeFrom(other.Query);
      }
      if (other.error_ != null) {
        if (error_ == null) {
          error_ = new global::Garrimex.Asyncapi.Messages.Error();
        }
        Error.MergeFrom(other.Error);
      }
      if (other.result_ != null) {
        if (result_ == null) {
          result_ = new global::Garrimex.Asyncapi.Messages.Empty();
        }
        Result.MergeFrom(other.Result);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(Google.Protobuf.CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Tags other than 10, 18 and 26 are skipped and not kept.
            input.SkipLastField();
            break;
          case 10: {
            if (query_ == null) {
              query_ = new global::Garrimex.Asyncapi.Messages.SetVariable();
            }
            // A repeated field 1 merges into the same SetVariable instance.
            input.ReadMessage(query_);
            break;
          }
          case 18: {
            if (error_ == null) {
              error_ = new global::Garrimex.Asyncapi.Messages.Error();
            }
            input.ReadMessage(error_);
            break;
          }
          case 26: {
            if (result_ == null) {
              result_ = new global::Garrimex.Asyncapi.Messages.Empty();
            }
            input.ReadMessage(result_);
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Echoes a GetVariable request and returns the stored data in field 3 as a ByteArray message.
  /// Decoding treats field 3 like the other two fields: as a length-delimited submessage, not as
  /// raw bytes.
  /// </summary>
  public sealed class GetUserVariableResult : Google.Protobuf.IMessage<GetUserVariableResult> {
    private static readonly Google.Protobuf.MessageParser<GetUserVariableResult> _parser = new Google.Protobuf.MessageParser<GetUserVariableResult>(() => new GetUserVariableResult());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static Google.Protobuf.MessageParser<GetUserVariableResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
      // Position 83 in the file descriptor's message list.
      get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[83]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public GetUserVariableResult() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public GetUserVariableResult(GetUserVariableResult other) : this() {
      // Clones the GetVariable, Error and ByteArray submessages, so the copy has no shared
      // references with the source.
      Query = other.query_ != null ? other.Query.Clone() : null;
      Error = other.error_ != null ? other.Error.Clone() : null;
      Result = other.result_ != null ? other.Result.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public GetUserVariableResult Clone() {
      return new GetUserVariableResult(this);
    }

    /// <summary>Field number for the "Query" field.</summary>
    public const int QueryFieldNumber = 1;
    private global::Garrimex.Asyncapi.Messages.GetVariable query_;
    /// <summary>
    /// the request that generated this response
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.GetVariable Query {
      get { return query_; }
      set {
        query_ = value;
      }
    }

    /// <summary>Field number for the "Error" field.</summary>
    public const int ErrorFieldNumber = 2;
    private global::Garrimex.Asyncapi.Messages.Error error_;
    /// <summary>
    /// error encountered while executing the request
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.Error Error {
      get { return error_; }
      set {
        error_ = value;
      }
    }

    /// <summary>Field number for the "Result" field.</summary>
    public const int ResultFieldNumber = 3;
    /// <summary>
    /// Null and present-but-empty are different states. An empty ByteArray still encodes tag 26
    /// followed by a zero length, which CalculateSize counts as 1 + 1 = 2 bytes. A null field
    /// encodes nothing.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.ByteArray result_;
    /// <summary>
    /// results from the saved data
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.ByteArray Result {
      get { return result_; }
      set {
        // Shares the caller's ByteArray instance, so later changes to that instance show through
        // this message.
        result_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as GetUserVariableResult);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(GetUserVariableResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // A null Result on one side and an empty ByteArray on the other compare as unequal, because
      // object.Equals sees null against an instance.
      if (!object.Equals(Query, other.Query)) return false;
      if (!object.Equals(Error, other.Error)) return false;
      if (!object.Equals(Result, other.Result)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Uses the same XOR scheme as the other result types; only non-null fields contribute.
      if (query_ != null) hash ^= Query.GetHashCode();
      if (error_ != null) hash ^= Error.GetHashCode();
      if (result_ != null) hash ^= Result.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(Google.Protobuf.CodedOutputStream output) {
      if (query_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(Query);
      }
      if (error_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(Error);
      }
      if (result_ != null) {
        // Written last, after Query and Error, as tag 26 followed by the ByteArray's length and
        // bytes.
        output.WriteRawTag(26);
        output.WriteMessage(Result);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (query_ != null) {
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(Query);
      }
      if (error_ != null) {
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(Error);
      }
      if (result_ != null) {
        // ComputeMessageSize includes the ByteArray's own length prefix, so a large payload can
        // need several prefix bytes on top of the single tag byte.
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(Result);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(GetUserVariableResult other) {
      if (other == null) {
        return;
      }
      if (other.query_ != null) {
        if (query_ == null) {
          query_ = new global::Garrimex.Asyncapi.Messages.GetVariable();
        }
        Query.MergeFrom(other.Query);
      }
      if (other.error_ != null) {
        if (error_ == null) {
          error_ = new global::Garrimex.Asyncapi.Messages.Error();
        }
        Error.MergeFrom(other.Error);
      }
      if (other.result_ != null) {
        // Merging with an existing ByteArray goes through ByteArray.MergeFrom, so the result of a
        // merge depends on that type's rules.
        if (result_ == null) {
          result_ = new global::Garrimex.Asyncapi.Messages.ByteArray();
        }
        Result.MergeFrom(other.Result);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(Google.Protobuf.CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unrecognised fields are consumed and discarded, so newer senders can add fields
            // without breaking this reader.
            input.SkipLastField();
            break;
          case 10: {
            if (query_ == null) {
              query_ = new global::Garrimex.Asyncapi.Messages.GetVariable();
            }
            input.ReadMessage(query_);
            break;
          }
          case 18: {
            if (error_ == null) {
              error_ = new global::Garrimex.Asyncapi.Messages.Error();
            }
            input.ReadMessage(error_);
            break;
          }
          case 26: {
            if (result_ == null) {
              result_ = new global::Garrimex.Asyncapi.Messages.ByteArray();
            }
            // A second field 3 on the wire merges into the ByteArray already read.
            input.ReadMessage(result_);
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Request to create a tresor, with two strings and a bool. Each field that holds its default
  /// value ("" or false) is treated as unset: it is never written, never hashed and never merged.
  /// </summary>
  public sealed class CreateTresor : Google.Protobuf.IMessage<CreateTresor> {
    private static readonly Google.Protobuf.MessageParser<CreateTresor> _parser = new Google.Protobuf.MessageParser<CreateTresor>(() => new CreateTresor());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static Google.Protobuf.MessageParser<CreateTresor> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
      // Position 84 in the file descriptor's message list.
      get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[84]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CreateTresor() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CreateTresor(CreateTresor other) : this() {
      // Plain field copies are enough here, because strings are immutable and bool is a value
      // type.
      name_ = other.name_;
      dataCenterId_ = other.dataCenterId_;
      isDrm_ = other.isDrm_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CreateTresor Clone() {
      return new CreateTresor(this);
    }

    /// <summary>Field number for the "Name" field.</summary>
    public const int NameFieldNumber = 1;
    /// <summary>
    /// Starts as "" and the setter rejects null, so Name is never null and the Length checks
    /// elsewhere cannot throw.
    /// </summary>
    private string name_ = "";
    /// <summary>
    /// name of the new tresor
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Name {
      get { return name_; }
      set {
        // CheckNotNull throws ArgumentNullException when value is null. To clear the field, assign
        // "" instead.
        name_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "DataCenterId" field.</summary>
    public const int DataCenterIdFieldNumber = 2;
    private string dataCenterId_ = "";
    /// <summary>
    /// id of the data center
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string DataCenterId {
      get { return dataCenterId_; }
      set {
        // The same null guard applies, so DataCenterId also starts as "" and can never become
        // null.
        dataCenterId_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "IsDrm" field.</summary>
    public const int IsDrmFieldNumber = 3;
    /// <summary>
    /// Defaults to false, which is also the value treated as absent on the wire.
    /// </summary>
    private bool isDrm_;
    /// <summary>
    /// is it a DRM tresor?
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsDrm {
      get { return isDrm_; }
      set {
        isDrm_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as CreateTresor);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(CreateTresor other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // The != operator on C# strings compares values ordinally, so the comparison is
      // case-sensitive and culture-independent.
      if (Name != other.Name) return false;
      if (DataCenterId != other.DataCenterId) return false;
      if (IsDrm != other.IsDrm) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Fields at their default are skipped, so an unset field and one explicitly set to "" or
      // false hash the same way, which matches Equals.
      if (Name.Length != 0) hash ^= Name.GetHashCode();
      if (DataCenterId.Length != 0) hash ^= DataCenterId.GetHashCode();
      if (IsDrm != false) hash ^= IsDrm.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(Google.Protobuf.CodedOutputStream output) {
      if (Name.Length != 0) {
        // Tag 10 = (1 << 3) | 2 marks a length-delimited field. WriteString writes the UTF-8 byte
        // length and then the bytes.
        output.WriteRawTag(10);
        output.WriteString(Name);
      }
      if (DataCenterId.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(DataCenterId);
      }
      if (IsDrm != false) {
        // Tag 24 = (3 << 3) | 0: field 3 uses wire type 0 (varint), unlike the length-delimited
        // tags 10 and 18. The value true is written as the single byte 1.
        output.WriteRawTag(24);
        output.WriteBool(IsDrm);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Name.Length != 0) {
        // ComputeStringSize adds the length prefix to the UTF-8 byte count, not the char count. A
        // Name of "ab" adds 1 + 1 + 2 = 4 bytes, and a character outside ASCII takes more than one
        // byte.
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeStringSize(Name);
      }
      if (DataCenterId.Length != 0) {
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeStringSize(DataCenterId);
      }
      if (IsDrm != false) {
        // One tag byte plus one varint byte holding true. The value false never reaches this line.
        size += 1 + 1;
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(CreateTresor other) {
      if (other == null) {
        return;
      }
      // Only values that differ from the default are copied, so a merge can set Name, DataCenterId
      // or IsDrm but can never reset them to "" or false.
      if (other.Name.Length != 0) {
        Name = other.Name;
      }
      if (other.DataCenterId.Length != 0) {
        DataCenterId = other.DataCenterId;
      }
      if (other.IsDrm != false) {
        IsDrm = other.IsDrm;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(Google.Protobuf.CodedInputStream input) {
      uint tag;
      // Reads tags until the input is exhausted; fields may arrive in any order.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            // For a scalar field that repeats on the wire, the last occurrence wins. The
            // submessage fields in the result classes behave differently: their occurrences merge.
            Name = input.ReadString();
            break;
          }
          case 18: {
            DataCenterId = input.ReadString();
            break;
          }
          case 24: {
            // Reads a varint; any nonzero value becomes true.
            IsDrm = input.ReadBool();
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Echoes the CreateTresor request and returns the new tresor's TresorId in field 3.
  /// </summary>
  public sealed class CreateTresorResult : Google.Protobuf.IMessage<CreateTresorResult> {
    private static readonly Google.Protobuf.MessageParser<CreateTresorResult> _parser = new Google.Protobuf.MessageParser<CreateTresorResult>(() => new CreateTresorResult());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static Google.Protobuf.MessageParser<CreateTresorResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
      // Position 86, while CreateTresor uses 84, so the descriptor positions in this file are not
      // consecutive. Each one must match the schema's order independently.
      get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[86]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CreateTresorResult() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CreateTresorResult(CreateTresorResult other) : this() {
      // Cloning Query deep-copies the embedded CreateTresor through its own Clone, including its
      // strings and flag.
      Query = other.query_ != null ? other.Query.Clone() : null;
      Error = other.error_ != null ? other.Error.Clone() : null;
      Result = other.result_ != null ? other.Result.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CreateTresorResult Clone() {
      return new CreateTresorResult(this);
    }

    /// <summary>Field number for the "Query" field.</summary>
    public const int QueryFieldNumber = 1;
    private global::Garrimex.Asyncapi.Messages.CreateTresor query_;
    /// <summary>
    /// request that generated this response
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.CreateTresor Query {
      get { return query_; }
      set {
        // Stores the caller's CreateTresor reference, so changing that request afterwards also
        // changes what this response holds.
        query_ = value;
      }
    }

    /// <summary>Field number for the "Error" field.</summary>
    public const int ErrorFieldNumber = 2;
    private global::Garrimex.Asyncapi.Messages.Error error_;
    /// <summary>
    /// error encountered while executing the request
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.Error Error {
      get { return error_; }
      set {
        error_ = value;
      }
    }

    /// <summary>Field number for the "Result" field.</summary>
    public const int ResultFieldNumber = 3;
    private global::Garrimex.Asyncapi.Messages.TresorId result_;
    /// <summary>
    /// tresor id of the created tresor
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.TresorId Result {
      get { return result_; }
      set {
        result_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as CreateTresorResult);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(CreateTresorResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Query equality falls through to CreateTresor.Equals, which compares Name, DataCenterId and
      // IsDrm by value.
      if (!object.Equals(Query, other.Query)) return false;
      if (!object.Equals(Error, other.Error)) return false;
      if (!object.Equals(Result, other.Result)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Present submessages contribute their own hashes, so two responses holding equal requests
      // and ids hash alike.
      if (query_ != null) hash ^= Query.GetHashCode();
      if (error_ != null) hash ^= Error.GetHashCode();
      if (result_ != null) hash ^= Result.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(Google.Protobuf.CodedOutputStream output) {
      // An embedded CreateTresor whose fields are all at their defaults is still written, as tag
      // 10 with a zero length, because only null suppresses the field.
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // Size of an embedded CreateTresor with Name "ab" and no other fields set: its body is 4
      // bytes, so this adds 1 + 1 + 4 = 6.
      if (query_ != null) {
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(Query);
      }
      if (error_ != null) {
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(Error);
      }
      if (result_ != null) {
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(Result);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(CreateTresorResult other) {
      if (other == null) {
        return;
      }
      if (other.query_ != null) {
        if (query_ == null) {
          // When this side has no Query, a new CreateTresor is created and then takes only the
          // source's non-default values, following CreateTresor.MergeFrom.
          query_ = new global::Garrimex.Asyncapi.Messages.CreateTresor();
        }
        Query.MergeFrom(other.Query);
      }
      if (other.error_ != null) {
        if (error_ == null) {
          error_ = new global::Garrimex.Asyncapi.Messages.Error();
        }
        Error.MergeFrom(other.Error);
      }
      if (other.result_ != null) {
        if (result_ == null) {
          // The TresorId is combined through its own MergeFrom, so an id already present here is
          // merged with the source's, not replaced outright.
          result_ = new global::Garrimex.Asyncapi.Messages.TresorId();
        }
        Result.MergeFrom(other.Result);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(Google.Protobuf.CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Tags other than 10, 18 and 26 are consumed and dropped.
            input.SkipLastField();
            break;
          case 10: {
            if (query_ == null) {
              query_ = new global::Garrimex.Asyncapi.Messages.CreateTresor();
            }
            // The embedded request is decoded through CreateTresor's reader, so within it the last
            // Name or DataCenterId on the wire wins.
            input.ReadMessage(query_);
            break;
          }
          case 18: {
            if (error_ == null) {
              error_ = new global::Garrimex.Asyncapi.Messages.Error();
            }
            input.ReadMessage(error_);
            break;
          }
          case 26: {
            if (result_ == null) {
              // A second field 3 on the wire merges into the existing TresorId instead of starting
              // a new one.
              result_ = new global::Garrimex.Asyncapi.Messages.TresorId();
            }
            input.ReadMessage(result_);
            break;
          }
        }
      }
    }
  }

}
