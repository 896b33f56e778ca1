/*
 * Holds one string, Name, as protobuf field 1, where the empty string is the default and counts as
 * unset. An empty name is skipped by hashing, sizing, writing and merging, so a default instance
 * serializes to no bytes apart from any unknown fields. Name cannot become null, because the field
 * starts empty and the setter rejects null. That lets the other methods read Name.Length without
 * checks. Input fields this schema does not recognize are kept in _unknownFields and written back
 * after Name.
 */
namespace Zenlavo.AsyncApi.Messages {
  public sealed class DomainGroupState : Google.Protobuf.IMessage<DomainGroupState> {
    private Google.Protobuf.UnknownFieldSet _unknownFields;

  /// <summary>Field number for the "Name" field.</summary>
  public const int NameFieldNumber = 1;
  private static readonly Google.Protobuf.MessageParser<DomainGroupState> _parser = new Google.Protobuf.MessageParser<DomainGroupState>(() => new DomainGroupState());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static Google.Protobuf.MessageParser<DomainGroupState> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
    get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[371]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor {
    get { return Descriptor; }
  }

  private string name_ = "";

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public DomainGroupState() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public DomainGroupState(DomainGroupState other) : this() {
    // Strings are immutable, so sharing the reference already gives an independent copy.
    name_ = other.name_;
    _unknownFields = Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public DomainGroupState Clone() {
    return new DomainGroupState(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Name {
    get { return name_; }
    set {
      // CheckNotNull throws ArgumentNullException on null, so the way to clear the field is to
      // assign an empty string.
      name_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as DomainGroupState);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(DomainGroupState other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // This is an ordinal string comparison, so names that differ only in case are unequal.
    if (Name != other.Name) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    // Skipping the empty name keeps the hash of a default instance at 1 when there are no unknown
    // fields.
    if (Name.Length != 0) hash ^= Name.GetHashCode();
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
    if (Name.Length != 0) {
      output.WriteRawTag(10);
      output.WriteString(Name);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (Name.Length != 0) {
      // One tag byte plus ComputeStringSize, which counts a length varint and the UTF-8 bytes; a
      // two-character ASCII name gives 1 + 1 + 2 = 4.
      size += 1 + Google.Protobuf.CodedOutputStream.ComputeStringSize(Name);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(DomainGroupState other) {
    if (other == null) {
      return;
    }
    // An empty name in other never overwrites a non-empty one here, so merging a default instance
    // changes nothing except unknown fields.
    if (other.Name.Length != 0) {
      Name = other.Name;
    }
    _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(Google.Protobuf.CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 10: {
          // Tag 10 is field 1 as length-delimited. If it repeats in the input, each read
          // overwrites the earlier value, so the last name read wins.
          Name = input.ReadString();
          break;
        }
      }
    }
  }
  }
}
