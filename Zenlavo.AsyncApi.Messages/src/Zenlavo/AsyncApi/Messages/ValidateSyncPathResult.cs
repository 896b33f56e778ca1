/*
 * Holds a protobuf message with three optional embedded messages: a path query, an error and an
 * inner result, carried as length-delimited fields 1 to 3. Data comes in through Parser or
 * MergeFrom(CodedInputStream), which reads tags until input ends and creates each sub-message the
 * first time its tag appears. It goes out through WriteTo, and CalculateSize predicts that
 * output's byte count. Equality, hashing, copying, merging and both serialization paths each
 * handle the same three fields plus the unknown-field set, so a new field must be handled in each
 * of them. Unrecognized tags are kept and written back out.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace Zenlavo.AsyncApi.Messages {

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class ValidateSyncPathResult : pb::IMessage<ValidateSyncPathResult> {
    /// <summary>
    /// Shared across all parses, and its factory yields an empty message that MergeFrom then fills.
    /// </summary>
    private static readonly pb::MessageParser<ValidateSyncPathResult> _parser = new pb::MessageParser<ValidateSyncPathResult>(() => new ValidateSyncPathResult());
    /// <summary>
    /// Stays null until a tag that no case of the read switch matches arrives.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<ValidateSyncPathResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Looked up by position in the reflection descriptor's message list, so it relies on that
      // list's order.
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[197]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ValidateSyncPathResult() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ValidateSyncPathResult(ValidateSyncPathResult other) : this() {
      // Deep-copies each sub-message and keeps null as null, so the copy has the same fields
      // present and changes to it do not reach the source.
      query_ = other.query_ != null ? other.query_.Clone() : null;
      error_ = other.error_ != null ? other.error_.Clone() : null;
      result_ = other.result_ != null ? other.result_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ValidateSyncPathResult Clone() {
      return new ValidateSyncPathResult(this);
    }

    /// <summary>Field number for the "query" field.</summary>
    public const int QueryFieldNumber = 1;
    private global::Zenlavo.AsyncApi.Messages.FSPath query_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.FSPath Query {
      get { return query_; }
      set {
        // Stores the caller's reference as-is, so later edits to the passed message show up here
        // too.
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
    private global::Zenlavo.AsyncApi.Messages.ValidateSyncPathResultInner result_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.ValidateSyncPathResultInner Result {
      get { return result_; }
      set {
        result_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as ValidateSyncPathResult);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(ValidateSyncPathResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (!object.Equals(Query, other.Query)) return false;
      if (!object.Equals(Error, other.Error)) return false;
      if (!object.Equals(Result, other.Result)) return false;
      // Unknown fields take part in equality, so two messages that differ only in unrecognized
      // data are not equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      // Absent fields add nothing, so an empty message hashes to 1.
      int hash = 1;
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
        // Each tag is (field number << 3) | 2, where 2 is the length-delimited wire type: 1→10,
        // 2→18, 3→26.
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
        // One byte covers the tag because field numbers below 16 fit in a single varint byte, and
        // ComputeMessageSize includes the length prefix.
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
    public void MergeFrom(ValidateSyncPathResult other) {
      if (other == null) {
        return;
      }
      // An existing sub-message is merged into rather than replaced, and null sub-messages in
      // other leave this message's values untouched.
      if (other.query_ != null) {
        if (query_ == null) {
          query_ = new global::Zenlavo.AsyncApi.Messages.FSPath();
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
          result_ = new global::Zenlavo.AsyncApi.Messages.ValidateSyncPathResultInner();
        }
        Result.MergeFrom(other.Result);
      }
      // Merges the unknown-field sets instead of overwriting this message's set.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Although it is listed first, the default case only handles tags that no other case
            // matches.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            // If the same field appears more than once in the input, each later occurrence is
            // merged into the instance made by the first one.
            if (query_ == null) {
              query_ = new global::Zenlavo.AsyncApi.Messages.FSPath();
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
              result_ = new global::Zenlavo.AsyncApi.Messages.ValidateSyncPathResultInner();
            }
            input.ReadMessage(result_);
            break;
          }
        }
      }
    }

  }

}
