/*
 * Defines five protocol buffer message classes that read and write the standard binary wire
 * format. QueryId carries one unsigned 64-bit number and Platform carries one OS enum value.
 * TestServerRestartResult, TestServerGenerateQueryIdResult and TestGetPlatformResult each hold a
 * query, an error and a result sub-message under field numbers 1, 2 and 3. Decoding runs from a
 * static Parser, which creates an empty instance, into MergeFrom(CodedInputStream), which fills
 * fields tag by tag; encoding runs through WriteTo, whose byte count CalculateSize must match
 * exactly. Fields at their default value (null, zero or Unknown) count as absent everywhere: they
 * are not written, hashed or merged.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Garrimex.Asyncapi.Messages {
#region Messages
public sealed partial class TestServerRestartResult : pb::IMessage<TestServerRestartResult> {
  /// <summary>
  /// Shared factory behind Parser; every parse starts from a fresh instance made by the lambda, so
  /// nothing carries over from one parsed message to the next.
  /// </summary>
  private static readonly pb::MessageParser<TestServerRestartResult> _parser = new pb::MessageParser<TestServerRestartResult>(() => new TestServerRestartResult());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<TestServerRestartResult> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 250 picks this type's descriptor by its position among the schema's messages. It must
    // match that order, or reflection and the JSON text from ToString would use another type's
    // fields.
    get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[250]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    // Interface view of the same static descriptor, so code that holds only an IMessage can still
    // reach the schema.
    get { return Descriptor; }
  }

  /// <summary>
  /// Partial hook run by every constructor, including the copy constructor through this(); with no
  /// implementing declaration the call does nothing.
  /// </summary>
  partial void OnConstruction();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public TestServerRestartResult() {
    OnConstruction();
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public TestServerRestartResult(TestServerRestartResult other) : this() {
    // Each present sub-message is copied through its own Clone rather than assigned by reference,
    // while a null field stays null in the copy.
    Query = other.query_ != null ? other.Query.Clone() : null;
    Error = other.error_ != null ? other.Error.Clone() : null;
    Result = other.result_ != null ? other.Result.Clone() : null;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public TestServerRestartResult Clone() {
    return new TestServerRestartResult(this);
  }

  /// <summary>Field number for the "query" field.</summary>
  public const int QueryFieldNumber = 1;
  /// <summary>
  /// Sub-message fields use null to mean absent; every method below tests the backing field for
  /// null before using the property.
  /// </summary>
  private global::Garrimex.Asyncapi.Messages.ZenlavoConfig query_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::Garrimex.Asyncapi.Messages.ZenlavoConfig Query {
    get { return query_; }
    set {
      query_ = value;
    }
  }

  /// <summary>Field number for the "error" field.</summary>
  public const int ErrorFieldNumber = 2;
  private global::Garrimex.Asyncapi.Messages.Error error_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::Garrimex.Asyncapi.Messages.Error Error {
    get { return error_; }
    set {
      error_ = value;
    }
  }

  /// <summary>Field number for the "result" field.</summary>
  public const int ResultFieldNumber = 3;
  private global::Garrimex.Asyncapi.Messages.Empty result_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::Garrimex.Asyncapi.Messages.Empty Result {
    get { return result_; }
    set {
      result_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    // The as cast turns null or an object of any other type into null, which the typed overload
    // then rejects.
    return Equals(other as TestServerRestartResult);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(TestServerRestartResult other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // object.Equals treats two nulls as equal and one null as unequal before calling the
    // sub-message's Equals, so an absent field never equals a present but empty one.
    if (!object.Equals(Query, other.Query)) return false;
    if (!object.Equals(Error, other.Error)) return false;
    if (!object.Equals(Result, other.Result)) return false;
    return true;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Starts at 1 and XORs in the hash of each present field, so a message with all three fields
    // null hashes to 1.
    int hash = 1;
    if (query_ != null) hash ^= Query.GetHashCode();
    if (error_ != null) hash ^= Error.GetHashCode();
    if (result_ != null) hash ^= Result.GetHashCode();
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    // Produces JSON text for logging and debugging through the library's diagnostic formatter,
    // which walks the fields via the descriptor.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // Fields are written in field-number order. Each tag is the field number shifted left three
    // bits plus wire type 2 (length-delimited): (1<<3)|2 = 10, (2<<3)|2 = 18, (3<<3)|2 = 26.
    // WriteMessage writes the body's length before the body.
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
    // Must agree byte for byte with WriteTo. The 1 counts the tag, which takes one varint byte
    // because 10, 18 and 26 are all below 128. ComputeMessageSize adds the length prefix and the
    // body, so a sub-message with a 0-byte body costs 1 + 1 = 2 bytes.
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

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(TestServerRestartResult other) {
    // A null source leaves this message unchanged instead of throwing.
    if (other == null) {
      return;
    }
    // A present sub-message is merged into the existing one, with an empty target created first if
    // needed, rather than replacing the reference. A field absent in other keeps this message's
    // current value.
    if (other.query_ != null) {
      if (query_ == null) {
        query_ = new global::Garrimex.Asyncapi.Messages.ZenlavoConfig();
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
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of the input, or at the end of the enclosing length-limited
    // message, and that ends the loop.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        // Unknown field numbers, and known numbers with an unexpected wire type, are skipped.
        // Input from a schema with extra fields still parses, but those fields are dropped and
        // never written back out.
        default:
          input.SkipLastField();
          break;
        // If field 1 appears more than once, ReadMessage merges each occurrence into the same
        // instance instead of starting over.
        case 10: {
          if (query_ == null) {
            query_ = new global::Garrimex.Asyncapi.Messages.ZenlavoConfig();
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
            result_ = new global::Garrimex.Asyncapi.Messages.Empty();
          }
          input.ReadMessage(result_);
          break;
        }
      }
    }
  }

}

public sealed partial class QueryId : pb::IMessage<QueryId> {
  private static readonly pb::MessageParser<QueryId> _parser = new pb::MessageParser<QueryId>(() => new QueryId());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<QueryId> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Position 251, directly after TestServerRestartResult's 250; the same ordering rule applies.
    get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[251]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  partial void OnConstruction();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public QueryId() {
    OnConstruction();
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public QueryId(QueryId other) : this() {
    // The only field is a ulong, so assigning it copies the message completely.
    queryId_ = other.queryId_;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public QueryId Clone() {
    return new QueryId(this);
  }

  /// <summary>Field number for the "queryId" field.</summary>
  public const int QueryId_FieldNumber = 1;
  /// <summary>
  /// Zero doubles as unset: there is no separate presence flag, so an id of 0 cannot be told apart
  /// from one never assigned.
  /// </summary>
  private ulong queryId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ulong QueryId_ {
    get { return queryId_; }
    set {
      queryId_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as QueryId);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(QueryId other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Compares the raw numbers, so two instances holding 0 are equal whether or not either value
    // was ever assigned.
    if (QueryId_ != other.QueryId_) return false;
    return true;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    // Skipping zero keeps a default instance's hash at 1, matching zero being absent on the wire.
    if (QueryId_ != 0UL) hash ^= QueryId_.GetHashCode();
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // Tag 8 is (1<<3)|0, field 1 with varint wire type. A zero id writes nothing, so a default
    // QueryId encodes to 0 bytes.
    if (QueryId_ != 0UL) {
      output.WriteRawTag(8);
      output.WriteUInt64(QueryId_);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (QueryId_ != 0UL) {
      // ComputeUInt64Size returns the varint length at 7 value bits per byte. 300 needs 2 bytes,
      // so the field totals 1 + 2 = 3; the largest ulong needs 10, for 11 in all.
      size += 1 + pb::CodedOutputStream.ComputeUInt64Size(QueryId_);
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(QueryId other) {
    if (other == null) {
      return;
    }
    // Only a non-zero source value overwrites: merging a QueryId of 0 into one holding 5 leaves 5,
    // because 0 counts as absent.
    if (other.QueryId_ != 0UL) {
      QueryId_ = other.QueryId_;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          input.SkipLastField();
          break;
        case 8: {
          // A repeated field 1 on the wire just overwrites, so the last value read wins.
          QueryId_ = input.ReadUInt64();
          break;
        }
      }
    }
  }

}

public sealed partial class TestServerGenerateQueryIdResult : pb::IMessage<TestServerGenerateQueryIdResult> {
  private static readonly pb::MessageParser<TestServerGenerateQueryIdResult> _parser = new pb::MessageParser<TestServerGenerateQueryIdResult>(() => new TestServerGenerateQueryIdResult());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<TestServerGenerateQueryIdResult> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Position 252. In this wrapper Query is an Empty and Result is a QueryId, whereas
    // TestServerRestartResult holds a ZenlavoConfig query and an Empty result.
    get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[252]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  partial void OnConstruction();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public TestServerGenerateQueryIdResult() {
    OnConstruction();
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public TestServerGenerateQueryIdResult(TestServerGenerateQueryIdResult other) : this() {
    // Result is a QueryId, whose Clone copies the id into a new instance; Query and Error go
    // through their own Clone.
    Query = other.query_ != null ? other.Query.Clone() : null;
    Error = other.error_ != null ? other.Error.Clone() : null;
    Result = other.result_ != null ? other.Result.Clone() : null;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public TestServerGenerateQueryIdResult Clone() {
    return new TestServerGenerateQueryIdResult(this);
  }

  /// <summary>Field number for the "query" field.</summary>
  public const int QueryFieldNumber = 1;
  private global::Garrimex.Asyncapi.Messages.Empty query_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::Garrimex.Asyncapi.Messages.Empty Query {
    get { return query_; }
    set {
      query_ = value;
    }
  }

  /// <summary>Field number for the "error" field.</summary>
  public const int ErrorFieldNumber = 2;
  private global::Garrimex.Asyncapi.Messages.Error error_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::Garrimex.Asyncapi.Messages.Error Error {
    get { return error_; }
    set {
      error_ = value;
    }
  }

  /// <summary>Field number for the "result" field.</summary>
  public const int ResultFieldNumber = 3;
  /// <summary>
  /// A null result and a QueryId whose id is 0 are different states here, because this wrapper
  /// tests the reference while QueryId tests the number.
  /// </summary>
  private global::Garrimex.Asyncapi.Messages.QueryId result_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::Garrimex.Asyncapi.Messages.QueryId Result {
    get { return result_; }
    set {
      result_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as TestServerGenerateQueryIdResult);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(TestServerGenerateQueryIdResult other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (!object.Equals(Query, other.Query)) return false;
    if (!object.Equals(Error, other.Error)) return false;
    // Result equality falls to QueryId.Equals, which compares only the id.
    if (!object.Equals(Result, other.Result)) return false;
    return true;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    if (query_ != null) hash ^= Query.GetHashCode();
    if (error_ != null) hash ^= Error.GetHashCode();
    if (result_ != null) hash ^= Result.GetHashCode();
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    if (query_ != null) {
      output.WriteRawTag(10);
      output.WriteMessage(Query);
    }
    if (error_ != null) {
      output.WriteRawTag(18);
      output.WriteMessage(Error);
    }
    // A present QueryId with id 0 still writes tag 26 and a length byte of 0, two bytes in all,
    // because presence depends on the reference and not on the id.
    if (result_ != null) {
      output.WriteRawTag(26);
      output.WriteMessage(Result);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (query_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Query);
    }
    if (error_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Error);
    }
    if (result_ != null) {
      // For a Result holding id 300, ComputeMessageSize counts the 3 inner bytes plus one length
      // byte, so this field adds 1 + 1 + 3 = 5 bytes.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Result);
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(TestServerGenerateQueryIdResult other) {
    if (other == null) {
      return;
    }
    if (other.query_ != null) {
      if (query_ == null) {
        query_ = new global::Garrimex.Asyncapi.Messages.Empty();
      }
      Query.MergeFrom(other.Query);
    }
    if (other.error_ != null) {
      if (error_ == null) {
        error_ = new global::Garrimex.Asyncapi.Messages.Error();
      }
      Error.MergeFrom(other.Error);
    }
    // Merging reaches QueryId.MergeFrom, so an incoming id of 0 does not clear an id already held.
    if (other.result_ != null) {
      if (result_ == null) {
        result_ = new global::Garrimex.Asyncapi.Messages.QueryId();
      }
      Result.MergeFrom(other.Result);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          input.SkipLastField();
          break;
        case 10: {
          if (query_ == null) {
            query_ = new global::Garrimex.Asyncapi.Messages.Empty();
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
        // Reading field 3 into an existing QueryId merges. The inner loop assigns each id it
        // reads, so the last one read wins.
        case 26: {
          if (result_ == null) {
            result_ = new global::Garrimex.Asyncapi.Messages.QueryId();
          }
          input.ReadMessage(result_);
          break;
        }
      }
    }
  }

}

public sealed partial class Platform : pb::IMessage<Platform> {
  private static readonly pb::MessageParser<Platform> _parser = new pb::MessageParser<Platform>(() => new Platform());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<Platform> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Position 253; the same ordering rule applies.
    get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[253]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  partial void OnConstruction();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public Platform() {
    OnConstruction();
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public Platform(Platform other) : this() {
    // The enum is a value type, so assigning it copies the message completely.
    os_ = other.os_;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public Platform Clone() {
    return new Platform(this);
  }

  /// <summary>Field number for the "os" field.</summary>
  public const int OsFieldNumber = 1;
  /// <summary>
  /// Starts at Unknown, the 0 member, which the wire format treats as the unset value.
  /// </summary>
  private global::Garrimex.Asyncapi.Messages.Platform.Types.OS os_ = global::Garrimex.Asyncapi.Messages.Platform.Types.OS.Unknown;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::Garrimex.Asyncapi.Messages.Platform.Types.OS Os {
    get { return os_; }
    set {
      os_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as Platform);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(Platform other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (Os != other.Os) return false;
    return true;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    // Unknown counts as absent, as zero does for QueryId, so it leaves the hash at 1.
    if (Os != global::Garrimex.Asyncapi.Messages.Platform.Types.OS.Unknown) hash ^= Os.GetHashCode();
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // Tag 8 is field 1 with varint wire type. An Unknown OS writes nothing, so a Platform with no
    // OS set encodes to 0 bytes.
    if (Os != global::Garrimex.Asyncapi.Messages.Platform.Types.OS.Unknown) {
      output.WriteRawTag(8);
      output.WriteEnum((int) Os);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (Os != global::Garrimex.Asyncapi.Messages.Platform.Types.OS.Unknown) {
      // The enum is written as an int32 varint. Any member from Windows (1) to Other (6) takes one
      // byte, so a set OS costs 1 + 1 = 2 bytes.
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Os);
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(Platform other) {
    if (other == null) {
      return;
    }
    // Unknown in the source never overwrites a known OS, so a merge cannot reset the OS back to
    // Unknown.
    if (other.Os != global::Garrimex.Asyncapi.Messages.Platform.Types.OS.Unknown) {
      Os = other.Os;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          input.SkipLastField();
          break;
        case 8: {
          // The number is cast without a range check. A value outside 0 to 6 read from the wire is
          // kept as that raw number in os_, and WriteTo writes it back out unchanged.
          os_ = (global::Garrimex.Asyncapi.Messages.Platform.Types.OS) input.ReadEnum();
          break;
        }
      }
    }
  }

  #region Nested types
  /// <summary>Container for nested types declared in the Platform message type.</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static partial class Types {
    /// <summary>
    /// The member values are the wire numbers. The OriginalName attributes keep the schema's
    /// spellings, such as macOS and iOS, for reflection and JSON, where they differ from the C#
    /// names.
    /// </summary>
    public enum OS {
      [pbr::OriginalName("Unknown")] Unknown = 0,
      [pbr::OriginalName("Windows")] Windows = 1,
      [pbr::OriginalName("Linux")] Linux = 2,
      [pbr::OriginalName("Android")] Android = 3,
      [pbr::OriginalName("macOS")] MacOs = 4,
      [pbr::OriginalName("iOS")] IOs = 5,
      [pbr::OriginalName("Other")] Other = 6,
    }
  }
  #endregion

}

public sealed partial class TestGetPlatformResult : pb::IMessage<TestGetPlatformResult> {
  private static readonly pb::MessageParser<TestGetPlatformResult> _parser = new pb::MessageParser<TestGetPlatformResult>(() => new TestGetPlatformResult());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<TestGetPlatformResult> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Position 254, the last of the five in this file; the same ordering rule applies.
    get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[254]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  partial void OnConstruction();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public TestGetPlatformResult() {
    OnConstruction();
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public TestGetPlatformResult(TestGetPlatformResult other) : this() {
    // Each present sub-message is copied through its Clone; Platform's Clone copies the OS into a
    // new instance.
    Query = other.query_ != null ? other.Query.Clone() : null;
    Error = other.error_ != null ? other.Error.Clone() : null;
    Result = other.result_ != null ? other.Result.Clone() : null;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public TestGetPlatformResult Clone() {
    return new TestGetPlatformResult(this);
  }

  /// <summary>Field number for the "query" field.</summary>
  public const int QueryFieldNumber = 1;
  private global::Garrimex.Asyncapi.Messages.Empty query_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::Garrimex.Asyncapi.Messages.Empty Query {
    get { return query_; }
    set {
      query_ = value;
    }
  }

  /// <summary>Field number for the "error" field.</summary>
  public const int ErrorFieldNumber = 2;
  private global::Garrimex.Asyncapi.Messages.Error error_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::Garrimex.Asyncapi.Messages.Error Error {
    get { return error_; }
    set {
      error_ = value;
    }
  }

  /// <summary>Field number for the "result" field.</summary>
  public const int ResultFieldNumber = 3;
  /// <summary>
  /// A null Result differs from a Platform whose OS is Unknown: the first writes nothing, while the
  /// second writes tag 26 and a zero length, 2 bytes.
  /// </summary>
  private global::Garrimex.Asyncapi.Messages.Platform result_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::Garrimex.Asyncapi.Messages.Platform Result {
    get { return result_; }
    set {
      result_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as TestGetPlatformResult);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(TestGetPlatformResult other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (!object.Equals(Query, other.Query)) return false;
    if (!object.Equals(Error, other.Error)) return false;
    // Result equality falls to Platform.Equals, which compares only the OS.
    if (!object.Equals(Result, other.Result)) return false;
    return true;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    if (query_ != null) hash ^= Query.GetHashCode();
    if (error_ != null) hash ^= Error.GetHashCode();
    if (result_ != null) hash ^= Result.GetHashCode();
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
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
      // WriteMessage puts the Platform body's length first. For OS Linux the body is 2 bytes (tag
      // 8, value 2), so this field writes the bytes 26, 2, 8, 2.
      output.WriteMessage(Result);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (query_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Query);
    }
    if (error_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Error);
    }
    if (result_ != null) {
      // Matches those four bytes for a Linux result: 1 tag byte, plus ComputeMessageSize's 1
      // length byte and 2 body bytes.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Result);
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(TestGetPlatformResult other) {
    if (other == null) {
      return;
    }
    if (other.query_ != null) {
      if (query_ == null) {
        query_ = new global::Garrimex.Asyncapi.Messages.Empty();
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
        result_ = new global::Garrimex.Asyncapi.Messages.Platform();
      }
      // Delegates to Platform.MergeFrom, so an incoming Unknown OS keeps whatever OS is already
      // present.
      Result.MergeFrom(other.Result);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          input.SkipLastField();
          break;
        case 10: {
          if (query_ == null) {
            query_ = new global::Garrimex.Asyncapi.Messages.Empty();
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
            // Field 3 creates a Platform the first time it is seen and later occurrences merge
            // into it. The inner reader assigns each OS it finds, including Unknown if encoded, so
            // the last one read wins.
            result_ = new global::Garrimex.Asyncapi.Messages.Platform();
          }
          input.ReadMessage(result_);
          break;
        }
      }
    }
  }

}

#endregion

}

#endregion Designer generated code
