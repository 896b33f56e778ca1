/*
 * Defines three protocol buffer message classes: two result envelopes, each holding an optional
 * query, an optional Error and an optional inner result, and an inner list of directory entries,
 * each entry a name and a directory flag. Parsing goes through each class's MessageParser, which
 * makes an empty instance and fills it with MergeFrom(CodedInputStream). Serialization goes
 * through WriteTo, and CalculateSize predicts the same byte count. Sub-messages are created only
 * when a field first appears, so unset fields stay null and are not written or hashed.
 * GetLocalDirectoryChildrenResult carries a GetLocalDirectoryChildrenResultInner, which in turn
 * holds the LocalDirectoryChild entries.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Garrimex.Asyncapi.Messages {

  #region Messages
  public sealed partial class DownloadFileToMemoryResult : pb::IMessage<DownloadFileToMemoryResult> {
    /// <summary>
    /// The parser's factory gives each parse a fresh empty instance, so parsed messages never share
    /// field objects with one another.
    /// </summary>
    private static readonly pb::MessageParser<DownloadFileToMemoryResult> _parser = new pb::MessageParser<DownloadFileToMemoryResult>(() => new DownloadFileToMemoryResult());
    public static pb::MessageParser<DownloadFileToMemoryResult> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      // Looks up the descriptor by position 287 in the file descriptor's message list; the index
      // must match the order the messages are declared in the schema, or reflection and JSON
      // output would describe a different type.
      get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[287]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public DownloadFileToMemoryResult() {
    }

    /// <summary>
    /// Each present sub-message is cloned, so later edits to the copy's Query, Error or Result do
    /// not reach the source; absent ones stay null.
    /// </summary>
    public DownloadFileToMemoryResult(DownloadFileToMemoryResult other) : this() {
      Query = other.query_ != null ? other.Query.Clone() : null;
      Error = other.error_ != null ? other.Error.Clone() : null;
      Result = other.result_ != null ? other.Result.Clone() : null;
    }

    public DownloadFileToMemoryResult Clone() {
      return new DownloadFileToMemoryResult(this);
    }

    /// <summary>Field number for the "query" field.</summary>
    public const int QueryFieldNumber = 1;
    private global::Garrimex.Asyncapi.Messages.DownloadFileToMemory query_;
    /// <summary>
    /// The setter has no null check, so assigning null clears the field, and it is then left out of
    /// WriteTo, CalculateSize and GetHashCode.
    /// </summary>
    public global::Garrimex.Asyncapi.Messages.DownloadFileToMemory Query {
      get { return query_; }
      set {
        query_ = value;
      }
    }

    /// <summary>Field number for the "error" field.</summary>
    public const int ErrorFieldNumber = 2;
    private global::Garrimex.Asyncapi.Messages.Error error_;
    public global::Garrimex.Asyncapi.Messages.Error Error {
      get { return error_; }
      set {
        error_ = value;
      }
    }

    /// <summary>Field number for the "result" field.</summary>
    public const int ResultFieldNumber = 3;
    private global::Garrimex.Asyncapi.Messages.DownloadFileToMemoryResultInner result_;
    public global::Garrimex.Asyncapi.Messages.DownloadFileToMemoryResultInner Result {
      get { return result_; }
      set {
        result_ = value;
      }
    }

    /// <summary>
    /// The `as` cast yields null for an object of another type, which the typed overload turns into
    /// false.
    /// </summary>
    public override bool Equals(object other) {
      return Equals(other as DownloadFileToMemoryResult);
    }

    public bool Equals(DownloadFileToMemoryResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals counts two nulls as equal and null against a set field as unequal, and
      // otherwise defers to the sub-message's own field-by-field Equals.
      if (!object.Equals(Query, other.Query)) return false;
      if (!object.Equals(Error, other.Error)) return false;
      if (!object.Equals(Result, other.Result)) return false;
      return true;
    }

    public override int GetHashCode() {
      // The hash starts at 1 and XORs in only the set sub-messages, so an empty message hashes to
      // 1 and equal messages get equal hashes.
      int hash = 1;
      if (query_ != null) hash ^= Query.GetHashCode();
      if (error_ != null) hash ^= Error.GetHashCode();
      if (result_ != null) hash ^= Result.GetHashCode();
      return hash;
    }

    public override string ToString() {
      // Renders the message as JSON through the library's diagnostic formatter, meant for logs and
      // debugging rather than as a wire format.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (query_ != null) {
        // Tag 10 is (field 1 << 3) | wire type 2, the length-delimited type used for embedded
        // messages; tags 18 and 26 below encode fields 2 and 3 the same way. Fields go out in
        // field-number order.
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

    public int CalculateSize() {
      int size = 0;
      if (query_ != null) {
        // Each present field costs one tag byte, since field numbers up to 15 fit in a single
        // varint byte, plus ComputeMessageSize, which counts the length prefix and the body. This
        // has to stay in step with WriteTo.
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
    /// For each field set in other, the local sub-message is created if needed and then merged into
    /// recursively instead of replaced, so local values that other leaves unset survive. A null
    /// other changes nothing.
    /// </summary>
    public void MergeFrom(DownloadFileToMemoryResult other) {
      if (ReferenceEquals(other, null)) {
        return;
      }
      if (other.query_ != null) {
        if (query_ == null) {
          query_ = new global::Garrimex.Asyncapi.Messages.DownloadFileToMemory();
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
          result_ = new global::Garrimex.Asyncapi.Messages.DownloadFileToMemoryResultInner();
        }
        Result.MergeFrom(other.Result);
      }
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Reads until ReadTag returns 0 at the end of input. Unknown tags are skipped and not kept,
      // so a parse followed by a rewrite drops fields this class does not declare.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            // If field 1 appears more than once, the later record merges into the existing Query
            // instead of replacing it, which is the protobuf rule for repeated embedded messages.
            if (query_ == null) {
              query_ = new global::Garrimex.Asyncapi.Messages.DownloadFileToMemory();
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
              result_ = new global::Garrimex.Asyncapi.Messages.DownloadFileToMemoryResultInner();
            }
            input.ReadMessage(result_);
            break;
          }
        }
      }
    }

  }

  public sealed partial class GetLocalDirectoryChildrenResultInner : pb::IMessage<GetLocalDirectoryChildrenResultInner> {
    private static readonly pb::MessageParser<GetLocalDirectoryChildrenResultInner> _parser = new pb::MessageParser<GetLocalDirectoryChildrenResultInner>(() => new GetLocalDirectoryChildrenResultInner());
    public static pb::MessageParser<GetLocalDirectoryChildrenResultInner> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      // Same positional lookup as above, at index 288 of the file's message list.
      get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[288]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public GetLocalDirectoryChildrenResultInner() {
    }

    public GetLocalDirectoryChildrenResultInner(GetLocalDirectoryChildrenResultInner other) : this() {
      // The list field is never null, so the copy clones the whole list without a null test;
      // assigning a readonly field is allowed here because this is a constructor.
      child_ = other.child_.Clone();
    }

    public GetLocalDirectoryChildrenResultInner Clone() {
      return new GetLocalDirectoryChildrenResultInner(this);
    }

    /// <summary>Field number for the "child" field.</summary>
    public const int ChildFieldNumber = 1;
    /// <summary>
    /// Pairs tag 10 (field 1, length-delimited) with the entry parser; WriteTo, CalculateSize and
    /// the read loop all use this one codec, so writing and reading agree.
    /// </summary>
    private static readonly pb::FieldCodec<global::Garrimex.Asyncapi.Messages.GetLocalDirectoryChildrenResultInner.Types.LocalDirectoryChild> _repeated_child_codec
        = pb::FieldCodec.ForMessage(10, global::Garrimex.Asyncapi.Messages.GetLocalDirectoryChildrenResultInner.Types.LocalDirectoryChild.Parser);
    private readonly pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.GetLocalDirectoryChildrenResultInner.Types.LocalDirectoryChild> child_ = new pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.GetLocalDirectoryChildrenResultInner.Types.LocalDirectoryChild>();
    /// <summary>
    /// There is no setter: callers add, remove or clear entries on the returned list, but the list
    /// object itself cannot be swapped out.
    /// </summary>
    public pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.GetLocalDirectoryChildrenResultInner.Types.LocalDirectoryChild> Child {
      get { return child_; }
    }

    public override bool Equals(object other) {
      return Equals(other as GetLocalDirectoryChildrenResultInner);
    }

    public bool Equals(GetLocalDirectoryChildrenResultInner other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // RepeatedField equality compares the count and then each element in order, so the same
      // entries in a different order are unequal.
      if(!child_.Equals(other.child_)) return false;
      return true;
    }

    public override int GetHashCode() {
      int hash = 1;
      hash ^= child_.GetHashCode();
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // Each entry is written as its own tag-10 record in list order; an empty list writes
      // nothing.
      child_.WriteTo(output, _repeated_child_codec);
    }

    public int CalculateSize() {
      int size = 0;
      // Example: two entries with bodies of 5 and 7 bytes cost (1 tag + 1 length + 5) + (1 + 1 +
      // 7) = 16 bytes.
      size += child_.CalculateSize(_repeated_child_codec);
      return size;
    }

    public void MergeFrom(GetLocalDirectoryChildrenResultInner other) {
      if (ReferenceEquals(other, null)) {
        return;
      }
      // Appends other's entries after the existing ones with no de-duplication, so merging in
      // equal data doubles the list.
      child_.Add(other.child_);
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            // Each tag-10 record parses one entry and appends it, so the list keeps stream order.
            child_.AddEntriesFrom(input, _repeated_child_codec);
            break;
          }
        }
      }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the GetLocalDirectoryChildrenResultInner message type.</summary>
    public static partial class Types {
      public sealed partial class LocalDirectoryChild : pb::IMessage<LocalDirectoryChild> {
        private static readonly pb::MessageParser<LocalDirectoryChild> _parser = new pb::MessageParser<LocalDirectoryChild>(() => new LocalDirectoryChild());
        public static pb::MessageParser<LocalDirectoryChild> Parser { get { return _parser; } }

        public static pbr::MessageDescriptor Descriptor {
          // This is the first nested type of the containing message, so it is found through that
          // message's descriptor and not through the file's top-level list.
          get { return global::Garrimex.Asyncapi.Messages.GetLocalDirectoryChildrenResultInner.Descriptor.NestedTypes[0]; }
        }

        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        public LocalDirectoryChild() {
        }

        public LocalDirectoryChild(LocalDirectoryChild other) : this() {
          // Strings are immutable, so sharing the reference is as good as copying it.
          name_ = other.name_;
          isDirectory_ = other.isDirectory_;
        }

        public LocalDirectoryChild Clone() {
          return new LocalDirectoryChild(this);
        }

        /// <summary>Field number for the "name" field.</summary>
        public const int NameFieldNumber = 1;
        /// <summary>
        /// The name defaults to the empty string and is never null.
        /// </summary>
        private string name_ = "";
        public string Name {
          get { return name_; }
          set {
            // CheckNotNull throws ArgumentNullException on null; assign the empty string to clear
            // the name instead.
            name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "isDirectory" field.</summary>
        public const int IsDirectoryFieldNumber = 2;
        private bool isDirectory_;
        public bool IsDirectory {
          get { return isDirectory_; }
          set {
            isDirectory_ = value;
          }
        }

        public override bool Equals(object other) {
          return Equals(other as LocalDirectoryChild);
        }

        public bool Equals(LocalDirectoryChild other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          // String != compares ordinal values, so names that differ only in case are unequal.
          if (Name != other.Name) return false;
          if (IsDirectory != other.IsDirectory) return false;
          return true;
        }

        public override int GetHashCode() {
          int hash = 1;
          // Default values (an empty name, false) are skipped just as in WriteTo, so a default
          // entry hashes to 1.
          if (Name.Length != 0) hash ^= Name.GetHashCode();
          if (IsDirectory != false) hash ^= IsDirectory.GetHashCode();
          return hash;
        }

        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        public void WriteTo(pb::CodedOutputStream output) {
          // Default values are not written, so an entry with an empty name and a false flag
          // serializes to zero bytes.
          if (Name.Length != 0) {
            output.WriteRawTag(10);
            output.WriteString(Name);
          }
          if (IsDirectory != false) {
            // Tag 16 is field 2 with wire type 0 (varint); a bool takes one varint byte.
            output.WriteRawTag(16);
            output.WriteBool(IsDirectory);
          }
        }

        public int CalculateSize() {
          int size = 0;
          if (Name.Length != 0) {
            // Example: Name "docs" costs 1 tag byte plus ComputeStringSize (1 length byte + 4
            // UTF-8 bytes), which is 6 bytes; IsDirectory true adds 2, for 8 in total.
            size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
          }
          if (IsDirectory != false) {
            // One tag byte plus one byte for the true value.
            size += 1 + 1;
          }
          return size;
        }

        public void MergeFrom(LocalDirectoryChild other) {
          if (ReferenceEquals(other, null)) {
            return;
          }
          // Only non-default values overwrite, so a merge can never reset a name to empty or a
          // flag to false.
          if (other.Name.Length != 0) {
            Name = other.Name;
          }
          if (other.IsDirectory != false) {
            IsDirectory = other.IsDirectory;
          }
        }

        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
              default:
                input.SkipLastField();
                break;
              case 10: {
                // If field 1 repeats in the stream, each read overwrites the last, so the final
                // value wins.
                Name = input.ReadString();
                break;
              }
              case 16: {
                IsDirectory = input.ReadBool();
                break;
              }
            }
          }
        }

      }

    }
    #endregion

  }

  public sealed partial class GetLocalDirectoryChildrenResult : pb::IMessage<GetLocalDirectoryChildrenResult> {
    private static readonly pb::MessageParser<GetLocalDirectoryChildrenResult> _parser = new pb::MessageParser<GetLocalDirectoryChildrenResult>(() => new GetLocalDirectoryChildrenResult());
    public static pb::MessageParser<GetLocalDirectoryChildrenResult> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      // Same positional lookup, at index 289 of the file's message list.
      get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[289]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public GetLocalDirectoryChildrenResult() {
    }

    /// <summary>
    /// Clones each present sub-message just as DownloadFileToMemoryResult does, including the
    /// nested entry list inside Result.
    /// </summary>
    public GetLocalDirectoryChildrenResult(GetLocalDirectoryChildrenResult other) : this() {
      Query = other.query_ != null ? other.Query.Clone() : null;
      Error = other.error_ != null ? other.Error.Clone() : null;
      Result = other.result_ != null ? other.Result.Clone() : null;
    }

    public GetLocalDirectoryChildrenResult Clone() {
      return new GetLocalDirectoryChildrenResult(this);
    }

    /// <summary>Field number for the "query" field.</summary>
    public const int QueryFieldNumber = 1;
    private global::Garrimex.Asyncapi.Messages.FSPath query_;
    /// <summary>
    /// Here the query is an FSPath; the envelope otherwise follows the same field 1, 2 and 3 layout
    /// and tags as DownloadFileToMemoryResult.
    /// </summary>
    public global::Garrimex.Asyncapi.Messages.FSPath Query {
      get { return query_; }
      set {
        query_ = value;
      }
    }

    /// <summary>Field number for the "error" field.</summary>
    public const int ErrorFieldNumber = 2;
    private global::Garrimex.Asyncapi.Messages.Error error_;
    public global::Garrimex.Asyncapi.Messages.Error Error {
      get { return error_; }
      set {
        error_ = value;
      }
    }

    /// <summary>Field number for the "result" field.</summary>
    public const int ResultFieldNumber = 3;
    private global::Garrimex.Asyncapi.Messages.GetLocalDirectoryChildrenResultInner result_;
    public global::Garrimex.Asyncapi.Messages.GetLocalDirectoryChildrenResultInner Result {
      get { return result_; }
      set {
        result_ = value;
      }
    }

    public override bool Equals(object other) {
      return Equals(other as GetLocalDirectoryChildrenResult);
    }

    public bool Equals(GetLocalDirectoryChildrenResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Comparing Result falls through to the inner list's ordered, element-by-element equality.
      if (!object.Equals(Query, other.Query)) return false;
      if (!object.Equals(Error, other.Error)) return false;
      if (!object.Equals(Result, other.Result)) return false;
      return true;
    }

    public override int GetHashCode() {
      int hash = 1;
      if (query_ != null) hash ^= Query.GetHashCode();
      if (error_ != null) hash ^= Error.GetHashCode();
      if (result_ != null) hash ^= Result.GetHashCode();
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Written in field order with tags 10, 18 and 26; null fields are left out.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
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

    /// <summary>
    /// Adds one tag byte plus the prefixed message size for each set field; a Result with an empty
    /// list still counts, because it is non-null, and WriteTo still writes its tag.
    /// </summary>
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
    /// Merging Result goes through the inner MergeFrom, which appends entries, so merging two
    /// listings joins their children.
    /// </summary>
    public void MergeFrom(GetLocalDirectoryChildrenResult other) {
      if (ReferenceEquals(other, null)) {
        return;
      }
      if (other.query_ != null) {
        if (query_ == null) {
          query_ = new global::Garrimex.Asyncapi.Messages.FSPath();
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
          result_ = new global::Garrimex.Asyncapi.Messages.GetLocalDirectoryChildrenResultInner();
        }
        Result.MergeFrom(other.Result);
      }
    }

    /// <summary>
    /// Same read loop as the other envelope: unknown tags are skipped, and sub-messages are created
    /// on first sight and then merged into.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            if (query_ == null) {
              query_ = new global::Garrimex.Asyncapi.Messages.FSPath();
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
          // A second field-3 record merges into the existing Result, which appends its entries to
          // the Child list instead of replacing them.
          case 26: {
            if (result_ == null) {
              result_ = new global::Garrimex.Asyncapi.Messages.GetLocalDirectoryChildrenResultInner();
            }
            input.ReadMessage(result_);
            break;
          }
        }
      }
    }

  }

  #endregion


}

#endregion Designer generated code
