/*
 * Holds the two request parameters for an activity export, an output format and a path, and
 * supplies the Google.Protobuf members that copy, compare, hash, size, write and parse them. A
 * field equal to its proto3 default (Json, or an empty string) is left off the wire, so WriteTo
 * and CalculateSize must test the same conditions or the computed size will not match the bytes
 * written. Parsing reads tags until the input ends and keeps any unrecognised field in
 * _unknownFields, which WriteTo emits again after the known fields.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

namespace Zenlavo.AsyncApi.Messages {
  /// <summary>
  /// path: asyncApi::exportTresorActivity
  /// \brief Exports an activity log for the whole tresor.
  ///
  /// \type query asyncApi::Query_exportTresorActivity
  /// \type result asyncApi::Result_exportTresorActivity
  /// </summary>
  public sealed class ExportTresorActivity : pb::IMessage<ExportTresorActivity> {
    private static readonly pb::MessageParser<ExportTresorActivity> _parser = new pb::MessageParser<ExportTresorActivity>(() => new ExportTresorActivity());
    /// <summary>
    /// Stays null until a parse or merge meets a tag other than 8 or 18; null means there are no
    /// unknown fields.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<ExportTresorActivity> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Finds this message by position in the shared descriptor's message list, so 202 must match
      // where the message sits there.
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[202]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ExportTresorActivity() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ExportTresorActivity(ExportTresorActivity other) : this() {
      // An enum value and an immutable string can be assigned directly; the unknown-field set is
      // cloned so the copy and the source can change independently.
      format_ = other.format_;
      path_ = other.path_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ExportTresorActivity Clone() {
      return new ExportTresorActivity(this);
    }

    /// <summary>Field number for the "format" field.</summary>
    public const int FormatFieldNumber = 1;
    /// <summary>
    /// Json is value 0, the proto3 default, which is why the methods below treat Json as not set
    /// and never write it.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.ExportTresorActivity.Types.Format format_ = global::Zenlavo.AsyncApi.Messages.ExportTresorActivity.Types.Format.Json;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.ExportTresorActivity.Types.Format Format {
      get { return format_; }
      set {
        format_ = value;
      }
    }

    /// <summary>Field number for the "path" field.</summary>
    public const int PathFieldNumber = 2;
    private string path_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string Path {
      get { return path_; }
      set {
        // A null path throws; clear the field with an empty string instead, which also keeps Path
        // out of the output.
        path_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as ExportTresorActivity);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(ExportTresorActivity other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Format != other.Format) return false;
      if (Path != other.Path) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // Starts at 1 and XORs in only non-default parts, so a message with Json, an empty path and
      // no unknown fields hashes to 1, and messages that Equals accepts hash alike.
      if (Format != global::Zenlavo.AsyncApi.Messages.ExportTresorActivity.Types.Format.Json) hash ^= Format.GetHashCode();
      if (Path.Length != 0) hash ^= Path.GetHashCode();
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
      if (Format != global::Zenlavo.AsyncApi.Messages.ExportTresorActivity.Types.Format.Json) {
        // Tag 8 is field 1 with wire type 0 (varint): 1 << 3 | 0 = 8.
        output.WriteRawTag(8);
        output.WriteEnum((int) Format);
      }
      if (Path.Length != 0) {
        // Tag 18 is field 2 with wire type 2 (length-delimited): 2 << 3 | 2 = 18; WriteString puts
        // the UTF-8 byte length before the text.
        output.WriteRawTag(18);
        output.WriteString(Path);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (Format != global::Zenlavo.AsyncApi.Messages.ExportTresorActivity.Types.Format.Json) {
        // The 1 is the one-byte tag. Csv (1) is a one-byte varint, giving 2; a path "ab" adds 1 +
        // (1 length byte + 2 bytes) = 4, so Csv with "ab" totals 6.
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Format);
      }
      if (Path.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Path);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(ExportTresorActivity other) {
      if (other == null) {
        return;
      }
      // Only non-default values are copied, so merging in a message whose Format is Json or whose
      // Path is empty leaves this message's value as it was.
      if (other.Format != global::Zenlavo.AsyncApi.Messages.ExportTresorActivity.Types.Format.Json) {
        Format = other.Format;
      }
      if (other.Path.Length != 0) {
        Path = other.Path;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 once the input is used up, ending the loop; if a tag repeats, the last
      // value read wins.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any other tag, including field 1 or 2 sent with an unexpected wire type, is kept
            // rather than dropped.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            // The cast accepts any integer, so a number outside the declared members is stored as
            // is and written back unchanged.
            Format = (global::Zenlavo.AsyncApi.Messages.ExportTresorActivity.Types.Format) input.ReadEnum();
            break;
          }
          case 18: {
            Path = input.ReadString();
            break;
          }
        }
      }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the ExportTresorActivity message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      public enum Format {
        [pbr::OriginalName("JSON")] Json = 0,
        [pbr::OriginalName("CSV")] Csv = 1,
        [pbr::OriginalName("_ThisEnumIsNonExhaustiveUseDefaultClause_ExportTresorActivity_Format")] ThisEnumIsNonExhaustiveUseDefaultClauseExportTresorActivityFormat = 2,
      }

    }
    #endregion

  }

}
