/*
 * Carries the reply to a SetTresorPinStatus query. It holds the query itself as field 1, an Error
 * as field 2 and an Empty result as field 3, and each of these nested messages may be null. Every
 * method treats a null field as absent: WriteTo and CalculateSize skip it, Equals compares it
 * through object.Equals, and both MergeFrom overloads create the nested instance on first use and
 * then merge into it. Nothing here prevents Error and Result from both being set, so readers
 * should check each one for null. Unknown fields read from a stream are kept and written after the
 * known ones.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Zenlavo.AsyncApi.Messages {

  /// <summary>
  ///*
  /// Response to a SetTresorPinStatus message
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class SetTresorPinStatusResult : pb::IMessage<SetTresorPinStatusResult> {
    /// <summary>
    /// The shared parser builds a new empty reply for each parse.
    /// </summary>
    private static readonly pb::MessageParser<SetTresorPinStatusResult> _parser = new pb::MessageParser<SetTresorPinStatusResult>(() => new SetTresorPinStatusResult());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<SetTresorPinStatusResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // The descriptor is looked up by position in MessagesReflection's message list, so the index
      // has to match this message's entry.
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[211]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public SetTresorPinStatusResult() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public SetTresorPinStatusResult(SetTresorPinStatusResult other) : this() {
      // Each nested message goes through its own Clone() instead of having its reference copied,
      // and a null field stays null.
      query_ = other.query_ != null ? other.query_.Clone() : null;
      error_ = other.error_ != null ? other.error_.Clone() : null;
      result_ = other.result_ != null ? other.result_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public SetTresorPinStatusResult Clone() {
      return new SetTresorPinStatusResult(this);
    }

    /// <summary>Field number for the "query" field.</summary>
    public const int QueryFieldNumber = 1;
    /// <summary>
    /// The setter stores the given instance as it is, null included, and setting null removes field
    /// 1 from the output.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.SetTresorPinStatus query_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.SetTresorPinStatus Query {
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
      return Equals(other as SetTresorPinStatusResult);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(SetTresorPinStatusResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and otherwise calls the nested message's Equals,
      // so a null field and a set but default field compare unequal.
      if (!object.Equals(Query, other.Query)) return false;
      if (!object.Equals(Error, other.Error)) return false;
      if (!object.Equals(Result, other.Result)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // The hash starts at 1 and XORs in each field that is present, so absent fields leave it
      // unchanged.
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
        // Tag 10 is (1 << 3) | 2, which means field 1 with the length-delimited wire type, and
        // WriteMessage writes the length before the body. Tags 18 and 26 follow the same rule for
        // fields 2 and 3.
        output.WriteRawTag(10);
        output.WriteMessage(Query);
      }
      if (error_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(Error);
      }
      if (result_ != null) {
        // A non-null but empty Result still writes two bytes, tag 26 and a length of 0, which is
        // how a set Result is told apart from none.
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
        // The size is one tag byte plus ComputeMessageSize, which counts the length prefix and the
        // body. For example, a 2-byte nested message adds 1 + 1 + 2 = 4, and this count must match
        // what WriteTo emits.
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
    public void MergeFrom(SetTresorPinStatusResult other) {
      if (other == null) {
        return;
      }
      if (other.query_ != null) {
        // An empty target is created first so that the merge adds to any query already held
        // instead of replacing it.
        if (query_ == null) {
          query_ = new global::Zenlavo.AsyncApi.Messages.SetTresorPinStatus();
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
      // Unknown fields from both messages are combined, and the result stays null when neither
      // side has any.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // The loop runs until ReadTag returns 0 at the end of the input.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Tags other than 10, 18 and 26 are kept here so that they survive a later WriteTo.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            // If field 1 appears twice, the second copy merges into the instance built for the
            // first instead of replacing it.
            if (query_ == null) {
              query_ = new global::Zenlavo.AsyncApi.Messages.SetTresorPinStatus();
            }
            input.ReadMessage(query_);
            break;
          }
          case 18: {
            // The same create-then-merge step applies to the error field.
            if (error_ == null) {
              error_ = new global::Zenlavo.AsyncApi.Messages.Error();
            }
            input.ReadMessage(error_);
            break;
          }
          case 26: {
            // A present but zero-length result still leaves a non-null instance here, so Result
            // then reads as set.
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

#endregion Designer generated code
