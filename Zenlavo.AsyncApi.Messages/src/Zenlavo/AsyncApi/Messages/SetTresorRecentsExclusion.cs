/*
 * Holds one boolean exclusion flag and encodes it as field 1 of a Protocol Buffers message. The
 * flag is written and counted only when it is true, so WriteTo and CalculateSize must change
 * together. Reading from a stream fills the flag and keeps any other field in _unknownFields, and
 * WriteTo writes those fields out again. Clone copies the flag and the unknown fields, and the
 * static Parser supplies new instances when parsing.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Zenlavo.AsyncApi.Messages {

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class SetTresorRecentsExclusion : pb::IMessage<SetTresorRecentsExclusion> {
    /// <summary>
    /// One parser serves every caller, and its factory gives each parse a fresh default instance.
    /// </summary>
    private static readonly pb::MessageParser<SetTresorRecentsExclusion> _parser = new pb::MessageParser<SetTresorRecentsExclusion>(() => new SetTresorRecentsExclusion());
    /// <summary>
    /// Remains null until an unknown field arrives, and each method below tests for null before
    /// using it.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<SetTresorRecentsExclusion> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // The descriptor is taken by position from MessagesReflection's message list, so this index
      // must stay aligned with this message's entry.
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[212]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public SetTresorRecentsExclusion() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public SetTresorRecentsExclusion(SetTresorRecentsExclusion other) : this() {
      // A bool is copied by value, so the copy and the source never share state for this field.
      exclude_ = other.exclude_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public SetTresorRecentsExclusion Clone() {
      return new SetTresorRecentsExclusion(this);
    }

    /// <summary>Field number for the "exclude" field.</summary>
    public const int ExcludeFieldNumber = 1;
    /// <summary>
    /// False is the default and is not serialised, so an absent field and a false one read back the
    /// same way.
    /// </summary>
    private bool exclude_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Exclude {
      get { return exclude_; }
      set {
        exclude_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as SetTresorRecentsExclusion);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(SetTresorRecentsExclusion other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Exclude != other.Exclude) return false;
      // Unknown fields count toward equality, so a flag-only match is not enough.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // A false flag adds nothing to the hash, so a default instance hashes to 1.
      if (Exclude != false) hash ^= Exclude.GetHashCode();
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
      if (Exclude != false) {
        // Tag 8 is (1 << 3) | 0, which means field 1 sent as a varint.
        output.WriteRawTag(8);
        output.WriteBool(Exclude);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (Exclude != false) {
        // The size is one tag byte plus one byte for the bool value, so Exclude = true gives 2 and
        // false gives 0, as WriteTo writes.
        size += 1 + 1;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(SetTresorRecentsExclusion other) {
      if (other == null) {
        return;
      }
      // Only true is copied, so merging in a message whose Exclude is false cannot switch a true
      // flag back off.
      if (other.Exclude != false) {
        Exclude = other.Exclude;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the data, which stops the loop. If tag 8 repeats, the last
      // value read is kept.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag other than 8 is stored instead of lost so that it is written back on output.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            Exclude = input.ReadBool();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
