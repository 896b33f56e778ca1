/*
 * Pairs an optional RestoreChildren query with an optional Error and an optional GroupId result in
 * one protobuf message; an unset field is null. Bytes come in through Parser or
 * MergeFrom(CodedInputStream), which creates each nested message on first sight and merges into it
 * after that. Bytes go out through WriteTo, and CalculateSize must count exactly what WriteTo
 * emits, because an enclosing message uses that count as this message's length prefix. Equals,
 * GetHashCode and the copy constructor each walk the same three fields, and each skips a null one.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Garrimex.Asyncapi.Messages {

  public sealed class MoveFromTrashResult : pb::IMessage<MoveFromTrashResult> {
    /// <summary>
    /// Shared parser whose factory creates a fresh empty instance for each parse, so parsed data
    /// never lands in an object shared between callers.
    /// </summary>
    private static readonly pb::MessageParser<MoveFromTrashResult> _parser = new pb::MessageParser<MoveFromTrashResult>(() => new MoveFromTrashResult());
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pb::MessageParser<MoveFromTrashResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pbr::MessageDescriptor Descriptor {
      // Looks this type up by its position in the reflection data's list of message types, so the
      // index has to match where this message sits in that list.
      get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[185]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public MoveFromTrashResult() {
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public MoveFromTrashResult(MoveFromTrashResult other) : this() {
      // Each nested message that is set is replaced by whatever its own Clone returns, and each
      // unset one stays null.
      Query = other.query_ != null ? other.Query.Clone() : null;
      Error = other.error_ != null ? other.Error.Clone() : null;
      Result = other.result_ != null ? other.Result.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public MoveFromTrashResult Clone() {
      return new MoveFromTrashResult(this);
    }

    /// <summary>Field number for the "query" field.</summary>
    public const int QueryFieldNumber = 1;
    /// <summary>
    /// Null means the query field is absent; assigning null through the setter clears it.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.RestoreChildren query_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::Garrimex.Asyncapi.Messages.RestoreChildren Query {
      get { return query_; }
      set {
        query_ = value;
      }
    }

    /// <summary>Field number for the "error" field.</summary>
    public const int ErrorFieldNumber = 2;
    private global::Garrimex.Asyncapi.Messages.Error error_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::Garrimex.Asyncapi.Messages.Error Error {
      get { return error_; }
      set {
        error_ = value;
      }
    }

    /// <summary>Field number for the "result" field.</summary>
    public const int ResultFieldNumber = 3;
    /// <summary>
    /// Error and Result are separate fields, so an instance may hold both, one or neither.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.GroupId result_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::Garrimex.Asyncapi.Messages.GroupId Result {
      get { return result_; }
      set {
        result_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override bool Equals(object other) {
      return Equals(other as MoveFromTrashResult);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool Equals(MoveFromTrashResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals counts two nulls as equal and a null against a set message as unequal, and
      // otherwise defers to the nested message's own Equals.
      if (!object.Equals(Query, other.Query)) return false;
      if (!object.Equals(Error, other.Error)) return false;
      if (!object.Equals(Result, other.Result)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each set nested message, so an instance with nothing
      // set hashes to 1.
      int hash = 1;
      if (query_ != null) hash ^= Query.GetHashCode();
      if (error_ != null) hash ^= Error.GetHashCode();
      if (result_ != null) hash ^= Result.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override string ToString() {
      // Produces JSON text for logs and debugging; it is not the wire form.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void WriteTo(pb::CodedOutputStream output) {
      if (query_ != null) {
        // 10 is field 1 shifted left three bits with wire type 2, length-delimited: 1 << 3 | 2 =
        // 10. WriteMessage then emits the nested size followed by its bytes, and fields go out in
        // number order.
        output.WriteRawTag(10);
        output.WriteMessage(Query);
      }
      if (error_ != null) {
        // 18 = 2 << 3 | 2 for error, and below 26 = 3 << 3 | 2 for result.
        output.WriteRawTag(18);
        output.WriteMessage(Error);
      }
      if (result_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(Result);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      if (query_ != null) {
        // The leading 1 is the tag byte, since 10, 18 and 26 are all below 128 and fit in one
        // varint byte; ComputeMessageSize adds the length prefix and the body. Example: a Query
        // whose own size is 5 counts 1 + 1 + 5 = 7 bytes.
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

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(MoveFromTrashResult other) {
      // Merging null changes nothing.
      if (other == null) {
        return;
      }
      if (other.query_ != null) {
        // A set field in other is merged into the local nested message, which is created empty if
        // missing, rather than replacing it; local subfields that other leaves at default survive,
        // and an unset field in other never clears a local one.
        if (query_ == null) {
          query_ = new global::Garrimex.Asyncapi.Messages.RestoreChildren();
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

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current nested length limit, which
      // ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Fields this type does not know are dropped rather than failing the parse; nothing
            // here keeps them for a later write.
            input.SkipLastField();
            break;
          case 10: {
            // If field 1 appears more than once, each later occurrence merges into the message
            // read first instead of replacing it.
            if (query_ == null) {
              query_ = new global::Garrimex.Asyncapi.Messages.RestoreChildren();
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
