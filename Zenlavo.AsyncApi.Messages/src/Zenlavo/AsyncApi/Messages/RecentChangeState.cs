/*
 * A change record with three fields: a signed 64-bit Timestamp, a Type value from the nested enum,
 * and a RelPath string. Protocol Buffers code converts it to and from its binary wire form. Parser
 * builds empty instances and fills them through MergeFrom(CodedInputStream). WriteTo and
 * CalculateSize walk the fields in the same order and skip any field that still holds its default
 * (0 or empty string), so both must change together. Tags the reader does not recognise are kept
 * in _unknownFields and written back out, so they survive a read-then-write round trip.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Zenlavo.AsyncApi.Messages {

[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public sealed class RecentChangeState : pb::IMessage<RecentChangeState> {
  private static readonly pb::MessageParser<RecentChangeState> _parser = new pb::MessageParser<RecentChangeState>(() => new RecentChangeState());
  /// <summary>
  /// Holds the raw fields read from input whose tags match none of the known cases; it stays null
  /// until the first such tag is read.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pb::MessageParser<RecentChangeState> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pbr::MessageDescriptor Descriptor {
    // Looks up this message's schema by its position in the list of message types kept by
    // MessagesReflection.
    get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[394]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public RecentChangeState() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public RecentChangeState(RecentChangeState other) : this() {
    timestamp_ = other.timestamp_;
    type_ = other.type_;
    relPath_ = other.relPath_;
    // The unknown-field set is cloned rather than shared, so later merges into the copy do not
    // change the original.
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public RecentChangeState Clone() {
    return new RecentChangeState(this);
  }

  /// <summary>Field number for the "timestamp" field.</summary>
  public const int TimestampFieldNumber = 1;
  private long timestamp_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public long Timestamp {
    get { return timestamp_; }
    set {
      timestamp_ = value;
    }
  }

  /// <summary>Field number for the "type" field.</summary>
  public const int TypeFieldNumber = 2;
  private global::Zenlavo.AsyncApi.Messages.RecentChangeState.Types.Type type_ = 0;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public global::Zenlavo.AsyncApi.Messages.RecentChangeState.Types.Type Type {
    get { return type_; }
    set {
      type_ = value;
    }
  }

  /// <summary>Field number for the "rel_path" field.</summary>
  public const int RelPathFieldNumber = 3;
  private string relPath_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public string RelPath {
    get { return relPath_; }
    set {
      // Rejects null, so RelPath is never null and the Length checks elsewhere cannot throw; clear
      // it with an empty string instead.
      relPath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override bool Equals(object other) {
    // Any object that is not a RecentChangeState becomes null here and compares as not equal.
    return Equals(other as RecentChangeState);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Equals(RecentChangeState other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (Timestamp != other.Timestamp) return false;
    if (Type != other.Type) return false;
    if (RelPath != other.RelPath) return false;
    // Unknown fields count toward equality, so two messages with matching known fields but
    // different unread data are not equal.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override int GetHashCode() {
    int hash = 1;
    // Fields at their default value are left out of the hash, in step with WriteTo leaving them
    // off the wire.
    if (Timestamp != 0L) hash ^= Timestamp.GetHashCode();
    if (Type != 0) hash ^= Type.GetHashCode();
    if (RelPath.Length != 0) hash ^= RelPath.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override string ToString() {
    // Produces a JSON-style text form meant for logs and debugging.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void WriteTo(pb::CodedOutputStream output) {
    if (Timestamp != 0L) {
      // Tag 8 is field 1 shifted left by three bits with wire type 0 (varint): 1<<3|0.
      output.WriteRawTag(8);
      output.WriteInt64(Timestamp);
    }
    if (Type != 0) {
      // Tag 16 is field 2 with wire type 0: 2<<3|0. The enum is written as its integer value.
      output.WriteRawTag(16);
      output.WriteEnum((int) Type);
    }
    if (RelPath.Length != 0) {
      // Tag 26 is field 3 with wire type 2 (length-delimited): 3<<3|2.
      output.WriteRawTag(26);
      output.WriteString(RelPath);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CalculateSize() {
    int size = 0;
    if (Timestamp != 0L) {
      // Each tag fits in one byte because the field numbers are below 16. For example, a Timestamp
      // of 300 needs a 2-byte varint, so it adds 3 bytes.
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(Timestamp);
    }
    if (Type != 0) {
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Type);
    }
    if (RelPath.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(RelPath);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(RecentChangeState other) {
    if (other == null) {
      return;
    }
    // Only non-default values overwrite, so a merge can never reset a field back to 0 or the empty
    // string.
    if (other.Timestamp != 0L) {
      Timestamp = other.Timestamp;
    }
    if (other.Type != 0) {
      Type = other.Type;
    }
    if (other.RelPath.Length != 0) {
      RelPath = other.RelPath;
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 once input is exhausted, which ends the loop; fields seen more than once
    // keep the last value read.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Copies the whole unrecognised field, tag and payload, so WriteTo can emit it again.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          Timestamp = input.ReadInt64();
          break;
        }
        case 16: {
          // Stored without checking against the declared names, so an integer that names no member
          // is kept as-is.
          type_ = (global::Zenlavo.AsyncApi.Messages.RecentChangeState.Types.Type) input.ReadEnum();
          break;
        }
        case 26: {
          RelPath = input.ReadString();
          break;
        }
      }
    }
  }

  #region Nested types
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static class Types {
    /// <summary>
    /// Several names share a number with an earlier name. For example, Add is 0 like UploadedNew
    /// and Delete is 6 like DeletedLocally; PreferredAlias = false marks these as secondary names
    /// for the same value.
    /// </summary>
    public enum Type {
      [pbr::OriginalName("UploadedNew")] UploadedNew = 0,
      [pbr::OriginalName("UploadedChanged")] UploadedChanged = 1,
      [pbr::OriginalName("DownloadedNew")] DownloadedNew = 2,
      [pbr::OriginalName("DownloadedChanged")] DownloadedChanged = 3,
      [pbr::OriginalName("DownloadedConflict")] DownloadedConflict = 4,
      [pbr::OriginalName("DeletedFromCloud")] DeletedFromCloud = 5,
      [pbr::OriginalName("DeletedLocally")] DeletedLocally = 6,
      [pbr::OriginalName("MovedInCloud")] MovedInCloud = 7,
      [pbr::OriginalName("AccessDeleted")] AccessDeleted = 8,
      [pbr::OriginalName("Add", PreferredAlias = false)] Add = 0,
      [pbr::OriginalName("ChangedConflictFile")] ChangedConflictFile = 10,
      [pbr::OriginalName("ChangedFile")] ChangedFile = 11,
      [pbr::OriginalName("ConflictFile")] ConflictFile = 12,
      [pbr::OriginalName("Delete", PreferredAlias = false)] Delete = 6,
      [pbr::OriginalName("DirM")] DirM = 14,
      [pbr::OriginalName("Download")] Download = 15,
      [pbr::OriginalName("DownloadAdd", PreferredAlias = false)] DownloadAdd = 2,
      [pbr::OriginalName("DownloadConflict", PreferredAlias = false)] DownloadConflict = 4,
      [pbr::OriginalName("DownloadDelete", PreferredAlias = false)] DownloadDelete = 5,
      [pbr::OriginalName("DownloadUpdate", PreferredAlias = false)] DownloadUpdate = 3,
      [pbr::OriginalName("FileM")] FileM = 16,
      [pbr::OriginalName("Move", PreferredAlias = false)] Move = 7,
      [pbr::OriginalName("NewConflictFile")] NewConflictFile = 18,
      [pbr::OriginalName("NewFile")] NewFile = 19,
      [pbr::OriginalName("PermissionRemoved")] PermissionRemoved = 20,
      [pbr::OriginalName("RemovedConflictFile")] RemovedConflictFile = 21,
      [pbr::OriginalName("RemovedFile")] RemovedFile = 22,
      [pbr::OriginalName("Share")] Share = 23,
      [pbr::OriginalName("TrashedFile")] TrashedFile = 24,
      [pbr::OriginalName("TrashedFolder")] TrashedFolder = 25,
      [pbr::OriginalName("Update", PreferredAlias = false)] Update = 1,
      [pbr::OriginalName("Upload")] Upload = 27,
      [pbr::OriginalName("Write")] Write = 28,
    }
  }
  #endregion

}

}

#endregion Designer generated code
