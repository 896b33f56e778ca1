/*
 * Encodes a protobuf message with three scalar fields, a string path under field 1, an unsigned
 * 32-bit number under field 2 and a signed 32-bit day count under field 3, and decodes it back.
 * The members follow the proto3 rule that a value at its default, "" or 0, counts as unset, so
 * WriteTo, CalculateSize, GetHashCode and MergeFrom(other) all skip it and a zero value encodes
 * the same as a missing one. MergeFrom(CodedInputStream) sets each field from its tag and keeps
 * unrecognised tags in _unknownFields, which WriteTo appends after the known fields.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace Zenlavo.AsyncApi.Messages {
  /// <summary>
  /// Generated message.
  /// </summary>
  public sealed class OffsetFileVersionUploadDate : pb::IMessage<OffsetFileVersionUploadDate> {
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pb::MessageParser<OffsetFileVersionUploadDate> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[554]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public OffsetFileVersionUploadDate() {
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public OffsetFileVersionUploadDate(OffsetFileVersionUploadDate other) : this() {
      // Strings are immutable and the other two fields are value types, so plain assignment
      // already yields an independent copy.
      relPath_ = other.relPath_;
      version_ = other.version_;
      offsetDays_ = other.offsetDays_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public OffsetFileVersionUploadDate Clone() {
      return new OffsetFileVersionUploadDate(this);
    }

    /// <summary>Field number for the "rel_path" field.</summary>
    public const int RelPathFieldNumber = 1;
    /// <summary>
    /// Starts as the empty string and the setter throws on null, so RelPath.Length is read below
    /// without a null check.
    /// </summary>
    private string relPath_ = "";
    [global::System.Diagnostics.DebuggerNonUserCode]
    public string RelPath {
      get { return relPath_; }
      set {
        relPath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "version" field.</summary>
    public const int VersionFieldNumber = 2;
    private uint version_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public uint Version {
      get { return version_; }
      set {
        version_ = value;
      }
    }

    /// <summary>Field number for the "offset_days" field.</summary>
    public const int OffsetDaysFieldNumber = 3;
    /// <summary>
    /// Signed, so negative offsets are allowed; WriteInt32 sign-extends a negative value to a
    /// ten-byte varint, so -1 costs 1 + 10 = 11 bytes in CalculateSize.
    /// </summary>
    private int offsetDays_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public int OffsetDays {
      get { return offsetDays_; }
      set {
        offsetDays_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override bool Equals(object other) {
      return Equals(other as OffsetFileVersionUploadDate);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool Equals(OffsetFileVersionUploadDate other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // String != is an ordinal, case-sensitive comparison, so paths that differ only in letter
      // case are unequal.
      if (RelPath != other.RelPath) return false;
      if (Version != other.Version) return false;
      if (OffsetDays != other.OffsetDays) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override int GetHashCode() {
      int hash = 1;
      // Default values add nothing to the hash, the same rule WriteTo uses to leave them off the
      // wire.
      if (RelPath.Length != 0) hash ^= RelPath.GetHashCode();
      if (Version != 0) hash ^= Version.GetHashCode();
      if (OffsetDays != 0) hash ^= OffsetDays.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tag 10 is field 1 length-delimited, 16 is (2 << 3) | 0 and 24 is (3 << 3) | 0, both
      // varints; version 5 goes out as byte 16 followed by byte 5.
      if (RelPath.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(RelPath);
      }
      if (Version != 0) {
        output.WriteRawTag(16);
        output.WriteUInt32(Version);
      }
      if (OffsetDays != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(OffsetDays);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      // One tag byte per present field plus its payload; path "a/b" with version 300 gives (1 + 1
      // + 3) + (1 + 2) = 8 bytes.
      if (RelPath.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(RelPath);
      }
      if (Version != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(Version);
      }
      if (OffsetDays != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(OffsetDays);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(OffsetFileVersionUploadDate other) {
      if (other == null) {
        return;
      }
      // Only non-default values overwrite, so merging in a message whose offset is 0 cannot reset
      // a nonzero offset here.
      if (other.RelPath.Length != 0) {
        RelPath = other.RelPath;
      }
      if (other.Version != 0) {
        Version = other.Version;
      }
      if (other.OffsetDays != 0) {
        OffsetDays = other.OffsetDays;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            // A later record with the same tag overwrites the earlier value, so the last
            // occurrence on the wire wins.
            RelPath = input.ReadString();
            break;
          }
          case 16: {
            Version = input.ReadUInt32();
            break;
          }
          case 24: {
            OffsetDays = input.ReadInt32();
            break;
          }
        }
      }
    }

    private static readonly pb::MessageParser<OffsetFileVersionUploadDate> _parser = new pb::MessageParser<OffsetFileVersionUploadDate>(() => new OffsetFileVersionUploadDate());

  }

}
