/*
 * Holds a list of unsigned 64-bit member ids as a protobuf message and gives it copying, equality,
 * hashing, sizing, writing and reading. The ids live in one repeated field written under field 1.
 * Fields outside this schema are collected in _unknownFields and written back unchanged, so they
 * pass through a read and write. Parser creates empty instances and fills them through
 * MergeFrom(CodedInputStream). CalculateSize and WriteTo walk the same fields in the same order,
 * so the size reported matches the bytes written.
 */
namespace Zenlavo.AsyncApi.Messages {
  public sealed class AddUsersToGroup : Google.Protobuf.IMessage<AddUsersToGroup> {
    /// <summary>
    /// Stays null until a field with an unrecognized tag is read or merged in, so the methods that
    /// call into it directly check for null first.
    /// </summary>
    private Google.Protobuf.UnknownFieldSet _unknownFields;

  /// <summary>Field number for the "MemberId" field.</summary>
  public const int MemberIdFieldNumber = 1;
  private static readonly Google.Protobuf.MessageParser<AddUsersToGroup> _parser = new Google.Protobuf.MessageParser<AddUsersToGroup>(() => new AddUsersToGroup());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static Google.Protobuf.MessageParser<AddUsersToGroup> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
    get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[372]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor {
    get { return Descriptor; }
  }

  /// <summary>
  /// Codec tag 10 is field 1 with wire type 2, (1 &lt;&lt; 3) | 2, so the ids are written packed:
  /// one tag, one length, then the varints back to back.
  /// </summary>
  private static readonly Google.Protobuf.FieldCodec<ulong> _repeated_memberId_codec
      = Google.Protobuf.FieldCodec.ForUInt64(10);
  private readonly Google.Protobuf.Collections.RepeatedField<ulong> memberId_ = new Google.Protobuf.Collections.RepeatedField<ulong>();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public AddUsersToGroup() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public AddUsersToGroup(AddUsersToGroup other) : this() {
    // Clone gives the copy its own list, so adding ids to the copy leaves the source's list
    // unchanged.
    memberId_ = other.memberId_.Clone();
    _unknownFields = Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public AddUsersToGroup Clone() {
    return new AddUsersToGroup(this);
  }

  /// <summary>
  /// Exposes the live list and has no setter, so callers add or clear ids on it directly rather
  /// than replacing it.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public Google.Protobuf.Collections.RepeatedField<ulong> MemberId {
    get { return memberId_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as AddUsersToGroup);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(AddUsersToGroup other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Lists match only when they hold the same ids in the same order, so [1, 2] and [2, 1] are
    // unequal.
    if(!memberId_.Equals(other.memberId_)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    hash ^= memberId_.GetHashCode();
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
    memberId_.WriteTo(output, _repeated_memberId_codec);
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    // For example, ids [1, 300] give one tag byte, one length byte and varints of 1 and 2 bytes, 5
    // bytes in all; an empty list adds nothing.
    size += memberId_.CalculateSize(_repeated_memberId_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(AddUsersToGroup other) {
    if (other == null) {
      return;
    }
    // Appends rather than replaces: merging [2, 3] into [1, 2] gives [1, 2, 2, 3], and duplicates
    // are kept.
    memberId_.Add(other.memberId_);
    _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(Google.Protobuf.CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        // Any other tag is kept as an unknown field instead of being dropped, so WriteTo writes it
        // out again.
        default:
          _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        // Tag 10 is the packed form and tag 8, field 1 with wire type 0, is a single unpacked
        // varint; AddEntriesFrom accepts both, so ids in either encoding end up in the same list.
        case 10:
        case 8: {
          memberId_.AddEntriesFrom(input, _repeated_memberId_codec);
          break;
        }
      }
    }
  }
  }
}
