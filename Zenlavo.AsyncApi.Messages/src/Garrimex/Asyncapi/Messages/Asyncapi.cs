/*
 * Defines five Google.Protobuf message types: one pairs a relative path string with a downloaded
 * flag, and four each carry three optional submessages, namely a query, an Error and a result.
 * Each type implements IMessage by hand. A shared static parser creates empty instances for
 * parsing. WriteTo and CalculateSize skip fields that hold their default value (empty string,
 * false or null submessage), and the stream MergeFrom reads tag by tag, skipping any tag it does
 * not know. Descriptor lookups index into the shared MessagesReflection table, and ToString relies
 * on them through JsonFormatter. Copy constructors clone submessages, so a clone and its source
 * share no mutable message.
 */
#pragma warning disable 1591, 0612
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Garrimex.Asyncapi.Messages {

  /// <summary>
  /// Holds a path string and a flag as two scalar fields, 1 and 2. Both are encoded only when they
  /// differ from their default, so an instance with "" and false serializes to zero bytes.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class DownloadToSyncPathResultInner : pb::IMessage<DownloadToSyncPathResultInner> {
    /// <summary>
    /// One parser is shared by all callers; its factory lambda builds a fresh empty instance for
    /// each parse, so the parser itself keeps no per-message state.
    /// </summary>
    private static readonly pb::MessageParser<DownloadToSyncPathResultInner> _parser = new pb::MessageParser<DownloadToSyncPathResultInner>(() => new DownloadToSyncPathResultInner());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<DownloadToSyncPathResultInner> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Position 159 in the reflection table's message list must match this type's place in
      // MessagesReflection, or descriptor-based tools such as JsonFormatter would describe the
      // wrong message.
      get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[159]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // The explicit interface member forwards to the static property, so code holding only an
      // IMessage reference sees the same descriptor.
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public DownloadToSyncPathResultInner() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public DownloadToSyncPathResultInner(DownloadToSyncPathResultInner other) : this() {
      // A string is immutable and a bool is a value, so plain field assignment is enough to make
      // the copy independent of its source.
      syncRelPath_ = other.syncRelPath_;
      wasDownloaded_ = other.wasDownloaded_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public DownloadToSyncPathResultInner Clone() {
      // Clone goes through the copy constructor, so adding a field means updating that constructor
      // too, or clones would silently drop the new field.
      return new DownloadToSyncPathResultInner(this);
    }

    /// <summary>Field number for the "sync_rel_path" field.</summary>
    public const int SyncRelPathFieldNumber = 1;
    /// <summary>
    /// Starts as "" rather than null, so the Length checks in WriteTo, CalculateSize, GetHashCode
    /// and MergeFrom can read it without a null test.
    /// </summary>
    private string syncRelPath_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string SyncRelPath {
      get { return syncRelPath_; }
      set {
        // CheckNotNull throws ArgumentNullException on null, which keeps the non-null invariant;
        // to clear the path, assign "" instead.
        syncRelPath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "was_downloaded" field.</summary>
    public const int WasDownloadedFieldNumber = 2;
    /// <summary>
    /// Defaults to false, which is also the value a parse leaves when field 2 is absent from the
    /// input.
    /// </summary>
    private bool wasDownloaded_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool WasDownloaded {
      get { return wasDownloaded_; }
      set {
        wasDownloaded_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      // The as cast yields null for any other type, and the typed overload then returns false.
      return Equals(other as DownloadToSyncPathResultInner);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(DownloadToSyncPathResultInner other) {
      // A null argument is never equal, and the same reference is equal without comparing any
      // fields.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // The string != operator compares ordinally, so paths that differ only in letter case are
      // unequal.
      if (SyncRelPath != other.SyncRelPath) return false;
      if (WasDownloaded != other.WasDownloaded) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // The hash starts at 1 and XORs in only fields that differ from their default, so equal
      // messages hash alike and a default instance hashes to 1; string hashes can differ between
      // processes, so hash values should not be stored.
      if (syncRelPath_.Length != 0) hash ^= SyncRelPath.GetHashCode();
      if (WasDownloaded != false) hash ^= WasDownloaded.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tag 10 is field 1 shifted left three bits with wire type 2 (length-delimited): (1 << 3) |
      // 2 = 10. An empty path writes nothing.
      if (SyncRelPath.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(SyncRelPath);
      }
      if (WasDownloaded != false) {
        // Tag 16 is (2 << 3) | 0, field 2 with wire type 0 (varint). Only true is ever written, as
        // a single varint byte.
        output.WriteRawTag(16);
        output.WriteBool(WasDownloaded);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (SyncRelPath.Length != 0) {
        // The size is one tag byte plus the length prefix and UTF-8 bytes that ComputeStringSize
        // counts; for "a/b" that is 1 + (1 + 3) = 5 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(SyncRelPath);
      }
      if (WasDownloaded != false) {
        // One tag byte plus one varint byte holding true, matching the two bytes WriteTo emits for
        // this field.
        size += 1 + 1;
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(DownloadToSyncPathResultInner other) {
      // Merging null is a no-op and does not throw.
      if (other == null) {
        return;
      }
      // Only non-default values overwrite, so a merge can never reset a set path back to "" or a
      // true flag back to false.
      if (other.SyncRelPath.Length != 0) {
        SyncRelPath = other.SyncRelPath;
      }
      if (other.WasDownloaded != false) {
        WasDownloaded = other.WasDownloaded;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, or at the end of the length limit when this
      // message is nested, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // An unrecognised tag is skipped and not kept anywhere, so writing the message back
            // out omits such fields.
            input.SkipLastField();
            break;
          case 10: {
            // If field 1 appears more than once, each read replaces the value, so the last
            // occurrence wins.
            SyncRelPath = input.ReadString();
            break;
          }
          case 16: {
            WasDownloaded = input.ReadBool();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// DownloadToSyncPath result wrapper
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class DownloadToSyncPathResult : pb::IMessage<DownloadToSyncPathResult> {
    /// <summary>
    /// Each call to the parser's factory yields a new instance with all three submessages null.
    /// </summary>
    private static readonly pb::MessageParser<DownloadToSyncPathResult> _parser = new pb::MessageParser<DownloadToSyncPathResult>(() => new DownloadToSyncPathResult());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<DownloadToSyncPathResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Index 160 ties this type to its entry in the MessagesReflection descriptor and must stay
      // in step with it.
      get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[160]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public DownloadToSyncPathResult() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public DownloadToSyncPathResult(DownloadToSyncPathResult other) : this() {
      // Each non-null submessage is deep-copied through Clone, and a null one stays null, so the
      // copy shares no message objects with the source.
      Query = other.query_ != null ? other.Query.Clone() : null;
      Error = other.error_ != null ? other.Error.Clone() : null;
      Result = other.result_ != null ? other.Result.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public DownloadToSyncPathResult Clone() {
      return new DownloadToSyncPathResult(this);
    }

    /// <summary>Field number for the "query" field.</summary>
    public const int QueryFieldNumber = 1;
    /// <summary>
    /// Field 1 holds a DownloadToSyncPath message; null means the field is absent and is not
    /// written.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.DownloadToSyncPath query_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.DownloadToSyncPath Query {
      get { return query_; }
      set {
        query_ = value;
      }
    }

    /// <summary>Field number for the "error" field.</summary>
    public const int ErrorFieldNumber = 2;
    /// <summary>
    /// Field 2 holds an Error message. Nothing in this class stops both Error and Result from being
    /// set at once.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.Error error_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.Error Error {
      get { return error_; }
      set {
        error_ = value;
      }
    }

    /// <summary>Field number for the "result" field.</summary>
    public const int ResultFieldNumber = 3;
    /// <summary>
    /// Field 3 holds a GroupId message. Like the other two, the setter accepts null and takes the
    /// reference without copying it.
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
      return Equals(other as DownloadToSyncPathResult);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(DownloadToSyncPathResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals returns true when both sides are null, false when only one is, and otherwise
      // calls the submessage's own Equals, so the comparison is by value.
      if (!object.Equals(Query, other.Query)) return false;
      if (!object.Equals(Error, other.Error)) return false;
      if (!object.Equals(Result, other.Result)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // Only non-null submessages add to the hash, which matches Equals treating two null fields
      // as equal.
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
        // Tag 10 is (1 << 3) | 2. WriteMessage writes the submessage's length as a varint and then
        // its body.
        output.WriteRawTag(10);
        output.WriteMessage(Query);
      }
      if (error_ != null) {
        // Tag 18 is (2 << 3) | 2, field 2 as a length-delimited submessage.
        output.WriteRawTag(18);
        output.WriteMessage(Error);
      }
      if (result_ != null) {
        // Tag 26 is (3 << 3) | 2, field 3 as a length-delimited submessage.
        output.WriteRawTag(26);
        output.WriteMessage(Result);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (query_ != null) {
        // ComputeMessageSize counts the length prefix plus the body; a Query whose body is 5 bytes
        // adds 1 + (1 + 5) = 7.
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
    public void MergeFrom(DownloadToSyncPathResult other) {
      if (other == null) {
        return;
      }
      if (other.query_ != null) {
        // Creating an empty target first and then merging keeps any fields already set in this
        // Query that the other Query leaves at default.
        if (query_ == null) {
          query_ = new global::Garrimex.Asyncapi.Messages.DownloadToSyncPath();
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
          result_ = new global::Garrimex.Asyncapi.Messages.GroupId();
        }
        Result.MergeFrom(other.Result);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // The loop reads until ReadTag returns 0, taking fields in any order they arrive.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            // A second occurrence of field 1 merges into the existing Query rather than replacing
            // it, following protobuf rules for repeated embedded messages.
            if (query_ == null) {
              query_ = new global::Garrimex.Asyncapi.Messages.DownloadToSyncPath();
            }
            // ReadMessage reads the length prefix and parses only that many bytes into query_, and
            // then returns to this loop.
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
              result_ = new global::Garrimex.Asyncapi.Messages.GroupId();
            }
            input.ReadMessage(result_);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// GetSyncRelPath result wrapper
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class GetSyncRelPathResult : pb::IMessage<GetSyncRelPathResult> {
    /// <summary>
    /// The parser's factory returns an instance whose Query, Error and Result are all null.
    /// </summary>
    private static readonly pb::MessageParser<GetSyncRelPathResult> _parser = new pb::MessageParser<GetSyncRelPathResult>(() => new GetSyncRelPathResult());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<GetSyncRelPathResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Index 161 in the MessagesReflection descriptor's message list identifies this type.
      get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[161]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public GetSyncRelPathResult() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public GetSyncRelPathResult(GetSyncRelPathResult other) : this() {
      // Query and Result are separate RelPath objects in the copy, so editing the clone's path
      // leaves the source's path unchanged.
      Query = other.query_ != null ? other.Query.Clone() : null;
      Error = other.error_ != null ? other.Error.Clone() : null;
      Result = other.result_ != null ? other.Result.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public GetSyncRelPathResult Clone() {
      return new GetSyncRelPathResult(this);
    }

    /// <summary>Field number for the "query" field.</summary>
    public const int QueryFieldNumber = 1;
    /// <summary>
    /// The query in field 1 and the result in field 3 are both RelPath, so only the field number
    /// tells them apart on the wire.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.RelPath query_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.RelPath Query {
      get { return query_; }
      set {
        query_ = value;
      }
    }

    /// <summary>Field number for the "error" field.</summary>
    public const int ErrorFieldNumber = 2;
    /// <summary>
    /// Error in field 2 is independent of Query and Result; any combination of the three may be
    /// set.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.Error error_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.Error Error {
      get { return error_; }
      set {
        error_ = value;
      }
    }

    /// <summary>Field number for the "result" field.</summary>
    public const int ResultFieldNumber = 3;
    /// <summary>
    /// A null Result is omitted from the output, so a reader cannot tell an unset result from one
    /// that was never sent.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.RelPath result_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.RelPath Result {
      get { return result_; }
      set {
        result_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as GetSyncRelPathResult);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(GetSyncRelPathResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Each field is compared by value through RelPath or Error Equals, and two nulls count as
      // equal.
      if (!object.Equals(Query, other.Query)) return false;
      if (!object.Equals(Error, other.Error)) return false;
      if (!object.Equals(Result, other.Result)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // When Query and Result are equal RelPaths their hashes cancel under XOR, leaving the hash
      // as 1 XOR the Error hash, or 1 when Error is null.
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
        // Fields are written in number order 1, 2, 3, and each is skipped while null.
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
      if (query_ != null) {
        // Each present submessage costs one tag byte plus its length-prefixed size, in step with
        // WriteTo.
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
    public void MergeFrom(GetSyncRelPathResult other) {
      if (other == null) {
        return;
      }
      if (other.query_ != null) {
        // The target RelPath is created on demand, so merging into an empty wrapper yields a fresh
        // object, not a shared reference to other.Query.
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
          // Result is merged field by field into the existing RelPath, and is not replaced.
          result_ = new global::Garrimex.Asyncapi.Messages.RelPath();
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
            input.SkipLastField();
            break;
          case 10: {
            // query_ is created lazily, so a message that lacks field 1 keeps Query null after
            // parsing.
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
            // Tag 26 fills Result, which has the same RelPath type as Query under tag 10.
            if (result_ == null) {
              result_ = new global::Garrimex.Asyncapi.Messages.RelPath();
            }
            input.ReadMessage(result_);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// ReportFileSystemChange result wrapper
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class ReportFileSystemChangeResult : pb::IMessage<ReportFileSystemChangeResult> {
    /// <summary>
    /// The parser is static and read-only, so every caller shares one instance.
    /// </summary>
    private static readonly pb::MessageParser<ReportFileSystemChangeResult> _parser = new pb::MessageParser<ReportFileSystemChangeResult>(() => new ReportFileSystemChangeResult());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<ReportFileSystemChangeResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Index 162 in the MessagesReflection descriptor's message list identifies this type.
      get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[162]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ReportFileSystemChangeResult() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ReportFileSystemChangeResult(ReportFileSystemChangeResult other) : this() {
      // Result is cloned like the others even though its type is Empty, so the copy still records
      // that a result was present.
      Query = other.query_ != null ? other.Query.Clone() : null;
      Error = other.error_ != null ? other.Error.Clone() : null;
      Result = other.result_ != null ? other.Result.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ReportFileSystemChangeResult Clone() {
      return new ReportFileSystemChangeResult(this);
    }

    /// <summary>Field number for the "query" field.</summary>
    public const int QueryFieldNumber = 1;
    /// <summary>
    /// Field 1 holds the RelPath that the query refers to; null means absent.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.RelPath query_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.RelPath Query {
      get { return query_; }
      set {
        query_ = value;
      }
    }

    /// <summary>Field number for the "error" field.</summary>
    public const int ErrorFieldNumber = 2;
    private global::Garrimex.Asyncapi.Messages.Error error_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.Error Error {
      get { return error_; }
      set {
        error_ = value;
      }
    }

    /// <summary>Field number for the "result" field.</summary>
    public const int ResultFieldNumber = 3;
    /// <summary>
    /// With Result of type Empty, whether result_ is null is what separates a present result from
    /// an absent one, since WriteTo emits field 3 whenever it is non-null.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.Empty result_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.Empty Result {
      get { return result_; }
      set {
        result_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as ReportFileSystemChangeResult);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(ReportFileSystemChangeResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Two messages that differ only in whether Result is null compare unequal, because
      // object.Equals(null, x) is false for any non-null x.
      if (!object.Equals(Query, other.Query)) return false;
      if (!object.Equals(Error, other.Error)) return false;
      if (!object.Equals(Result, other.Result)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // XOR order does not matter, so the result depends only on which fields are set and on their
      // hashes.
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
        output.WriteMessage(Query);
      }
      if (error_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(Error);
      }
      if (result_ != null) {
        // A non-null Result is written even if it has no content, as tag 26 followed by a zero
        // length byte at minimum.
        output.WriteRawTag(26);
        output.WriteMessage(Result);
      }
    }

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
        // For a Result with an empty body this adds 1 + (1 + 0) = 2 bytes, so presence always
        // costs at least two bytes.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Result);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(ReportFileSystemChangeResult other) {
      if (other == null) {
        return;
      }
      if (other.query_ != null) {
        // MergeFrom creates the local RelPath only when other has one, so merging a wrapper
        // without a query leaves this Query untouched, even if it is null.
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
          // Creating an empty Result here is enough to mark the result as present, even before the
          // recursive merge runs.
          result_ = new global::Garrimex.Asyncapi.Messages.Empty();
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
            input.SkipLastField();
            break;
          case 10: {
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
              // Reading tag 26 allocates Result before ReadMessage runs, so even a zero-length
              // field 3 leaves Result non-null.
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
  /// GetRelPathInfoFromCache result wrapper
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class GetRelPathInfoFromCacheResult : pb::IMessage<GetRelPathInfoFromCacheResult> {
    /// <summary>
    /// The factory lambda is called by the parser for each ParseFrom, and each call returns a new
    /// instance.
    /// </summary>
    private static readonly pb::MessageParser<GetRelPathInfoFromCacheResult> _parser = new pb::MessageParser<GetRelPathInfoFromCacheResult>(() => new GetRelPathInfoFromCacheResult());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<GetRelPathInfoFromCacheResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Index 164 in the MessagesReflection descriptor's message list identifies this type.
      get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[164]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public GetRelPathInfoFromCacheResult() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public GetRelPathInfoFromCacheResult(GetRelPathInfoFromCacheResult other) : this() {
      // Each of the three submessages is cloned only when set, so null fields stay null in the
      // copy.
      Query = other.query_ != null ? other.Query.Clone() : null;
      Error = other.error_ != null ? other.Error.Clone() : null;
      Result = other.result_ != null ? other.Result.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public GetRelPathInfoFromCacheResult Clone() {
      return new GetRelPathInfoFromCacheResult(this);
    }

    /// <summary>Field number for the "query" field.</summary>
    public const int QueryFieldNumber = 1;
    /// <summary>
    /// Field 1 is a RelPathWithTrash, a different type from the RelPath used as the query by the
    /// wrappers above.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.RelPathWithTrash query_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.RelPathWithTrash Query {
      get { return query_; }
      set {
        query_ = value;
      }
    }

    /// <summary>Field number for the "error" field.</summary>
    public const int ErrorFieldNumber = 2;
    /// <summary>
    /// Error is the same message type in all four wrappers and always uses field number 2.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.Error error_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.Error Error {
      get { return error_; }
      set {
        error_ = value;
      }
    }

    /// <summary>Field number for the "result" field.</summary>
    public const int ResultFieldNumber = 3;
    /// <summary>
    /// Field 3 carries a RelPathInfo; when null it is neither written nor counted in CalculateSize.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.RelPathInfo result_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.RelPathInfo Result {
      get { return result_; }
      set {
        result_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as GetRelPathInfoFromCacheResult);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(GetRelPathInfoFromCacheResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // The fields are compared in order, and the first mismatch returns false without checking
      // the rest.
      if (!object.Equals(Query, other.Query)) return false;
      if (!object.Equals(Error, other.Error)) return false;
      if (!object.Equals(Result, other.Result)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // Only non-null fields change the starting value of 1, matching the null handling in Equals.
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
        // Query goes out first under tag 10, followed by its length and encoded body.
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
      if (query_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Query);
      }
      if (error_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Error);
      }
      if (result_ != null) {
        // The size of the RelPathInfo body, plus its length prefix and one tag byte, adds to the
        // total.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Result);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(GetRelPathInfoFromCacheResult other) {
      if (other == null) {
        return;
      }
      if (other.query_ != null) {
        // The RelPathWithTrash target is created empty and then filled through its own MergeFrom.
        if (query_ == null) {
          query_ = new global::Garrimex.Asyncapi.Messages.RelPathWithTrash();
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
          // The RelPathInfo target is created only when other has a result, so an absent result
          // never allocates an object.
          result_ = new global::Garrimex.Asyncapi.Messages.RelPathInfo();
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
            input.SkipLastField();
            break;
          case 10: {
            if (query_ == null) {
              // Field 1 is parsed into the existing RelPathWithTrash when one is present, or into
              // a new one otherwise.
              query_ = new global::Garrimex.Asyncapi.Messages.RelPathWithTrash();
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
              // Result is created on first sight of tag 26, and later occurrences merge into it.
              result_ = new global::Garrimex.Asyncapi.Messages.RelPathInfo();
            }
            input.ReadMessage(result_);
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
