/*
 * Holds one string, Name, as a protobuf message and supplies the copy, equality, hash, size, write
 * and parse operations that pb::IMessage needs. Name starts as the empty string, and empty counts
 * as unset, so WriteTo, CalculateSize and MergeFrom all skip it. Tags that
 * MergeFrom(CodedInputStream) does not handle are kept in _unknownFields and written back after
 * Name.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Zenlavo.AsyncApi.Messages {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class CreateDomainGroup : pb::IMessage<CreateDomainGroup> {
    /// <summary>
    /// This parser is shared by all callers, and its factory makes a fresh empty message for each
    /// parse.
    /// </summary>
    private static readonly pb::MessageParser<CreateDomainGroup> _parser = new pb::MessageParser<CreateDomainGroup>(() => new CreateDomainGroup());
    /// <summary>
    /// Stays null until an unknown tag is read or merged. Code here either tests it for null or
    /// passes it to the UnknownFieldSet helpers.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<CreateDomainGroup> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up this type's descriptor by its position in
      // MessagesReflection.Descriptor.MessageTypes.
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[360]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public CreateDomainGroup() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public CreateDomainGroup(CreateDomainGroup other) : this() {
      name_ = other.name_;
      // Copying the string reference is enough because strings are immutable. The unknown fields
      // are cloned so the copy and the original do not share one set.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public CreateDomainGroup Clone() {
      return new CreateDomainGroup(this);
    }

    /// <summary>Field number for the "name" field.</summary>
    public const int NameFieldNumber = 1;
    private string name_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string Name {
      get { return name_; }
      set {
        // A null value throws here, so Name is never null and the .Length checks below never see
        // null.
        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as CreateDomainGroup);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(CreateDomainGroup other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // String != compares ordinally. The unknown fields must also match, so two messages with the
      // same Name but different unread data are unequal.
      if (Name != other.Name) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // An empty Name adds nothing, so a default message hashes to 1.
      if (Name.Length != 0) hash ^= Name.GetHashCode();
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
      if (Name.Length != 0) {
        // Tag 10 is field 1 with the length-delimited wire type: (1 << 3) | 2.
        output.WriteRawTag(10);
        output.WriteString(Name);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (Name.Length != 0) {
        // The size is one tag byte plus the length prefix plus the UTF-8 bytes. For Name "abc"
        // that is 1 + 1 + 3 = 5.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(CreateDomainGroup other) {
      if (other == null) {
        return;
      }
      // An empty Name in other never overwrites a non-empty one here.
      if (other.Name.Length != 0) {
        Name = other.Name;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop. If tag 10 appears twice, the
      // later string wins.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag other than 10 lands here and is kept rather than dropped.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            Name = input.ReadString();
            break;
          }
        }
      }
    }

  }
}

#endregion Designer generated code
