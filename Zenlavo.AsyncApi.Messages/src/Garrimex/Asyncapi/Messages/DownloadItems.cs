/*
 * Two message classes for the Google.Protobuf runtime. DownloadItems is a request holding a parent
 * relative path, a trash flag, a repeated list of item strings, a target path, two
 * collision-handling modes taken from Move's nested enums, and a DRM mode taken from DownloadFile.
 * DownloadItemsResult pairs a DownloadItems query with an optional Error and an optional GroupId.
 * Serialization follows one pattern throughout: defaults are omitted, CalculateSize mirrors
 * WriteTo, and MergeFrom reads tags until the input ends. The item list is the only field that
 * grows on merge instead of being overwritten.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Garrimex.Asyncapi.Messages {

  /// <summary>
  /// DownloadItems
  /// </summary>
  ///
  /// @param ParentRelPath The relative path of the folder to be downloaded
  /// @param IsTrash If true, the item (folder or file) specified by ParentRelPath is looked up in the "deleted items" of the user, instead of the normal item tree.
  /// @param TargetPath The global file system path to which the folder and contents will be downloaded. Should be a writable location.
  public sealed class DownloadItems : pb::IMessage<DownloadItems> {
    /// <summary>
    /// A static, shared parser whose factory creates a new empty DownloadItems for each parse.
    /// </summary>
    private static readonly pb::MessageParser<DownloadItems> _parser = new pb::MessageParser<DownloadItems>(() => new DownloadItems());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<DownloadItems> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 172 selects this type's entry in MessagesReflection's descriptor list and must stay
      // aligned with it.
      get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[172]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DownloadItems() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DownloadItems(DownloadItems other) : this() {
      // item_.Clone() gives the copy its own list, so adding to or clearing the copy leaves the
      // source untouched. The strings inside are shared, which is harmless because they are
      // immutable.
      parentRelPath_ = other.parentRelPath_;
      isTrash_ = other.isTrash_;
      item_ = other.item_.Clone();
      targetPath_ = other.targetPath_;
      directoryCollisionHandling_ = other.directoryCollisionHandling_;
      fileCollisionHandling_ = other.fileCollisionHandling_;
      drmHandling_ = other.drmHandling_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DownloadItems Clone() {
      return new DownloadItems(this);
    }

    /// <summary>Field number for the "ParentRelPath" field.</summary>
    public const int ParentRelPathFieldNumber = 1;
    private string parentRelPath_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ParentRelPath {
      get { return parentRelPath_; }
      set {
        parentRelPath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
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

    /// <summary>Field number for the "Item" field.</summary>
    public const int ItemFieldNumber = 3;
    /// <summary>
    /// The codec's tag 26 is field 3 with the length-delimited wire type (3&lt;&lt;3|2). One codec
    /// instance drives writing, sizing and reading, and each string carries its own tag.
    /// </summary>
    private static readonly pb::FieldCodec<string> _repeated_item_codec
        = pb::FieldCodec.ForString(26);
    /// <summary>
    /// The list is readonly and has no setter; to replace its contents, call Clear and then Add on
    /// Item.
    /// </summary>
    private readonly pbc::RepeatedField<string> item_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<string> Item {
      get { return item_; }
    }

    /// <summary>Field number for the "TargetPath" field.</summary>
    public const int TargetPathFieldNumber = 4;
    private string targetPath_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string TargetPath {
      get { return targetPath_; }
      set {
        targetPath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "DirectoryCollisionHandling" field.</summary>
    public const int DirectoryCollisionHandlingFieldNumber = 5;
    /// <summary>
    /// The default is the literal 0. Every check below compares against 0 to decide whether this
    /// field is written, hashed or merged.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.Move.Types.DirectoryCollisionHandling directoryCollisionHandling_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.Move.Types.DirectoryCollisionHandling DirectoryCollisionHandling {
      get { return directoryCollisionHandling_; }
      set {
        directoryCollisionHandling_ = value;
      }
    }

    /// <summary>Field number for the "FileCollisionHandling" field.</summary>
    public const int FileCollisionHandlingFieldNumber = 6;
    private global::Garrimex.Asyncapi.Messages.Move.Types.FileCollisionHandling fileCollisionHandling_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.Move.Types.FileCollisionHandling FileCollisionHandling {
      get { return fileCollisionHandling_; }
      set {
        fileCollisionHandling_ = value;
      }
    }

    /// <summary>Field number for the "DrmHandling" field.</summary>
    public const int DrmHandlingFieldNumber = 7;
    /// <summary>
    /// KeepDrm, value 0, is the default and is treated as unset, exactly as in DownloadFile.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.DownloadFile.Types.DrmHandling drmHandling_ = global::Garrimex.Asyncapi.Messages.DownloadFile.Types.DrmHandling.KeepDrm;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.DownloadFile.Types.DrmHandling DrmHandling {
      get { return drmHandling_; }
      set {
        drmHandling_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as DownloadItems);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(DownloadItems other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (ParentRelPath != other.ParentRelPath) return false;
      if (IsTrash != other.IsTrash) return false;
      // RepeatedField equality compares element by element in order, so the same items in a
      // different order make the messages unequal.
      if(!item_.Equals(other.item_)) return false;
      if (TargetPath != other.TargetPath) return false;
      if (DirectoryCollisionHandling != other.DirectoryCollisionHandling) return false;
      if (FileCollisionHandling != other.FileCollisionHandling) return false;
      if (DrmHandling != other.DrmHandling) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (ParentRelPath.Length != 0) hash ^= ParentRelPath.GetHashCode();
      if (IsTrash != false) hash ^= IsTrash.GetHashCode();
      // The list hash is always XORed in, even when the list is empty. An empty list always
      // contributes the same value, so equal messages still hash equally.
      hash ^= item_.GetHashCode();
      if (TargetPath.Length != 0) hash ^= TargetPath.GetHashCode();
      if (DirectoryCollisionHandling != 0) hash ^= DirectoryCollisionHandling.GetHashCode();
      if (FileCollisionHandling != 0) hash ^= FileCollisionHandling.GetHashCode();
      if (DrmHandling != global::Garrimex.Asyncapi.Messages.DownloadFile.Types.DrmHandling.KeepDrm) hash ^= DrmHandling.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tags: 10 is field 1 (string), 16 is field 2 (bool), 34 = 4<<3|2, 40 = 5<<3|0, 48 = 6<<3|0
      // and 56 = 7<<3|0. The list sits between them to keep field-number order.
      if (ParentRelPath.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(ParentRelPath);
      }
      if (IsTrash != false) {
        output.WriteRawTag(16);
        output.WriteBool(IsTrash);
      }
      // Each item is written with its own tag 26; an empty list writes nothing.
      item_.WriteTo(output, _repeated_item_codec);
      if (TargetPath.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(TargetPath);
      }
      if (DirectoryCollisionHandling != 0) {
        output.WriteRawTag(40);
        output.WriteEnum((int) DirectoryCollisionHandling);
      }
      if (FileCollisionHandling != 0) {
        output.WriteRawTag(48);
        output.WriteEnum((int) FileCollisionHandling);
      }
      if (DrmHandling != global::Garrimex.Asyncapi.Messages.DownloadFile.Types.DrmHandling.KeepDrm) {
        output.WriteRawTag(56);
        output.WriteEnum((int) DrmHandling);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Each present scalar field costs one tag byte plus its payload, mirroring the tests in
      // WriteTo.
      int size = 0;
      if (ParentRelPath.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ParentRelPath);
      }
      if (IsTrash != false) {
        size += 1 + 1;
      }
      // Each item costs a tag byte, a length varint and its UTF-8 bytes. For example, the items
      // "x" and "yz" cost (1+1+1) + (1+1+2) = 7.
      size += item_.CalculateSize(_repeated_item_codec);
      if (TargetPath.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(TargetPath);
      }
      if (DirectoryCollisionHandling != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) DirectoryCollisionHandling);
      }
      if (FileCollisionHandling != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) FileCollisionHandling);
      }
      if (DrmHandling != global::Garrimex.Asyncapi.Messages.DownloadFile.Types.DrmHandling.KeepDrm) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) DrmHandling);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(DownloadItems other) {
      // A null argument leaves this message unchanged. Scalar fields are overwritten only when
      // other holds a non-default value.
      if (other == null) {
        return;
      }
      if (other.ParentRelPath.Length != 0) {
        ParentRelPath = other.ParentRelPath;
      }
      if (other.IsTrash != false) {
        IsTrash = other.IsTrash;
      }
      // Items are appended rather than replaced. If this message holds ["a"] and other holds
      // ["b"], the result is ["a","b"], and merging the same message twice duplicates its items.
      item_.Add(other.item_);
      if (other.TargetPath.Length != 0) {
        TargetPath = other.TargetPath;
      }
      if (other.DirectoryCollisionHandling != 0) {
        DirectoryCollisionHandling = other.DirectoryCollisionHandling;
      }
      if (other.FileCollisionHandling != 0) {
        FileCollisionHandling = other.FileCollisionHandling;
      }
      if (other.DrmHandling != global::Garrimex.Asyncapi.Messages.DownloadFile.Types.DrmHandling.KeepDrm) {
        DrmHandling = other.DrmHandling;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // The loop ends when ReadTag returns 0 at the end of the input. Unknown tags are skipped and
      // discarded.
      while ((tag = input.ReadTag()) != 0) {
        switch (tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            ParentRelPath = input.ReadString();
            break;
          }
          case 16: {
            IsTrash = input.ReadBool();
            break;
          }
          case 26: {
            // Each tag-26 occurrence appends one string, so the list keeps wire order and
            // accumulates across repeated tags.
            item_.AddEntriesFrom(input, _repeated_item_codec);
            break;
          }
          case 34: {
            TargetPath = input.ReadString();
            break;
          }
          case 40: {
            // The integer read is cast straight into the backing field, so a value with no named
            // member is kept as is.
            directoryCollisionHandling_ = (global::Garrimex.Asyncapi.Messages.Move.Types.DirectoryCollisionHandling) input.ReadEnum();
            break;
          }
          case 48: {
            fileCollisionHandling_ = (global::Garrimex.Asyncapi.Messages.Move.Types.FileCollisionHandling) input.ReadEnum();
            break;
          }
          case 56: {
            drmHandling_ = (global::Garrimex.Asyncapi.Messages.DownloadFile.Types.DrmHandling) input.ReadEnum();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// This class has the same shape as DownloadFileResult, except that Query holds a DownloadItems.
  /// </summary>
  public sealed class DownloadItemsResult : pb::IMessage<DownloadItemsResult> {
    private static readonly pb::MessageParser<DownloadItemsResult> _parser = new pb::MessageParser<DownloadItemsResult>(() => new DownloadItemsResult());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<DownloadItemsResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[173]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DownloadItemsResult() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DownloadItemsResult(DownloadItemsResult other) : this() {
      // Each non-null sub-message is cloned, so the copy shares no mutable message with the
      // source; this includes the query's item list.
      Query = other.query_ != null ? other.Query.Clone() : null;
      Error = other.error_ != null ? other.Error.Clone() : null;
      Result = other.result_ != null ? other.Result.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DownloadItemsResult Clone() {
      return new DownloadItemsResult(this);
    }

    /// <summary>Field number for the "Query" field.</summary>
    public const int QueryFieldNumber = 1;
    /// <summary>
    /// Null means the query is absent, and the setter accepts null.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.DownloadItems query_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.DownloadItems Query {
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
      return Equals(other as DownloadItemsResult);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(DownloadItemsResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and a single null as unequal; otherwise it uses
      // the sub-message's own Equals.
      if (!object.Equals(Query, other.Query)) return false;
      if (!object.Equals(Error, other.Error)) return false;
      if (!object.Equals(Result, other.Result)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Only present sub-messages add to the hash, which starts at 1.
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
      // Tags 10, 18 and 26 are fields 1 to 3, each written as a length-prefixed sub-message.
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
      // Each present sub-message costs one tag byte plus its length prefix and body.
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(DownloadItemsResult other) {
      if (other == null) {
        return;
      }
      // A missing sub-message is created empty and then merged. An existing query therefore gains
      // other's items appended and other's non-default scalar fields.
      if (other.query_ != null) {
        if (query_ == null) {
          query_ = new global::Garrimex.Asyncapi.Messages.DownloadItems();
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
            // A repeated tag 10 merges into the same DownloadItems, so item lists from both
            // occurrences accumulate.
            if (query_ == null) {
              query_ = new global::Garrimex.Asyncapi.Messages.DownloadItems();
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
