#pragma warning disable 1591, 0612
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Garrimex.Asyncapi.Messages {

  /// <summary>
  /// Holds one string and three enum fields. The two collision enums are declared under Move and
  /// the DRM enum under DownloadFile, so any change to those enums changes what this message can
  /// carry and how it is compared and written.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class DownloadTresor : pb::IMessage<DownloadTresor> {
    /// <summary>
    /// Shared by all callers. The factory lambda gives each parse a fresh, empty DownloadTresor, so
    /// two parsed results never share field storage.
    /// </summary>
    private static readonly pb::MessageParser<DownloadTresor> _parser = new pb::MessageParser<DownloadTresor>(() => new DownloadTresor());
    public const int TargetPathFieldNumber = 1;
    /// <summary>
    /// Starts as an empty string and the setter rejects null, so the many TargetPath.Length checks
    /// below never run on null.
    /// </summary>
    private string targetPath_ = "";

    public const int DirectoryCollisionHandlingFieldNumber = 2;
    /// <summary>
    /// Starts at the enum's default value. WriteTo, CalculateSize, MergeFrom and GetHashCode all
    /// treat DCH_AUTO_RENAME as the value to skip.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.Move.Types.DirectoryCollisionHandling directoryCollisionHandling_ = default(global::Garrimex.Asyncapi.Messages.Move.Types.DirectoryCollisionHandling);

    public const int FileCollisionHandlingFieldNumber = 3;
    private global::Garrimex.Asyncapi.Messages.Move.Types.FileCollisionHandling fileCollisionHandling_ = default(global::Garrimex.Asyncapi.Messages.Move.Types.FileCollisionHandling);

    public const int DrmHandlingFieldNumber = 4;
    private global::Garrimex.Asyncapi.Messages.DownloadFile.Types.DrmHandling drmHandling_ = default(global::Garrimex.Asyncapi.Messages.DownloadFile.Types.DrmHandling);

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<DownloadTresor> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Index 174 in the shared file descriptor's message list must match this message's position
      // in the schema. The next two classes use 175 and 176.
      get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[174]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public DownloadTresor() {
    }

    /// <summary>
    /// All four fields are strings or enums, and C# strings are immutable, so assigning them
    /// directly gives a copy that later changes to either instance cannot affect.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public DownloadTresor(DownloadTresor other) : this() {
      targetPath_ = other.targetPath_;
      directoryCollisionHandling_ = other.directoryCollisionHandling_;
      fileCollisionHandling_ = other.fileCollisionHandling_;
      drmHandling_ = other.drmHandling_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public DownloadTresor Clone() {
      return new DownloadTresor(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string TargetPath {
      get { return targetPath_; }
      set {
        // CheckNotNull throws an ArgumentNullException for null, which keeps the non-null
        // invariant that the Length checks rely on.
        targetPath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.Move.Types.DirectoryCollisionHandling DirectoryCollisionHandling {
      get { return directoryCollisionHandling_; }
      set {
        directoryCollisionHandling_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.Move.Types.FileCollisionHandling FileCollisionHandling {
      get { return fileCollisionHandling_; }
      set {
        fileCollisionHandling_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.DownloadFile.Types.DrmHandling DrmHandling {
      get { return drmHandling_; }
      set {
        drmHandling_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as DownloadTresor);
    }

    /// <summary>
    /// Returns false for null and true for the same reference. Otherwise it compares every field,
    /// so instances built separately with equal values are equal.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(DownloadTresor other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // String inequality in C# compares characters ordinally, not references, so two separately
      // built equal paths match.
      if (TargetPath != other.TargetPath) return false;
      if (DirectoryCollisionHandling != other.DirectoryCollisionHandling) return false;
      if (FileCollisionHandling != other.FileCollisionHandling) return false;
      if (DrmHandling != other.DrmHandling) return false;
      return true;
    }

    /// <summary>
    /// Starts at 1 and XORs in the hash of each field that is not at its skipped value. A field at
    /// its skipped value adds nothing, which matches WriteTo omitting that same field.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      if (TargetPath.Length != 0) hash ^= TargetPath.GetHashCode();
      if (DirectoryCollisionHandling != global::Garrimex.Asyncapi.Messages.Move.Types.DirectoryCollisionHandling.DCH_AUTO_RENAME) hash ^= DirectoryCollisionHandling.GetHashCode();
      if (FileCollisionHandling != global::Garrimex.Asyncapi.Messages.Move.Types.FileCollisionHandling.FCH_AUTO_RENAME) hash ^= FileCollisionHandling.GetHashCode();
      if (DrmHandling != global::Garrimex.Asyncapi.Messages.DownloadFile.Types.DrmHandling.DH_ERROR) hash ^= DrmHandling.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes fields in number order, each preceded by a one-byte tag equal to field number times 8
    /// plus wire type. For example, 10 is field 1 with wire type 2 (length-delimited string), and
    /// 16 is field 2 with wire type 0 (varint).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      if (TargetPath.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(TargetPath);
      }
      // With DCH_AUTO_RENAME nothing is written for field 2. A reader that never sees tag 16 keeps
      // whatever value its field already held.
      if (DirectoryCollisionHandling != global::Garrimex.Asyncapi.Messages.Move.Types.DirectoryCollisionHandling.DCH_AUTO_RENAME) {
        output.WriteRawTag(16);
        output.WriteEnum((int) DirectoryCollisionHandling);
      }
      if (FileCollisionHandling != global::Garrimex.Asyncapi.Messages.Move.Types.FileCollisionHandling.FCH_AUTO_RENAME) {
        output.WriteRawTag(24);
        output.WriteEnum((int) FileCollisionHandling);
      }
      // Tag 32 is field 4 as a varint. DH_ERROR is the value left off the wire for this field.
      if (DrmHandling != global::Garrimex.Asyncapi.Messages.DownloadFile.Types.DrmHandling.DH_ERROR) {
        output.WriteRawTag(32);
        output.WriteEnum((int) DrmHandling);
      }
    }

    /// <summary>
    /// Must give exactly the byte count that WriteTo emits. Each tag costs 1 byte because every tag
    /// here is below 128. For example, TargetPath "abc" with the three enums at their skipped
    /// values gives 1 + (1 length byte + 3 UTF-8 bytes) = 5.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (TargetPath.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(TargetPath);
      }
      if (DirectoryCollisionHandling != global::Garrimex.Asyncapi.Messages.Move.Types.DirectoryCollisionHandling.DCH_AUTO_RENAME) {
        // ComputeEnumSize gives the varint length of the enum's integer value, so a small positive
        // value costs 1 byte plus the 1-byte tag.
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) DirectoryCollisionHandling);
      }
      if (FileCollisionHandling != global::Garrimex.Asyncapi.Messages.Move.Types.FileCollisionHandling.FCH_AUTO_RENAME) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) FileCollisionHandling);
      }
      if (DrmHandling != global::Garrimex.Asyncapi.Messages.DownloadFile.Types.DrmHandling.DH_ERROR) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) DrmHandling);
      }
      return size;
    }

    /// <summary>
    /// A null argument leaves this instance unchanged. Only non-default values from other
    /// overwrite, so merging can never reset a field back to empty or to its skipped enum value.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(DownloadTresor other) {
      if (other == null) {
        return;
      }
      if (other.TargetPath.Length != 0) {
        TargetPath = other.TargetPath;
      }
      if (other.DirectoryCollisionHandling != global::Garrimex.Asyncapi.Messages.Move.Types.DirectoryCollisionHandling.DCH_AUTO_RENAME) {
        DirectoryCollisionHandling = other.DirectoryCollisionHandling;
      }
      if (other.FileCollisionHandling != global::Garrimex.Asyncapi.Messages.Move.Types.FileCollisionHandling.FCH_AUTO_RENAME) {
        FileCollisionHandling = other.FileCollisionHandling;
      }
      if (other.DrmHandling != global::Garrimex.Asyncapi.Messages.DownloadFile.Types.DrmHandling.DH_ERROR) {
        DrmHandling = other.DrmHandling;
      }
    }

    /// <summary>
    /// Reads tags until ReadTag returns 0 at the end of the input or of the current length limit.
    /// If a tag repeats, the later value overwrites the earlier one.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Tags not listed here, including a known field number arriving with a different wire
            // type, are skipped and dropped rather than kept on the instance.
            input.SkipLastField();
            break;
          case 10: {
            // Goes through the property setter. ReadString returns a string and not null, so the
            // check there passes.
            TargetPath = input.ReadString();
            break;
          }
          case 16: {
            // The cast accepts any integer read from the stream, including numbers with no named
            // enum member. It assigns the backing field directly.
            directoryCollisionHandling_ = (global::Garrimex.Asyncapi.Messages.Move.Types.DirectoryCollisionHandling) input.ReadEnum();
            break;
          }
          case 24: {
            fileCollisionHandling_ = (global::Garrimex.Asyncapi.Messages.Move.Types.FileCollisionHandling) input.ReadEnum();
            break;
          }
          case 32: {
            drmHandling_ = (global::Garrimex.Asyncapi.Messages.DownloadFile.Types.DrmHandling) input.ReadEnum();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Embeds three sub-messages, each of which may be null independently. A null field is simply
  /// absent on the wire, and no rule here links the three.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class DownloadTresorResult : pb::IMessage<DownloadTresorResult> {
    /// <summary>
    /// Each parse starts from an instance whose three sub-message fields are null.
    /// </summary>
    private static readonly pb::MessageParser<DownloadTresorResult> _parser = new pb::MessageParser<DownloadTresorResult>(() => new DownloadTresorResult());
    public const int QueryFieldNumber = 1;
    private global::Garrimex.Asyncapi.Messages.DownloadTresor query_;

    public const int ErrorFieldNumber = 2;
    private global::Garrimex.Asyncapi.Messages.Error error_;

    public const int ResultFieldNumber = 3;
    private global::Garrimex.Asyncapi.Messages.GroupId result_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<DownloadTresorResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Index 175 in the same message list that DownloadTresor indexes at 174.
      get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[175]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public DownloadTresorResult() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public DownloadTresorResult(DownloadTresorResult other) : this() {
      // Clones each non-null sub-message, so the copy and the original do not share nested
      // objects. A null field stays null.
      Query = other.query_ != null ? other.Query.Clone() : null;
      Error = other.error_ != null ? other.Error.Clone() : null;
      Result = other.result_ != null ? other.Result.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public DownloadTresorResult Clone() {
      return new DownloadTresorResult(this);
    }

    /// <summary>
    /// The setter stores the reference as given and accepts null. Changes the caller later makes to
    /// that object show through this property.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.DownloadTresor Query {
      get { return query_; }
      set {
        query_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.Error Error {
      get { return error_; }
      set {
        error_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.GroupId Result {
      get { return result_; }
      set {
        result_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as DownloadTresorResult);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(DownloadTresorResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and one null as unequal. Otherwise it calls the
      // sub-message's own Equals, so the comparison goes field by field down the tree.
      if (!object.Equals(Query, other.Query)) return false;
      if (!object.Equals(Error, other.Error)) return false;
      if (!object.Equals(Result, other.Result)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // Tests the backing field for null before hashing. A missing sub-message leaves the hash
      // unchanged.
      if (query_ != null) hash ^= Query.GetHashCode();
      if (error_ != null) hash ^= Error.GetHashCode();
      if (result_ != null) hash ^= Result.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tag 10 is field 1, length-delimited. WriteMessage writes the nested message's size as a
      // varint and then its bytes.
      if (query_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(Query);
      }
      if (error_ != null) {
        // Tag 18 is field 2, length-delimited. It is written even when the Error object has every
        // field at its default, giving a tag plus a zero length.
        output.WriteRawTag(18);
        output.WriteMessage(Error);
      }
      if (result_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(Result);
      }
    }

    /// <summary>
    /// Each present sub-message costs its tag byte plus ComputeMessageSize, which counts the length
    /// prefix and the nested CalculateSize. For example, a Query whose TargetPath is "abc" is 5
    /// bytes nested, plus 1 for the prefix and 1 for the tag, giving 7.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (query_ != null) {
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

    /// <summary>
    /// When other has a sub-message and this one does not, an empty one is created first and then
    /// merged into. Values already present here survive except where other holds non-default
    /// values.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(DownloadTresorResult other) {
      if (other == null) {
        return;
      }
      if (other.query_ != null) {
        if (query_ == null) {
          query_ = new global::Garrimex.Asyncapi.Messages.DownloadTresor();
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          // If tag 10 appears more than once in one stream, the later occurrences merge into the
          // same query_ instead of replacing it. The creation step runs only on the first
          // occurrence.
          case 10: {
            if (query_ == null) {
              query_ = new global::Garrimex.Asyncapi.Messages.DownloadTresor();
            }
            // ReadMessage reads the length prefix and then fills query_ from that many bytes, so
            // the nested parse cannot run past its own field.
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

  /// <summary>
  /// Holds a directory path, a list of Item entries, the two collision enums shared with Move, and
  /// a bool flag. It uses the same write, size and merge pattern as DownloadTresor, plus a repeated
  /// field.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class Upload : pb::IMessage<Upload> {
    private static readonly pb::MessageParser<Upload> _parser = new pb::MessageParser<Upload>(() => new Upload());
    public const int TargetDirPathFieldNumber = 1;
    private string targetDirPath_ = "";

    public const int ItemFieldNumber = 2;
    /// <summary>
    /// The codec fixes tag 18 (field 2, length-delimited) and uses Item's parser. WriteTo,
    /// CalculateSize and AddEntriesFrom all use it to handle each Item as its own tagged entry.
    /// </summary>
    private static readonly pb::FieldCodec<global::Garrimex.Asyncapi.Messages.Upload.Types.Item> _repeated_item_codec
        = pb::FieldCodec.ForMessage(18, global::Garrimex.Asyncapi.Messages.Upload.Types.Item.Parser);
    /// <summary>
    /// Read-only and never null. The Item property has no setter, so callers can change the list's
    /// contents but never replace the list.
    /// </summary>
    private readonly pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.Upload.Types.Item> item_ = new pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.Upload.Types.Item>();

    public const int DirectoryCollisionHandlingFieldNumber = 3;
    private global::Garrimex.Asyncapi.Messages.Move.Types.DirectoryCollisionHandling directoryCollisionHandling_ = default(global::Garrimex.Asyncapi.Messages.Move.Types.DirectoryCollisionHandling);

    public const int FileCollisionHandlingFieldNumber = 4;
    private global::Garrimex.Asyncapi.Messages.Move.Types.FileCollisionHandling fileCollisionHandling_ = default(global::Garrimex.Asyncapi.Messages.Move.Types.FileCollisionHandling);

    public const int IgnoreSameFileStatsFieldNumber = 5;
    private bool ignoreSameFileStats_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<Upload> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Index 176 in the shared message list, following DownloadTresorResult.
      get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[176]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public Upload() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public Upload(Upload other) : this() {
      targetDirPath_ = other.targetDirPath_;
      // The RepeatedField clone gives the copy its own list. Item is a protobuf message and
      // therefore deep-cloneable, so each element is cloned as well.
      item_ = other.item_.Clone();
      directoryCollisionHandling_ = other.directoryCollisionHandling_;
      fileCollisionHandling_ = other.fileCollisionHandling_;
      ignoreSameFileStats_ = other.ignoreSameFileStats_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public Upload Clone() {
      return new Upload(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string TargetDirPath {
      get { return targetDirPath_; }
      set {
        targetDirPath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// To change the items, callers use Add, Remove or Clear on this list, because the property
    /// cannot be assigned.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.Upload.Types.Item> Item {
      get { return item_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.Move.Types.DirectoryCollisionHandling DirectoryCollisionHandling {
      get { return directoryCollisionHandling_; }
      set {
        directoryCollisionHandling_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.Move.Types.FileCollisionHandling FileCollisionHandling {
      get { return fileCollisionHandling_; }
      set {
        fileCollisionHandling_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IgnoreSameFileStats {
      get { return ignoreSameFileStats_; }
      set {
        ignoreSameFileStats_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as Upload);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(Upload other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (TargetDirPath != other.TargetDirPath) return false;
      // RepeatedField equality needs the same count and pairwise-equal items in the same order, so
      // a reordered list is unequal.
      if(!item_.Equals(other.item_)) return false;
      if (DirectoryCollisionHandling != other.DirectoryCollisionHandling) return false;
      if (FileCollisionHandling != other.FileCollisionHandling) return false;
      if (IgnoreSameFileStats != other.IgnoreSameFileStats) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      if (TargetDirPath.Length != 0) hash ^= TargetDirPath.GetHashCode();
      // The list's hash is always mixed in, even when the list is empty, unlike the scalar fields,
      // which are skipped at their defaults.
      hash ^= item_.GetHashCode();
      if (DirectoryCollisionHandling != global::Garrimex.Asyncapi.Messages.Move.Types.DirectoryCollisionHandling.DCH_AUTO_RENAME) hash ^= DirectoryCollisionHandling.GetHashCode();
      if (FileCollisionHandling != global::Garrimex.Asyncapi.Messages.Move.Types.FileCollisionHandling.FCH_AUTO_RENAME) hash ^= FileCollisionHandling.GetHashCode();
      // The flag adds to the hash only when it is true.
      if (IgnoreSameFileStats != false) hash ^= IgnoreSameFileStats.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      if (TargetDirPath.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(TargetDirPath);
      }
      // Writes nothing for an empty list. Otherwise each Item becomes tag 18, a length varint and
      // the Item's bytes, in list order.
      item_.WriteTo(output, _repeated_item_codec);
      if (DirectoryCollisionHandling != global::Garrimex.Asyncapi.Messages.Move.Types.DirectoryCollisionHandling.DCH_AUTO_RENAME) {
        output.WriteRawTag(24);
        output.WriteEnum((int) DirectoryCollisionHandling);
      }
      if (FileCollisionHandling != global::Garrimex.Asyncapi.Messages.Move.Types.FileCollisionHandling.FCH_AUTO_RENAME) {
        output.WriteRawTag(32);
        output.WriteEnum((int) FileCollisionHandling);
      }
      if (IgnoreSameFileStats != false) {
        output.WriteRawTag(40);
        output.WriteBool(IgnoreSameFileStats);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (TargetDirPath.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(TargetDirPath);
      }
      // Sums the tag byte, length prefix and size of each item. For example, one Item with
      // SourcePath "ab" and an empty TargetName is 4 bytes nested, plus 1 for the prefix and 1 for
      // the tag, giving 6.
      size += item_.CalculateSize(_repeated_item_codec);
      if (DirectoryCollisionHandling != global::Garrimex.Asyncapi.Messages.Move.Types.DirectoryCollisionHandling.DCH_AUTO_RENAME) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) DirectoryCollisionHandling);
      }
      if (FileCollisionHandling != global::Garrimex.Asyncapi.Messages.Move.Types.FileCollisionHandling.FCH_AUTO_RENAME) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) FileCollisionHandling);
      }
      if (IgnoreSameFileStats != false) {
        // One tag byte plus one byte for the varint-encoded true value.
        size += 1 + 1;
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(Upload other) {
      if (other == null) {
        return;
      }
      if (other.TargetDirPath.Length != 0) {
        TargetDirPath = other.TargetDirPath;
      }
      // Appends other's items after the existing ones instead of replacing them. Merging the same
      // source twice leaves each of its items in the list twice.
      item_.Add(other.item_);
      if (other.DirectoryCollisionHandling != global::Garrimex.Asyncapi.Messages.Move.Types.DirectoryCollisionHandling.DCH_AUTO_RENAME) {
        DirectoryCollisionHandling = other.DirectoryCollisionHandling;
      }
      if (other.FileCollisionHandling != global::Garrimex.Asyncapi.Messages.Move.Types.FileCollisionHandling.FCH_AUTO_RENAME) {
        FileCollisionHandling = other.FileCollisionHandling;
      }
      // Only a true value is copied, so merging never clears a flag that is already set here.
      if (other.IgnoreSameFileStats != false) {
        IgnoreSameFileStats = other.IgnoreSameFileStats;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            TargetDirPath = input.ReadString();
            break;
          }
          case 18: {
            // Appends one Item for each tag 18 occurrence. Items arriving in separate parts of the
            // stream all end up in order in the same list.
            item_.AddEntriesFrom(input, _repeated_item_codec);
            break;
          }
          case 24: {
            directoryCollisionHandling_ = (global::Garrimex.Asyncapi.Messages.Move.Types.DirectoryCollisionHandling) input.ReadEnum();
            break;
          }
          case 32: {
            fileCollisionHandling_ = (global::Garrimex.Asyncapi.Messages.Move.Types.FileCollisionHandling) input.ReadEnum();
            break;
          }
          case 40: {
            // Tag 40 is field 5 as a varint, read as a bool.
            IgnoreSameFileStats = input.ReadBool();
            break;
          }
        }
      }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the Upload message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      /// <summary>
      /// Holds a source path and a target name. Both are non-null strings that start empty, and
      /// each is written only when non-empty.
      /// </summary>
      public sealed class Item : pb::IMessage<Item> {
        private static readonly pb::MessageParser<Item> _parser = new pb::MessageParser<Item>(() => new Item());
        public const int SourcePathFieldNumber = 1;
        private string sourcePath_ = "";

        public const int TargetNameFieldNumber = 2;
        private string targetName_ = "";

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pb::MessageParser<Item> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pbr::MessageDescriptor Descriptor {
          // Looked up among Upload's nested types at index 0, not in the top-level message list
          // used by the outer classes.
          get { return global::Garrimex.Asyncapi.Messages.Upload.Descriptor.NestedTypes[0]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public Item() {
        }

        /// <summary>
        /// Both fields are immutable strings, so copying the references gives an independent Item.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public Item(Item other) : this() {
          sourcePath_ = other.sourcePath_;
          targetName_ = other.targetName_;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public Item Clone() {
          return new Item(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string SourcePath {
          get { return sourcePath_; }
          set {
            sourcePath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string TargetName {
          get { return targetName_; }
          set {
            targetName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override bool Equals(object other) {
          return Equals(other as Item);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool Equals(Item other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          if (SourcePath != other.SourcePath) return false;
          if (TargetName != other.TargetName) return false;
          return true;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetHashCode() {
          int hash = 1;
          // Empty strings add nothing, so an Item with both fields empty hashes to 1.
          if (SourcePath.Length != 0) hash ^= SourcePath.GetHashCode();
          if (TargetName.Length != 0) hash ^= TargetName.GetHashCode();
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void WriteTo(pb::CodedOutputStream output) {
          // Tag 10 is field 1 and tag 18 is field 2, both length-delimited strings. These tags are
          // local to Item and do not clash with Upload's own tag 18.
          if (SourcePath.Length != 0) {
            output.WriteRawTag(10);
            output.WriteString(SourcePath);
          }
          if (TargetName.Length != 0) {
            output.WriteRawTag(18);
            output.WriteString(TargetName);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int CalculateSize() {
          int size = 0;
          if (SourcePath.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(SourcePath);
          }
          if (TargetName.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(TargetName);
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(Item other) {
          if (other == null) {
            return;
          }
          // An empty string in other does not overwrite, so merging cannot clear SourcePath or
          // TargetName.
          if (other.SourcePath.Length != 0) {
            SourcePath = other.SourcePath;
          }
          if (other.TargetName.Length != 0) {
            TargetName = other.TargetName;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
              default:
                input.SkipLastField();
                break;
              case 10: {
                // Both cases use the property setters. A later occurrence of the same tag replaces
                // the earlier string.
                SourcePath = input.ReadString();
                break;
              }
              case 18: {
                TargetName = input.ReadString();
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
