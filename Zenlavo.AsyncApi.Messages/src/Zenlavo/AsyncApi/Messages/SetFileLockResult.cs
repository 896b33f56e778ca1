/*
 * Carries a SetFileLock value together with an Error and a SetFileLockResultInner as one protobuf
 * message. It also keeps any fields this build does not handle. Parsing goes through Parser, which
 * creates an empty instance and fills it with MergeFrom(CodedInputStream). Writing goes through
 * CalculateSize and WriteTo, which both skip null fields, so an unset field costs no bytes. The
 * copy constructor, Equals, GetHashCode, both MergeFrom overloads, WriteTo and CalculateSize each
 * walk the same three fields, so a new field must be added to every one of them.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
namespace Zenlavo.AsyncApi.Messages {
  public sealed class SetFileLockResult : pb::IMessage<SetFileLockResult> {
    /// <summary>
    /// The factory lambda gives every parse a fresh empty message, so parsed instances never share
    /// sub-messages.
    /// </summary>
    private static readonly pb::MessageParser<SetFileLockResult> _parser = new pb::MessageParser<SetFileLockResult>(() => new SetFileLockResult());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SetFileLockResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The descriptor is looked up by position in the MessagesReflection message list. The index
      // must match this message's position there, or reflection and JSON formatting would describe
      // another type.
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[280]; }
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Holds tags read from the wire that no case below handles. WriteTo writes them back out and
    /// CalculateSize counts them. It stays null until such a field appears.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SetFileLockResult() {
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SetFileLockResult(SetFileLockResult other) : this() {
      // Each sub-message is cloned rather than shared, so editing the copy's Query, Error or
      // Result does not change other. A null field stays null.
      query_ = other.query_ != null ? other.query_.Clone() : null;
      error_ = other.error_ != null ? other.error_.Clone() : null;
      result_ = other.result_ != null ? other.result_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SetFileLockResult Clone() {
      return new SetFileLockResult(this);
    }

    /// <summary>Field number for the "Query" field.</summary>
    public const int QueryFieldNumber = 1;
    private global::Zenlavo.AsyncApi.Messages.SetFileLock query_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.SetFileLock Query {
      get { return query_; }
      set {
        query_ = value;
      }
    }

    /// <summary>Field number for the "Error" field.</summary>
    public const int ErrorFieldNumber = 2;
    private global::Zenlavo.AsyncApi.Messages.Error error_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.Error Error {
      get { return error_; }
      set {
        error_ = value;
      }
    }

    /// <summary>Field number for the "Result" field.</summary>
    public const int ResultFieldNumber = 3;
    private global::Zenlavo.AsyncApi.Messages.SetFileLockResultInner result_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.SetFileLockResultInner Result {
      get { return result_; }
      set {
        result_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as SetFileLockResult);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SetFileLockResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Sub-messages are compared by value through their own Equals. Two nulls are equal, but a
      // null field and an empty sub-message are not.
      if (!object.Equals(Query, other.Query)) return false;
      if (!object.Equals(Error, other.Error)) return false;
      if (!object.Equals(Result, other.Result)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Only non-null fields are folded in by XOR. Equal messages always hash equal because Equals
      // checks the same fields.
      if (query_ != null) hash ^= Query.GetHashCode();
      if (error_ != null) hash ^= Error.GetHashCode();
      if (result_ != null) hash ^= Result.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (query_ != null) {
        // Tag 10 is (1 << 3) | 2, meaning field 1 with the length-delimited wire type. Tags 18 and
        // 26 are fields 2 and 3 built the same way. WriteMessage writes the length prefix and then
        // the body.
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
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (query_ != null) {
        // The tag takes one byte because field numbers below 16 fit in a single varint byte.
        // ComputeMessageSize already includes the length prefix.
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
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SetFileLockResult other) {
      // A null argument is a no-op, not an error.
      if (other == null) {
        return;
      }
      if (other.query_ != null) {
        if (query_ == null) {
          // A sub-message present in other is merged field by field into this one instead of
          // replacing it. Fields set here survive unless other's sub-message sets them too.
          query_ = new global::Zenlavo.AsyncApi.Messages.SetFileLock();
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
          result_ = new global::Zenlavo.AsyncApi.Messages.SetFileLockResultInner();
        }
        Result.MergeFrom(other.Result);
      }
      // Unknown fields from both messages are combined, so nothing read from either side is lost.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current length-limited sub-message,
      // which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unhandled tags are kept instead of dropped, so re-serializing preserves fields added
            // by a newer sender.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            // If the same field appears again on the wire, it merges into the existing sub-message
            // instead of replacing it, following protobuf rules for embedded messages.
            if (query_ == null) {
              query_ = new global::Zenlavo.AsyncApi.Messages.SetFileLock();
            }
            input.ReadMessage(Query);
            break;
          }
          case 18: {
            if (error_ == null) {
              error_ = new global::Zenlavo.AsyncApi.Messages.Error();
            }
            input.ReadMessage(Error);
            break;
          }
          case 26: {
            if (result_ == null) {
              result_ = new global::Zenlavo.AsyncApi.Messages.SetFileLockResultInner();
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
