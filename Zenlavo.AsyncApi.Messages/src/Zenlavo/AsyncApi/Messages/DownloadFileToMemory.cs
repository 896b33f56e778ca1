/*
 * Defines three protocol buffer message types: DownloadFileToMemory carries a relative path, a
 * trash flag and a file version, and DownloadFileToMemoryResultInner carries file bytes, an
 * encryption flag and an optional nested DrmRights message of fourteen boolean permissions. Each
 * type reads itself from a CodedInputStream tag by tag and writes itself to a CodedOutputStream
 * with WriteTo. CalculateSize returns the exact byte count WriteTo would produce. Fields a type
 * does not recognise are kept in an UnknownFieldSet, so they survive a read followed by a write.
 * Default values (empty bytes or string, false, zero, null submessage) are skipped when writing,
 * sizing, hashing and merging from another message, so an unset field and a field holding its
 * default look the same.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
namespace Zenlavo.AsyncApi.Messages {

  /// <summary>
  /// Message DownloadFileToMemoryResultInner
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed partial class DownloadFileToMemoryResultInner : pb::IMessage<DownloadFileToMemoryResultInner> {
    /// <summary>
    /// Holds fields read from the wire whose tags this type does not handle; stays null until the
    /// first such field arrives, and is written back after the known fields.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    public static pb::MessageParser<DownloadFileToMemoryResultInner> Parser { get { return _parser; } }
    /// <summary>
    /// One shared parser per type; the lambda gives it a fresh empty instance to fill for every
    /// parse.
    /// </summary>
    private static readonly pb::MessageParser<DownloadFileToMemoryResultInner> _parser = new pb::MessageParser<DownloadFileToMemoryResultInner>(() => new DownloadFileToMemoryResultInner());
    public static pbr::MessageDescriptor Descriptor {
      // Looks the type up by its position in the shared file descriptor's list of message types,
      // so this index must stay in step with that list.
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[274]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// Default constructor
    public DownloadFileToMemoryResultInner() { }

    /// Deep-cloning constructor
    public DownloadFileToMemoryResultInner(DownloadFileToMemoryResultInner other) : this() {
      file_ = other.file_;
      drmEncrypted_ = other.drmEncrypted_;
      // The nested rights message is mutable, so it is cloned rather than shared; otherwise
      // changing the copy's rights would also change the original.
      drmRights_ = other.drmRights_ != null ? other.drmRights_.Clone() : null;
      // The file bytes above can be shared because a ByteString is immutable; unknown fields are
      // cloned, and a null set stays null.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    /// Deep-cloning method
    public DownloadFileToMemoryResultInner Clone() {
      return new DownloadFileToMemoryResultInner(this);
    }

    /// <summary>Field number for the "File" field.</summary>
    public const int FileFieldNumber = 1;
    private pb::ByteString file_ = pb::ByteString.Empty;
    public pb::ByteString File {
      get { return file_; }
      set {
        // Rejects null with an exception, so File is never null; an empty ByteString is the unset
        // value and is what the field starts as.
        file_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "DrmEncrypted" field.</summary>
    public const int DrmEncryptedFieldNumber = 2;
    private bool drmEncrypted_;
    public bool DrmEncrypted {
      get { return drmEncrypted_; }
      set {
        drmEncrypted_ = value;
      }
    }

    /// <summary>Field number for the "DrmRights" field.</summary>
    public const int DrmRightsFieldNumber = 3;
    /// <summary>
    /// Unlike the scalar fields, this field can be null, which means absent; a present but
    /// all-false DrmRights still counts as set and is written as an empty submessage.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.DownloadFileToMemoryResultInner.Types.DrmRights drmRights_;
    public global::Zenlavo.AsyncApi.Messages.DownloadFileToMemoryResultInner.Types.DrmRights DrmRights {
      get { return drmRights_; }
      set {
        drmRights_ = value;
      }
    }

    public override bool Equals(object other) {
      return Equals(other as DownloadFileToMemoryResultInner);
    }

    public bool Equals(DownloadFileToMemoryResultInner other) {
      if (object.ReferenceEquals(other, null)) {
        return false;
      }
      if (object.ReferenceEquals(other, this)) {
        return true;
      }
      // ByteString overloads the equality operator to compare contents, so two different instances
      // with the same bytes are equal here.
      if (File != other.File) return false;
      if (DrmEncrypted != other.DrmEncrypted) return false;
      // object.Equals handles one or both sides being null before calling DrmRights.Equals, so a
      // null and a present-but-empty rights message are not equal.
      if (!object.Equals(DrmRights, other.DrmRights)) return false;
      return object.Equals(_unknownFields, other._unknownFields);
    }

    public override int GetHashCode() {
      // Starts at 1 and XORs in only non-default fields, so a fresh instance hashes to 1 and equal
      // messages give equal hashes, as Equals requires.
      int hash = 1;
      if (File.Length != 0) hash ^= File.GetHashCode();
      if (DrmEncrypted != false) hash ^= DrmEncrypted.GetHashCode();
      if (drmRights_ != null) hash ^= DrmRights.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes fields in field-number order and only when they differ from their defaults, so an
    /// all-default message produces zero bytes apart from any unknown fields.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (File.Length != 0) {
        // Tag 10 is field 1 shifted left three bits (8) plus wire type 2 for length-delimited
        // data; WriteBytes then adds the length prefix and the raw bytes.
        output.WriteRawTag(10);
        output.WriteBytes(File);
      }
      if (DrmEncrypted != false) {
        // Tag 16 is field 2 shifted left three bits with wire type 0 (varint); only true ever
        // reaches here, and it is written as the single byte 1.
        output.WriteRawTag(16);
        output.WriteBool(DrmEncrypted);
      }
      if (drmRights_ != null) {
        // Tag 26 is field 3 (24) plus wire type 2; WriteMessage writes the submessage's size as a
        // length prefix before its body.
        output.WriteRawTag(26);
        output.WriteMessage(DrmRights);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    /// <summary>
    /// Must agree byte for byte with WriteTo, since callers use it to allocate buffers and to write
    /// length prefixes when this message is nested in another.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (File.Length != 0) {
        // Each tag here fits in one byte because field numbers up to 15 give tags below 128;
        // ComputeBytesSize includes the length prefix, so 3 bytes of data count as 1 + 1 + 3 = 5.
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(File);
      }
      if (DrmEncrypted != false) {
        // One tag byte plus one byte for the varint value 1.
        size += 1 + 1;
      }
      if (drmRights_ != null) {
        // ComputeMessageSize asks DrmRights for its own size and adds the length prefix; for
        // example a rights message with two true flags is 4 bytes, giving 1 + 1 + 4 = 6.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DrmRights);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// Overlays other onto this message: scalars overwrite only when other holds a non-default
    /// value, so a false or empty field in other never clears a value already set here.
    /// </summary>
    public void MergeFrom(DownloadFileToMemoryResultInner other) {
      if (other == null) {
        return;
      }
      if (other.File.Length != 0) {
        File = other.File;
      }
      if (other.DrmEncrypted != false) {
        DrmEncrypted = other.DrmEncrypted;
      }
      // The submessage is merged field by field rather than replaced, creating an empty one first
      // when this message has none, so flags already true here stay true.
      if (other.drmRights_ != null) {
        if (drmRights_ == null) {
          DrmRights = new global::Zenlavo.AsyncApi.Messages.DownloadFileToMemoryResultInner.Types.DrmRights();
        }
        DrmRights.MergeFrom(other.DrmRights);
      }
      // Appends other's unknown fields to ours; the helper returns a new or updated set, so the
      // result must be assigned back.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Reads until ReadTag returns 0 at the end of the input or of the enclosing length-limited
    /// message. A field that repeats is handled by the last value winning for scalars and by
    /// merging for the submessage.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag not listed below, including a known field number with an unexpected wire
            // type, is stored as an unknown field instead of failing the parse.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            // Replaces any earlier File value, so if the field appears twice only the last bytes
            // are kept.
            File = input.ReadBytes();
            break;
          }
          case 16: {
            DrmEncrypted = input.ReadBool();
            break;
          }
          case 26: {
            // Reuses an existing rights message so that several occurrences of field 3 in one
            // stream are merged together, as the protocol buffer format requires.
            if (drmRights_ == null) {
              DrmRights = new global::Zenlavo.AsyncApi.Messages.DownloadFileToMemoryResultInner.Types.DrmRights();
            }
            input.ReadMessage(DrmRights);
            break;
          }
        }
      }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the DownloadFileToMemoryResultInner message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static partial class Types {
      /// <summary>
      /// DRM rights
      /// </summary>
      public sealed partial class DrmRights : pb::IMessage<DrmRights> {
        /// <summary>
        /// Holds unrecognised fields of the rights message, so newer permission flags survive a
        /// pass through code that does not know them.
        /// </summary>
        private pb::UnknownFieldSet _unknownFields;

        public static pb::MessageParser<DrmRights> Parser { get { return _parser; } }
        private static readonly pb::MessageParser<DrmRights> _parser = new pb::MessageParser<DrmRights>(() => new DrmRights());
        public static pbr::MessageDescriptor Descriptor {
          // Found by position among the outer message's nested types, so this must stay the first
          // nested type declared there.
          get { return global::Zenlavo.AsyncApi.Messages.DownloadFileToMemoryResultInner.Descriptor.NestedTypes[0]; }
        }

        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        /// Default constructor
        public DrmRights() { }

        /// Deep-cloning constructor
        public DrmRights(DrmRights other) : this() {
          // Every field is a bool, so plain assignment gives a full independent copy.
          canView_ = other.canView_;
          canEdit_ = other.canEdit_;
          canDocEdit_ = other.canDocEdit_;
          canExtract_ = other.canExtract_;
          canViewRightsData_ = other.canViewRightsData_;
          canEditRightsData_ = other.canEditRightsData_;
          canObjModel_ = other.canObjModel_;
          canExport_ = other.canExport_;
          canPrint_ = other.canPrint_;
          isOwner_ = other.isOwner_;
          canForward_ = other.canForward_;
          canReply_ = other.canReply_;
          canReplyAll_ = other.canReplyAll_;
          canComment_ = other.canComment_;
          // Only the unknown fields need a real clone, since they form the one mutable part of
          // this message.
          _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        /// Deep-cloning method
        public DrmRights Clone() {
          return new DrmRights(this);
        }

        /// <summary>Field number for the "CanView" field.</summary>
        public const int CanViewFieldNumber = 1;
        private bool canView_;
        public bool CanView {
          get { return canView_; }
          set {
            canView_ = value;
          }
        }

        /// <summary>Field number for the "CanEdit" field.</summary>
        public const int CanEditFieldNumber = 2;
        private bool canEdit_;
        public bool CanEdit {
          get { return canEdit_; }
          set {
            canEdit_ = value;
          }
        }

        /// <summary>Field number for the "CanDocEdit" field.</summary>
        public const int CanDocEditFieldNumber = 3;
        private bool canDocEdit_;
        public bool CanDocEdit {
          get { return canDocEdit_; }
          set {
            canDocEdit_ = value;
          }
        }

        /// <summary>Field number for the "CanExtract" field.</summary>
        public const int CanExtractFieldNumber = 4;
        private bool canExtract_;
        public bool CanExtract {
          get { return canExtract_; }
          set {
            canExtract_ = value;
          }
        }

        /// <summary>Field number for the "CanViewRightsData" field.</summary>
        public const int CanViewRightsDataFieldNumber = 5;
        private bool canViewRightsData_;
        public bool CanViewRightsData {
          get { return canViewRightsData_; }
          set {
            canViewRightsData_ = value;
          }
        }

        /// <summary>Field number for the "CanEditRightsData" field.</summary>
        public const int CanEditRightsDataFieldNumber = 6;
        private bool canEditRightsData_;
        public bool CanEditRightsData {
          get { return canEditRightsData_; }
          set {
            canEditRightsData_ = value;
          }
        }

        /// <summary>Field number for the "CanObjModel" field.</summary>
        public const int CanObjModelFieldNumber = 7;
        private bool canObjModel_;
        public bool CanObjModel {
          get { return canObjModel_; }
          set {
            canObjModel_ = value;
          }
        }

        /// <summary>Field number for the "CanExport" field.</summary>
        public const int CanExportFieldNumber = 8;
        private bool canExport_;
        public bool CanExport {
          get { return canExport_; }
          set {
            canExport_ = value;
          }
        }

        /// <summary>Field number for the "CanPrint" field.</summary>
        public const int CanPrintFieldNumber = 9;
        private bool canPrint_;
        public bool CanPrint {
          get { return canPrint_; }
          set {
            canPrint_ = value;
          }
        }

        /// <summary>Field number for the "IsOwner" field.</summary>
        public const int IsOwnerFieldNumber = 10;
        private bool isOwner_;
        public bool IsOwner {
          get { return isOwner_; }
          set {
            isOwner_ = value;
          }
        }

        /// <summary>Field number for the "CanForward" field.</summary>
        public const int CanForwardFieldNumber = 11;
        private bool canForward_;
        public bool CanForward {
          get { return canForward_; }
          set {
            canForward_ = value;
          }
        }

        /// <summary>Field number for the "CanReply" field.</summary>
        public const int CanReplyFieldNumber = 12;
        private bool canReply_;
        public bool CanReply {
          get { return canReply_; }
          set {
            canReply_ = value;
          }
        }

        /// <summary>Field number for the "CanReplyAll" field.</summary>
        public const int CanReplyAllFieldNumber = 13;
        private bool canReplyAll_;
        public bool CanReplyAll {
          get { return canReplyAll_; }
          set {
            canReplyAll_ = value;
          }
        }

        /// <summary>Field number for the "CanComment" field.</summary>
        public const int CanCommentFieldNumber = 14;
        private bool canComment_;
        public bool CanComment {
          get { return canComment_; }
          set {
            canComment_ = value;
          }
        }

        public override bool Equals(object other) {
          return Equals(other as DrmRights);
        }

        /// <summary>
        /// Compares all fourteen flags and then the unknown fields; two messages that differ only
        /// in an unknown field are not equal.
        /// </summary>
        public bool Equals(DrmRights other) {
          if (object.ReferenceEquals(other, null)) {
            return false;
          }
          if (object.ReferenceEquals(other, this)) {
            return true;
          }
          if (CanView != other.CanView) return false;
          if (CanEdit != other.CanEdit) return false;
          if (CanDocEdit != other.CanDocEdit) return false;
          if (CanExtract != other.CanExtract) return false;
          if (CanViewRightsData != other.CanViewRightsData) return false;
          if (CanEditRightsData != other.CanEditRightsData) return false;
          if (CanObjModel != other.CanObjModel) return false;
          if (CanExport != other.CanExport) return false;
          if (CanPrint != other.CanPrint) return false;
          if (IsOwner != other.IsOwner) return false;
          if (CanForward != other.CanForward) return false;
          if (CanReply != other.CanReply) return false;
          if (CanReplyAll != other.CanReplyAll) return false;
          if (CanComment != other.CanComment) return false;
          return object.Equals(_unknownFields, other._unknownFields);
        }

        public override int GetHashCode() {
          // Every flag that is true contributes the same value, bool.GetHashCode of true, so two
          // true flags cancel out under XOR; two messages differing in which flags are set can
          // therefore share a hash, which Equals still tells apart.
          int hash = 1;
          if (CanView != false) hash ^= CanView.GetHashCode();
          if (CanEdit != false) hash ^= CanEdit.GetHashCode();
          if (CanDocEdit != false) hash ^= CanDocEdit.GetHashCode();
          if (CanExtract != false) hash ^= CanExtract.GetHashCode();
          if (CanViewRightsData != false) hash ^= CanViewRightsData.GetHashCode();
          if (CanEditRightsData != false) hash ^= CanEditRightsData.GetHashCode();
          if (CanObjModel != false) hash ^= CanObjModel.GetHashCode();
          if (CanExport != false) hash ^= CanExport.GetHashCode();
          if (CanPrint != false) hash ^= CanPrint.GetHashCode();
          if (IsOwner != false) hash ^= IsOwner.GetHashCode();
          if (CanForward != false) hash ^= CanForward.GetHashCode();
          if (CanReply != false) hash ^= CanReply.GetHashCode();
          if (CanReplyAll != false) hash ^= CanReplyAll.GetHashCode();
          if (CanComment != false) hash ^= CanComment.GetHashCode();
          if (_unknownFields != null) {
            hash ^= _unknownFields.GetHashCode();
          }
          return hash;
        }

        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        /// <summary>
        /// Each set flag takes two bytes: a one-byte tag of field number times 8 with wire type 0,
        /// then the byte 1; false flags are left out entirely.
        /// </summary>
        public void WriteTo(pb::CodedOutputStream output) {
          if (CanView != false) {
            // Tag 8 is field 1 shifted left three bits; each later flag's tag is 8 more, ending at
            // 112 for field 14.
            output.WriteRawTag(8);
            output.WriteBool(CanView);
          }
          if (CanEdit != false) {
            output.WriteRawTag(16);
            output.WriteBool(CanEdit);
          }
          if (CanDocEdit != false) {
            output.WriteRawTag(24);
            output.WriteBool(CanDocEdit);
          }
          if (CanExtract != false) {
            output.WriteRawTag(32);
            output.WriteBool(CanExtract);
          }
          if (CanViewRightsData != false) {
            output.WriteRawTag(40);
            output.WriteBool(CanViewRightsData);
          }
          if (CanEditRightsData != false) {
            output.WriteRawTag(48);
            output.WriteBool(CanEditRightsData);
          }
          if (CanObjModel != false) {
            output.WriteRawTag(56);
            output.WriteBool(CanObjModel);
          }
          if (CanExport != false) {
            output.WriteRawTag(64);
            output.WriteBool(CanExport);
          }
          if (CanPrint != false) {
            output.WriteRawTag(72);
            output.WriteBool(CanPrint);
          }
          if (IsOwner != false) {
            output.WriteRawTag(80);
            output.WriteBool(IsOwner);
          }
          if (CanForward != false) {
            output.WriteRawTag(88);
            output.WriteBool(CanForward);
          }
          if (CanReply != false) {
            output.WriteRawTag(96);
            output.WriteBool(CanReply);
          }
          if (CanReplyAll != false) {
            output.WriteRawTag(104);
            output.WriteBool(CanReplyAll);
          }
          if (CanComment != false) {
            output.WriteRawTag(112);
            output.WriteBool(CanComment);
          }
          if (_unknownFields != null) {
            _unknownFields.WriteTo(output);
          }
        }

        /// <summary>
        /// Adds 2 bytes per true flag plus the unknown fields; with all fourteen flags true the
        /// result is 28, and with none it is 0.
        /// </summary>
        public int CalculateSize() {
          int size = 0;
          if (CanView != false) {
            size += 1 + 1;
          }
          if (CanEdit != false) {
            size += 1 + 1;
          }
          if (CanDocEdit != false) {
            size += 1 + 1;
          }
          if (CanExtract != false) {
            size += 1 + 1;
          }
          if (CanViewRightsData != false) {
            size += 1 + 1;
          }
          if (CanEditRightsData != false) {
            size += 1 + 1;
          }
          if (CanObjModel != false) {
            size += 1 + 1;
          }
          if (CanExport != false) {
            size += 1 + 1;
          }
          if (CanPrint != false) {
            size += 1 + 1;
          }
          if (IsOwner != false) {
            size += 1 + 1;
          }
          if (CanForward != false) {
            size += 1 + 1;
          }
          if (CanReply != false) {
            size += 1 + 1;
          }
          if (CanReplyAll != false) {
            size += 1 + 1;
          }
          if (CanComment != false) {
            size += 1 + 1;
          }
          if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
          }
          return size;
        }

        /// <summary>
        /// Acts as a logical OR of the two flag sets: a true flag in other sets it here, while a
        /// false one leaves the current value alone, so merging can never revoke a permission.
        /// </summary>
        public void MergeFrom(DrmRights other) {
          if (other == null) {
            return;
          }
          if (other.CanView != false) {
            CanView = other.CanView;
          }
          if (other.CanEdit != false) {
            CanEdit = other.CanEdit;
          }
          if (other.CanDocEdit != false) {
            CanDocEdit = other.CanDocEdit;
          }
          if (other.CanExtract != false) {
            CanExtract = other.CanExtract;
          }
          if (other.CanViewRightsData != false) {
            CanViewRightsData = other.CanViewRightsData;
          }
          if (other.CanEditRightsData != false) {
            CanEditRightsData = other.CanEditRightsData;
          }
          if (other.CanObjModel != false) {
            CanObjModel = other.CanObjModel;
          }
          if (other.CanExport != false) {
            CanExport = other.CanExport;
          }
          if (other.CanPrint != false) {
            CanPrint = other.CanPrint;
          }
          if (other.IsOwner != false) {
            IsOwner = other.IsOwner;
          }
          if (other.CanForward != false) {
            CanForward = other.CanForward;
          }
          if (other.CanReply != false) {
            CanReply = other.CanReply;
          }
          if (other.CanReplyAll != false) {
            CanReplyAll = other.CanReplyAll;
          }
          if (other.CanComment != false) {
            CanComment = other.CanComment;
          }
          // As in the outer message, the merged unknown-field set must be assigned back.
          _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        /// <summary>
        /// Parses until the end of this submessage's length-limited input; each case tag is the
        /// field number times 8 with varint wire type 0.
        /// </summary>
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
              default:
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                break;
              case 8: {
                // ReadBool reads a varint and treats any non-zero value as true, so a sender's 2
                // still reads as true.
                CanView = input.ReadBool();
                break;
              }
              case 16: {
                CanEdit = input.ReadBool();
                break;
              }
              case 24: {
                CanDocEdit = input.ReadBool();
                break;
              }
              case 32: {
                CanExtract = input.ReadBool();
                break;
              }
              case 40: {
                CanViewRightsData = input.ReadBool();
                break;
              }
              case 48: {
                CanEditRightsData = input.ReadBool();
                break;
              }
              case 56: {
                CanObjModel = input.ReadBool();
                break;
              }
              case 64: {
                CanExport = input.ReadBool();
                break;
              }
              case 72: {
                CanPrint = input.ReadBool();
                break;
              }
              case 80: {
                IsOwner = input.ReadBool();
                break;
              }
              case 88: {
                CanForward = input.ReadBool();
                break;
              }
              case 96: {
                CanReply = input.ReadBool();
                break;
              }
              case 104: {
                CanReplyAll = input.ReadBool();
                break;
              }
              case 112: {
                // Tag 112 is field 14 times 8; anything past this, including tags from newer
                // senders, goes to the default branch.
                CanComment = input.ReadBool();
                break;
              }
            }
          }
        }
      }
    }
    #endregion

  }

  /// <summary>
  /// Message DownloadFileToMemory
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed partial class DownloadFileToMemory : pb::IMessage<DownloadFileToMemory> {
    /// <summary>
    /// Keeps unrecognised fields of the request, so they are written back out by WriteTo unchanged.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    public static pb::MessageParser<DownloadFileToMemory> Parser { get { return _parser; } }
    private static readonly pb::MessageParser<DownloadFileToMemory> _parser = new pb::MessageParser<DownloadFileToMemory>(() => new DownloadFileToMemory());
    public static pbr::MessageDescriptor Descriptor {
      // Taken by index from the same shared descriptor list as the result type; it sits one place
      // after DownloadFileToMemoryResultInner there.
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[275]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// Default constructor
    public DownloadFileToMemory() { }

    /// Deep-cloning constructor
    public DownloadFileToMemory(DownloadFileToMemory other) : this() {
      // Strings are immutable, so copying the reference is a full copy; there is no submessage to
      // clone.
      relPath_ = other.relPath_;
      isTrash_ = other.isTrash_;
      fileVersion_ = other.fileVersion_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    /// Deep-cloning method
    public DownloadFileToMemory Clone() {
      return new DownloadFileToMemory(this);
    }

    /// <summary>Field number for the "RelPath" field.</summary>
    public const int RelPathFieldNumber = 1;
    private string relPath_ = "";
    public string RelPath {
      get { return relPath_; }
      set {
        // Null is refused with an exception, so RelPath is always a string; the empty string is
        // the unset value and is never sent.
        relPath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "IsTrash" field.</summary>
    public const int IsTrashFieldNumber = 2;
    private bool isTrash_;
    public bool IsTrash {
      get { return isTrash_; }
      set {
        isTrash_ = value;
      }
    }

    /// <summary>Field number for the "FileVersion" field.</summary>
    public const int FileVersionFieldNumber = 3;
    /// <summary>
    /// An unsigned 64-bit value where 0 is the default and is left out of the encoded message.
    /// </summary>
    private ulong fileVersion_;
    public ulong FileVersion {
      get { return fileVersion_; }
      set {
        fileVersion_ = value;
      }
    }

    public override bool Equals(object other) {
      return Equals(other as DownloadFileToMemory);
    }

    public bool Equals(DownloadFileToMemory other) {
      if (object.ReferenceEquals(other, null)) {
        return false;
      }
      if (object.ReferenceEquals(other, this)) {
        return true;
      }
      // String comparison here is by value and case-sensitive, so paths differing only in letter
      // case are different messages.
      if (RelPath != other.RelPath) return false;
      if (IsTrash != other.IsTrash) return false;
      if (FileVersion != other.FileVersion) return false;
      return object.Equals(_unknownFields, other._unknownFields);
    }

    public override int GetHashCode() {
      int hash = 1;
      if (RelPath.Length != 0) hash ^= RelPath.GetHashCode();
      if (IsTrash != false) hash ^= IsTrash.GetHashCode();
      // Only non-zero versions affect the hash, keeping it equal for an unset version and an
      // explicit 0.
      if (FileVersion != 0UL) hash ^= FileVersion.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes fields 1 to 3 in order, skipping an empty path, a false flag and a zero version.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (RelPath.Length != 0) {
        output.WriteRawTag(10);
        // Tag 10 is field 1 with wire type 2; WriteString writes the UTF-8 byte length and then
        // the bytes.
        output.WriteString(RelPath);
      }
      if (IsTrash != false) {
        output.WriteRawTag(16);
        output.WriteBool(IsTrash);
      }
      if (FileVersion != 0UL) {
        output.WriteRawTag(24);
        // Tag 24 is field 3 shifted left three bits with wire type 0; the version is written as a
        // varint, taking one byte for values below 128 and up to ten bytes for the largest values.
        output.WriteUInt64(FileVersion);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (RelPath.Length != 0) {
        // ComputeStringSize counts the UTF-8 bytes plus their length prefix, so the path "a/b"
        // costs 1 + 1 + 3 = 5 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(RelPath);
      }
      if (IsTrash != false) {
        size += 1 + 1;
      }
      if (FileVersion != 0UL) {
        // The varint size grows by one byte per seven bits of the value; for example version 300
        // needs 2 bytes, giving 1 + 2 = 3.
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(FileVersion);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// Copies only other's non-default values, so merging a message with an empty path keeps this
    /// message's path, and a version of 0 in other cannot reset a set version.
    /// </summary>
    public void MergeFrom(DownloadFileToMemory other) {
      if (other == null) {
        return;
      }
      if (other.RelPath.Length != 0) {
        RelPath = other.RelPath;
      }
      if (other.IsTrash != false) {
        IsTrash = other.IsTrash;
      }
      if (other.FileVersion != 0UL) {
        FileVersion = other.FileVersion;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Stops when ReadTag returns 0 at the end of the input; repeated scalar fields keep their last
    /// value, and unrecognised tags are collected into the unknown fields.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            RelPath = input.ReadString();
            break;
          }
          case 16: {
            IsTrash = input.ReadBool();
            break;
          }
          case 24: {
            // Reads the full 64-bit varint without a range check; any unsigned value the sender
            // encoded is accepted.
            FileVersion = input.ReadUInt64();
            break;
          }
        }
      }
    }

  }

}
#endregion

#endregion Designer generated code
