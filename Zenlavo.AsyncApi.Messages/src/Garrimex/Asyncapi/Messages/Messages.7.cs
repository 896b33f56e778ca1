/*
 * Holds three protobuf message types. Two share one layout of three optional sub-messages (query,
 * error, result). The third pairs a path and a flag with two repeated lists and an enum state.
 * Each type writes itself with WriteTo, measures itself with CalculateSize, and is read back by
 * MergeFrom(CodedInputStream), which the shared static Parser calls on an empty instance. The wire
 * tags in WriteTo, CalculateSize, the repeated-field codecs and MergeFrom must agree with each
 * other and with the field number constants, or encoded bytes will not read back into the same
 * fields.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Garrimex.Asyncapi.Messages {

  #region Messages
  /// <summary>
  /// Represents the result of a WatchFileVersions request
  /// </summary>
  public sealed partial class WatchFileVersionsResult : pb::IMessage<WatchFileVersionsResult> {
    /// <summary>
    /// The factory lambda gives the library an empty instance, which parsing then fills through
    /// MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<WatchFileVersionsResult> _parser = new pb::MessageParser<WatchFileVersionsResult>(() => new WatchFileVersionsResult());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<WatchFileVersionsResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Finds this type at position 203 in the shared descriptor's message list; the index must
      // match this message's place in that descriptor, or reflection and JSON formatting would
      // read another type's fields.
      get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[203]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public WatchFileVersionsResult() {
      // OnConstruction is a partial method: if no other part of the class implements it, the call
      // is removed, and otherwise it runs in every constructor, the copy constructor included
      // through this().
      OnConstruction();
    }

    partial void OnConstruction();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public WatchFileVersionsResult(WatchFileVersionsResult other) : this() {
      // Deep copy: each present sub-message is cloned, so the copy and the original share no
      // mutable children, while absent fields stay null.
      Query = other.query_ != null ? other.Query.Clone() : null;
      Error = other.error_ != null ? other.Error.Clone() : null;
      Result = other.result_ != null ? other.Result.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public WatchFileVersionsResult Clone() {
      return new WatchFileVersionsResult(this);
    }

    /// <summary>Field number for the "query" field.</summary>
    public const int QueryFieldNumber = 1;
    /// <summary>
    /// A null query_ means the field is absent; WriteTo, CalculateSize, GetHashCode and both
    /// MergeFrom overloads all test for null first, and the setter accepts null to clear it.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.RelPathWithTrash query_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.RelPathWithTrash Query {
      get { return query_; }
      set {
        query_ = value;
      }
    }

    /// <summary>Field number for the "error" field.</summary>
    public const int ErrorFieldNumber = 2;
    /// <summary>
    /// Nothing in this class stops Error and Result from being set at the same time; each is
    /// written independently when non-null.
    /// </summary>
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
    /// Whether result_ is null or not is itself carried on the wire, because a non-null Result is
    /// written with its tag even if its body is empty.
    /// </summary>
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
      // The as cast yields null for any other type, so the typed overload returns false for
      // unrelated objects.
      return Equals(other as WatchFileVersionsResult);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(WatchFileVersionsResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals counts two nulls as equal and null against non-null as unequal, and
      // otherwise calls the field's own Equals.
      if (!object.Equals(Query, other.Query)) return false;
      if (!object.Equals(Error, other.Error)) return false;
      if (!object.Equals(Result, other.Result)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each present field, so a message with all three fields
      // null hashes to 1; equal messages have the same fields present and so get the same hash.
      int hash = 1;
      if (query_ != null) hash ^= Query.GetHashCode();
      if (error_ != null) hash ^= Error.GetHashCode();
      if (result_ != null) hash ^= Result.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Renders the message as JSON for logging and debugging.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (query_ != null) {
        // Tag 10 is field 1 with wire type 2, length-delimited: (1 << 3) | 2 = 10; likewise 18 =
        // (2 << 3) | 2 and 26 = (3 << 3) | 2. WriteMessage then writes a length prefix followed by
        // the body.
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
        // Each present field costs one tag byte, because field numbers below 16 fit in a single
        // varint byte, plus ComputeMessageSize, which includes the length prefix; this total must
        // match what WriteTo emits byte for byte.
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
    public void MergeFrom(WatchFileVersionsResult other) {
      // Merging from null changes nothing.
      if (other == null) {
        return;
      }
      // A present sub-message is merged into the existing one rather than replacing it, after
      // creating an empty target when this side is null; fields absent in other leave this side
      // untouched, so merging can never clear a field.
      if (other.query_ != null) {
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
          result_ = new global::Garrimex.Asyncapi.Messages.Empty();
        }
        Result.MergeFrom(other.Result);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current length limit, which ends the
      // loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Tags not listed below, including a known field number arriving with another wire
            // type, are skipped; this class keeps no store for them, so writing the message again
            // does not reproduce them.
            input.SkipLastField();
            break;
          case 10: {
            // If field 1 appears more than once, ReadMessage merges the later occurrence into the
            // same instance instead of replacing it.
            if (query_ == null) {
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
  /// Represents the result of an UnwatchFileVersions request
  /// </summary>
  public sealed partial class UnwatchFileVersionsResult : pb::IMessage<UnwatchFileVersionsResult> {
    /// <summary>
    /// Same fields, tags and wire format as WatchFileVersionsResult; only the type and the
    /// descriptor position 204 differ, so bytes written by one read into the other field for field.
    /// </summary>
    private static readonly pb::MessageParser<UnwatchFileVersionsResult> _parser = new pb::MessageParser<UnwatchFileVersionsResult>(() => new UnwatchFileVersionsResult());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<UnwatchFileVersionsResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[204]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public UnwatchFileVersionsResult() {
      OnConstruction();
    }

    partial void OnConstruction();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public UnwatchFileVersionsResult(UnwatchFileVersionsResult other) : this() {
      // Clones each present sub-message, so the copy owns its children.
      Query = other.query_ != null ? other.Query.Clone() : null;
      Error = other.error_ != null ? other.Error.Clone() : null;
      Result = other.result_ != null ? other.Result.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public UnwatchFileVersionsResult Clone() {
      return new UnwatchFileVersionsResult(this);
    }

    /// <summary>Field number for the "query" field.</summary>
    public const int QueryFieldNumber = 1;
    /// <summary>
    /// Null means absent here too; the setter does no checks.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.RelPathWithTrash query_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.RelPathWithTrash Query {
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
      return Equals(other as UnwatchFileVersionsResult);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(UnwatchFileVersionsResult other) {
      // Same order as the other result type: null, then reference identity, then the three fields
      // through object.Equals.
      if (ReferenceEquals(other, null)) {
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // A message with no fields set hashes to 1.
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
      // Fields are written in field number order with tags 10, 18 and 26, each followed by a
      // length-prefixed body.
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
      if (query_ != null) {
        // One tag byte plus the length-prefixed size of the sub-message per present field.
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
    public void MergeFrom(UnwatchFileVersionsResult other) {
      if (other == null) {
        return;
      }
      // Present sub-messages merge recursively into this side, creating empty targets as needed;
      // absent ones leave this side as it is.
      if (other.query_ != null) {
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
          result_ = new global::Garrimex.Asyncapi.Messages.Empty();
        }
        Result.MergeFrom(other.Result);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Loops until ReadTag reports the end; unknown tags fall to the default case and are
      // skipped.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            if (query_ == null) {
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
            // Creates result_ on first sight, so a zero-length body still leaves Result non-null
            // after parsing.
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
  /// Indicates a change in file versions (file addition, file removal or version changes
  /// </summary>
  public sealed partial class FileVersionsChange : pb::IMessage<FileVersionsChange> {
    /// <summary>
    /// Unlike the two result types, this type holds scalar and repeated fields, so it follows the
    /// proto3 rule that default scalar values are neither written nor compared into the hash.
    /// </summary>
    private static readonly pb::MessageParser<FileVersionsChange> _parser = new pb::MessageParser<FileVersionsChange>(() => new FileVersionsChange());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<FileVersionsChange> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Position 205 in the shared descriptor's message list must correspond to this type.
      get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[205]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FileVersionsChange() {
      OnConstruction();
    }

    partial void OnConstruction();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FileVersionsChange(FileVersionsChange other) : this() {
      // Strings are immutable, so sharing relPath_ is harmless; the two repeated fields are cloned
      // so the copy gets its own lists, and the bool and enum copy by value.
      relPath_ = other.relPath_;
      isTrash_ = other.isTrash_;
      changed_ = other.changed_.Clone();
      removedVersion_ = other.removedVersion_.Clone();
      state_ = other.state_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FileVersionsChange Clone() {
      return new FileVersionsChange(this);
    }

    /// <summary>Field number for the "rel_path" field.</summary>
    public const int RelPathFieldNumber = 1;
    /// <summary>
    /// Starts as the empty string rather than null, and the setter throws ArgumentNullException on
    /// null through CheckNotNull, so the Length checks elsewhere never meet null.
    /// </summary>
    private string relPath_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string RelPath {
      get { return relPath_; }
      set {
        relPath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "is_trash" field.</summary>
    public const int IsTrashFieldNumber = 2;
    /// <summary>
    /// false is the default and is not written.
    /// </summary>
    private bool isTrash_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsTrash {
      get { return isTrash_; }
      set {
        isTrash_ = value;
      }
    }

    /// <summary>Field number for the "changed" field.</summary>
    public const int ChangedFieldNumber = 3;
    /// <summary>
    /// The codec writes tag 26 = (3 &lt;&lt; 3) | 2 before each element; the case 26 label in
    /// MergeFrom must match it, or the list would read back empty.
    /// </summary>
    private static readonly pb::FieldCodec<global::Garrimex.Asyncapi.Messages.GetFileVersionsResultInner.Types.FileVersion> _repeated_changed_codec
        = pb::FieldCodec.ForMessage(26, global::Garrimex.Asyncapi.Messages.GetFileVersionsResultInner.Types.FileVersion.Parser);
    /// <summary>
    /// readonly with a getter only: callers change the contents in place, and the list itself is
    /// never replaced and never null.
    /// </summary>
    private readonly pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.GetFileVersionsResultInner.Types.FileVersion> changed_ = new pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.GetFileVersionsResultInner.Types.FileVersion>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.GetFileVersionsResultInner.Types.FileVersion> Changed {
      get { return changed_; }
    }

    /// <summary>Field number for the "removed_version" field.</summary>
    public const int RemovedVersionFieldNumber = 4;
    /// <summary>
    /// Tag 34 = (4 &lt;&lt; 3) | 2, matching the case 34 label in MergeFrom.
    /// </summary>
    private static readonly pb::FieldCodec<global::Garrimex.Asyncapi.Messages.GetFileVersionsResultInner.Types.FileVersion.Types.FileVersionId> _repeated_removedVersion_codec
        = pb::FieldCodec.ForMessage(34, global::Garrimex.Asyncapi.Messages.GetFileVersionsResultInner.Types.FileVersion.Types.FileVersionId.Parser);
    private readonly pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.GetFileVersionsResultInner.Types.FileVersion.Types.FileVersionId> removedVersion_ = new pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.GetFileVersionsResultInner.Types.FileVersion.Types.FileVersionId>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.GetFileVersionsResultInner.Types.FileVersion.Types.FileVersionId> RemovedVersion {
      get { return removedVersion_; }
    }

    /// <summary>Field number for the "state" field.</summary>
    public const int StateFieldNumber = 5;
    /// <summary>
    /// Enum value 0 is the default and is treated as unset: it is not written and adds nothing to
    /// the hash.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.GetFileVersionsResultInner.Types.State state_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.GetFileVersionsResultInner.Types.State State {
      get { return state_; }
      set {
        state_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as FileVersionsChange);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(FileVersionsChange other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // String != compares by value with ordinal rules; the repeated fields compare element by
      // element in order, so the same entries in another order are unequal.
      if (RelPath != other.RelPath) return false;
      if (IsTrash != other.IsTrash) return false;
      if(!changed_.Equals(other.changed_)) return false;
      if(!removedVersion_.Equals(other.removedVersion_)) return false;
      if (State != other.State) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Default scalars are skipped, so an instance whose fields were set back to defaults hashes
      // like a fresh one, in line with Equals finding the two equal; a fresh instance hashes to 1
      // XOR the hashes of its two empty lists.
      if (RelPath.Length != 0) hash ^= RelPath.GetHashCode();
      if (IsTrash != false) hash ^= IsTrash.GetHashCode();
      hash ^= changed_.GetHashCode();
      hash ^= removedVersion_.GetHashCode();
      if (State != 0) hash ^= State.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Proto3 leaves default scalars out, so an empty RelPath writes nothing, and setting a field
      // back to its default gives the same bytes as never setting it.
      if (RelPath.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(RelPath);
      }
      if (IsTrash != false) {
        // Tag 16 = (2 << 3) | 0 marks a varint; the enum below uses 40 = (5 << 3) | 0.
        output.WriteRawTag(16);
        output.WriteBool(IsTrash);
      }
      // Each list element is written with its own tag and length prefix; an empty list writes
      // nothing.
      changed_.WriteTo(output, _repeated_changed_codec);
      removedVersion_.WriteTo(output, _repeated_removedVersion_codec);
      if (State != 0) {
        output.WriteRawTag(40);
        // The enum is written as its int value, so numbers without a named member are written as
        // they are.
        output.WriteEnum((int) State);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (RelPath.Length != 0) {
        // Example: RelPath "a/b" costs 1 tag byte plus ComputeStringSize, which is 1 length byte
        // plus 3 UTF-8 bytes, 5 bytes in all.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(RelPath);
      }
      if (IsTrash != false) {
        // One tag byte plus one byte for the bool varint.
        size += 1 + 1;
      }
      size += changed_.CalculateSize(_repeated_changed_codec);
      size += removedVersion_.CalculateSize(_repeated_removedVersion_codec);
      if (State != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) State);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(FileVersionsChange other) {
      if (other == null) {
        return;
      }
      // Only non-default scalars overwrite, so an empty RelPath or a false IsTrash in other cannot
      // reset this side; the lists are appended, so merging the same message twice duplicates
      // their entries.
      if (other.RelPath.Length != 0) {
        RelPath = other.RelPath;
      }
      if (other.IsTrash != false) {
        IsTrash = other.IsTrash;
      }
      changed_.Add(other.changed_);
      removedVersion_.Add(other.removedVersion_);
      if (other.State != 0) {
        State = other.State;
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
            // A scalar seen more than once ends with the last value read.
            RelPath = input.ReadString();
            break;
          }
          case 16: {
            IsTrash = input.ReadBool();
            break;
          }
          case 26: {
            // Appends one element for each occurrence of tag 26, so entries build up across
            // repeated reads into the same instance.
            changed_.AddEntriesFrom(input, _repeated_changed_codec);
            break;
          }
          case 34: {
            removedVersion_.AddEntriesFrom(input, _repeated_removedVersion_codec);
            break;
          }
          case 40: {
            // The cast keeps any number, including ones with no named member, and assigns state_
            // directly.
            state_ = (global::Garrimex.Asyncapi.Messages.GetFileVersionsResultInner.Types.State) input.ReadEnum();
            break;
          }
        }
      }
    }
  }

  #endregion

}

#endregion Designer generated code
