/*
 * Bundles three optional nested messages: a CreateLiveLink query, an Error and an Empty result,
 * each present exactly when its reference is non-null. Serialization, sizing, hashing, equality
 * and merging all test the backing fields for null and then defer to the nested message's own
 * WriteTo, CalculateSize, GetHashCode, Equals or MergeFrom. The class does not keep Error and
 * Result mutually exclusive; both, one or neither may be set.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Garrimex.Asyncapi.Messages {

  public sealed class CreateLiveLinkResult : pb::IMessage<CreateLiveLinkResult> {
    /// <summary>
    /// Parsing through this shared parser starts from an instance whose three fields are all null.
    /// </summary>
    private static readonly pb::MessageParser<CreateLiveLinkResult> _parser = new pb::MessageParser<CreateLiveLinkResult>(() => new CreateLiveLinkResult());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<CreateLiveLinkResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[211]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CreateLiveLinkResult() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CreateLiveLinkResult(CreateLiveLinkResult other) : this() {
      // Each present sub-message is cloned, so the copy and the source can then be changed
      // independently; absent ones stay null.
      Query = other.query_ != null ? other.Query.Clone() : null;
      Error = other.error_ != null ? other.Error.Clone() : null;
      Result = other.result_ != null ? other.Result.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CreateLiveLinkResult Clone() {
      return new CreateLiveLinkResult(this);
    }

    /// <summary>Field number for the "Query" field.</summary>
    public const int QueryFieldNumber = 1;
    /// <summary>
    /// Null means absent. The setter accepts null, which clears the field and drops it from the
    /// output of WriteTo.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.CreateLiveLink query_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.CreateLiveLink Query {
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
    /// <summary>
    /// Presence is decided only by the null test, so a Result whose own contents are all default is
    /// still written, costing at least a tag byte and a length byte.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.Empty result_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.Empty Result {
      get { return result_; }
      set {
        result_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as CreateLiveLinkResult);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(CreateLiveLinkResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and a single null as unequal, and otherwise calls
      // the nested message's Equals for a deep comparison.
      if (!object.Equals(Query, other.Query)) return false;
      if (!object.Equals(Error, other.Error)) return false;
      if (!object.Equals(Result, other.Result)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Absent sub-messages add nothing, so an instance with all three fields null hashes to 1.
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
      // Tags 10, 18 and 26 are fields 1, 2 and 3 with the length-delimited wire type (n<<3|2).
      // WriteMessage writes the nested size before the nested bytes.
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
      // Each present field costs one tag byte plus ComputeMessageSize, which covers both the
      // length prefix and the body. For example, a Query whose own size is 5 adds 1 + 1 + 5 = 7.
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(CreateLiveLinkResult other) {
      if (other == null) {
        return;
      }
      // An empty local sub-message is created before merging into it, so this instance never holds
      // a reference to the source's objects, and values already in it survive unless the source
      // overrides them.
      if (other.query_ != null) {
        if (query_ == null) {
          query_ = new global::Garrimex.Asyncapi.Messages.CreateLiveLink();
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
          result_ = new global::Garrimex.Asyncapi.Messages.Empty();
        }
        Result.MergeFrom(other.Result);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognised fields are skipped and discarded.
            input.SkipLastField();
            break;
          case 10: {
            // A repeated field 1 in the stream is merged into the same instance rather than
            // replacing it, as the wire format requires for embedded messages.
            if (query_ == null) {
              query_ = new global::Garrimex.Asyncapi.Messages.CreateLiveLink();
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
              result_ = new global::Garrimex.Asyncapi.Messages.Empty();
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
