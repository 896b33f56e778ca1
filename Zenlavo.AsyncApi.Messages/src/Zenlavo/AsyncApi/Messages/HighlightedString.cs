/*
 * Defines a protobuf message that holds an ordered list of strings in Part, with encoding,
 * decoding, merging, cloning and value equality. The list is created once with the instance and
 * exposed only through a getter, so callers fill or clear it in place. A static string codec for
 * field 1 drives the writing, sizing and reading of its entries. Unknown fields read from the wire
 * are kept and written after the list.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Zenlavo.AsyncApi.Messages {

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
  public sealed class HighlightedString : pb::IMessage<HighlightedString> {
    private static readonly pb::MessageParser<HighlightedString> _parser = new pb::MessageParser<HighlightedString>(() => new HighlightedString());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public static pb::MessageParser<HighlightedString> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[385]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public HighlightedString() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public HighlightedString(HighlightedString other) : this() {
      // RepeatedField.Clone gives the copy its own list, so adding or removing entries on one does
      // not affect the other.
      part_ = other.part_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public HighlightedString Clone() {
      return new HighlightedString(this);
    }

    /// <summary>Field number for the "part" field.</summary>
    public const int PartFieldNumber = 1;
    /// <summary>
    /// The codec is built for tag 10, which is field number 1 shifted left three bits plus wire
    /// type 2, and is shared by all instances.
    /// </summary>
    private static readonly pb::FieldCodec<string> _repeated_part_codec
        = pb::FieldCodec.ForString(10);
    /// <summary>
    /// The field is readonly and set at construction, which is why Equals, GetHashCode, WriteTo and
    /// CalculateSize use it without a null check.
    /// </summary>
    private readonly pbc::RepeatedField<string> part_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public pbc::RepeatedField<string> Part {
      // There is no setter; callers change the contents through the returned list itself.
      get { return part_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public override bool Equals(object other) {
      return Equals(other as HighlightedString);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public bool Equals(HighlightedString other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // RepeatedField equality compares elements in order, so ["a","b"] and ["b","a"] are unequal.
      if(!part_.Equals(other.part_)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // The list's hash is always mixed in, even when the list is empty.
      hash ^= part_.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // Writes one tag-10 record per element; an empty list writes nothing.
      part_.WriteTo(output, _repeated_part_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public int CalculateSize() {
      int size = 0;
      // Each element costs one tag byte plus its UTF-8 length prefix and bytes, so ["ab"] takes 1
      // + 1 + 2 = 4 bytes.
      size += part_.CalculateSize(_repeated_part_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public void MergeFrom(HighlightedString other) {
      if (other == null) {
        return;
      }
      // Appends rather than replaces and keeps duplicates: ["a"] merged with ["a","b"] becomes
      // ["a","a","b"].
      part_.Add(other.part_);
      // The static helper is used because _unknownFields may be null on either side.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current length limit, which ends the
      // loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag other than 10 is kept so that WriteTo can emit it again.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            // Each tag-10 record adds one element, so entries accumulate in the order they appear
            // in the input, even across separate occurrences of the field.
            part_.AddEntriesFrom(input, _repeated_part_codec);
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
