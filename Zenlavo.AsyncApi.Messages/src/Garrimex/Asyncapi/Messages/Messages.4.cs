/*
 * Defines five protobuf message classes. Three of them are result envelopes that each hold a query
 * submessage, an Error and a result submessage. InitLiveLinkFromLocal carries a list of path
 * strings and a boolean flag, and PathElement wraps a single path string. Every class follows the
 * same cycle: the static Parser creates an empty instance and fills it through
 * MergeFrom(CodedInputStream), WriteTo emits the set fields in field-number order, and
 * CalculateSize must predict exactly the bytes WriteTo produces. InitLiveLinkFromLocalResult nests
 * InitLiveLinkFromLocal as its Query, so writing, sizing, comparing and merging it recurse into
 * that class. Descriptors are looked up by position, indexes 135 to 139, in the shared
 * MessagesReflection file descriptor.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Garrimex.Asyncapi.Messages {
  #region Messages

  public sealed partial class InitLiveLinkFromCloudResult : pb::IMessage<InitLiveLinkFromCloudResult> {
    /// <summary>
    /// One parser is shared by all callers. Its factory gives each parse a fresh empty instance,
    /// which the parser then fills through MergeFrom(CodedInputStream), so parsing never touches an
    /// existing message.
    /// </summary>
    private static readonly pb::MessageParser<InitLiveLinkFromCloudResult> _parser = new pb::MessageParser<InitLiveLinkFromCloudResult>(() => new InitLiveLinkFromCloudResult());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<InitLiveLinkFromCloudResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up this message's descriptor by its position in the file descriptor's MessageTypes
      // list. The index must stay in step with the message order there, because reflection and
      // JsonFormatter read field names and numbers from it.
      get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[135]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public InitLiveLinkFromCloudResult() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public InitLiveLinkFromCloudResult(InitLiveLinkFromCloudResult other) : this() {
      // Deep copy: each set submessage is cloned, so later changes to the copy's Query, Error or
      // Result do not reach the original. An absent field stays null in the copy.
      Query = other.query_ != null ? other.Query.Clone() : null;
      Error = other.error_ != null ? other.Error.Clone() : null;
      Result = other.result_ != null ? other.Result.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public InitLiveLinkFromCloudResult Clone() {
      return new InitLiveLinkFromCloudResult(this);
    }

    /// <summary>Field number for the "Query" field.</summary>
    public const int QueryFieldNumber = 1;
    /// <summary>
    /// Backing store for field 1. Null means the field is absent, and WriteTo, CalculateSize and
    /// GetHashCode then skip it.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.RelPath query_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.RelPath Query {
      get { return query_; }
      set {
        // Assigning null clears the field. A non-null value is stored as given, so the caller and
        // this message share that instance.
        query_ = value;
      }
    }

    /// <summary>Field number for the "Error" field.</summary>
    public const int ErrorFieldNumber = 2;
    private global::Garrimex.Asyncapi.Messages.Error error_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.Error Error {
      get { return error_; }
      set {
        error_ = value;
      }
    }

    /// <summary>Field number for the "Result" field.</summary>
    public const int ResultFieldNumber = 3;
    /// <summary>
    /// Field 3. The three fields are independent, and nothing here stops Error and Result from both
    /// being set.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.InitLiveLinkResultInner result_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.InitLiveLinkResultInner Result {
      get { return result_; }
      set {
        result_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as InitLiveLinkFromCloudResult);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(InitLiveLinkFromCloudResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and a null against a non-null as unequal.
      // Otherwise it defers to the submessage's own field-by-field Equals.
      if (!object.Equals(Query, other.Query)) return false;
      if (!object.Equals(Error, other.Error)) return false;
      if (!object.Equals(Result, other.Result)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each set field, so a message with nothing set hashes
      // to 1. Equal messages mix in the same fields and therefore give equal hashes.
      int hash = 1;
      if (query_ != null) hash ^= Query.GetHashCode();
      if (error_ != null) hash ^= Error.GetHashCode();
      if (result_ != null) hash ^= Result.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      // Renders the message as JSON for logs and debugging, using the field names from the
      // descriptor.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      if (query_ != null) {
        // 10 is the wire tag (1 << 3) | 2, meaning field 1 with the length-delimited wire type.
        // Fields 2 and 3 use 18 and 26 the same way.
        output.WriteRawTag(10);
        // WriteMessage writes the submessage's length as a varint and then its body, produced by
        // the submessage's own WriteTo.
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      // The result must agree byte for byte with WriteTo, since callers size buffers from it
      // before writing.
      int size = 0;
      if (query_ != null) {
        // The leading 1 is the single tag byte that field numbers up to 15 need.
        // ComputeMessageSize adds the length prefix and the body, so a Query with a 5-byte body
        // costs 1 + 1 + 5 = 7 bytes.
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(InitLiveLinkFromCloudResult other) {
      // A null source is ignored, leaving this message unchanged.
      if (other == null) {
        return;
      }
      // Fields unset in other keep their current value here. Set ones are merged recursively into
      // the existing instance, which is created empty first if missing, rather than replaced.
      if (other.query_ != null) {
        if (query_ == null) {
          query_ = new global::Garrimex.Asyncapi.Messages.RelPath();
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
          result_ = new global::Garrimex.Asyncapi.Messages.InitLiveLinkResultInner();
        }
        Result.MergeFrom(other.Result);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognised tags are skipped and not stored, including a known field number
            // arriving with another wire type. They are therefore lost if this message is written
            // out again.
            input.SkipLastField();
            break;
          case 10: {
            // Reuses any existing instance, so a field that appears twice in the stream is merged
            // rather than overwritten.
            if (query_ == null) {
              query_ = new global::Garrimex.Asyncapi.Messages.RelPath();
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
              result_ = new global::Garrimex.Asyncapi.Messages.InitLiveLinkResultInner();
            }
            input.ReadMessage(result_);
            break;
          }
        }
      }
    }

  }

  public sealed partial class InitLiveLinkFromLocal : pb::IMessage<InitLiveLinkFromLocal> {
    private static readonly pb::MessageParser<InitLiveLinkFromLocal> _parser = new pb::MessageParser<InitLiveLinkFromLocal>(() => new InitLiveLinkFromLocal());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<InitLiveLinkFromLocal> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Position 136 in the same MessageTypes list, directly after InitLiveLinkFromCloudResult's
      // 135.
      get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[136]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public InitLiveLinkFromLocal() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public InitLiveLinkFromLocal(InitLiveLinkFromLocal other) : this() {
      // Clone gives the copy its own list, so adding or removing paths on either object leaves the
      // other unchanged. The bool is copied by value.
      path_ = other.path_.Clone();
      initEvenIfAllSyncedInSameTresor_ = other.initEvenIfAllSyncedInSameTresor_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public InitLiveLinkFromLocal Clone() {
      return new InitLiveLinkFromLocal(this);
    }

    /// <summary>Field number for the "Path" field.</summary>
    public const int PathFieldNumber = 1;
    /// <summary>
    /// Codec for the repeated strings, built with tag 10 (field 1, length-delimited). Each element
    /// is written as its own tagged entry.
    /// </summary>
    private static readonly pb::FieldCodec<string> _repeated_path_codec
        = pb::FieldCodec.ForString(10);
    /// <summary>
    /// Readonly and never null. Path has no setter, so callers change the list's contents in place.
    /// </summary>
    private readonly pbc::RepeatedField<string> path_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public pbc::RepeatedField<string> Path {
      get { return path_; }
    }

    /// <summary>Field number for the "InitEvenIfAllSyncedInSameTresor" field.</summary>
    public const int InitEvenIfAllSyncedInSameTresorFieldNumber = 2;
    /// <summary>
    /// Defaults to false. False is the protobuf default and is never written to the wire.
    /// </summary>
    private bool initEvenIfAllSyncedInSameTresor_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool InitEvenIfAllSyncedInSameTresor {
      get { return initEvenIfAllSyncedInSameTresor_; }
      set {
        initEvenIfAllSyncedInSameTresor_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as InitLiveLinkFromLocal);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(InitLiveLinkFromLocal other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // RepeatedField equality compares the count and then each element in order, so the same
      // strings in a different order make two messages unequal.
      if(!path_.Equals(other.path_)) return false;
      if (InitEvenIfAllSyncedInSameTresor != other.InitEvenIfAllSyncedInSameTresor) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // The list's hash is mixed in even when the list is empty. The bool is mixed in only when
      // true, so a default-valued message hashes the same as a freshly built one.
      hash ^= path_.GetHashCode();
      if (InitEvenIfAllSyncedInSameTresor != false) hash ^= InitEvenIfAllSyncedInSameTresor.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // Writes nothing for an empty list; otherwise it writes one tag-10 entry per string, in list
      // order.
      path_.WriteTo(output, _repeated_path_codec);
      if (InitEvenIfAllSyncedInSameTresor != false) {
        // 16 is (2 << 3) | 0: field 2 with the varint wire type used for bool.
        output.WriteRawTag(16);
        output.WriteBool(InitEvenIfAllSyncedInSameTresor);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      size += path_.CalculateSize(_repeated_path_codec);
      if (InitEvenIfAllSyncedInSameTresor != false) {
        // One tag byte plus one byte for the varint 1 that encodes true. A false value costs
        // nothing because it is not written.
        size += 1 + 1;
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(InitLiveLinkFromLocal other) {
      if (other == null) {
        return;
      }
      // Appends other's paths after the existing ones and keeps duplicates, so ["a"] merged with
      // ["a", "b"] gives ["a", "a", "b"].
      path_.Add(other.path_);
      // Only a true value is copied, so merging never resets a true flag back to false.
      if (other.InitEvenIfAllSyncedInSameTresor != false) {
        InitEvenIfAllSyncedInSameTresor = other.InitEvenIfAllSyncedInSameTresor;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            // Appends the string read for this tag. Repeated occurrences of tag 10 keep appending
            // in stream order, which rebuilds the list that WriteTo emitted.
            path_.AddEntriesFrom(input, _repeated_path_codec);
            break;
          }
          case 16: {
            // If field 2 appears more than once, the last value read wins.
            InitEvenIfAllSyncedInSameTresor = input.ReadBool();
            break;
          }
        }
      }
    }

  }

  public sealed partial class InitLiveLinkFromLocalResult : pb::IMessage<InitLiveLinkFromLocalResult> {
    private static readonly pb::MessageParser<InitLiveLinkFromLocalResult> _parser = new pb::MessageParser<InitLiveLinkFromLocalResult>(() => new InitLiveLinkFromLocalResult());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<InitLiveLinkFromLocalResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Position 137 in the file descriptor's MessageTypes list.
      get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[137]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public InitLiveLinkFromLocalResult() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public InitLiveLinkFromLocalResult(InitLiveLinkFromLocalResult other) : this() {
      // Query is copied through InitLiveLinkFromLocal.Clone, which also gives the copy its own
      // path list.
      Query = other.query_ != null ? other.Query.Clone() : null;
      Error = other.error_ != null ? other.Error.Clone() : null;
      Result = other.result_ != null ? other.Result.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public InitLiveLinkFromLocalResult Clone() {
      return new InitLiveLinkFromLocalResult(this);
    }

    /// <summary>Field number for the "Query" field.</summary>
    public const int QueryFieldNumber = 1;
    /// <summary>
    /// Typed as the InitLiveLinkFromLocal message above, so this field's serialisation, size,
    /// equality and merging all go through that class.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.InitLiveLinkFromLocal query_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.InitLiveLinkFromLocal Query {
      get { return query_; }
      set {
        query_ = value;
      }
    }

    /// <summary>Field number for the "Error" field.</summary>
    public const int ErrorFieldNumber = 2;
    private global::Garrimex.Asyncapi.Messages.Error error_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.Error Error {
      get { return error_; }
      set {
        error_ = value;
      }
    }

    /// <summary>Field number for the "Result" field.</summary>
    public const int ResultFieldNumber = 3;
    /// <summary>
    /// Field 3 holds a GroupId submessage; null when absent.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.GroupId result_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.GroupId Result {
      get { return result_; }
      set {
        result_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as InitLiveLinkFromLocalResult);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(InitLiveLinkFromLocalResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // For Query this calls InitLiveLinkFromLocal.Equals, which compares the path list in order
      // and the flag.
      if (!object.Equals(Query, other.Query)) return false;
      if (!object.Equals(Error, other.Error)) return false;
      if (!object.Equals(Result, other.Result)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // Only non-null fields contribute, so a result with just Error set hashes to 1 XOR the
      // Error's hash.
      if (query_ != null) hash ^= Query.GetHashCode();
      if (error_ != null) hash ^= Error.GetHashCode();
      if (result_ != null) hash ^= Result.GetHashCode();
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
        // Writes the nested request length-prefixed, and its body is produced by
        // InitLiveLinkFromLocal.WriteTo.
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (query_ != null) {
        // The nested size comes from InitLiveLinkFromLocal.CalculateSize. A Query holding one path
        // "x" has a body of 1 + 1 + 1 = 3 bytes, so it costs 1 + 1 + 3 = 5 bytes here.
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(InitLiveLinkFromLocalResult other) {
      if (other == null) {
        return;
      }
      if (other.query_ != null) {
        if (query_ == null) {
          query_ = new global::Garrimex.Asyncapi.Messages.InitLiveLinkFromLocal();
        }
        // Merges through InitLiveLinkFromLocal.MergeFrom, which appends paths. Merging two results
        // that carry the same one-path query leaves Query with that path twice.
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
          result_ = new global::Garrimex.Asyncapi.Messages.GroupId();
        }
        Result.MergeFrom(other.Result);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returning 0 marks the end of the input.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            // An existing Query is kept and merged into, so two Query entries in one stream
            // combine their path lists.
            if (query_ == null) {
              query_ = new global::Garrimex.Asyncapi.Messages.InitLiveLinkFromLocal();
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
            // Creates the GroupId only when the stream carries field 3, so an absent Result stays
            // null after parsing.
            if (result_ == null) {
              result_ = new global::Garrimex.Asyncapi.Messages.GroupId();
            }
            input.ReadMessage(result_);
            break;
          }
        }
      }
    }

  }

  public sealed partial class ValidateSyncPathResult : pb::IMessage<ValidateSyncPathResult> {
    private static readonly pb::MessageParser<ValidateSyncPathResult> _parser = new pb::MessageParser<ValidateSyncPathResult>(() => new ValidateSyncPathResult());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<ValidateSyncPathResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Position 138 in the file descriptor's MessageTypes list.
      get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[138]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ValidateSyncPathResult() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ValidateSyncPathResult(ValidateSyncPathResult other) : this() {
      // Clones Query, Error and Result separately; any of them may be null in the source and stays
      // null in the copy.
      Query = other.query_ != null ? other.Query.Clone() : null;
      Error = other.error_ != null ? other.Error.Clone() : null;
      Result = other.result_ != null ? other.Result.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ValidateSyncPathResult Clone() {
      return new ValidateSyncPathResult(this);
    }

    /// <summary>Field number for the "Query" field.</summary>
    public const int QueryFieldNumber = 1;
    /// <summary>
    /// Field 1 holds an FSPath submessage.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.FSPath query_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.FSPath Query {
      get { return query_; }
      set {
        query_ = value;
      }
    }

    /// <summary>Field number for the "Error" field.</summary>
    public const int ErrorFieldNumber = 2;
    private global::Garrimex.Asyncapi.Messages.Error error_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.Error Error {
      get { return error_; }
      set {
        error_ = value;
      }
    }

    /// <summary>Field number for the "Result" field.</summary>
    public const int ResultFieldNumber = 3;
    /// <summary>
    /// Field 3 holds a ValidateSyncPathResultInner submessage.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.ValidateSyncPathResultInner result_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.ValidateSyncPathResultInner Result {
      get { return result_; }
      set {
        result_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as ValidateSyncPathResult);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(ValidateSyncPathResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Field-by-field comparison; two results with no fields set compare equal.
      if (!object.Equals(Query, other.Query)) return false;
      if (!object.Equals(Error, other.Error)) return false;
      if (!object.Equals(Result, other.Result)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // With no fields set the hash stays 1, the same value as any other empty
      // ValidateSyncPathResult.
      if (query_ != null) hash ^= Query.GetHashCode();
      if (error_ != null) hash ^= Error.GetHashCode();
      if (result_ != null) hash ^= Result.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // Same layout as the other result messages: tags 10, 18 and 26 in that order, each followed
      // by a length-prefixed body.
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      // Each set field adds one tag byte plus its length prefix and body; absent fields add 0, so
      // an empty result sizes to 0.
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(ValidateSyncPathResult other) {
      if (other == null) {
        return;
      }
      if (other.query_ != null) {
        // Creates an empty FSPath first so that other's Query can be merged into it; after this
        // line query_ is never null.
        if (query_ == null) {
          query_ = new global::Garrimex.Asyncapi.Messages.FSPath();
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
          result_ = new global::Garrimex.Asyncapi.Messages.ValidateSyncPathResultInner();
        }
        Result.MergeFrom(other.Result);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Skips unknown or mismatched tags and keeps reading the rest of the stream.
            input.SkipLastField();
            break;
          case 10: {
            if (query_ == null) {
              query_ = new global::Garrimex.Asyncapi.Messages.FSPath();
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
            // Reuses an existing ValidateSyncPathResultInner, so repeated field-3 entries merge
            // into one.
            if (result_ == null) {
              result_ = new global::Garrimex.Asyncapi.Messages.ValidateSyncPathResultInner();
            }
            input.ReadMessage(result_);
            break;
          }
        }
      }
    }

  }

  public sealed partial class PathElement : pb::IMessage<PathElement> {
    private static readonly pb::MessageParser<PathElement> _parser = new pb::MessageParser<PathElement>(() => new PathElement());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<PathElement> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Position 139 in the file descriptor's MessageTypes list.
      get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[139]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public PathElement() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public PathElement(PathElement other) : this() {
      // The string reference is shared rather than copied. Strings cannot be changed in place, so
      // the copy still behaves independently.
      path_ = other.path_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public PathElement Clone() {
      return new PathElement(this);
    }

    /// <summary>Field number for the "Path" field.</summary>
    public const int PathFieldNumber = 1;
    /// <summary>
    /// Starts as "" rather than null, so Path, Length and the other members can read it without a
    /// null check.
    /// </summary>
    private string path_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string Path {
      get { return path_; }
      set {
        // CheckNotNull throws ArgumentNullException for null, so path_ is never null; use "" to
        // clear the field.
        path_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as PathElement);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(PathElement other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // String inequality is ordinal and case-sensitive, so "A" and "a" make two elements unequal.
      if (Path != other.Path) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // An empty Path leaves the hash at 1, the same as a new PathElement.
      if (Path.Length != 0) hash ^= Path.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // An empty string is not written, so "" and an unset Path look the same on the wire and both
      // parse back as "".
      if (Path.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(Path);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (Path.Length != 0) {
        // ComputeStringSize counts the UTF-8 byte length plus its varint prefix, so "abc" costs 1
        // + 1 + 3 = 5 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Path);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(PathElement other) {
      if (other == null) {
        return;
      }
      // An empty source Path does not overwrite a non-empty one here.
      if (other.Path.Length != 0) {
        Path = other.Path;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            // ReadString decodes the UTF-8 bytes. If field 1 appears more than once, the last
            // value read wins.
            Path = input.ReadString();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
