/*
 * Packages one exportTresorActivity exchange as three optional submessages: the
 * ExportTresorActivity query (field 1), an Error (field 2) and an Empty result (field 3). Each
 * reference is null until it is assigned, merged or read, and every method checks for null before
 * using it. The copy constructor deep-copies, Equals and GetHashCode go by value, WriteTo and
 * CalculateSize emit only present fields as length-delimited entries, and both MergeFrom overloads
 * create a missing submessage before merging into it. The fields are independent, so a message may
 * carry an error, a result, both or neither.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

namespace Zenlavo.AsyncApi.Messages {
  /// <summary>
  /// path: asyncApi::exportTresorActivity
  /// \brief Exports an activity log for the whole tresor.
  ///
  /// \type query asyncApi::Query_exportTresorActivity
  /// \type result asyncApi::Result_exportTresorActivity
  /// </summary>
  public sealed class ExportTresorActivityResult : pb::IMessage<ExportTresorActivityResult> {
    private static readonly pb::MessageParser<ExportTresorActivityResult> _parser = new pb::MessageParser<ExportTresorActivityResult>(() => new ExportTresorActivityResult());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<ExportTresorActivityResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Position 203 in the shared descriptor's message list, right after the query message at
      // 202.
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[203]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ExportTresorActivityResult() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ExportTresorActivityResult(ExportTresorActivityResult other) : this() {
      // Each present submessage is cloned, so editing the copy's Query, Error or Result does not
      // change the source; absent ones stay null.
      query_ = other.query_ != null ? other.query_.Clone() : null;
      error_ = other.error_ != null ? other.error_.Clone() : null;
      result_ = other.result_ != null ? other.result_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ExportTresorActivityResult Clone() {
      return new ExportTresorActivityResult(this);
    }

    /// <summary>Field number for the "query" field.</summary>
    public const int QueryFieldNumber = 1;
    private global::Zenlavo.AsyncApi.Messages.ExportTresorActivity query_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.ExportTresorActivity Query {
      get { return query_; }
      set {
        // Stores the caller's instance itself, so later changes to it show up here; assigning null
        // clears the field, and WriteTo, CalculateSize and GetHashCode then skip it.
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
      return Equals(other as ExportTresorActivityResult);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(ExportTresorActivityResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and null against a set value as unequal, otherwise
      // deferring to the submessage's own Equals.
      if (!object.Equals(Query, other.Query)) return false;
      if (!object.Equals(Error, other.Error)) return false;
      if (!object.Equals(Result, other.Result)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // A submessage that is set but holds only defaults still adds its own hash, so it is told
      // apart from a null field, as in Equals.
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
        // Tag 10 is field 1 with wire type 2; WriteMessage writes the submessage's size as a
        // varint and then its bytes. Tags 18 and 26 below follow the same rule for fields 2 and 3.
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
        // ComputeMessageSize counts the length prefix too. A query with Format Csv and an empty
        // path has a 2-byte body, so this adds 1 tag + 1 length + 2 = 4.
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
    public void MergeFrom(ExportTresorActivityResult other) {
      if (other == null) {
        return;
      }
      // An existing submessage is merged into rather than replaced, so any of its fields that
      // other's copy leaves at the default keep their current values.
      if (other.query_ != null) {
        if (query_ == null) {
          query_ = new global::Zenlavo.AsyncApi.Messages.ExportTresorActivity();
        }
        Query.MergeFrom(other.Query);
      }
      if (other.error_ != null) {
        if (error_ == null) {
          error_ = new global::Zenlavo.AsyncApi.Messages.Error();
        }
        Error.MergeFrom(other.Error);
      }
      if (other.result_ != null) {
        if (result_ == null) {
          result_ = new global::Zenlavo.AsyncApi.Messages.Empty();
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
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            // If field 1 occurs more than once in the input, each occurrence is merged into the
            // same instance instead of replacing it.
            if (query_ == null) {
              query_ = new global::Zenlavo.AsyncApi.Messages.ExportTresorActivity();
            }
            // ReadMessage reads the length prefix, confines the nested parse to that many bytes,
            // then returns to this loop.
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
              result_ = new global::Zenlavo.AsyncApi.Messages.Empty();
            }
            input.ReadMessage(result_);
            break;
          }
        }
      }
    }

  }

}
