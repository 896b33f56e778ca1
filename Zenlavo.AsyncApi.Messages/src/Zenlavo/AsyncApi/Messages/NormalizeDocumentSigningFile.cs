/*
 * Defines the wire messages for a document normalization request and its result. The request
 * carries input and output path strings, a FlattenFormFields value of the OptionalBool enum and an
 * ExtractMetadata flag. The result carries a FlattenFormFieldsResult outcome and an optional
 * DocumentMetadata holding a list of PageMetadata width and height pairs. Each message class pairs
 * a shared parser and a descriptor from MessagesReflection with equality, hashing, size
 * calculation, writing to a CodedOutputStream, and merging from another instance or an input
 * stream. Fields at their default value are skipped on write, size and merge. Unrecognized tags
 * are kept so they are written back out.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Zenlavo.AsyncApi.Messages {

  /// <summary>
  /// Request message: two paths, a flatten option and a metadata flag; all four fields are scalars
  /// or strings, so a default value cannot be told apart from an unset one.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class NormalizeDocumentSigningFile : pb::IMessage<NormalizeDocumentSigningFile> {
    /// <summary>
    /// Shared parser for Parser.ParseFrom calls; its factory hands each parse a fresh empty
    /// instance, which MergeFrom(CodedInputStream) then fills.
    /// </summary>
    private static readonly pb::MessageParser<NormalizeDocumentSigningFile> _parser = new pb::MessageParser<NormalizeDocumentSigningFile>(() => new NormalizeDocumentSigningFile());
    /// <summary>
    /// Stays null until an unrecognized tag is read or merged in, which is why every method checks
    /// it for null before use.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<NormalizeDocumentSigningFile> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Resolved by position in the message-type list of the shared MessagesReflection descriptor,
      // so this index ties the class to one declared message and must stay in step with that
      // list's order.
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[189]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public NormalizeDocumentSigningFile() {
    }

    /// <summary>
    /// Copy constructor behind Clone: strings are immutable and the enum and bool are values, so
    /// plain assignment is enough for them.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public NormalizeDocumentSigningFile(NormalizeDocumentSigningFile other) : this() {
      inputPath_ = other.inputPath_;
      outputPath_ = other.outputPath_;
      flattenFormFields_ = other.flattenFormFields_;
      extractMetadata_ = other.extractMetadata_;
      // The copy gets its own unknown-field set from UnknownFieldSet.Clone, so later merges into
      // one instance do not show up in the other.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public NormalizeDocumentSigningFile Clone() {
      return new NormalizeDocumentSigningFile(this);
    }

    /// <summary>Field number for the "input_path" field.</summary>
    public const int InputPathFieldNumber = 1;
    /// <summary>
    /// Starts as "" and the setter rejects null, so InputPath is never null and the Length checks
    /// elsewhere need no null guard.
    /// </summary>
    private string inputPath_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string InputPath {
      get { return inputPath_; }
      set {
        // CheckNotNull throws ArgumentNullException on null; to clear the path, assign "", which
        // is then omitted on write.
        inputPath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "output_path" field.</summary>
    public const int OutputPathFieldNumber = 2;
    private string outputPath_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string OutputPath {
      get { return outputPath_; }
      set {
        outputPath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "flatten_form_fields" field.</summary>
    public const int FlattenFormFieldsFieldNumber = 3;
    /// <summary>
    /// Zero is the enum default, and a zero value is never written, so after a round trip "set to
    /// zero" and "never set" look the same.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.Helpers.Types.OptionalBool flattenFormFields_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.Helpers.Types.OptionalBool FlattenFormFields {
      get { return flattenFormFields_; }
      set {
        flattenFormFields_ = value;
      }
    }

    /// <summary>Field number for the "extract_metadata" field.</summary>
    public const int ExtractMetadataFieldNumber = 4;
    /// <summary>
    /// False is the default and is never written, so a receiver sees an explicit false exactly as
    /// an absent field.
    /// </summary>
    private bool extractMetadata_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool ExtractMetadata {
      get { return extractMetadata_; }
      set {
        extractMetadata_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as NormalizeDocumentSigningFile);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(NormalizeDocumentSigningFile other) {
      // Null never equals an instance, and the same reference short-circuits to true before any
      // field is compared.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (InputPath != other.InputPath) return false;
      if (OutputPath != other.OutputPath) return false;
      if (FlattenFormFields != other.FlattenFormFields) return false;
      if (ExtractMetadata != other.ExtractMetadata) return false;
      // Unknown fields take part in equality, so two messages with the same four fields but
      // different unrecognized data are not equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      // Starts at 1 and XORs in only non-default fields, so a message with every field at its
      // default hashes to 1, consistent with Equals treating such messages as equal.
      int hash = 1;
      if (InputPath.Length != 0) hash ^= InputPath.GetHashCode();
      if (OutputPath.Length != 0) hash ^= OutputPath.GetHashCode();
      if (FlattenFormFields != 0) hash ^= FlattenFormFields.GetHashCode();
      if (ExtractMetadata != false) hash ^= ExtractMetadata.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      // Renders the message as JSON through the diagnostic formatter; meant for logs, not for wire
      // exchange.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields are written in ascending field number, then unknown fields last. Tag 10 is field 1
      // shifted left three bits with wire type 2 (length-delimited).
      if (InputPath.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(InputPath);
      }
      if (OutputPath.Length != 0) {
        // Tag 18 is field 2 with wire type 2, a length-prefixed UTF-8 string.
        output.WriteRawTag(18);
        output.WriteString(OutputPath);
      }
      if (FlattenFormFields != 0) {
        // Tag 24 is field 3 with wire type 0, a varint holding the enum's integer value.
        output.WriteRawTag(24);
        output.WriteEnum((int) FlattenFormFields);
      }
      if (ExtractMetadata != false) {
        // Tag 32 is field 4 with wire type 0; only true is ever written here.
        output.WriteRawTag(32);
        output.WriteBool(ExtractMetadata);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      // Must match WriteTo byte for byte. Each tag costs 1 byte because field numbers 1 to 4 fit
      // in a single tag byte. For example, InputPath "a.pdf" adds 1 tag + 1 length + 5 data = 7
      // bytes.
      int size = 0;
      if (InputPath.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(InputPath);
      }
      if (OutputPath.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(OutputPath);
      }
      if (FlattenFormFields != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) FlattenFormFields);
      }
      if (ExtractMetadata != false) {
        // One tag byte plus one varint byte, since a bool always encodes as a single byte.
        size += 1 + 1;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(NormalizeDocumentSigningFile other) {
      // Merging null is a no-op. Otherwise only non-default fields of other overwrite this one, so
      // other.ExtractMetadata = false cannot reset a true value already here.
      if (other == null) {
        return;
      }
      if (other.InputPath.Length != 0) {
        InputPath = other.InputPath;
      }
      if (other.OutputPath.Length != 0) {
        OutputPath = other.OutputPath;
      }
      if (other.FlattenFormFields != 0) {
        FlattenFormFields = other.FlattenFormFields;
      }
      if (other.ExtractMetadata != false) {
        ExtractMetadata = other.ExtractMetadata;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at end of input, which ends the loop. A field repeated in the stream
      // overwrites the earlier value, so the last occurrence wins.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag not matched below is kept, including a known field number sent with another
            // wire type. For example, field 1 as a varint arrives as tag 8, not 10, and lands
            // here.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            InputPath = input.ReadString();
            break;
          }
          case 18: {
            OutputPath = input.ReadString();
            break;
          }
          case 24: {
            // Stores the read integer straight into the backing field; a number not declared in
            // OptionalBool is still kept as the cast value rather than rejected.
            flattenFormFields_ = (global::Zenlavo.AsyncApi.Messages.Helpers.Types.OptionalBool) input.ReadEnum();
            break;
          }
          case 32: {
            ExtractMetadata = input.ReadBool();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Result message: an outcome enum for flattening plus an optional DocumentMetadata message,
  /// whose presence is tracked by null rather than by a default value.
  /// </summary>
  public sealed class NormalizeDocumentSigningFileResultInner : pb::IMessage<NormalizeDocumentSigningFileResultInner> {
    /// <summary>
    /// Shared parser whose factory gives each parse a new empty result instance.
    /// </summary>
    private static readonly pb::MessageParser<NormalizeDocumentSigningFileResultInner> _parser = new pb::MessageParser<NormalizeDocumentSigningFileResultInner>(() => new NormalizeDocumentSigningFileResultInner());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<NormalizeDocumentSigningFileResultInner> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Looked up by its own index in the same MessagesReflection message-type list as the request
      // message.
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[190]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public NormalizeDocumentSigningFileResultInner() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public NormalizeDocumentSigningFileResultInner(NormalizeDocumentSigningFileResultInner other) : this() {
      flattenFormFieldsResult_ = other.flattenFormFieldsResult_;
      // The metadata is cloned rather than shared, so the copy owns its own page list; a null
      // metadata stays null.
      metadata_ = other.metadata_ != null ? other.metadata_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public NormalizeDocumentSigningFileResultInner Clone() {
      return new NormalizeDocumentSigningFileResultInner(this);
    }

    /// <summary>Field number for the "flatten_form_fields_result" field.</summary>
    public const int FlattenFormFieldsResultFieldNumber = 1;
    private global::Zenlavo.AsyncApi.Messages.NormalizeDocumentSigningFileResultInner.Types.FlattenFormFieldsResult flattenFormFieldsResult_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.NormalizeDocumentSigningFileResultInner.Types.FlattenFormFieldsResult FlattenFormFieldsResult {
      get { return flattenFormFieldsResult_; }
      set {
        flattenFormFieldsResult_ = value;
      }
    }

    /// <summary>Field number for the "metadata" field.</summary>
    public const int MetadataFieldNumber = 2;
    /// <summary>
    /// Null means absent. Unlike the scalar fields, an empty DocumentMetadata that has been
    /// assigned is still written, as tag 18 with length 0.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.NormalizeDocumentSigningFileResultInner.Types.DocumentMetadata metadata_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.NormalizeDocumentSigningFileResultInner.Types.DocumentMetadata Metadata {
      get { return metadata_; }
      set {
        metadata_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as NormalizeDocumentSigningFileResultInner);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(NormalizeDocumentSigningFileResultInner other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (FlattenFormFieldsResult != other.FlattenFormFieldsResult) return false;
      // object.Equals treats two nulls as equal and a null against a non-null as unequal, then
      // defers to DocumentMetadata.Equals.
      if (!object.Equals(Metadata, other.Metadata)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      if (FlattenFormFieldsResult != 0) hash ^= FlattenFormFieldsResult.GetHashCode();
      // Metadata contributes only when present, so a null and an empty metadata hash differently,
      // matching Equals.
      if (metadata_ != null) hash ^= Metadata.GetHashCode();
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
      if (FlattenFormFieldsResult != 0) {
        // Tag 8 is field 1 with wire type 0 (varint); tag 18 below is field 2, a length-delimited
        // nested message.
        output.WriteRawTag(8);
        output.WriteEnum((int) FlattenFormFieldsResult);
      }
      if (metadata_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(Metadata);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (FlattenFormFieldsResult != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) FlattenFormFieldsResult);
      }
      if (metadata_ != null) {
        // ComputeMessageSize includes the length prefix as well as the nested body, so the only
        // extra byte is the tag.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Metadata);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(NormalizeDocumentSigningFileResultInner other) {
      if (other == null) {
        return;
      }
      if (other.FlattenFormFieldsResult != 0) {
        FlattenFormFieldsResult = other.FlattenFormFieldsResult;
      }
      // Merges into the existing metadata instead of replacing it, creating one first if needed;
      // because DocumentMetadata.MergeFrom appends, the page lists of both messages end up
      // concatenated.
      if (other.metadata_ != null) {
        if (metadata_ == null) {
          Metadata = new global::Zenlavo.AsyncApi.Messages.NormalizeDocumentSigningFileResultInner.Types.DocumentMetadata();
        }
        Metadata.MergeFrom(other.Metadata);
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
          case 8: {
            // Written straight to the field, so undeclared enum numbers are kept as cast values.
            flattenFormFieldsResult_ = (global::Zenlavo.AsyncApi.Messages.NormalizeDocumentSigningFileResultInner.Types.FlattenFormFieldsResult) input.ReadEnum();
            break;
          }
          case 18: {
            // Every occurrence of field 2 in one stream is merged into the same instance, so pages
            // from split occurrences accumulate in order instead of the last one winning.
            if (metadata_ == null) {
              Metadata = new global::Zenlavo.AsyncApi.Messages.NormalizeDocumentSigningFileResultInner.Types.DocumentMetadata();
            }
            input.ReadMessage(Metadata);
            break;
          }
        }
      }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the NormalizeDocumentSigningFileResultInner message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      /// <summary>
      /// Several names share one number: Flattened duplicates FlattenedAll (1), and
      /// FormsRemovedOtherwiseFieldsFlattened duplicates RemovedSomeWithoutAppearance (2). A parsed
      /// value cannot show which name the sender used.
      /// </summary>
      public enum FlattenFormFieldsResult {
        [pbr::OriginalName("NoChange")] NoChange = 0,
        [pbr::OriginalName("FlattenedAll")] FlattenedAll = 1,
        /// <summary>
        /// PreferredAlias = false keeps this alias from being chosen when the value is rendered as
        /// a name; FlattenedAll is used for 1.
        /// </summary>
        [pbr::OriginalName("Flattened", PreferredAlias = false)] Flattened = 1,
        [pbr::OriginalName("RemovedSomeWithoutAppearance")] RemovedSomeWithoutAppearance = 2,
        /// <summary>
        /// Also not preferred, so 2 renders as RemovedSomeWithoutAppearance.
        /// </summary>
        [pbr::OriginalName("FormsRemovedOtherwiseFieldsFlattened", PreferredAlias = false)] FormsRemovedOtherwiseFieldsFlattened = 2,
      }

      /// <summary>
      /// Wrapper around an ordered list of per-page entries; it has no scalar fields of its own.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class DocumentMetadata : pb::IMessage<DocumentMetadata> {
        private static readonly pb::MessageParser<DocumentMetadata> _parser = new pb::MessageParser<DocumentMetadata>(() => new DocumentMetadata());
        private pb::UnknownFieldSet _unknownFields;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pb::MessageParser<DocumentMetadata> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pbr::MessageDescriptor Descriptor {
          // First nested type in the result message's descriptor; the index must follow the nested
          // declaration order there.
          get { return global::Zenlavo.AsyncApi.Messages.NormalizeDocumentSigningFileResultInner.Descriptor.NestedTypes[0]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public DocumentMetadata() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public DocumentMetadata(DocumentMetadata other) : this() {
          // The copy gets its own list through RepeatedField.Clone, so adding or removing pages on
          // one instance leaves the other unchanged.
          page_ = other.page_.Clone();
          _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public DocumentMetadata Clone() {
          return new DocumentMetadata(this);
        }

        /// <summary>Field number for the "page" field.</summary>
        public const int PageFieldNumber = 1;
        /// <summary>
        /// One codec, built with tag 10 (field 1, length-delimited) and the PageMetadata parser,
        /// drives writing, sizing and reading of the list so all three agree.
        /// </summary>
        private static readonly pb::FieldCodec<global::Zenlavo.AsyncApi.Messages.NormalizeDocumentSigningFileResultInner.Types.PageMetadata> _repeated_page_codec
            = pb::FieldCodec.ForMessage(10, global::Zenlavo.AsyncApi.Messages.NormalizeDocumentSigningFileResultInner.Types.PageMetadata.Parser);
        /// <summary>
        /// Readonly with no setter: callers add or remove pages on the list in place, and the field
        /// is never null.
        /// </summary>
        private readonly pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.NormalizeDocumentSigningFileResultInner.Types.PageMetadata> page_ = new pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.NormalizeDocumentSigningFileResultInner.Types.PageMetadata>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.NormalizeDocumentSigningFileResultInner.Types.PageMetadata> Page {
          get { return page_; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override bool Equals(object other) {
          return Equals(other as DocumentMetadata);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool Equals(DocumentMetadata other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          // RepeatedField.Equals compares element by element in order, so the same pages in a
          // different order are not equal.
          if(!page_.Equals(other.page_)) return false;
          return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetHashCode() {
          int hash = 1;
          // The list is always hashed, even when empty, which is consistent with the element-wise
          // Equals above.
          hash ^= page_.GetHashCode();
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
          // An empty list writes nothing; each page is written as tag 10, a length and the page
          // body.
          page_.WriteTo(output, _repeated_page_codec);
          if (_unknownFields != null) {
            _unknownFields.WriteTo(output);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int CalculateSize() {
          int size = 0;
          // Counts a tag byte and length prefix for each page in addition to its body, mirroring
          // WriteTo.
          size += page_.CalculateSize(_repeated_page_codec);
          if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(DocumentMetadata other) {
          if (other == null) {
            return;
          }
          // Appends other's pages after this one's rather than replacing them; for example, 2
          // pages merged with 3 gives 5.
          page_.Add(other.page_);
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
                // Each tag 10 occurrence is appended as one more page, so the list keeps stream
                // order.
                page_.AddEntriesFrom(input, _repeated_page_codec);
                break;
              }
            }
          }
        }

      }

      /// <summary>
      /// One page's dimensions as two doubles; a zero width or height is not written and reads back
      /// as zero.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class PageMetadata : pb::IMessage<PageMetadata> {
        /// <summary>
        /// Shared parser creating an empty page for each parse.
        /// </summary>
        private static readonly pb::MessageParser<PageMetadata> _parser = new pb::MessageParser<PageMetadata>(() => new PageMetadata());
        private pb::UnknownFieldSet _unknownFields;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pb::MessageParser<PageMetadata> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pbr::MessageDescriptor Descriptor {
          // Second nested type in the result message's descriptor.
          get { return global::Zenlavo.AsyncApi.Messages.NormalizeDocumentSigningFileResultInner.Descriptor.NestedTypes[1]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public PageMetadata() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public PageMetadata(PageMetadata other) : this() {
          width_ = other.width_;
          height_ = other.height_;
          _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public PageMetadata Clone() {
          return new PageMetadata(this);
        }

        /// <summary>Field number for the "width" field.</summary>
        public const int WidthFieldNumber = 1;
        /// <summary>
        /// Defaults to 0.0, which doubles as "not set" since zero is never written.
        /// </summary>
        private double width_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public double Width {
          get { return width_; }
          set {
            width_ = value;
          }
        }

        /// <summary>Field number for the "height" field.</summary>
        public const int HeightFieldNumber = 2;
        private double height_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public double Height {
          get { return height_; }
          set {
            height_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override bool Equals(object other) {
          return Equals(other as PageMetadata);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool Equals(PageMetadata other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          // Compares the raw 64-bit patterns, not numeric values, so NaN equals an identical NaN,
          // while 0.0 and -0.0 are unequal.
          if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(Width, other.Width)) return false;
          if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(Height, other.Height)) return false;
          return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetHashCode() {
          int hash = 1;
          // Uses the same bitwise comparer for hashing, so equal pages hash alike under the
          // bitwise Equals above.
          if (Width != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(Width);
          if (Height != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(Height);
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
          if (Width != 0D) {
            // Tag 9 is field 1 with wire type 1 (fixed 64-bit); tag 17 below is field 2 with the
            // same wire type.
            output.WriteRawTag(9);
            output.WriteDouble(Width);
          }
          if (Height != 0D) {
            output.WriteRawTag(17);
            output.WriteDouble(Height);
          }
          if (_unknownFields != null) {
            _unknownFields.WriteTo(output);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int CalculateSize() {
          int size = 0;
          if (Width != 0D) {
            // One tag byte plus eight fixed bytes, regardless of the value; a page with both sides
            // set takes 18 bytes.
            size += 1 + 8;
          }
          if (Height != 0D) {
            size += 1 + 8;
          }
          if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(PageMetadata other) {
          if (other == null) {
            return;
          }
          // A zero dimension in other does not overwrite a non-zero one here.
          if (other.Width != 0D) {
            Width = other.Width;
          }
          if (other.Height != 0D) {
            Height = other.Height;
          }
          _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          // Stops when ReadTag returns 0; a repeated width or height in the stream replaces the
          // earlier value.
          while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
              default:
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                break;
              // Tag 9 carries the width and tag 17 the height, each as eight little-endian bytes
              // read by ReadDouble.
              case 9: {
                Width = input.ReadDouble();
                break;
              }
              case 17: {
                Height = input.ReadDouble();
                break;
              }
            }
          }
        }

      }

    }
    #endregion

  }

}

#endregion Designer generated code
