/*
 * Holds one boolean flag and moves it to and from the Protocol Buffers wire format. WriteTo and
 * CalculateSize both leave the flag out when it is false, so their byte counts must stay in step.
 * MergeFrom(CodedInputStream) reads the flag back and keeps every other field in _unknownFields,
 * and WriteTo later writes those fields out again. Copies are made by Clone through the copy
 * constructor, and the static Parser builds fresh instances for the library's parse calls.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Zenlavo.AsyncApi.Messages {

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class SetTresorPinStatus : pb::IMessage<SetTresorPinStatus> {
    /// <summary>
    /// One parser is shared by all callers, and its lambda gives each parse a new empty instance to
    /// merge into.
    /// </summary>
    private static readonly pb::MessageParser<SetTresorPinStatus> _parser = new pb::MessageParser<SetTresorPinStatus>(() => new SetTresorPinStatus());
    /// <summary>
    /// Stays null until a field with an unrecognised tag is read or merged in, so every use below
    /// first checks for null.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<SetTresorPinStatus> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // The descriptor is found by its position in MessagesReflection's message list, so this
      // index must keep pointing at this message's entry.
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[210]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public SetTresorPinStatus() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public SetTresorPinStatus(SetTresorPinStatus other) : this() {
      pin_ = other.pin_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public SetTresorPinStatus Clone() {
      return new SetTresorPinStatus(this);
    }

    /// <summary>Field number for the "pin" field.</summary>
    public const int PinFieldNumber = 1;
    /// <summary>
    /// False is the default and is never written to the wire, so a reader cannot tell a false flag
    /// from a missing one.
    /// </summary>
    private bool pin_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Pin {
      get { return pin_; }
      set {
        pin_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as SetTresorPinStatus);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(SetTresorPinStatus other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Pin != other.Pin) return false;
      // Two messages with the same flag are still unequal if only one of them kept unknown fields.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // Skipping false leaves a default instance with a hash of exactly 1.
      if (Pin != false) hash ^= Pin.GetHashCode();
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
      if (Pin != false) {
        // Tag 8 is (1 << 3) | 0, which means field 1 with the varint wire type.
        output.WriteRawTag(8);
        output.WriteBool(Pin);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (Pin != false) {
        // The size is one tag byte plus one byte for the bool varint, so Pin = true gives 2 and
        // false gives 0, matching WriteTo.
        size += 1 + 1;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(SetTresorPinStatus other) {
      if (other == null) {
        return;
      }
      // Only a true value is copied, so merging in a message whose Pin is false never clears a
      // true flag here.
      if (other.Pin != false) {
        Pin = other.Pin;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop. A repeated tag 8
      // overwrites the earlier value, so the last value wins.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognised fields are kept instead of dropped so that WriteTo can pass them on
            // unchanged.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            Pin = input.ReadBool();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
