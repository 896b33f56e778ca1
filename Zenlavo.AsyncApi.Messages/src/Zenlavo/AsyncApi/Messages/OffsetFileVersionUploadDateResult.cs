/*
 * Holds an OffsetFileVersionUploadDate as an optional query (field 1) next to an optional Error
 * (field 2) and an optional Empty result (field 3), and moves that envelope to and from protobuf
 * bytes. Each submessage is held by reference, and null means absent. MergeFrom(CodedInputStream)
 * creates a submessage the first time its tag appears and merges later records into it. WriteTo
 * writes only the non-null ones in field order, and CalculateSize returns the same byte count.
 * Error and result are separate fields, so both, either or neither may be present.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace Zenlavo.AsyncApi.Messages {
  /// <summary>
  /// Generated message.
  /// </summary>
  public sealed class OffsetFileVersionUploadDateResult : pb::IMessage<OffsetFileVersionUploadDateResult> {
    /// <summary>
    /// Null until an unrecognised tag is read or a merged message brings some; WriteTo appends it
    /// after the three known fields.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pb::MessageParser<OffsetFileVersionUploadDateResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pbr::MessageDescriptor Descriptor {
      // The index must match this message's position in the shared MessagesReflection descriptor
      // list.
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[555]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public OffsetFileVersionUploadDateResult() {
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public OffsetFileVersionUploadDateResult(OffsetFileVersionUploadDateResult other) : this() {
      // Present submessages are cloned, so changing the copy's Query, for example its RelPath,
      // leaves the original's query as it was.
      query_ = other.query_ != null ? other.query_.Clone() : null;
      error_ = other.error_ != null ? other.error_.Clone() : null;
      result_ = other.result_ != null ? other.result_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public OffsetFileVersionUploadDateResult Clone() {
      return new OffsetFileVersionUploadDateResult(this);
    }

    /// <summary>Field number for the "query" field.</summary>
    public const int QueryFieldNumber = 1;
    /// <summary>
    /// The setter stores the given instance without copying, so a caller that keeps that reference
    /// and edits it later changes this message too.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.OffsetFileVersionUploadDate query_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::Zenlavo.AsyncApi.Messages.OffsetFileVersionUploadDate Query {
      get { return query_; }
      set {
        query_ = value;
      }
    }

    /// <summary>Field number for the "error" field.</summary>
    public const int ErrorFieldNumber = 2;
    private global::Zenlavo.AsyncApi.Messages.Error error_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::Zenlavo.AsyncApi.Messages.Error Error {
      get { return error_; }
      set {
        error_ = value;
      }
    }

    /// <summary>Field number for the "result" field.</summary>
    public const int ResultFieldNumber = 3;
    /// <summary>
    /// Presence alone shows here: a non-null result is written under tag 26 even when its own
    /// encoding is zero bytes, costing 1 + 1 + 0 = 2 bytes.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.Empty result_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::Zenlavo.AsyncApi.Messages.Empty Result {
      get { return result_; }
      set {
        result_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override bool Equals(object other) {
      return Equals(other as OffsetFileVersionUploadDateResult);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool Equals(OffsetFileVersionUploadDateResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // When both sides are set, object.Equals defers to the submessage's own Equals; it counts
      // two nulls as equal, so a present but default query differs from an absent one.
      if (!object.Equals(Query, other.Query)) return false;
      if (!object.Equals(Error, other.Error)) return false;
      if (!object.Equals(Result, other.Result)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override int GetHashCode() {
      int hash = 1;
      if (query_ != null) hash ^= Query.GetHashCode();
      if (error_ != null) hash ^= Error.GetHashCode();
      if (result_ != null) hash ^= Result.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void WriteTo(pb::CodedOutputStream output) {
      // The query goes out as tag 10, then its length, then its own WriteTo output, so
      // ComputeMessageSize below must agree with the submessage's CalculateSize.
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
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      // A query holding only version 7 is 2 bytes, so this adds 1 + 1 + 2 = 4.
      if (query_ != null) {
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

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(OffsetFileVersionUploadDateResult other) {
      if (other == null) {
        return;
      }
      // Creating an empty query first lets the merge keep this side's non-default fields while
      // taking the other side's, such as the path from here and the version from there.
      if (other.query_ != null) {
        if (query_ == null) {
          Query = new global::Zenlavo.AsyncApi.Messages.OffsetFileVersionUploadDate();
        }
        Query.MergeFrom(other.Query);
      }
      if (other.error_ != null) {
        if (error_ == null) {
          Error = new global::Zenlavo.AsyncApi.Messages.Error();
        }
        Error.MergeFrom(other.Error);
      }
      if (other.result_ != null) {
        if (result_ == null) {
          Result = new global::Zenlavo.AsyncApi.Messages.Empty();
        }
        Result.MergeFrom(other.Result);
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            // A second tag-10 record merges into the existing query: fields present in that record
            // overwrite, and the others keep their earlier values.
            if (query_ == null) {
              Query = new global::Zenlavo.AsyncApi.Messages.OffsetFileVersionUploadDate();
            }
            input.ReadMessage(Query);
            break;
          }
          case 18: {
            if (error_ == null) {
              Error = new global::Zenlavo.AsyncApi.Messages.Error();
            }
            input.ReadMessage(Error);
            break;
          }
          // The result is created on its first tag-26 record, so a parsed message has a non-null
          // Result whenever the tag was present, even with no bytes inside.
          case 26: {
            if (result_ == null) {
              Result = new global::Zenlavo.AsyncApi.Messages.Empty();
            }
            input.ReadMessage(Result);
            break;
          }
        }
      }
    }

    private static readonly pb::MessageParser<OffsetFileVersionUploadDateResult> _parser = new pb::MessageParser<OffsetFileVersionUploadDateResult>(() => new OffsetFileVersionUploadDateResult());
  }

}
