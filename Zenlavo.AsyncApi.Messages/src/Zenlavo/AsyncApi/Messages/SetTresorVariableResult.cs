/*
 * Carries the reply to a SetVariable query. It holds that query as field 1, an Error as field 2
 * and an Empty result as field 3, and each of these nested messages may be null. Every method
 * treats null as absent: WriteTo and CalculateSize skip it, Equals compares through object.Equals,
 * and both MergeFrom overloads build the nested instance on first use before merging into it.
 * Nothing here enforces that only one of Error and Result is set, so callers should check each for
 * null. Unknown fields met while reading are kept and written after the known ones.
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
  /// Response to a SetVariable message
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class SetTresorVariableResult : pb::IMessage<SetTresorVariableResult> {
    /// <summary>
    /// The shared parser supplies a new empty reply for each parse.
    /// </summary>
    private static readonly pb::MessageParser<SetTresorVariableResult> _parser = new pb::MessageParser<SetTresorVariableResult>(() => new SetTresorVariableResult());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<SetTresorVariableResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // The descriptor is fetched by position in MessagesReflection's message list, so this index
      // must match this message's entry.
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[214]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public SetTresorVariableResult() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public SetTresorVariableResult(SetTresorVariableResult other) : this() {
      // Each nested message is duplicated through its Clone() instead of having its reference
      // copied, and null is carried over as null.
      query_ = other.query_ != null ? other.query_.Clone() : null;
      error_ = other.error_ != null ? other.error_.Clone() : null;
      result_ = other.result_ != null ? other.result_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public SetTresorVariableResult Clone() {
      return new SetTresorVariableResult(this);
    }

    /// <summary>Field number for the "query" field.</summary>
    public const int QueryFieldNumber = 1;
    /// <summary>
    /// The setter stores whatever it is given, and a null value leaves field 1 out of the output.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.SetVariable query_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.SetVariable Query {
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
      return Equals(other as SetTresorVariableResult);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(SetTresorVariableResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and otherwise defers to the nested message's
      // Equals, so a missing query never equals a present empty one.
      if (!object.Equals(Query, other.Query)) return false;
      if (!object.Equals(Error, other.Error)) return false;
      if (!object.Equals(Result, other.Result)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // The hash starts at 1 and XORs in each present field, so absent fields add nothing.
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
        // Tag 10 is (1 << 3) | 2, which means field 1 as length-delimited, and 18 and 26 apply the
        // same rule to fields 2 and 3. WriteMessage writes the length prefix first.
        output.WriteRawTag(10);
        output.WriteMessage(Query);
      }
      if (error_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(Error);
      }
      if (result_ != null) {
        // A non-null but empty Result costs two bytes, tag 26 and a length of 0, which marks it as
        // present on the wire.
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
        // The size is one tag byte plus ComputeMessageSize, which includes the length prefix. For
        // example, a 3-byte query adds 1 + 1 + 3 = 5, and this must equal what WriteTo writes.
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
    public void MergeFrom(SetTresorVariableResult other) {
      if (other == null) {
        return;
      }
      if (other.query_ != null) {
        // An empty SetVariable is created first so that the merge adds to an existing query
        // instead of replacing it.
        if (query_ == null) {
          query_ = new global::Zenlavo.AsyncApi.Messages.SetVariable();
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
      // The unknown fields of both messages are merged, and the result stays null if neither side
      // has any.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Fields with unrecognised tags are stored so that they are written back on output.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            // A second field 1 merges into the instance created for the first instead of starting
            // over.
            if (query_ == null) {
              query_ = new global::Zenlavo.AsyncApi.Messages.SetVariable();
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
            // A present but zero-length result still leaves Result non-null after reading.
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
