/*
 * Holds three optional sub-messages as a protobuf message: an EnableDomainSso as Query, an Error
 * and an Empty as Result. A null reference means the field is absent, so each method tests the
 * backing field for null before using it, and the setters accept null to clear a field. Cloning
 * deep-copies each present sub-message. Merging and parsing first create any missing sub-message
 * and then merge into it, so data from several sources combines instead of replacing. Unhandled
 * tags are kept in _unknownFields and written after the three fields.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Zenlavo.AsyncApi.Messages {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class EnableDomainSsoResult : pb::IMessage<EnableDomainSsoResult> {
    private static readonly pb::MessageParser<EnableDomainSsoResult> _parser = new pb::MessageParser<EnableDomainSsoResult>(() => new EnableDomainSsoResult());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<EnableDomainSsoResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[359]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public EnableDomainSsoResult() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public EnableDomainSsoResult(EnableDomainSsoResult other) : this() {
      // Each present sub-message is cloned, so the copy shares no mutable objects with other. A
      // null field stays null.
      Query = other.query_ != null ? other.Query.Clone() : null;
      Error = other.error_ != null ? other.Error.Clone() : null;
      Result = other.result_ != null ? other.Result.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public EnableDomainSsoResult Clone() {
      return new EnableDomainSsoResult(this);
    }

    /// <summary>Field number for the "query" field.</summary>
    public const int QueryFieldNumber = 1;
    private global::Zenlavo.AsyncApi.Messages.EnableDomainSso query_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.EnableDomainSso Query {
      get { return query_; }
      set {
        // These setters do no null check, unlike the string setters in EnableDomainSso. Assigning
        // null removes the field from the written output.
        query_ = value;
      }
    }

    /// <summary>Field number for the "error" field.</summary>
    public const int ErrorFieldNumber = 2;
    private global::Zenlavo.AsyncApi.Messages.Error error_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.Error Error {
      get { return error_; }
      set {
        error_ = value;
      }
    }

    /// <summary>Field number for the "result" field.</summary>
    public const int ResultFieldNumber = 3;
    private global::Zenlavo.AsyncApi.Messages.Empty result_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.Empty Result {
      get { return result_; }
      set {
        result_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as EnableDomainSsoResult);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(EnableDomainSsoResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and a single null as unequal. Otherwise it calls
      // the sub-message's own Equals.
      if (!object.Equals(Query, other.Query)) return false;
      if (!object.Equals(Error, other.Error)) return false;
      if (!object.Equals(Result, other.Result)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // Absent sub-messages add nothing, so a message with all three fields null and no unknown
      // fields hashes to 1.
      if (query_ != null) hash ^= Query.GetHashCode();
      if (error_ != null) hash ^= Error.GetHashCode();
      if (result_ != null) hash ^= Result.GetHashCode();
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
      if (query_ != null) {
        // Tags 10, 18 and 26 are fields 1, 2 and 3 with the length-delimited wire type.
        // WriteMessage writes the body's length before the body.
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (query_ != null) {
        // The size is one tag byte plus the length prefix plus the body. A Result whose own size
        // is 0 still costs 1 + 1 + 0 = 2 bytes, so setting it always changes the output.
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(EnableDomainSsoResult other) {
      if (other == null) {
        return;
      }
      if (other.query_ != null) {
        // An empty target is created first so the merge below copies other's set fields into it,
        // rather than storing other's instance.
        if (query_ == null) {
          Query = new global::Zenlavo.AsyncApi.Messages.EnableDomainSso();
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags are kept rather than dropped.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            // ReadMessage merges into the existing Query. If tag 10 appears twice, the two bodies
            // combine rather than the second replacing the first.
            if (query_ == null) {
              Query = new global::Zenlavo.AsyncApi.Messages.EnableDomainSso();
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

  }
}

#endregion Designer generated code
