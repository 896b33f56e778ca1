/*
 * Defines five Protocol Buffers message types: two results that pair a `RelPathWithTrash` query
 * with an `Error` and a `RelPathInfo`, a `DirectoryChild` entry, a `DirectoryChildren` list of
 * entries, and a `GetDirectoryChildren` request carrying a path and a trash flag. Each type
 * follows the same cycle. `MergeFrom(CodedInputStream)` reads tags until the stream yields 0 and
 * fills fields, sending unrecognised tags to `_unknownFields`. `WriteTo` emits fields in ascending
 * field-number order and skips defaults, and `CalculateSize` predicts the exact byte count
 * `WriteTo` will produce. `Clone` and the copy constructors make deep copies, and
 * `MergeFrom(other)` overlays one instance onto another. Unknown fields survive both parsing and
 * writing, so data from newer schema versions is carried through unchanged.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Zenlavo.AsyncApi.Messages {

  /// <summary>
  /// Result message whose three optional sub-messages are all held by reference and may each be
  /// null. Null means the field is absent on the wire. Nothing in this class makes `Error` and
  /// `Result` mutually exclusive, so readers must check each one.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class GetRelPathInfoFromCacheResult : pb::IMessage<GetRelPathInfoFromCacheResult>, pb::IDeepCloneable<GetRelPathInfoFromCacheResult> {
    /// <summary>
    /// One shared parser per type; its factory builds a fresh empty instance for every parse, so
    /// parsed messages never share state through this field.
    /// </summary>
    private static readonly pb::MessageParser<GetRelPathInfoFromCacheResult> _parser = new pb::MessageParser<GetRelPathInfoFromCacheResult>(() => new GetRelPathInfoFromCacheResult());
    /// <summary>
    /// Stays null until an unrecognised field is parsed or merged in. Every method below
    /// null-checks it before use.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<GetRelPathInfoFromCacheResult> Parser { get { return _parser; } }

    /// <summary>
    /// Resolves this type's entry by position in the list of message types held by
    /// `MessagesReflection`; the index must stay in step with that list.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[226]; }
    }

    /// <summary>
    /// Explicit `IMessage` implementation so code holding only the interface reaches the same
    /// static descriptor.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public GetRelPathInfoFromCacheResult() {
    }

    /// <summary>
    /// Deep copy: each non-null sub-message is cloned rather than shared, so later edits to either
    /// instance do not leak into the other.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public GetRelPathInfoFromCacheResult(GetRelPathInfoFromCacheResult other) : this() {
      query_ = other.query_ != null ? other.query_.Clone() : null;
      error_ = other.error_ != null ? other.error_.Clone() : null;
      result_ = other.result_ != null ? other.result_.Clone() : null;
      // `UnknownFieldSet.Clone` tolerates a null source, which keeps the copy's unknown fields
      // null too.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public GetRelPathInfoFromCacheResult Clone() {
      return new GetRelPathInfoFromCacheResult(this);
    }

    /// <summary>Field number for the "query" field.</summary>
    public const int QueryFieldNumber = 1;
    /// <summary>
    /// Field 1. The setter stores the given reference as is, with no copy and no null check, so
    /// assigning null clears the field and the caller keeps sharing the instance it assigned.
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
    /// <summary>
    /// Field 2. Same reference semantics as `query_`.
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
    /// Field 3. Same reference semantics as `query_`.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.RelPathInfo result_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.RelPathInfo Result {
      get { return result_; }
      set {
        result_ = value;
      }
    }

    /// <summary>
    /// A non-matching type becomes null through `as`, and the typed overload returns false for it.
    /// </summary>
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
      // `object.Equals` treats two nulls as equal and otherwise calls the sub-message's own value
      // equality, so the comparison is structural, not by reference.
      if (!object.Equals(Query, other.Query)) return false;
      if (!object.Equals(Error, other.Error)) return false;
      if (!object.Equals(Result, other.Result)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      // Starts at 1 and XORs in only fields that are present, which keeps the hash consistent with
      // `Equals`: equal messages have the same set of non-null fields and equal sub-messages.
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
    /// A field is written only when non-null. A present but empty sub-message still costs two
    /// bytes: its tag plus a zero length, so it stays distinguishable from an absent one after a
    /// round trip.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      if (query_ != null) {
        // Tag 10 is field 1 with wire type 2 (length-delimited), i.e. 1 << 3 | 2. Tags 18 and 26
        // below follow the same rule for fields 2 and 3.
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      // Must match `WriteTo` byte for byte, since writers rely on it to size buffers and length
      // prefixes.
      int size = 0;
      if (query_ != null) {
        // Each tag takes one byte because every tag here is below 128. `ComputeMessageSize` adds
        // the varint length prefix to the body; for a sub-message whose body is 5 bytes, that
        // gives 1 + (1 + 5) = 7.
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
    /// Merging a null source is a no-op.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(GetRelPathInfoFromCacheResult other) {
      if (other == null) {
        return;
      }
      if (other.query_ != null) {
        // When only the source has the sub-message, a new empty one is created and merged into, so
        // this instance gets its own copy instead of a shared reference to `other.Query`.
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
          Result = new global::Zenlavo.AsyncApi.Messages.RelPathInfo();
        }
        Result.MergeFrom(other.Result);
      }
      // Unknown fields from both sides are combined rather than replaced.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // `ReadTag` returns 0 at the end of the input or of the current length limit, which ends the
      // loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognised tags, including known field numbers arriving with an unexpected wire
            // type, are kept verbatim so they are written back out by `WriteTo`.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            if (query_ == null) {
              Query = new global::Zenlavo.AsyncApi.Messages.RelPathWithTrash();
            }
            // `ReadMessage` reads the length prefix and merges into the existing instance, so a
            // field repeated in the stream combines with earlier occurrences rather than replacing
            // them.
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
              Result = new global::Zenlavo.AsyncApi.Messages.RelPathInfo();
            }
            input.ReadMessage(Result);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Has the same shape and wire layout as `GetRelPathInfoFromCacheResult`: query, error and result
  /// as fields 1 to 3. Bytes written by one type therefore parse as the other, and only the
  /// descriptor entry differs.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class GetRelPathInfoResult : pb::IMessage<GetRelPathInfoResult>, pb::IDeepCloneable<GetRelPathInfoResult> {
    private static readonly pb::MessageParser<GetRelPathInfoResult> _parser = new pb::MessageParser<GetRelPathInfoResult>(() => new GetRelPathInfoResult());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<GetRelPathInfoResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Occupies the position right after the cache variant in the `MessageTypes` list.
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[227]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public GetRelPathInfoResult() {
    }

    /// <summary>
    /// Copies sub-messages by cloning, as in the cache variant, so the new instance owns all its
    /// nested data.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public GetRelPathInfoResult(GetRelPathInfoResult other) : this() {
      query_ = other.query_ != null ? other.query_.Clone() : null;
      error_ = other.error_ != null ? other.error_.Clone() : null;
      result_ = other.result_ != null ? other.result_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public GetRelPathInfoResult Clone() {
      return new GetRelPathInfoResult(this);
    }

    /// <summary>Field number for the "query" field.</summary>
    public const int QueryFieldNumber = 1;
    private global::Zenlavo.AsyncApi.Messages.RelPathWithTrash query_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.RelPathWithTrash Query {
      get { return query_; }
      // Stores the caller's instance directly; mutating it afterwards also changes this message.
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
    private global::Zenlavo.AsyncApi.Messages.RelPathInfo result_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.RelPathInfo Result {
      get { return result_; }
      set {
        result_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as GetRelPathInfoResult);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(GetRelPathInfoResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Compares each sub-message by value, with null equal only to null, and then compares
      // unknown fields.
      if (!object.Equals(Query, other.Query)) return false;
      if (!object.Equals(Error, other.Error)) return false;
      if (!object.Equals(Result, other.Result)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // Absent sub-messages contribute nothing, so an instance with every field null hashes to 1
      // unless it has unknown fields.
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
      // Fields are written in field-number order, and only when set.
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (query_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Query);
      }
      if (error_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Error);
      }
      // Mirrors the `result_` branch of `WriteTo`; a change to either method must be made in both.
      if (result_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Result);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(GetRelPathInfoResult other) {
      if (other == null) {
        return;
      }
      if (other.query_ != null) {
        // Allocates a target first so `MergeFrom` never shares `other`'s instance.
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
          Result = new global::Zenlavo.AsyncApi.Messages.RelPathInfo();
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
            // Keeps unrecognised data for re-serialisation rather than dropping it.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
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
            // Creates the target lazily, so a `Result` already present keeps its fields and
            // receives the incoming ones on top.
            if (result_ == null) {
              Result = new global::Zenlavo.AsyncApi.Messages.RelPathInfo();
            }
            input.ReadMessage(Result);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// One directory entry with two strings and three flags, all scalars. Default values (empty
  /// string, false) are never written and are indistinguishable from unset fields.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class DirectoryChild : pb::IMessage<DirectoryChild>, pb::IDeepCloneable<DirectoryChild> {
    private static readonly pb::MessageParser<DirectoryChild> _parser = new pb::MessageParser<DirectoryChild>(() => new DirectoryChild());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<DirectoryChild> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[228]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public DirectoryChild() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public DirectoryChild(DirectoryChild other) : this() {
      // Strings are immutable, so copying the references is enough for a deep copy; only the
      // unknown fields need a real clone.
      name_ = other.name_;
      isDirectory_ = other.isDirectory_;
      isTrash_ = other.isTrash_;
      isLocallyInvalid_ = other.isLocallyInvalid_;
      fileId_ = other.fileId_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public DirectoryChild Clone() {
      return new DirectoryChild(this);
    }

    /// <summary>Field number for the "name" field.</summary>
    public const int NameFieldNumber = 1;
    /// <summary>
    /// Starts as an empty string, never null, so `Name.Length` checks elsewhere cannot throw.
    /// </summary>
    private string name_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string Name {
      get { return name_; }
      set {
        // `CheckNotNull` throws `ArgumentNullException` on null, keeping the never-null rule;
        // assign an empty string to clear the field.
        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "isDirectory" field.</summary>
    public const int IsDirectoryFieldNumber = 2;
    /// <summary>
    /// Field 2, written as a varint; false is the default and is omitted from output.
    /// </summary>
    private bool isDirectory_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsDirectory {
      get { return isDirectory_; }
      set {
        isDirectory_ = value;
      }
    }

    /// <summary>Field number for the "isTrash" field.</summary>
    public const int IsTrashFieldNumber = 3;
    private bool isTrash_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsTrash {
      get { return isTrash_; }
      set {
        isTrash_ = value;
      }
    }

    /// <summary>Field number for the "isLocallyInvalid" field.</summary>
    public const int IsLocallyInvalidFieldNumber = 4;
    private bool isLocallyInvalid_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsLocallyInvalid {
      get { return isLocallyInvalid_; }
      set {
        isLocallyInvalid_ = value;
      }
    }

    /// <summary>Field number for the "fileId" field.</summary>
    public const int FileIdFieldNumber = 5;
    /// <summary>
    /// Field 5; uses the same non-null rule as `Name`.
    /// </summary>
    private string fileId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string FileId {
      get { return fileId_; }
      set {
        fileId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as DirectoryChild);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(DirectoryChild other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Ordinal string comparison, so names that differ only in case are not equal.
      if (Name != other.Name) return false;
      if (IsDirectory != other.IsDirectory) return false;
      if (IsTrash != other.IsTrash) return false;
      if (IsLocallyInvalid != other.IsLocallyInvalid) return false;
      if (FileId != other.FileId) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // Empty strings and false flags are skipped, mirroring which fields `WriteTo` omits.
      if (Name.Length != 0) hash ^= Name.GetHashCode();
      if (IsDirectory != false) hash ^= IsDirectory.GetHashCode();
      if (IsTrash != false) hash ^= IsTrash.GetHashCode();
      if (IsLocallyInvalid != false) hash ^= IsLocallyInvalid.GetHashCode();
      if (FileId.Length != 0) hash ^= FileId.GetHashCode();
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
      // An empty name is not written at all, so a receiver reads it back as an empty string.
      if (Name.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(Name);
      }
      if (IsDirectory != false) {
        // Tag 16 is field 2 with wire type 0 (varint), i.e. 2 << 3 | 0; tags 24 and 32 follow for
        // fields 3 and 4.
        output.WriteRawTag(16);
        output.WriteBool(IsDirectory);
      }
      if (IsTrash != false) {
        output.WriteRawTag(24);
        output.WriteBool(IsTrash);
      }
      if (IsLocallyInvalid != false) {
        output.WriteRawTag(32);
        output.WriteBool(IsLocallyInvalid);
      }
      if (FileId.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(FileId);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (Name.Length != 0) {
        // For example, a `Name` of "ab" costs 1 tag byte + 1 length byte + 2 UTF-8 bytes = 4.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
      }
      if (IsDirectory != false) {
        // One tag byte plus one byte for the bool varint, whose value is always 1 when this branch
        // runs.
        size += 1 + 1;
      }
      if (IsTrash != false) {
        size += 1 + 1;
      }
      if (IsLocallyInvalid != false) {
        size += 1 + 1;
      }
      if (FileId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(FileId);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(DirectoryChild other) {
      if (other == null) {
        return;
      }
      // Only non-default values overwrite, so merging cannot reset a field to an empty string or
      // false; for example, merging `IsTrash = false` into an entry with `IsTrash = true` leaves
      // it true.
      if (other.Name.Length != 0) {
        Name = other.Name;
      }
      if (other.IsDirectory != false) {
        IsDirectory = other.IsDirectory;
      }
      if (other.IsTrash != false) {
        IsTrash = other.IsTrash;
      }
      if (other.IsLocallyInvalid != false) {
        IsLocallyInvalid = other.IsLocallyInvalid;
      }
      if (other.FileId.Length != 0) {
        FileId = other.FileId;
      }
      // Unknown fields accumulate from both messages.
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
            // Goes through the setter, so the never-null rule also holds for parsed data; a
            // repeated field-1 tag keeps the last value read.
            Name = input.ReadString();
            break;
          }
          case 16: {
            // Any non-zero varint reads as true.
            IsDirectory = input.ReadBool();
            break;
          }
          case 24: {
            IsTrash = input.ReadBool();
            break;
          }
          case 32: {
            IsLocallyInvalid = input.ReadBool();
            break;
          }
          // Tag 42 is field 5 with wire type 2 (5 << 3 | 2).
          case 42: {
            FileId = input.ReadString();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Wraps a repeated list of `DirectoryChild` entries under field 1. An empty list writes no bytes
  /// for that field.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class DirectoryChildren : pb::IMessage<DirectoryChildren>, pb::IDeepCloneable<DirectoryChildren> {
    private static readonly pb::MessageParser<DirectoryChildren> _parser = new pb::MessageParser<DirectoryChildren>(() => new DirectoryChildren());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<DirectoryChildren> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[229]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public DirectoryChildren() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public DirectoryChildren(DirectoryChildren other) : this() {
      // `RepeatedField.Clone` deep-clones message elements, so the copy's entries are independent
      // of the original's.
      child_ = other.child_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public DirectoryChildren Clone() {
      return new DirectoryChildren(this);
    }

    /// <summary>Field number for the "child" field.</summary>
    public const int ChildFieldNumber = 1;
    /// <summary>
    /// Codec built with tag 10 (field 1, length-delimited). `WriteTo`, `CalculateSize` and parsing
    /// all use it, so every entry is framed the same way.
    /// </summary>
    private static readonly pb::FieldCodec<global::Zenlavo.AsyncApi.Messages.DirectoryChild> _repeated_child_codec
        = pb::FieldCodec.ForMessage(10, global::Zenlavo.AsyncApi.Messages.DirectoryChild.Parser);
    /// <summary>
    /// Read-only and never null; callers change the list through `Child` rather than replacing it.
    /// </summary>
    private readonly pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.DirectoryChild> child_ = new pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.DirectoryChild>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.DirectoryChild> Child {
      // Has no setter. To fill the list, call `Child.Add` or `Child.Clear` on the returned
      // collection, which is this message's own storage.
      get { return child_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as DirectoryChildren);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(DirectoryChildren other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // `RepeatedField.Equals` compares count and each element in order, so the same entries in a
      // different order are not equal.
      if(!child_.Equals(other.child_)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // The list is always hashed, even when empty, because it can never be null.
      hash ^= child_.GetHashCode();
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
      // Writes one tag-plus-length record per entry, in list order.
      child_.WriteTo(output, _repeated_child_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      // Sums the tag, length prefix and body for each entry; for two entries of 4 and 6 body bytes
      // that is (1 + 1 + 4) + (1 + 1 + 6) = 14.
      size += child_.CalculateSize(_repeated_child_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(DirectoryChildren other) {
      if (other == null) {
        return;
      }
      // Appends the source's entries after the existing ones; duplicates are kept and nothing is
      // deduplicated or sorted.
      child_.Add(other.child_);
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
            // Each field-1 occurrence adds one more entry, so entries spread across the stream are
            // appended in the order read.
            child_.AddEntriesFrom(input, _repeated_child_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Request holding a relative path string and a trash flag. With both at their defaults it
  /// serialises to zero bytes unless unknown fields are present.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class GetDirectoryChildren : pb::IMessage<GetDirectoryChildren>, pb::IDeepCloneable<GetDirectoryChildren> {
    private static readonly pb::MessageParser<GetDirectoryChildren> _parser = new pb::MessageParser<GetDirectoryChildren>(() => new GetDirectoryChildren());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<GetDirectoryChildren> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[230]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public GetDirectoryChildren() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public GetDirectoryChildren(GetDirectoryChildren other) : this() {
      // Plain assignment is a full copy because both fields are immutable values.
      relPath_ = other.relPath_;
      includeTrash_ = other.includeTrash_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public GetDirectoryChildren Clone() {
      return new GetDirectoryChildren(this);
    }

    /// <summary>Field number for the "relPath" field.</summary>
    public const int RelPathFieldNumber = 1;
    /// <summary>
    /// Never null; an empty path is the default and is not sent on the wire.
    /// </summary>
    private string relPath_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string RelPath {
      get { return relPath_; }
      set {
        // Rejects null with `ArgumentNullException` to keep `RelPath.Length` safe in the methods
        // below.
        relPath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "includeTrash" field.</summary>
    public const int IncludeTrashFieldNumber = 2;
    /// <summary>
    /// Field 2; defaults to false and is sent only when true.
    /// </summary>
    private bool includeTrash_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IncludeTrash {
      get { return includeTrash_; }
      set {
        includeTrash_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as GetDirectoryChildren);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(GetDirectoryChildren other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Path comparison is exact and ordinal; no normalisation of separators or case happens here.
      if (RelPath != other.RelPath) return false;
      if (IncludeTrash != other.IncludeTrash) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // Skips default values so hashing agrees with the fields that `Equals` and `WriteTo` treat
      // as present.
      if (RelPath.Length != 0) hash ^= RelPath.GetHashCode();
      if (IncludeTrash != false) hash ^= IncludeTrash.GetHashCode();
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
      // An empty `RelPath` is omitted, so the receiver cannot tell it apart from one never set.
      if (RelPath.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(RelPath);
      }
      if (IncludeTrash != false) {
        output.WriteRawTag(16);
        output.WriteBool(IncludeTrash);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (RelPath.Length != 0) {
        // For example, a `RelPath` of "a/b" costs 1 tag byte + 1 length byte + 3 bytes = 5; add 2
        // more when `IncludeTrash` is true.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(RelPath);
      }
      if (IncludeTrash != false) {
        size += 1 + 1;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(GetDirectoryChildren other) {
      if (other == null) {
        return;
      }
      // Only a non-empty path overwrites, so merging cannot clear an existing path.
      if (other.RelPath.Length != 0) {
        RelPath = other.RelPath;
      }
      // Only true is copied, so merging never turns the flag off.
      if (other.IncludeTrash != false) {
        IncludeTrash = other.IncludeTrash;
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
            // The last occurrence of field 1 in the stream wins.
            RelPath = input.ReadString();
            break;
          }
          case 16: {
            // Tag 16 is field 2 as a varint; any other wire type for field 2 falls to the default
            // branch and is kept as an unknown field.
            IncludeTrash = input.ReadBool();
            break;
          }
        }
      }
    }

  }

}

#endregion
