/*
 * Defines two protobuf messages for reporting a file-system path check. DetailedHighlightedString
 * holds an ordered list of Part entries, each pairing a substring with a Validity flag.
 * ValidateFileSystemPathResult bundles the queried FSPath, an Error and such a highlighted string.
 * MergeFrom(CodedInputStream) reads tagged fields, WriteTo writes them back, and CalculateSize
 * must count exactly the bytes WriteTo emits, because parents use it as the length prefix of
 * nested messages. Fields with tags the code does not handle are kept in _unknownFields and
 * written out again, so a parse-and-write round trip does not drop them.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Zenlavo.AsyncApi.Messages {

  /// <summary>
  /// A DetailedHighlightedString consists of multiple parts.
  /// </summary>
  public sealed class DetailedHighlightedString : pb::IMessage<DetailedHighlightedString> {
    /// <summary>
    /// A single shared parser whose factory makes an empty message, which parsing then fills
    /// through MergeFrom.
    /// </summary>
    private static readonly pb::MessageParser<DetailedHighlightedString> _parser = new pb::MessageParser<DetailedHighlightedString>(() => new DetailedHighlightedString());
    /// <summary>
    /// Stays null until the first unrecognised tag is read, which is why every method here checks
    /// it for null before use.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<DetailedHighlightedString> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // The lookup is by position, so this message must sit at index 386 in the MessageTypes list
      // of the shared file descriptor.
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[386]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public DetailedHighlightedString() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public DetailedHighlightedString(DetailedHighlightedString other) : this() {
      // Cloning the repeated field gives the copy its own list, so adding or removing parts in one
      // message does not change the other.
      part_ = other.part_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public DetailedHighlightedString Clone() {
      return new DetailedHighlightedString(this);
    }

    /// <summary>Field number for the "Part" field.</summary>
    public const int PartFieldNumber = 1;
    /// <summary>
    /// Tag 10 is (1 &lt;&lt; 3) | 2: field number 1 with the length-delimited wire type. Each Part
    /// is encoded as its own length-prefixed entry.
    /// </summary>
    private static readonly pb::FieldCodec<global::Zenlavo.AsyncApi.Messages.DetailedHighlightedString.Types.Part> _repeated_part_codec
        = pb::FieldCodec.ForMessage(10, global::Zenlavo.AsyncApi.Messages.DetailedHighlightedString.Types.Part.Parser);
    /// <summary>
    /// Readonly and never replaced. Parsing and merging append to this same list, so a reference
    /// taken from Part stays live. Entry order is the order the substrings were added or read.
    /// </summary>
    private readonly pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.DetailedHighlightedString.Types.Part> part_ = new pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.DetailedHighlightedString.Types.Part>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.DetailedHighlightedString.Types.Part> Part {
      get { return part_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as DetailedHighlightedString);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(DetailedHighlightedString other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // RepeatedField equality compares count and elements in order, so the same parts in a
      // different order make the messages unequal.
      if(!part_.Equals(other.part_)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // XOR folding from a seed of 1. An empty list still contributes its own hash, unlike
      // optional fields, which are skipped when absent.
      hash ^= part_.GetHashCode();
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
      // Writes one tag-10 entry per Part. An empty list writes no bytes at all.
      part_.WriteTo(output, _repeated_part_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      size += part_.CalculateSize(_repeated_part_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(DetailedHighlightedString other) {
      if (other == null) {
        return;
      }
      // Appends the other message's parts after the current ones rather than replacing them, so
      // merging the same message twice lists each of its parts twice.
      part_.Add(other.part_);
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, or at the end of a nested message's length
      // limit, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // An unrecognised tag is stored with its value rather than discarded, so WriteTo can
            // emit it again.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            // Each tag-10 entry adds one Part. Repeated occurrences accumulate in arrival order.
            part_.AddEntriesFrom(input, _repeated_part_codec);
            break;
          }
        }
      }
    }

    /// <summary>Container for nested types declared in the DetailedHighlightedString message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      /// <summary>
      /// A Part of the highlighted string is a substring flagged with the validity of its content,
      /// e.g. valid, invalid, reserved, and so on.
      /// </summary>
      public sealed class Part : pb::IMessage<Part> {
        private static readonly pb::MessageParser<Part> _parser = new pb::MessageParser<Part>(() => new Part());
        private pb::UnknownFieldSet _unknownFields;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pb::MessageParser<Part> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pbr::MessageDescriptor Descriptor {
          // Part's descriptor is the first nested type of the outer message's descriptor, so it
          // depends on the outer index being right.
          get { return global::Zenlavo.AsyncApi.Messages.DetailedHighlightedString.Descriptor.NestedTypes[0]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public Part() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public Part(Part other) : this() {
          // Strings are immutable and the enum is a value type, so copying these fields directly
          // is enough for an independent copy.
          part_ = other.part_;
          validity_ = other.validity_;
          _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public Part Clone() {
          return new Part(this);
        }

        /// <summary>Field number for the "Part" field.</summary>
        public const int Part_FieldNumber = 1;
        /// <summary>
        /// Starts as the empty string, never null. An empty string is the default and is not
        /// written to the wire.
        /// </summary>
        private string part_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Part_ {
          get { return part_; }
          set {
            // CheckNotNull throws on null, keeping the non-null invariant that the Length checks
            // below rely on.
            part_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "Validity" field.</summary>
        public const int ValidityFieldNumber = 2;
        /// <summary>
        /// Valid (0) is the default, so a part carrying no flag costs no bytes on the wire and
        /// reads back as Valid.
        /// </summary>
        private global::Zenlavo.AsyncApi.Messages.DetailedHighlightedString.Types.Validity validity_ = global::Zenlavo.AsyncApi.Messages.DetailedHighlightedString.Types.Validity.Valid;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::Zenlavo.AsyncApi.Messages.DetailedHighlightedString.Types.Validity Validity {
          get { return validity_; }
          set {
            validity_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override bool Equals(object other) {
          return Equals(other as Part);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool Equals(Part other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          // The string comparison is ordinal and case-sensitive, through the string != operator.
          if (Part_ != other.Part_) return false;
          if (Validity != other.Validity) return false;
          return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetHashCode() {
          int hash = 1;
          // Fields at their default contribute nothing to the hash, so a part with empty text and
          // Valid hashes to 1 plus any unknown fields.
          if (Part_.Length != 0) hash ^= Part_.GetHashCode();
          if (Validity != global::Zenlavo.AsyncApi.Messages.DetailedHighlightedString.Types.Validity.Valid) hash ^= Validity.GetHashCode();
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
          if (Part_.Length != 0) {
            // Tag 10 marks field 1 as a length-delimited string. It is skipped when empty,
            // matching the default-omission rule.
            output.WriteRawTag(10);
            output.WriteString(Part_);
          }
          if (Validity != global::Zenlavo.AsyncApi.Messages.DetailedHighlightedString.Types.Validity.Valid) {
            // Tag 16 is (2 << 3) | 0: field 2 as a varint. It is written only when the flag is not
            // Valid.
            output.WriteRawTag(16);
            output.WriteEnum((int) Validity);
          }
          if (_unknownFields != null) {
            _unknownFields.WriteTo(output);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int CalculateSize() {
          int size = 0;
          if (Part_.Length != 0) {
            // One byte for the tag, then the length varint and the UTF-8 bytes. For "abc", this
            // gives 1 + 1 + 3 = 5.
            size += 1 + pb::CodedOutputStream.ComputeStringSize(Part_);
          }
          if (Validity != global::Zenlavo.AsyncApi.Messages.DetailedHighlightedString.Types.Validity.Valid) {
            // For example, TooLong (3) takes 1 tag byte plus 1 varint byte, so 2 bytes.
            size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Validity);
          }
          if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(Part other) {
          if (other == null) {
            return;
          }
          // Only non-default values overwrite. Merging a part with empty text keeps the current
          // text, and a Valid flag in other never resets a flag already set here.
          if (other.Part_.Length != 0) {
            Part_ = other.Part_;
          }
          if (other.Validity != global::Zenlavo.AsyncApi.Messages.DetailedHighlightedString.Types.Validity.Valid) {
            Validity = other.Validity;
          }
          _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
              default:
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                break;
              case 10: {
                // If the stream holds field 1 more than once, the last value wins.
                Part_ = input.ReadString();
                break;
              }
              case 16: {
                // ReadEnum returns the raw number, and the cast keeps numbers that Validity does
                // not name (for example 9) as they are rather than rejecting them.
                Validity = (global::Zenlavo.AsyncApi.Messages.DetailedHighlightedString.Types.Validity) input.ReadEnum();
                break;
              }
            }
          }
        }
      }
      
      /// <summary>
      /// Two numbers have two names: InvalidCharacters shares 1 with InvalidCharacter, and
      /// UnexpectedItem shares 5 with Unexpected. PreferredAlias = false marks the name that is not
      /// chosen when the number is formatted as text. Member 6's name tells code that switches on
      /// Validity to keep a default branch.
      /// </summary>
      public enum Validity {
        [pbr::OriginalName("Valid")] Valid = 0,
        [pbr::OriginalName("InvalidCharacter")] InvalidCharacter = 1,
        [pbr::OriginalName("InvalidCharacters", PreferredAlias = false)] InvalidCharacters = 1,
        [pbr::OriginalName("Empty")] Empty = 2,
        [pbr::OriginalName("TooLong")] TooLong = 3,
        [pbr::OriginalName("ReservedName")] ReservedName = 4,
        [pbr::OriginalName("Unexpected")] Unexpected = 5,
        [pbr::OriginalName("_ThisEnumIsNonExhaustiveUseDefaultClause_DetailedHighlightedString_Validity")]
        ThisEnumIsNonExhaustiveUseDefaultClauseDetailedHighlightedStringValidity = 6,
        [pbr::OriginalName("UnexpectedItem", PreferredAlias = false)] UnexpectedItem = 5,
      }
      
    }
  }
  
  /// <summary>
  /// The outcome of checking a file-system path. It carries the path that was asked about, an Error
  /// and a DetailedHighlightedString marking the valid and invalid pieces. Nothing in this class
  /// stops Error and Result from both being set or both being absent.
  /// </summary>
  public sealed class ValidateFileSystemPathResult : pb::IMessage<ValidateFileSystemPathResult> {
    private static readonly pb::MessageParser<ValidateFileSystemPathResult> _parser = new pb::MessageParser<ValidateFileSystemPathResult>(() => new ValidateFileSystemPathResult());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<ValidateFileSystemPathResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // This is also a positional lookup: index 387 in the same MessageTypes list, right after
      // DetailedHighlightedString.
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[387]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ValidateFileSystemPathResult() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ValidateFileSystemPathResult(ValidateFileSystemPathResult other) : this() {
      // A present submessage is replaced by its Clone() result, and an absent one stays null in
      // the copy.
      query_ = other.query_ != null ? other.query_.Clone() : null;
      error_ = other.error_ != null ? other.error_.Clone() : null;
      result_ = other.result_ != null ? other.result_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ValidateFileSystemPathResult Clone() {
      return new ValidateFileSystemPathResult(this);
    }

    /// <summary>Field number for the "Query" field.</summary>
    public const int QueryFieldNumber = 1;
    /// <summary>
    /// Null means the field is absent. Unlike Part's string, message fields here have no default
    /// instance, so readers must check for null.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.FSPath query_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.FSPath Query {
      get { return query_; }
      set {
        query_ = value;
      }
    }

    /// <summary>Field number for the "Error" field.</summary>
    public const int ErrorFieldNumber = 2;
    private global::Zenlavo.AsyncApi.Messages.Error error_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.Error Error {
      get { return error_; }
      set {
        error_ = value;
      }
    }

    /// <summary>Field number for the "Result" field.</summary>
    public const int ResultFieldNumber = 3;
    private global::Zenlavo.AsyncApi.Messages.DetailedHighlightedString result_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.DetailedHighlightedString Result {
      get { return result_; }
      set {
        result_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as ValidateFileSystemPathResult);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(ValidateFileSystemPathResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // The static object.Equals treats two nulls as equal and a null against a set field as
      // unequal, then defers to the submessage's own Equals.
      if (!object.Equals(Query, other.Query)) return false;
      if (!object.Equals(Error, other.Error)) return false;
      if (!object.Equals(Result, other.Result)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // Absent submessages add nothing to the hash, so a message with no fields set and no unknown
      // fields hashes to 1.
      if (query_ != null) hash ^= Query.GetHashCode();
      if (error_ != null) hash ^= Error.GetHashCode();
      if (result_ != null) hash ^= Result.GetHashCode();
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
      if (query_ != null) {
        // Tags 10, 18 and 26 are fields 1, 2 and 3 with the length-delimited wire type. Each
        // submessage is written after a length prefix.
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (query_ != null) {
        // One tag byte plus ComputeMessageSize, which counts the length varint and the body. A
        // Result with one Valid part "abc" has a Part body of 5 bytes. The list entry is then 1 +
        // 1 + 5 = 7, so this field takes 1 + 1 + 7 = 9.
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(ValidateFileSystemPathResult other) {
      if (other == null) {
        return;
      }
      // Submessages are merged recursively rather than replaced. An empty target is created first
      // so the other message's set fields land in it.
      if (other.query_ != null) {
        if (query_ == null) {
          query_ = new global::Zenlavo.AsyncApi.Messages.FSPath();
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
          result_ = new global::Zenlavo.AsyncApi.Messages.DetailedHighlightedString();
        }
        Result.MergeFrom(other.Result);
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            // If tag 10 occurs again in the stream, it merges into the existing FSPath instead of
            // replacing it, so later fields add to earlier ones.
            if (query_ == null) {
              query_ = new global::Zenlavo.AsyncApi.Messages.FSPath();
            }
            // ReadMessage reads the length prefix and limits the nested parse to that many bytes,
            // so the inner message's loop sees tag 0 at its end.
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
            // The Result is created only when tag 26 is present, so a stream without it leaves
            // Result null rather than empty.
            if (result_ == null) {
              result_ = new global::Zenlavo.AsyncApi.Messages.DetailedHighlightedString();
            }
            input.ReadMessage(result_);
            break;
          }
        }
      }
    }
  }
}

#endregion
