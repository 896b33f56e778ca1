/*
 * Pairs an optional RemoveChildren query with an optional Error and an optional GroupId result in
 * one protobuf message, where null marks a field as unset. MergeFrom(CodedInputStream) fills it
 * from bytes by creating each nested message the first time its tag appears, and WriteTo emits the
 * set fields in number order. CalculateSize must agree byte for byte with WriteTo, because an
 * enclosing message writes that figure as the length prefix. Equality, hashing, copying and
 * merging each treat the three fields alike and pass over null ones.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Garrimex.Asyncapi.Messages {

  public sealed class MoveToTrashResult : pb::IMessage<MoveToTrashResult> {
    /// <summary>
    /// One parser serves all callers; its factory gives each parse its own new empty instance.
    /// </summary>
    private static readonly pb::MessageParser<MoveToTrashResult> _parser = new pb::MessageParser<MoveToTrashResult>(() => new MoveToTrashResult());
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pb::MessageParser<MoveToTrashResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pbr::MessageDescriptor Descriptor {
      // Reads the descriptor by index from the reflection data's message type list, so the index
      // has to stay aligned with this type's place in that list.
      get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[183]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public MoveToTrashResult() {
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public MoveToTrashResult(MoveToTrashResult other) : this() {
      // Set nested messages are copied through their own Clone, and unset ones stay null.
      Query = other.query_ != null ? other.Query.Clone() : null;
      Error = other.error_ != null ? other.Error.Clone() : null;
      Result = other.result_ != null ? other.Result.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public MoveToTrashResult Clone() {
      return new MoveToTrashResult(this);
    }

    /// <summary>Field number for the "query" field.</summary>
    public const int QueryFieldNumber = 1;
    /// <summary>
    /// A null query is simply absent: it is skipped on write, size, hash and merge.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.RemoveChildren query_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::Garrimex.Asyncapi.Messages.RemoveChildren Query {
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
    /// Nothing ties Result to Error here; both, either or neither may be set.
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
      return Equals(other as MoveToTrashResult);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool Equals(MoveToTrashResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Nulls on both sides compare equal, null against non-null does not, and two set messages
      // are compared by their own Equals.
      if (!object.Equals(Query, other.Query)) return false;
      if (!object.Equals(Error, other.Error)) return false;
      if (!object.Equals(Result, other.Result)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override int GetHashCode() {
      // Starting value 1 is XORed with each present field's hash, so an empty instance hashes to
      // 1.
      int hash = 1;
      if (query_ != null) hash ^= Query.GetHashCode();
      if (error_ != null) hash ^= Error.GetHashCode();
      if (result_ != null) hash ^= Result.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override string ToString() {
      // Gives a JSON rendering meant for diagnostics, not for storage or transport.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void WriteTo(pb::CodedOutputStream output) {
      if (query_ != null) {
        // Tag = field number << 3 | wire type 2; for field 1 that is 8 | 2 = 10, and 18 and 26
        // below follow the same rule for fields 2 and 3.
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

    [global::System.Diagnostics.DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      if (query_ != null) {
        // One tag byte, because every tag here is under 128, plus the nested length prefix and
        // body from ComputeMessageSize. A 200-byte Error, for instance, counts 1 + 2 + 200 = 203,
        // since 200 needs a two-byte varint prefix.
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
    public void MergeFrom(MoveToTrashResult other) {
      // A null source is ignored.
      if (other == null) {
        return;
      }
      if (other.query_ != null) {
        // Other's nested message is merged into the local one, created if needed, so an unset
        // field in other leaves the local value alone and a set one only overwrites the subfields
        // it carries.
        if (query_ == null) {
          query_ = new global::Garrimex.Asyncapi.Messages.RemoveChildren();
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
      // A zero tag means the input or the current length-limited section is used up.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // An unknown tag or an unexpected wire type is stepped over and discarded, so the
            // parse continues.
            input.SkipLastField();
            break;
          case 10: {
            // A repeated field 1 in the input merges into the already read query instead of
            // replacing it.
            if (query_ == null) {
              query_ = new global::Garrimex.Asyncapi.Messages.RemoveChildren();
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
