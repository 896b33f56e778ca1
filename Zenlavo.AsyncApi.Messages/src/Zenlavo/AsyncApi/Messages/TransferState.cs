/*
 * Holds the state of one transfer as a Protocol Buffers message: an operation kind, source and
 * final relative paths, directory and trash flags, progress figures, an optional error and
 * validation detail, and a target id. Values come in through the property setters or are read from
 * a CodedInputStream by MergeFrom. They go out through WriteTo, and CalculateSize must predict
 * WriteTo's byte count exactly. Scalar and string fields left at their default are skipped when
 * writing, hashing and merging, so a default field and an absent one look the same. Tags this type
 * does not recognise are kept in _unknownFields and written back after the known fields, so they
 * survive a read-write round trip.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace Zenlavo.AsyncApi.Messages {
  #region Messages
  public sealed class TransferState : pb::IMessage<TransferState> {
    /// <summary>
    /// Stays null until an unrecognised tag is read or merged in, and then holds that data so
    /// WriteTo and CalculateSize can reproduce it.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      public enum Type {
        /// <summary>
        /// Unspecified is the zero default, so WriteTo, CalculateSize, GetHashCode and MergeFrom
        /// all skip a Type left at this value, and it never appears on the wire.
        /// </summary>
        [pbr::OriginalName("Unspecified")] Unspecified = 0,
        [pbr::OriginalName("Download")] Download = 1,
        [pbr::OriginalName("Upload")] Upload = 2,
        [pbr::OriginalName("Move")] Move = 3,
        [pbr::OriginalName("MoveToTrash")] MoveToTrash = 4,
        [pbr::OriginalName("MoveFromTrash")] MoveFromTrash = 5,
        [pbr::OriginalName("Copy")] Copy = 6,
        [pbr::OriginalName("Delete")] Delete = 7,
        [pbr::OriginalName("AcceptFile")] AcceptFile = 8,
        [pbr::OriginalName("MoveBetweenTresors")] MoveBetweenTresors = 9,
        [pbr::OriginalName("CopyBetweenTresors")] CopyBetweenTresors = 10,
        /// <summary>
        /// Prevents library users from depending on the exhaustiveness of the enum.
        /// </summary>
        [pbr::OriginalName("_ThisEnumIsNonExhaustiveUseDefaultClause_TransferState_Type")] ThisEnumIsNonExhaustiveUseDefaultClauseTransferStateType = 11,
      }

    }

    /// <summary>
    /// Each parse starts from a fresh empty instance made by this factory, which is then filled by
    /// MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<TransferState> _parser = new pb::MessageParser<TransferState>(() => new TransferState());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<TransferState> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // The descriptor is found by its position in the MessagesReflection list of message types,
      // so this position has to stay in step with that list.
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[357]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public TransferState() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public TransferState(TransferState other) : this() {
      // Scalars and strings are copied directly, which is enough because strings are immutable.
      // The two sub-messages are cloned so that edits to the copy never reach the original, and
      // null sub-messages stay null.
      type_ = other.type_;
      relPath_ = other.relPath_;
      isDirectory_ = other.isDirectory_;
      isTrash_ = other.isTrash_;
      progress_ = other.progress_;
      totalBytes_ = other.totalBytes_;
      completedBytes_ = other.completedBytes_;
      error_ = other.error_ != null ? other.error_.Clone() : null;
      validationErrors_ = other.validationErrors_ != null ? other.validationErrors_.Clone() : null;
      finalRelPath_ = other.finalRelPath_;
      targetTresorId_ = other.targetTresorId_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public TransferState Clone() {
      return new TransferState(this);
    }

    /// <summary>Field number for the "type" field.</summary>
    public const int TypeFieldNumber = 1;
    private global::Zenlavo.AsyncApi.Messages.TransferState.Types.Type type_ = global::Zenlavo.AsyncApi.Messages.TransferState.Types.Type.Unspecified;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.TransferState.Types.Type Type {
      get { return type_; }
      set {
        type_ = value;
      }
    }

    /// <summary>Field number for the "rel_path" field.</summary>
    public const int RelPathFieldNumber = 2;
    private string relPath_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string RelPath {
      get { return relPath_; }
      set {
        // CheckNotNull throws ArgumentNullException on null, so relPath_ is never null; the empty
        // string is the default and is treated as absent when writing.
        relPath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "is_directory" field.</summary>
    public const int IsDirectoryFieldNumber = 3;
    private bool isDirectory_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsDirectory {
      get { return isDirectory_; }
      set {
        isDirectory_ = value;
      }
    }

    /// <summary>Field number for the "is_trash" field.</summary>
    public const int IsTrashFieldNumber = 4;
    private bool isTrash_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsTrash {
      get { return isTrash_; }
      set {
        isTrash_ = value;
      }
    }

    /// <summary>Field number for the "progress" field.</summary>
    public const int ProgressFieldNumber = 5;
    private double progress_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public double Progress {
      get { return progress_; }
      set {
        progress_ = value;
      }
    }

    /// <summary>Field number for the "total_bytes" field.</summary>
    public const int TotalBytesFieldNumber = 6;
    private ulong totalBytes_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ulong TotalBytes {
      get { return totalBytes_; }
      set {
        totalBytes_ = value;
      }
    }

    /// <summary>Field number for the "completed_bytes" field.</summary>
    public const int CompletedBytesFieldNumber = 7;
    private ulong completedBytes_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ulong CompletedBytes {
      get { return completedBytes_; }
      set {
        completedBytes_ = value;
      }
    }

    /// <summary>Field number for the "error" field.</summary>
    public const int ErrorFieldNumber = 8;
    /// <summary>
    /// Null means the field is absent; assigning null clears it, so WriteTo and CalculateSize then
    /// omit it.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.Error error_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.Error Error {
      get { return error_; }
      set {
        error_ = value;
      }
    }

    /// <summary>Field number for the "validation_errors" field.</summary>
    public const int ValidationErrorsFieldNumber = 9;
    private global::Zenlavo.AsyncApi.Messages.DetailedHighlightedString validationErrors_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.DetailedHighlightedString ValidationErrors {
      get { return validationErrors_; }
      set {
        validationErrors_ = value;
      }
    }

    /// <summary>Field number for the "final_rel_path" field.</summary>
    public const int FinalRelPathFieldNumber = 10;
    private string finalRelPath_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string FinalRelPath {
      get { return finalRelPath_; }
      set {
        // Same null rule as RelPath, so FinalRelPath.Length can be read without a null check
        // elsewhere.
        finalRelPath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "target_tresor_id" field.</summary>
    public const int TargetTresorIdFieldNumber = 11;
    private ulong targetTresorId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ulong TargetTresorId {
      get { return targetTresorId_; }
      set {
        targetTresorId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      // The as cast turns any object of another type into null, which the typed overload answers
      // with false.
      return Equals(other as TransferState);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(TransferState other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Type != other.Type) return false;
      if (RelPath != other.RelPath) return false;
      if (IsDirectory != other.IsDirectory) return false;
      if (IsTrash != other.IsTrash) return false;
      // The bitwise comparer is used instead of ==, so two NaN values with the same bits count as
      // equal, while 0.0 and -0.0 count as different.
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(Progress, other.Progress)) return false;
      if (TotalBytes != other.TotalBytes) return false;
      if (CompletedBytes != other.CompletedBytes) return false;
      // object.Equals handles null on either side and otherwise defers to the sub-message's own
      // Equals, so two absent errors are equal.
      if (!object.Equals(Error, other.Error)) return false;
      if (!object.Equals(ValidationErrors, other.ValidationErrors)) return false;
      if (FinalRelPath != other.FinalRelPath) return false;
      if (TargetTresorId != other.TargetTresorId) return false;
      // Unknown fields take part in equality, so two messages that differ only in unrecognised
      // data are unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      // Starts at 1 and XORs in each field that is not at its default. Default fields add nothing,
      // so messages that Equals treats as equal also hash equally.
      int hash = 1;
      if (Type != global::Zenlavo.AsyncApi.Messages.TransferState.Types.Type.Unspecified) hash ^= Type.GetHashCode();
      if (RelPath.Length != 0) hash ^= RelPath.GetHashCode();
      if (IsDirectory != false) hash ^= IsDirectory.GetHashCode();
      if (IsTrash != false) hash ^= IsTrash.GetHashCode();
      if (Progress != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(Progress);
      if (TotalBytes != 0UL) hash ^= TotalBytes.GetHashCode();
      if (CompletedBytes != 0UL) hash ^= CompletedBytes.GetHashCode();
      if (error_ != null) hash ^= Error.GetHashCode();
      if (validationErrors_ != null) hash ^= ValidationErrors.GetHashCode();
      if (FinalRelPath.Length != 0) hash ^= FinalRelPath.GetHashCode();
      if (TargetTresorId != 0UL) hash ^= TargetTresorId.GetHashCode();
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
      // Each raw tag is the field number shifted left three bits plus the wire type. Type (field
      // 1, varint) gives 1<<3|0 = 8, Progress (field 5, fixed64) gives 5<<3|1 = 41, and Error
      // (field 8, length-delimited) gives 8<<3|2 = 66.
      if (Type != global::Zenlavo.AsyncApi.Messages.TransferState.Types.Type.Unspecified) {
        output.WriteRawTag(8);
        output.WriteEnum((int) Type);
      }
      if (RelPath.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(RelPath);
      }
      if (IsDirectory != false) {
        output.WriteRawTag(24);
        output.WriteBool(IsDirectory);
      }
      if (IsTrash != false) {
        output.WriteRawTag(32);
        output.WriteBool(IsTrash);
      }
      if (Progress != 0D) {
        output.WriteRawTag(41);
        output.WriteDouble(Progress);
      }
      if (TotalBytes != 0UL) {
        output.WriteRawTag(48);
        output.WriteUInt64(TotalBytes);
      }
      if (CompletedBytes != 0UL) {
        output.WriteRawTag(56);
        output.WriteUInt64(CompletedBytes);
      }
      if (error_ != null) {
        output.WriteRawTag(66);
        output.WriteMessage(Error);
      }
      if (validationErrors_ != null) {
        output.WriteRawTag(74);
        output.WriteMessage(ValidationErrors);
      }
      if (FinalRelPath.Length != 0) {
        output.WriteRawTag(82);
        output.WriteString(FinalRelPath);
      }
      if (TargetTresorId != 0UL) {
        output.WriteRawTag(88);
        output.WriteUInt64(TargetTresorId);
      }
      // Unrecognised data is written last, after every known field, in the form in which it was
      // read.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      // Every leading 1 is the tag byte, because all tags here are below 128 and fit in one varint
      // byte. The conditions must mirror WriteTo exactly, or the length prefix written for this
      // message when it is nested would not match its bytes.
      int size = 0;
      if (Type != global::Zenlavo.AsyncApi.Messages.TransferState.Types.Type.Unspecified) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Type);
      }
      if (RelPath.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(RelPath);
      }
      if (IsDirectory != false) {
        // A bool is written as one varint byte, so the tag and value together take two bytes.
        size += 1 + 1;
      }
      if (IsTrash != false) {
        size += 1 + 1;
      }
      if (Progress != 0D) {
        // A double is always a fixed eight bytes on the wire, whatever its value.
        size += 1 + 8;
      }
      if (TotalBytes != 0UL) {
        // A varint holds seven bits per byte, so a TotalBytes of 300 needs two bytes and this
        // field adds 1 + 2 = 3.
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(TotalBytes);
      }
      if (CompletedBytes != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(CompletedBytes);
      }
      if (error_ != null) {
        // ComputeMessageSize covers both the nested message's bytes and its length prefix.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Error);
      }
      if (validationErrors_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ValidationErrors);
      }
      if (FinalRelPath.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(FinalRelPath);
      }
      if (TargetTresorId != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(TargetTresorId);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(TransferState other) {
      // Merging from null changes nothing.
      if (other == null) {
        return;
      }
      // Only non-default values overwrite, so a merge can never reset a field to its default. For
      // example, merging a message whose Progress is 0 leaves an existing Progress of 0.5 as it
      // is.
      if (other.Type != global::Zenlavo.AsyncApi.Messages.TransferState.Types.Type.Unspecified) {
        Type = other.Type;
      }
      if (other.RelPath.Length != 0) {
        RelPath = other.RelPath;
      }
      if (other.IsDirectory != false) {
        IsDirectory = other.IsDirectory;
      }
      if (other.IsTrash != false) {
        IsTrash = other.IsTrash;
      }
      if (other.Progress != 0D) {
        Progress = other.Progress;
      }
      if (other.TotalBytes != 0UL) {
        TotalBytes = other.TotalBytes;
      }
      if (other.CompletedBytes != 0UL) {
        CompletedBytes = other.CompletedBytes;
      }
      // A present sub-message is merged field by field into the existing one, which is first
      // created empty if missing, rather than replacing it.
      if (other.error_ != null) {
        if (error_ == null) {
          Error = new global::Zenlavo.AsyncApi.Messages.Error();
        }
        Error.MergeFrom(other.Error);
      }
      if (other.validationErrors_ != null) {
        if (validationErrors_ == null) {
          ValidationErrors = new global::Zenlavo.AsyncApi.Messages.DetailedHighlightedString();
        }
        ValidationErrors.MergeFrom(other.ValidationErrors);
      }
      if (other.FinalRelPath.Length != 0) {
        FinalRelPath = other.FinalRelPath;
      }
      if (other.TargetTresorId != 0UL) {
        TargetTresorId = other.TargetTresorId;
      }
      // Unknown fields from both messages are combined instead of one set replacing the other.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Reading stops when ReadTag returns 0, which marks the end of the input or of the current
      // length-limited region when this message is nested.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag without a case, including a known field sent with a different wire type, is
            // kept as unknown data rather than dropped.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            // The cast keeps the raw number even when it matches no declared Type value, so
            // callers may meet values outside the enum.
            type_ = (global::Zenlavo.AsyncApi.Messages.TransferState.Types.Type) input.ReadEnum();
            break;
          }
          case 18: {
            // A field repeated in the input is simply assigned again, so for scalars and strings
            // the last occurrence wins.
            RelPath = input.ReadString();
            break;
          }
          case 24: {
            IsDirectory = input.ReadBool();
            break;
          }
          case 32: {
            IsTrash = input.ReadBool();
            break;
          }
          case 41: {
            Progress = input.ReadDouble();
            break;
          }
          case 48: {
            TotalBytes = input.ReadUInt64();
            break;
          }
          case 56: {
            CompletedBytes = input.ReadUInt64();
            break;
          }
          case 66: {
            // An Error that is already present is read into rather than replaced, so repeated
            // occurrences in the input merge together.
            if (error_ == null) {
              Error = new global::Zenlavo.AsyncApi.Messages.Error();
            }
            input.ReadMessage(Error);
            break;
          }
          case 74: {
            // As with Error, an existing ValidationErrors is reused so that repeated occurrences
            // merge into one.
            if (validationErrors_ == null) {
              ValidationErrors = new global::Zenlavo.AsyncApi.Messages.DetailedHighlightedString();
            }
            input.ReadMessage(ValidationErrors);
            break;
          }
          case 82: {
            FinalRelPath = input.ReadString();
            break;
          }
          case 88: {
            TargetTresorId = input.ReadUInt64();
            break;
          }
        }
      }
    }

  }

  #endregion
}
