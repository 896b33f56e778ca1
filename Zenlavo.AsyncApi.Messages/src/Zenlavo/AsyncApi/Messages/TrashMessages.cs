/*
 * Defines three protobuf messages and their binary encoding: RestoreChildren holds a directory
 * path, a list of child names, three enums, a flag and two 64-bit numbers, while MoveToTrashResult
 * and MoveFromTrashResult each hold up to three nested messages (a query, an Error and a GroupId).
 * Each type is read by its static Parser, which builds an empty instance and fills it through
 * MergeFrom(CodedInputStream), and written by WriteTo, whose byte count CalculateSize must match
 * exactly. Tags a reader does not recognize are kept in _unknownFields so they survive a
 * read-write round trip. Clone, Equals and GetHashCode cover the same fields.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using System;
using System.Diagnostics;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace Zenlavo.AsyncApi.Messages {
/// <summary>
/// All three fields of MoveToTrashResult are nullable references where null means absent, so none
/// of them is written and a freshly constructed instance serializes to zero bytes. Nothing here
/// stops Error and Result from both being set at once.
/// </summary>
public sealed class MoveToTrashResult : pb::IMessage<MoveToTrashResult> {
  /// <summary>
  /// The factory lambda gives the parser a fresh empty instance for each parse, so parsed messages
  /// never share state with one another.
  /// </summary>
  private static readonly pb::MessageParser<MoveToTrashResult> _parser = new pb::MessageParser<MoveToTrashResult>(() => new MoveToTrashResult());
  /// <summary>
  /// Holds fields read from input whose tags match none of the cases in
  /// MergeFrom(CodedInputStream); it stays null until the first such field arrives, and WriteTo
  /// re-emits it after the known fields.
  /// </summary>
  private Google.Protobuf.UnknownFieldSet _unknownFields;
 [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
 public static Google.Protobuf.MessageParser<MoveToTrashResult> Parser { get { return _parser; } }

 [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
 public static pbr::MessageDescriptor Descriptor {
  // The index picks this message's entry from the file descriptor's list of message types; it has
  // to match the message's position there, or reflection and JSON formatting would describe a
  // different type.
  get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[247]; }
 }

 [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
 pbr::MessageDescriptor pb::IMessage.Descriptor {
  // Forwards the interface member to the static descriptor so reflection sees the same object
  // either way.
  get { return Descriptor; }
 }
 
 [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
 public MoveToTrashResult() {
 }

 [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
 public MoveToTrashResult(MoveToTrashResult other) : this() {
  // Each nested message is deep-copied through its own Clone, so later edits to the copy leave the
  // source untouched; a null source field stays null. The constructor expects a non-null other,
  // which Clone guarantees by passing this.
  query_ = other.query_ != null ? other.query_.Clone() : null;
  error_ = other.error_ != null ? other.error_.Clone() : null;
  result_ = other.result_ != null ? other.result_.Clone() : null;
  // Unknown fields are copied too, so a clone writes the same bytes as its source.
  _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
 }

 [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
 public MoveToTrashResult Clone() {
  return new MoveToTrashResult(this);
 }


  /// <summary>Field number for the "query" field.</summary>
  public const int QueryFieldNumber = 1;
  private global::Zenlavo.AsyncApi.Messages.RemoveChildren query_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::Zenlavo.AsyncApi.Messages.RemoveChildren Query {
   get { return query_; }
   set {
    // There is no null check here, unlike the string field of RestoreChildren: assigning null
    // simply marks the sub-message as absent.
    query_ = value;
   }
  }
  /// <summary>Field number for the "error" field.</summary>
  public const int ErrorFieldNumber = 2;
  private global::Zenlavo.AsyncApi.Messages.Error error_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::Zenlavo.AsyncApi.Messages.Error Error {
   get { return error_; }
   set {
    error_ = value;
   }
  }
  /// <summary>Field number for the "result" field.</summary>
  public const int ResultFieldNumber = 3;
  private global::Zenlavo.AsyncApi.Messages.GroupId result_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::Zenlavo.AsyncApi.Messages.GroupId Result {
   get { return result_; }
   set {
    result_ = value;
   }
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    // The as cast turns an object of any other type into null, which the typed overload then
    // reports as unequal.
    return Equals(other as MoveToTrashResult);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(MoveToTrashResult other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // object.Equals treats two nulls as equal and otherwise calls the sub-message's own Equals, so
    // comparison is by content, not by reference.
    if (!object.Equals(Query, other.Query)) return false;
    if (!object.Equals(Error, other.Error)) return false;
    if (!object.Equals(Result, other.Result)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Starts at 1 and folds in each present field with XOR; an absent field contributes nothing,
    // so equal messages, which have the same fields present, hash alike.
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
    // Renders the message as JSON text for logging and debugging rather than as wire bytes.
    return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    if (query_ != null) {
      // Tag 10 is field number 1 shifted left three bits combined with wire type 2
      // (length-delimited): (1 << 3) | 2 = 10; likewise 18 and 26 for fields 2 and 3. WriteMessage
      // writes the nested message's length before its bytes.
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
    // Unknown fields go last, after the known ones in ascending field order.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    // Must produce exactly the byte count WriteTo emits, since an enclosing message writes this
    // number as the length prefix. Each present field costs one tag byte, because field numbers up
    // to 15 fit a single varint byte, plus ComputeMessageSize, which counts the length prefix and
    // the nested bytes.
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
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(MoveToTrashResult other) {
    // Merging null is a no-op rather than an error.
    if (other == null) {
      return;
    }
    if (other.query_ != null) {
      // A nested field present in other is merged recursively into the existing one instead of
      // replacing it, creating an empty target first if needed; fields absent in other leave this
      // side unchanged.
      if (query_ == null) {
        query_ = new global::Zenlavo.AsyncApi.Messages.RemoveChildren();
      }
      Query.MergeFrom(other.Query);
    }
    if (other.error_ != null) {
      if (error_ == null) {
        error_ = new global::Zenlavo.AsyncApi.Messages.Error();
      }
      Error.MergeFrom(other.Error);
    }
    if (other.result_ != null) {
      if (result_ == null) {
        result_ = new global::Zenlavo.AsyncApi.Messages.GroupId();
      }
      Result.MergeFrom(other.Result);
    }
    // Unknown fields from both sides are combined, with this instance's set created if it was
    // null.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of the input or of the current length limit, which ends the
    // loop; each iteration consumes one field.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Any tag not listed below, including a known field number arriving with an unexpected
          // wire type, is stored in _unknownFields rather than rejected.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 10: {
          if (query_ == null) {
            query_ = new global::Zenlavo.AsyncApi.Messages.RemoveChildren();
          }
          // ReadMessage merges into the existing instance, so if field 1 appears twice in the
          // input the two occurrences combine rather than the second replacing the first.
          input.ReadMessage(query_);
          break;
        }
        case 18: {
          if (error_ == null) {
            error_ = new global::Zenlavo.AsyncApi.Messages.Error();
          }
          input.ReadMessage(error_);
          break;
        }
        case 26: {
          if (result_ == null) {
            result_ = new global::Zenlavo.AsyncApi.Messages.GroupId();
          }
          input.ReadMessage(result_);
          break;
        }
      }
    }
  }

}

/// <summary>
/// Scalar fields of RestoreChildren count as unset at their default (empty string, enum 0, false,
/// 0L) and are then never written, so a field set to its default cannot be told apart on the wire
/// from an absent one.
/// </summary>
public sealed class RestoreChildren : pb::IMessage<RestoreChildren> {
  private static readonly pb::MessageParser<RestoreChildren> _parser = new pb::MessageParser<RestoreChildren>(() => new RestoreChildren());
  private Google.Protobuf.UnknownFieldSet _unknownFields;
 [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
 public static Google.Protobuf.MessageParser<RestoreChildren> Parser { get { return _parser; } }

 [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
 public static pbr::MessageDescriptor Descriptor {
  get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[248]; }
 }

 [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
 pbr::MessageDescriptor pb::IMessage.Descriptor {
  get { return Descriptor; }
 }
 
 [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
 public RestoreChildren() {
 }

 [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
 public RestoreChildren(RestoreChildren other) : this() {
  // Strings are immutable so dirPath_ can be shared, while child_ is cloned so the two lists can
  // grow independently; enums, the bool and the longs are value copies.
  dirPath_ = other.dirPath_;
  child_ = other.child_.Clone();
  fileCollisionHandling_ = other.fileCollisionHandling_;
  directoryCollisionHandling_ = other.directoryCollisionHandling_;
  source_ = other.source_;
  restoreWholeDirectory_ = other.restoreWholeDirectory_;
  restoreFilesDeletedAfter_ = other.restoreFilesDeletedAfter_;
  restoreFilesDeletedBefore_ = other.restoreFilesDeletedBefore_;
  _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
 }

 [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
 public RestoreChildren Clone() {
  return new RestoreChildren(this);
 }


  /// <summary>Field number for the "dir_path" field.</summary>
  public const int DirPathFieldNumber = 1;
  /// <summary>
  /// Starts as the empty string, never null, and the setter keeps it that way.
  /// </summary>
  private string dirPath_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string DirPath {
   get { return dirPath_; }
   set {
    // CheckNotNull throws ArgumentNullException on null, so the rest of the class reads
    // DirPath.Length without a null test.
    dirPath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
   }
  }
  /// <summary>Field number for the "child" field.</summary>
  public const int ChildFieldNumber = 2;
  /// <summary>
  /// Codec for field 2 with tag 18, that is (2 &lt;&lt; 3) | 2; strings are length-delimited, so
  /// each entry is written with its own tag rather than packed.
  /// </summary>
  private static readonly pb::FieldCodec<string> _repeated_child_codec
      = pb::FieldCodec.ForString(18);
  /// <summary>
  /// Readonly and exposed only through a getter, so callers modify the list in place and it can
  /// never be replaced or become null.
  /// </summary>
  private readonly pbc::RepeatedField<string> child_ = new pbc::RepeatedField<string>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<string> Child {
   get { return child_; }
  }
  /// <summary>Field number for the "file_collision_handling" field.</summary>
  public const int FileCollisionHandlingFieldNumber = 3;
  /// <summary>
  /// Enum 0 is the default and is not sent; the type comes from Move's nested types and is shared
  /// with that message.
  /// </summary>
  private global::Zenlavo.AsyncApi.Messages.Move.Types.FileCollisionHandling fileCollisionHandling_ = 0;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::Zenlavo.AsyncApi.Messages.Move.Types.FileCollisionHandling FileCollisionHandling {
   get { return fileCollisionHandling_; }
   set {
    fileCollisionHandling_ = value;
   }
  }
  /// <summary>Field number for the "directory_collision_handling" field.</summary>
  public const int DirectoryCollisionHandlingFieldNumber = 4;
  private global::Zenlavo.AsyncApi.Messages.Move.Types.DirectoryCollisionHandling directoryCollisionHandling_ = 0;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::Zenlavo.AsyncApi.Messages.Move.Types.DirectoryCollisionHandling DirectoryCollisionHandling {
   get { return directoryCollisionHandling_; }
   set {
    directoryCollisionHandling_ = value;
   }
  }
  /// <summary>Field number for the "source" field.</summary>
  public const int SourceFieldNumber = 5;
  /// <summary>
  /// The enum type is taken from RelPathChanged's nested types; 0 again means unset.
  /// </summary>
  private global::Zenlavo.AsyncApi.Messages.RelPathChanged.Types.Source source_ = 0;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::Zenlavo.AsyncApi.Messages.RelPathChanged.Types.Source Source {
   get { return source_; }
   set {
    source_ = value;
   }
  }
  /// <summary>Field number for the "restore_whole_directory" field.</summary>
  public const int RestoreWholeDirectoryFieldNumber = 6;
  private bool restoreWholeDirectory_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool RestoreWholeDirectory {
   get { return restoreWholeDirectory_; }
   set {
    restoreWholeDirectory_ = value;
   }
  }
  /// <summary>Field number for the "restore_files_deleted_after" field.</summary>
  public const int RestoreFilesDeletedAfterFieldNumber = 7;
  /// <summary>
  /// 0 is treated as unset; no unit or range is checked here, and negative values are accepted.
  /// </summary>
  private long restoreFilesDeletedAfter_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public long RestoreFilesDeletedAfter {
   get { return restoreFilesDeletedAfter_; }
   set {
    restoreFilesDeletedAfter_ = value;
   }
  }
  /// <summary>Field number for the "restore_files_deleted_before" field.</summary>
  public const int RestoreFilesDeletedBeforeFieldNumber = 8;
  private long restoreFilesDeletedBefore_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public long RestoreFilesDeletedBefore {
   get { return restoreFilesDeletedBefore_; }
   set {
    restoreFilesDeletedBefore_ = value;
   }
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as RestoreChildren);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(RestoreChildren other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (DirPath != other.DirPath) return false;
    // RepeatedField.Equals compares element by element in order, so the same names in a different
    // order make the messages unequal.
    if(!child_.Equals(other.child_)) return false;
    if (FileCollisionHandling != other.FileCollisionHandling) return false;
    if (DirectoryCollisionHandling != other.DirectoryCollisionHandling) return false;
    if (Source != other.Source) return false;
    if (RestoreWholeDirectory != other.RestoreWholeDirectory) return false;
    if (RestoreFilesDeletedAfter != other.RestoreFilesDeletedAfter) return false;
    if (RestoreFilesDeletedBefore != other.RestoreFilesDeletedBefore) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    // Default-valued fields are skipped, which stays consistent with Equals because two defaults
    // compare equal anyway; child_ is always folded in, since an empty list has its own stable
    // hash.
    if (DirPath.Length != 0) hash ^= DirPath.GetHashCode();
    hash ^= child_.GetHashCode();
    if (FileCollisionHandling != 0) hash ^= FileCollisionHandling.GetHashCode();
    if (DirectoryCollisionHandling != 0) hash ^= DirectoryCollisionHandling.GetHashCode();
    if (Source != 0) hash ^= Source.GetHashCode();
    if (RestoreWholeDirectory != false) hash ^= RestoreWholeDirectory.GetHashCode();
    if (RestoreFilesDeletedAfter != 0L) hash ^= RestoreFilesDeletedAfter.GetHashCode();
    if (RestoreFilesDeletedBefore != 0L) hash ^= RestoreFilesDeletedBefore.GetHashCode();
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
  public void WriteTo(pb::CodedOutputStream output) {
    // Tag 10 = (1 << 3) | 2 for the length-delimited string; fields 3 through 8 are varints (wire
    // type 0), so their tags are just field << 3: 24, 32, 40, 48, 56, 64.
    if (DirPath.Length != 0) {
      output.WriteRawTag(10);
      output.WriteString(DirPath);
    }
    // Writes one tag-18 entry per element and nothing for an empty list, so no emptiness check is
    // needed here.
    child_.WriteTo(output, _repeated_child_codec);
    if (FileCollisionHandling != 0) {
      output.WriteRawTag(24);
      // The enum is written as its int value; a negative value would take ten bytes as a
      // sign-extended varint.
      output.WriteEnum((int) FileCollisionHandling);
    }
    if (DirectoryCollisionHandling != 0) {
      output.WriteRawTag(32);
      output.WriteEnum((int) DirectoryCollisionHandling);
    }
    if (Source != 0) {
      output.WriteRawTag(40);
      output.WriteEnum((int) Source);
    }
    if (RestoreWholeDirectory != false) {
      output.WriteRawTag(48);
      output.WriteBool(RestoreWholeDirectory);
    }
    if (RestoreFilesDeletedAfter != 0L) {
      output.WriteRawTag(56);
      // WriteInt64 uses a plain varint, not zigzag: 300 takes two bytes while -1 takes ten.
      output.WriteInt64(RestoreFilesDeletedAfter);
    }
    if (RestoreFilesDeletedBefore != 0L) {
      output.WriteRawTag(64);
      output.WriteInt64(RestoreFilesDeletedBefore);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    // Example: DirPath "abc" costs 1 tag byte + 1 length byte + 3 bytes = 5.
    if (DirPath.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(DirPath);
    }
    // Sums a tag byte and the length-prefixed bytes for each element; an empty list adds 0.
    size += child_.CalculateSize(_repeated_child_codec);
    if (FileCollisionHandling != 0) {
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) FileCollisionHandling);
    }
    if (DirectoryCollisionHandling != 0) {
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) DirectoryCollisionHandling);
    }
    if (Source != 0) {
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Source);
    }
    if (RestoreWholeDirectory != false) {
      // One tag byte plus one byte for the encoded true; false is never written.
      size += 1 + 1;
    }
    if (RestoreFilesDeletedAfter != 0L) {
      // Example: a value of 300 costs 1 + 2 = 3 bytes; -1 costs 1 + 10 = 11 bytes.
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(RestoreFilesDeletedAfter);
    }
    if (RestoreFilesDeletedBefore != 0L) {
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(RestoreFilesDeletedBefore);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(RestoreChildren other) {
    if (other == null) {
      return;
    }
    // Only non-default values in other overwrite this one, so merging can set a field but never
    // reset it: DirPath "x" merged with other's "" stays "x".
    if (other.DirPath.Length != 0) {
      DirPath = other.DirPath;
    }
    // Children are appended, not replaced: ["a"] merged with ["b"] gives ["a", "b"], and
    // duplicates are kept.
    child_.Add(other.child_);
    if (other.FileCollisionHandling != 0) {
      FileCollisionHandling = other.FileCollisionHandling;
    }
    if (other.DirectoryCollisionHandling != 0) {
      DirectoryCollisionHandling = other.DirectoryCollisionHandling;
    }
    if (other.Source != 0) {
      Source = other.Source;
    }
    if (other.RestoreWholeDirectory != false) {
      RestoreWholeDirectory = other.RestoreWholeDirectory;
    }
    if (other.RestoreFilesDeletedAfter != 0L) {
      RestoreFilesDeletedAfter = other.RestoreFilesDeletedAfter;
    }
    if (other.RestoreFilesDeletedBefore != 0L) {
      RestoreFilesDeletedBefore = other.RestoreFilesDeletedBefore;
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 10: {
          // Goes through the DirPath setter; ReadString returns a string, never null, so the null
          // check passes.
          DirPath = input.ReadString();
          break;
        }
        case 18: {
          // AddEntriesFrom reads this entry and appends it, so tag-18 entries accumulate in
          // arrival order even when other fields come between them.
          child_.AddEntriesFrom(input, _repeated_child_codec);
          break;
        }
        case 24: {
          // The int is cast without checking it against the enum's declared values, so an
          // unrecognized number is kept as an unnamed enum value and written back unchanged.
          fileCollisionHandling_ = (global::Zenlavo.AsyncApi.Messages.Move.Types.FileCollisionHandling) input.ReadEnum();
          break;
        }
        case 32: {
          directoryCollisionHandling_ = (global::Zenlavo.AsyncApi.Messages.Move.Types.DirectoryCollisionHandling) input.ReadEnum();
          break;
        }
        case 40: {
          source_ = (global::Zenlavo.AsyncApi.Messages.RelPathChanged.Types.Source) input.ReadEnum();
          break;
        }
        case 48: {
          // Scalars are simply overwritten, so when a field occurs more than once the last value
          // wins.
          RestoreWholeDirectory = input.ReadBool();
          break;
        }
        case 56: {
          RestoreFilesDeletedAfter = input.ReadInt64();
          break;
        }
        case 64: {
          RestoreFilesDeletedBefore = input.ReadInt64();
          break;
        }
      }
    }
  }

}

/// <summary>
/// MoveFromTrashResult mirrors MoveToTrashResult field for field with the same tags 10, 18 and 26,
/// except that its query is a RestoreChildren, so the two encode identically when only Error or
/// Result is set.
/// </summary>
public sealed class MoveFromTrashResult : pb::IMessage<MoveFromTrashResult> {
  private static readonly pb::MessageParser<MoveFromTrashResult> _parser = new pb::MessageParser<MoveFromTrashResult>(() => new MoveFromTrashResult());
  private Google.Protobuf.UnknownFieldSet _unknownFields;
 [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
 public static Google.Protobuf.MessageParser<MoveFromTrashResult> Parser { get { return _parser; } }

 [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
 public static pbr::MessageDescriptor Descriptor {
  // Index into the descriptor's message-type list, one past RestoreChildren's entry.
  get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[249]; }
 }

 [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
 pbr::MessageDescriptor pb::IMessage.Descriptor {
  get { return Descriptor; }
 }
 
 [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
 public MoveFromTrashResult() {
 }

 [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
 public MoveFromTrashResult(MoveFromTrashResult other) : this() {
  // Deep copy: the cloned RestoreChildren gets its own child list through RestoreChildren's copy
  // constructor, so editing the copy's Query.Child leaves the source intact.
  query_ = other.query_ != null ? other.query_.Clone() : null;
  error_ = other.error_ != null ? other.error_.Clone() : null;
  result_ = other.result_ != null ? other.result_.Clone() : null;
  _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
 }

 [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
 public MoveFromTrashResult Clone() {
  return new MoveFromTrashResult(this);
 }


  /// <summary>Field number for the "query" field.</summary>
  public const int QueryFieldNumber = 1;
  /// <summary>
  /// Field 1 holds a RestoreChildren, whose own fields are encoded inside this field's
  /// length-delimited bytes.
  /// </summary>
  private global::Zenlavo.AsyncApi.Messages.RestoreChildren query_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::Zenlavo.AsyncApi.Messages.RestoreChildren Query {
   get { return query_; }
   set {
    query_ = value;
   }
  }
  /// <summary>Field number for the "error" field.</summary>
  public const int ErrorFieldNumber = 2;
  private global::Zenlavo.AsyncApi.Messages.Error error_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::Zenlavo.AsyncApi.Messages.Error Error {
   get { return error_; }
   set {
    error_ = value;
   }
  }
  /// <summary>Field number for the "result" field.</summary>
  public const int ResultFieldNumber = 3;
  private global::Zenlavo.AsyncApi.Messages.GroupId result_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::Zenlavo.AsyncApi.Messages.GroupId Result {
   get { return result_; }
   set {
    result_ = value;
   }
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as MoveFromTrashResult);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(MoveFromTrashResult other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Query comparison descends into RestoreChildren.Equals, so child order and every scalar of
    // the nested request matter.
    if (!object.Equals(Query, other.Query)) return false;
    if (!object.Equals(Error, other.Error)) return false;
    if (!object.Equals(Result, other.Result)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    // Calls into RestoreChildren.GetHashCode for the query, which in turn hashes the child list.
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
  public void WriteTo(pb::CodedOutputStream output) {
    // Fields go out in order 1, 2, 3 with unknown fields last; readers accept any order, but
    // CalculateSize must still count exactly these fields.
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

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (query_ != null) {
      // The nested size is RestoreChildren.CalculateSize plus its length-prefix varint: a Query
      // with DirPath "abc" and nothing else costs 1 + 1 + 5 = 7 bytes.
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

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(MoveFromTrashResult other) {
    if (other == null) {
      return;
    }
    if (other.query_ != null) {
      if (query_ == null) {
        // Merging a query creates an empty RestoreChildren and then applies
        // RestoreChildren.MergeFrom, so its children are appended and its non-default scalars
        // copied.
        query_ = new global::Zenlavo.AsyncApi.Messages.RestoreChildren();
      }
      Query.MergeFrom(other.Query);
    }
    if (other.error_ != null) {
      if (error_ == null) {
        error_ = new global::Zenlavo.AsyncApi.Messages.Error();
      }
      Error.MergeFrom(other.Error);
    }
    if (other.result_ != null) {
      if (result_ == null) {
        result_ = new global::Zenlavo.AsyncApi.Messages.GroupId();
      }
      Result.MergeFrom(other.Result);
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // Same loop as the other readers: unknown tags are kept, and a repeated query, error or result
    // field merges into the instance already read.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 10: {
          if (query_ == null) {
            query_ = new global::Zenlavo.AsyncApi.Messages.RestoreChildren();
          }
          // Reads a length prefix, then parses exactly that many bytes into the existing
          // RestoreChildren through its own MergeFrom(CodedInputStream).
          input.ReadMessage(query_);
          break;
        }
        case 18: {
          if (error_ == null) {
            error_ = new global::Zenlavo.AsyncApi.Messages.Error();
          }
          input.ReadMessage(error_);
          break;
        }
        case 26: {
          if (result_ == null) {
            result_ = new global::Zenlavo.AsyncApi.Messages.GroupId();
          }
          // The GroupId is created the first time tag 26 is seen and merged into on any later
          // occurrence.
          input.ReadMessage(result_);
          break;
        }
      }
    }
  }

}

}
