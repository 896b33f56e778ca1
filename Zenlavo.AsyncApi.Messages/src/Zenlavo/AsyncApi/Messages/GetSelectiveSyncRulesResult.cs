/*
 * Carries a getSelectiveSyncRules exchange as three optional submessages: an Empty query (field
 * 1), an Error (field 2) and a SelectiveSyncRules result (field 3), each null until set. It
 * follows the same pattern as the other result wrappers: deep copy on Clone, value equality, null
 * fields left out of WriteTo and CalculateSize, and MergeFrom overloads that create a submessage
 * when it first appears and merge into it afterwards. Its descriptor sits at index 201, ahead of
 * the export messages at 202 and 203.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

namespace Zenlavo.AsyncApi.Messages {
  /// <summary>
  /// path: asyncApi::getSelectiveSyncRules
  /// \brief Returns with the selective sync rules of the current account.
  ///
  /// \type result asyncApi::Result_getSelectiveSyncRules
  /// </summary>
  public sealed class GetSelectiveSyncRulesResult : pb::IMessage<GetSelectiveSyncRulesResult> {
    /// <summary>
    /// The factory runs once per parse, so parsed messages never share an instance.
    /// </summary>
    private static readonly pb::MessageParser<GetSelectiveSyncRulesResult> _parser = new pb::MessageParser<GetSelectiveSyncRulesResult>(() => new GetSelectiveSyncRulesResult());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<GetSelectiveSyncRulesResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Index 201 must track this message's position in the shared descriptor list, which also
      // serves ToString and reflection.
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[201]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public GetSelectiveSyncRulesResult() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public GetSelectiveSyncRulesResult(GetSelectiveSyncRulesResult other) : this() {
      // Present submessages are cloned, null ones stay null, and unknown fields are copied too, so
      // the clone is independent of this instance's submessages.
      query_ = other.query_ != null ? other.query_.Clone() : null;
      error_ = other.error_ != null ? other.error_.Clone() : null;
      result_ = other.result_ != null ? other.result_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public GetSelectiveSyncRulesResult Clone() {
      return new GetSelectiveSyncRulesResult(this);
    }

    /// <summary>Field number for the "query" field.</summary>
    public const int QueryFieldNumber = 1;
    /// <summary>
    /// A null query is simply not sent; set an Empty instance to include field 1.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.Empty query_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.Empty Query {
      get { return query_; }
      set {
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
    /// <summary>
    /// Set by the receiver or by parsing; null after parsing means no field 3 was present in the
    /// input.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.SelectiveSyncRules result_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.SelectiveSyncRules Result {
      get { return result_; }
      set {
        result_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as GetSelectiveSyncRulesResult);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(GetSelectiveSyncRulesResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Each submessage pair must be both null or equal by value; a set but empty submessage does
      // not equal a null one.
      if (!object.Equals(Query, other.Query)) return false;
      if (!object.Equals(Error, other.Error)) return false;
      if (!object.Equals(Result, other.Result)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // XOR ignores order and equal terms cancel, so different messages can share a hash; Equals
      // still makes the final decision.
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
        output.WriteRawTag(10);
        output.WriteMessage(Query);
      }
      if (error_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(Error);
      }
      if (result_ != null) {
        // Fields are always written in order 1, 2, 3 and then unknown fields, whatever order they
        // were read in.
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
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Query);
      }
      if (error_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Error);
      }
      if (result_ != null) {
        // For a SelectiveSyncRules body of 5 bytes this adds 1 tag + 1 length + 5 = 7.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Result);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(GetSelectiveSyncRulesResult other) {
      if (other == null) {
        return;
      }
      if (other.query_ != null) {
        if (query_ == null) {
          query_ = new global::Zenlavo.AsyncApi.Messages.Empty();
        }
        Query.MergeFrom(other.Query);
      }
      if (other.error_ != null) {
        if (error_ == null) {
          error_ = new global::Zenlavo.AsyncApi.Messages.Error();
        }
        Error.MergeFrom(other.Error);
      }
      // The result from other is merged field by field into any existing SelectiveSyncRules, so
      // values already here that other does not set are kept.
      if (other.result_ != null) {
        if (result_ == null) {
          result_ = new global::Zenlavo.AsyncApi.Messages.SelectiveSyncRules();
        }
        Result.MergeFrom(other.Result);
      }
      // Unknown fields from other are combined into this instance's set, which is created if still
      // null.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      // Each tag packs field number and wire type, so 10, 18 and 26 are fields 1, 2 and 3 as
      // length-delimited entries; those fields with any other wire type fall to the default
      // branch.
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            if (query_ == null) {
              query_ = new global::Zenlavo.AsyncApi.Messages.Empty();
            }
            input.ReadMessage(query_);
            break;
          }
          case 18: {
            if (error_ == null) {
              error_ = new global::Zenlavo.AsyncApi.Messages.Error();
            }
            input.ReadMessage(error_);
            break;
          }
          case 26: {
            if (result_ == null) {
              // The instance is created only when field 3 appears, so a reply without a result
              // keeps Result null after parsing.
              result_ = new global::Zenlavo.AsyncApi.Messages.SelectiveSyncRules();
            }
            input.ReadMessage(result_);
            break;
          }
        }
      }
    }

  }

}
