/*
 * Two message classes for the Google.Protobuf runtime. DownloadFile is a request with a relative
 * path, a trash flag, a target path, a version number, a DRM handling mode and a file id.
 * DownloadFileResult pairs a DownloadFile query with an optional Error and an optional GroupId.
 * Each class writes itself with WriteTo, reports its encoded length with CalculateSize and fills
 * itself with MergeFrom(CodedInputStream). A field holding its default (empty string, false, zero,
 * KeepDrm or a null sub-message) is left off the wire, so CalculateSize and WriteTo must apply the
 * same tests. Parsing always starts from a fresh instance made by the static Parser.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Garrimex.Asyncapi.Messages {

  /// <summary>
  /// DownloadFile
  /// </summary>
  ///
  /// @param RelPath The relative path of the file to be downloaded
  /// @param IsTrash If true, the file specified by RelPath is looked up in the "deleted items" of the user, instead of the normal file tree.
  /// @param TargetPath The global file system path to which the file will be saved. Should be a writable location.
  /// @param FileVersion If non zero, specifies the version of the file to be downloaded. If zero, download the latest version.
  public sealed class DownloadFile : pb::IMessage<DownloadFile> {
    /// <summary>
    /// The parser is static and shared by all callers; its factory lambda makes a new empty
    /// DownloadFile for every parse, so parsing never reuses an existing instance.
    /// </summary>
    private static readonly pb::MessageParser<DownloadFile> _parser = new pb::MessageParser<DownloadFile>(() => new DownloadFile());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<DownloadFile> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 170 selects this type's entry in the descriptor list held by MessagesReflection. It
      // must stay aligned with that list, or reflection and ToString will describe a different
      // message.
      get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[170]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // The explicit interface member returns the same static descriptor, so code holding only an
      // IMessage sees the same metadata.
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DownloadFile() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DownloadFile(DownloadFile other) : this() {
      // Strings are immutable and the other fields are value types, so copying the fields directly
      // leaves the copy with no mutable state shared with the source.
      relPath_ = other.relPath_;
      isTrash_ = other.isTrash_;
      targetPath_ = other.targetPath_;
      fileVersion_ = other.fileVersion_;
      drmHandling_ = other.drmHandling_;
      fileId_ = other.fileId_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DownloadFile Clone() {
      return new DownloadFile(this);
    }

    /// <summary>Field number for the "RelPath" field.</summary>
    public const int RelPathFieldNumber = 1;
    /// <summary>
    /// The field starts as an empty string and the setter throws on null through CheckNotNull. The
    /// getter therefore never returns null, which WriteTo, CalculateSize and GetHashCode rely on
    /// when they read Length.
    /// </summary>
    private string relPath_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string RelPath {
      get { return relPath_; }
      set {
        relPath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "IsTrash" field.</summary>
    public const int IsTrashFieldNumber = 2;
    private bool isTrash_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsTrash {
      get { return isTrash_; }
      set {
        isTrash_ = value;
      }
    }

    /// <summary>Field number for the "TargetPath" field.</summary>
    public const int TargetPathFieldNumber = 3;
    private string targetPath_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string TargetPath {
      get { return targetPath_; }
      set {
        targetPath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "FileVersion" field.</summary>
    public const int FileVersionFieldNumber = 4;
    /// <summary>
    /// Zero is the default and is never written, so a receiver cannot tell an explicit zero from an
    /// unset version.
    /// </summary>
    private ulong fileVersion_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong FileVersion {
      get { return fileVersion_; }
      set {
        fileVersion_ = value;
      }
    }

    /// <summary>Field number for the "DrmHandling" field.</summary>
    public const int DrmHandlingFieldNumber = 5;
    /// <summary>
    /// KeepDrm has value 0 and counts as the unset value: every check below compares against
    /// KeepDrm to decide whether the field is written, hashed or merged.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.DownloadFile.Types.DrmHandling drmHandling_ = global::Garrimex.Asyncapi.Messages.DownloadFile.Types.DrmHandling.KeepDrm;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.DownloadFile.Types.DrmHandling DrmHandling {
      get { return drmHandling_; }
      set {
        drmHandling_ = value;
      }
    }

    /// <summary>Field number for the "FileId" field.</summary>
    public const int FileIdFieldNumber = 6;
    private string fileId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string FileId {
      get { return fileId_; }
      set {
        fileId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as DownloadFile);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(DownloadFile other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Fields are compared by value; string != is an ordinal comparison, so paths that differ
      // only in case are unequal.
      if (RelPath != other.RelPath) return false;
      if (IsTrash != other.IsTrash) return false;
      if (TargetPath != other.TargetPath) return false;
      if (FileVersion != other.FileVersion) return false;
      if (DrmHandling != other.DrmHandling) return false;
      if (FileId != other.FileId) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // The hash starts at 1 and XORs in only fields that differ from their defaults. Because
      // equal messages have identical fields, they produce identical hashes.
      int hash = 1;
      if (RelPath.Length != 0) hash ^= RelPath.GetHashCode();
      if (IsTrash != false) hash ^= IsTrash.GetHashCode();
      if (TargetPath.Length != 0) hash ^= TargetPath.GetHashCode();
      if (FileVersion != 0UL) hash ^= FileVersion.GetHashCode();
      if (DrmHandling != global::Garrimex.Asyncapi.Messages.DownloadFile.Types.DrmHandling.KeepDrm) hash ^= DrmHandling.GetHashCode();
      if (FileId.Length != 0) hash ^= FileId.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // ToString renders the message through JsonFormatter's diagnostic form, which reads the
      // descriptor above.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Each tag byte is the field number shifted left three bits, ORed with the wire type: 10 =
      // 1<<3|2 (length-delimited), 16 = 2<<3|0 (varint), 26 = 3<<3|2, 32 = 4<<3|0, 40 = 5<<3|0, 50
      // = 6<<3|2. Fields are written in ascending number order.
      if (RelPath.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(RelPath);
      }
      if (IsTrash != false) {
        output.WriteRawTag(16);
        output.WriteBool(IsTrash);
      }
      if (TargetPath.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(TargetPath);
      }
      if (FileVersion != 0UL) {
        output.WriteRawTag(32);
        output.WriteUInt64(FileVersion);
      }
      if (DrmHandling != global::Garrimex.Asyncapi.Messages.DownloadFile.Types.DrmHandling.KeepDrm) {
        output.WriteRawTag(40);
        // The enum goes out as its integer value, encoded as a varint.
        output.WriteEnum((int) DrmHandling);
      }
      if (FileId.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(FileId);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Each present field costs one tag byte, since every field number is below 16, plus its
      // payload. For example, RelPath "a/b" costs 1 + (1 length byte + 3) = 5. The tests must
      // match WriteTo exactly, or the computed size will disagree with the bytes actually written.
      int size = 0;
      if (RelPath.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(RelPath);
      }
      if (IsTrash != false) {
        // One tag byte plus one varint byte for the bool.
        size += 1 + 1;
      }
      if (TargetPath.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(TargetPath);
      }
      if (FileVersion != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(FileVersion);
      }
      if (DrmHandling != global::Garrimex.Asyncapi.Messages.DownloadFile.Types.DrmHandling.KeepDrm) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) DrmHandling);
      }
      if (FileId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(FileId);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(DownloadFile other) {
      // A null argument leaves this message unchanged. Only non-default fields are copied, so
      // merging cannot reset a field: if this message has IsTrash true and other has IsTrash
      // false, IsTrash stays true.
      if (other == null) {
        return;
      }
      if (other.RelPath.Length != 0) {
        RelPath = other.RelPath;
      }
      if (other.IsTrash != false) {
        IsTrash = other.IsTrash;
      }
      if (other.TargetPath.Length != 0) {
        TargetPath = other.TargetPath;
      }
      if (other.FileVersion != 0UL) {
        FileVersion = other.FileVersion;
      }
      if (other.DrmHandling != global::Garrimex.Asyncapi.Messages.DownloadFile.Types.DrmHandling.KeepDrm) {
        DrmHandling = other.DrmHandling;
      }
      if (other.FileId.Length != 0) {
        FileId = other.FileId;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop. A scalar field that
      // appears twice keeps the last value read.
      while ((tag = input.ReadTag()) != 0) {
        switch (tag) {
          default:
            // An unrecognised tag is skipped and its data is discarded, so it is not written again
            // by WriteTo.
            input.SkipLastField();
            break;
          case 10: {
            RelPath = input.ReadString();
            break;
          }
          case 16: {
            IsTrash = input.ReadBool();
            break;
          }
          case 26: {
            TargetPath = input.ReadString();
            break;
          }
          case 32: {
            FileVersion = input.ReadUInt64();
            break;
          }
          case 40: {
            // The value is cast and stored directly in the backing field, so any integer read is
            // kept, even one matching none of the named members.
            drmHandling_ = (global::Garrimex.Asyncapi.Messages.DownloadFile.Types.DrmHandling) input.ReadEnum();
            break;
          }
          case 50: {
            FileId = input.ReadString();
            break;
          }
        }
      }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the DownloadFile message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static partial class Types {
      /// <summary>
      /// The numeric values are what travel on the wire, so changing one changes what existing
      /// encoded messages mean. OriginalName supplies the names that reflection and JSON output
      /// use.
      /// </summary>
      public enum DrmHandling {
        [pbr::OriginalName("KeepDrm")] KeepDrm = 0,
        [pbr::OriginalName("DecryptDrm")] DecryptDrm = 1,
        [pbr::OriginalName("RemoveDrm")] RemoveDrm = 2,
      }

    }
    #endregion

  }

  /// <summary>
  /// This class wraps a DownloadFile query together with an Error and a GroupId result. Each
  /// sub-message is null when absent.
  /// </summary>
  public sealed class DownloadFileResult : pb::IMessage<DownloadFileResult> {
    private static readonly pb::MessageParser<DownloadFileResult> _parser = new pb::MessageParser<DownloadFileResult>(() => new DownloadFileResult());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<DownloadFileResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[171]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DownloadFileResult() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DownloadFileResult(DownloadFileResult other) : this() {
      // Each non-null sub-message is cloned, so the copy and the source never share a mutable
      // message.
      Query = other.query_ != null ? other.Query.Clone() : null;
      Error = other.error_ != null ? other.Error.Clone() : null;
      Result = other.result_ != null ? other.Result.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DownloadFileResult Clone() {
      return new DownloadFileResult(this);
    }

    /// <summary>Field number for the "Query" field.</summary>
    public const int QueryFieldNumber = 1;
    /// <summary>
    /// Unlike the string setters, the message setters accept null, and null means the field is
    /// absent.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.DownloadFile query_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.DownloadFile Query {
      get { return query_; }
      set {
        query_ = value;
      }
    }

    /// <summary>Field number for the "Error" field.</summary>
    public const int ErrorFieldNumber = 2;
    private global::Garrimex.Asyncapi.Messages.Error error_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.Error Error {
      get { return error_; }
      set {
        error_ = value;
      }
    }

    /// <summary>Field number for the "Result" field.</summary>
    public const int ResultFieldNumber = 3;
    private global::Garrimex.Asyncapi.Messages.GroupId result_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.GroupId Result {
      get { return result_; }
      set {
        result_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as DownloadFileResult);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(DownloadFileResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals handles null on either side before calling the sub-message's own Equals.
      if (!object.Equals(Query, other.Query)) return false;
      if (!object.Equals(Error, other.Error)) return false;
      if (!object.Equals(Result, other.Result)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (query_ != null) hash ^= Query.GetHashCode();
      if (error_ != null) hash ^= Error.GetHashCode();
      if (result_ != null) hash ^= Result.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tags 10, 18 and 26 are fields 1 to 3 with the length-delimited wire type. WriteMessage
      // writes the sub-message's length followed by its bytes.
      if (query_ != null) {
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
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (query_ != null) {
        // ComputeMessageSize covers both the length prefix and the sub-message's own
        // CalculateSize.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Query);
      }
      if (error_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Error);
      }
      if (result_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Result);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(DownloadFileResult other) {
      if (other == null) {
        return;
      }
      // A missing sub-message is created empty and then merged field by field. An existing Query
      // is therefore combined with other's non-default fields rather than replaced.
      if (other.query_ != null) {
        if (query_ == null) {
          query_ = new global::Garrimex.Asyncapi.Messages.DownloadFile();
        }
        Query.MergeFrom(other.Query);
      }
      if (other.error_ != null) {
        if (error_ == null) {
          error_ = new global::Garrimex.Asyncapi.Messages.Error();
        }
        Error.MergeFrom(other.Error);
      }
      if (other.result_ != null) {
        if (result_ == null) {
          result_ = new global::Garrimex.Asyncapi.Messages.GroupId();
        }
        Result.MergeFrom(other.Result);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch (tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            // Parsing merges into an existing sub-message, so two occurrences of tag 10 combine
            // their fields instead of the last one winning.
            if (query_ == null) {
              query_ = new global::Garrimex.Asyncapi.Messages.DownloadFile();
            }
            input.ReadMessage(query_);
            break;
          }
          case 18: {
            if (error_ == null) {
              error_ = new global::Garrimex.Asyncapi.Messages.Error();
            }
            input.ReadMessage(error_);
            break;
          }
          case 26: {
            if (result_ == null) {
              result_ = new global::Garrimex.Asyncapi.Messages.GroupId();
            }
            input.ReadMessage(result_);
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
