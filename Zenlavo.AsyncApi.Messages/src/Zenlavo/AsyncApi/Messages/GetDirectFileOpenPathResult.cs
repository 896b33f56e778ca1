/*
 * Pairs a getDirectFileOpenPath request with its outcome as three optional submessages: a RelPath
 * query (field 1), an Error (field 2) and an FSPath result (field 3). References start null; the
 * copy constructor clones whichever are present, Equals and GetHashCode compare by value, and
 * WriteTo and CalculateSize apply the same null tests so they agree on what is written. Parsing or
 * merging allocates a submessage only when its field appears, and merges into an existing one
 * instead of overwriting it. Tags other than 10, 18 and 26 go to _unknownFields and are written
 * back after the known fields.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

namespace Zenlavo.AsyncApi.Messages {
  /// <summary>
  /// path: asyncApi::getDirectFileOpenPath
  /// \brief Returns with a real OS-level file path for the specified file. The file must be in active state.
  ///
  /// \type query asyncApi::RelPath
  /// \type result asyncApi::FSPath
  /// </summary>
  public sealed class GetDirectFileOpenPathResult : pb::IMessage<GetDirectFileOpenPathResult> {
    /// <summary>
    /// Parsing builds an empty instance with this factory and then fills it through
    /// MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<GetDirectFileOpenPathResult> _parser = new pb::MessageParser<GetDirectFileOpenPathResult>(() => new GetDirectFileOpenPathResult());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<GetDirectFileOpenPathResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Index 204 into the shared descriptor's message list; ToString's JSON output uses this
      // descriptor to name and format the fields.
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[204]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public GetDirectFileOpenPathResult() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public GetDirectFileOpenPathResult(GetDirectFileOpenPathResult other) : this() {
      // A null submessage stays null and a present one is cloned, so the two instances do not
      // share these submessage objects.
      query_ = other.query_ != null ? other.query_.Clone() : null;
      error_ = other.error_ != null ? other.error_.Clone() : null;
      result_ = other.result_ != null ? other.result_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public GetDirectFileOpenPathResult Clone() {
      return new GetDirectFileOpenPathResult(this);
    }

    /// <summary>Field number for the "query" field.</summary>
    public const int QueryFieldNumber = 1;
    /// <summary>
    /// The setter stores the reference without a null check or copy; null means the query is absent
    /// on the wire.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.RelPath query_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.RelPath Query {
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
    private global::Zenlavo.AsyncApi.Messages.FSPath result_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.FSPath Result {
      get { return result_; }
      set {
        result_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as GetDirectFileOpenPathResult);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(GetDirectFileOpenPathResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Query, Error and Result are compared in turn and the first mismatch returns false; unknown
      // fields must match as well.
      if (!object.Equals(Query, other.Query)) return false;
      if (!object.Equals(Error, other.Error)) return false;
      if (!object.Equals(Result, other.Result)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // Each present field XORs in its hash; with all three null and no unknown fields the result
      // stays 1.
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
        // Tag 26 is field 3 with wire type 2: 3 << 3 | 2 = 26. A present FSPath whose own size is
        // 0 still writes this tag and a single 0 length byte, so its presence survives a round
        // trip.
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
        // Tag byte plus ComputeMessageSize, which counts the varint length prefix and the body; a
        // 130-byte body needs a 2-byte prefix, giving 1 + 2 + 130 = 133.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Result);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(GetDirectFileOpenPathResult other) {
      if (other == null) {
        return;
      }
      // Only fields present in other are touched; a null field there leaves this instance's value
      // in place, and a missing target is created first so there is something to merge into.
      if (other.query_ != null) {
        if (query_ == null) {
          query_ = new global::Zenlavo.AsyncApi.Messages.RelPath();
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
          result_ = new global::Zenlavo.AsyncApi.Messages.FSPath();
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
            // MergeFieldFrom reads the rest of the field for the current tag and stores it,
            // creating the set when it is still null.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            if (query_ == null) {
              query_ = new global::Zenlavo.AsyncApi.Messages.RelPath();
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
            // Reusing an existing result_ means two field-3 entries in one input are merged into a
            // single FSPath.
            if (result_ == null) {
              result_ = new global::Zenlavo.AsyncApi.Messages.FSPath();
            }
            input.ReadMessage(result_);
            break;
          }
        }
      }
    }

  }

}
