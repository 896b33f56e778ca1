/*
 * Encodes and decodes two protobuf messages that answer a fingerprint lookup. The inner class
 * holds a list of KeyIdAndFingerprint entries under field 1. The outer class carries up to three
 * optional submessages: query (field 1, an Empty), error (field 2) and result (field 3, the inner
 * class). Bytes arrive through MergeFrom(CodedInputStream), which dispatches on each wire tag, and
 * leave through WriteTo, whose byte count CalculateSize must match exactly so a parent can write
 * the length prefix before the body. Both classes keep unrecognised fields in _unknownFields so
 * they are written back out, copy through a copy constructor, and parse from a fresh instance made
 * by their static factory lambda.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace Zenlavo.AsyncApi.Messages {
  /// <summary>
  /// Generated message.
  /// </summary>
  public sealed class GetOwnPublicKeyFingerprintsResultInner : pb::IMessage<GetOwnPublicKeyFingerprintsResultInner> {
    /// <summary>
    /// Stays null until MergeFieldFrom or a merge from another message creates it, so WriteTo,
    /// CalculateSize and GetHashCode skip it while it is null.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pb::MessageParser<GetOwnPublicKeyFingerprintsResultInner> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pbr::MessageDescriptor Descriptor {
      // Looks the descriptor up by position in the shared MessagesReflection descriptor, so the
      // index must match this message's place in that list; the outer class below reads the next
      // slot, 557.
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[556]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public GetOwnPublicKeyFingerprintsResultInner() {
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public GetOwnPublicKeyFingerprintsResultInner(GetOwnPublicKeyFingerprintsResultInner other) : this() {
      // Gives the copy its own list, so adding or removing entries on one message does not change
      // the other.
      fingerprint_ = other.fingerprint_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public GetOwnPublicKeyFingerprintsResultInner Clone() {
      return new GetOwnPublicKeyFingerprintsResultInner(this);
    }

    /// <summary>Field number for the "fingerprint" field.</summary>
    public const int FingerprintFieldNumber = 1;
    /// <summary>
    /// Codec for field 1 as length-delimited messages: tag 10 is (1 &lt;&lt; 3) | 2, which is field
    /// number 1 with wire type 2, and each element is parsed with KeyIdAndFingerprint.Parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::Zenlavo.AsyncApi.Messages.KeyIdAndFingerprint> _repeated_fingerprint_codec
        = pb::FieldCodec.ForMessage(10, global::Zenlavo.AsyncApi.Messages.KeyIdAndFingerprint.Parser);
    /// <summary>
    /// Readonly and created up front, so Fingerprint is never null; callers change the list's
    /// contents instead of replacing it, and an empty list writes no bytes.
    /// </summary>
    private readonly pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.KeyIdAndFingerprint> fingerprint_ = new pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.KeyIdAndFingerprint>();
    [global::System.Diagnostics.DebuggerNonUserCode]
    public pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.KeyIdAndFingerprint> Fingerprint {
      get { return fingerprint_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override bool Equals(object other) {
      return Equals(other as GetOwnPublicKeyFingerprintsResultInner);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool Equals(GetOwnPublicKeyFingerprintsResultInner other) {
      // A null argument is never equal, and the same reference returns true before any field is
      // compared.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // RepeatedField equality compares the elements in order, so the same fingerprints in a
      // different order make two messages unequal.
      if(!fingerprint_.Equals(other.fingerprint_)) return false;
      // Unknown fields take part in equality, so two messages with the same fingerprints still
      // differ if only one kept extra fields read from the wire.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override int GetHashCode() {
      // Starts at 1 and XORs in each part; the list's hash always counts, while unknown fields
      // count only when present.
      int hash = 1;
      hash ^= fingerprint_.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void WriteTo(pb::CodedOutputStream output) {
      // Each entry goes out as its own tag-10 record followed by the entry's length and bytes, and
      // unknown fields follow the known ones.
      fingerprint_.WriteTo(output, _repeated_fingerprint_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      // Must equal what WriteTo emits: per entry one tag byte, the length varint and the entry's
      // bytes; two entries of 5 bytes each give 2 × (1 + 1 + 5) = 14.
      size += fingerprint_.CalculateSize(_repeated_fingerprint_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(GetOwnPublicKeyFingerprintsResultInner other) {
      if (other == null) {
        return;
      }
      // Appends rather than replaces: 2 entries merged with 3 gives 5, and merging the same
      // message twice repeats its entries.
      fingerprint_.Add(other.fingerprint_);
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current length-limited submessage,
      // which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // A tag other than 10 is kept in _unknownFields instead of being dropped, so WriteTo
            // puts it back on the wire.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            // Each tag-10 record adds one KeyIdAndFingerprint and leaves earlier entries in place,
            // the same append rule as MergeFrom(other).
            fingerprint_.AddEntriesFrom(input, _repeated_fingerprint_codec);
            break;
          }
        }
      }
    }

    /// <summary>
    /// Parser makes a fresh instance with this factory and fills it through
    /// MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<GetOwnPublicKeyFingerprintsResultInner> _parser = new pb::MessageParser<GetOwnPublicKeyFingerprintsResultInner>(() => new GetOwnPublicKeyFingerprintsResultInner());
  }

}

namespace Zenlavo.AsyncApi.Messages {
  /// <summary>
  /// Generated message.
  /// </summary>
  public sealed class GetOwnPublicKeyFingerprintsResult : pb::IMessage<GetOwnPublicKeyFingerprintsResult> {
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pb::MessageParser<GetOwnPublicKeyFingerprintsResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[557]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public GetOwnPublicKeyFingerprintsResult() {
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public GetOwnPublicKeyFingerprintsResult(GetOwnPublicKeyFingerprintsResult other) : this() {
      // Each submessage is cloned when present and left null otherwise, so absence carries over
      // and the copy shares no submessage instance with the original.
      query_ = other.query_ != null ? other.query_.Clone() : null;
      error_ = other.error_ != null ? other.error_.Clone() : null;
      result_ = other.result_ != null ? other.result_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public GetOwnPublicKeyFingerprintsResult Clone() {
      return new GetOwnPublicKeyFingerprintsResult(this);
    }

    /// <summary>Field number for the "query" field.</summary>
    public const int QueryFieldNumber = 1;
    /// <summary>
    /// Null means the field is absent; the setter accepts null to clear it, and WriteTo,
    /// CalculateSize and GetHashCode skip null submessages.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.Empty query_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::Zenlavo.AsyncApi.Messages.Empty Query {
      get { return query_; }
      set {
        query_ = value;
      }
    }

    /// <summary>Field number for the "error" field.</summary>
    public const int ErrorFieldNumber = 2;
    private global::Zenlavo.AsyncApi.Messages.Error error_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::Zenlavo.AsyncApi.Messages.Error Error {
      get { return error_; }
      set {
        error_ = value;
      }
    }

    /// <summary>Field number for the "result" field.</summary>
    public const int ResultFieldNumber = 3;
    private global::Zenlavo.AsyncApi.Messages.GetOwnPublicKeyFingerprintsResultInner result_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::Zenlavo.AsyncApi.Messages.GetOwnPublicKeyFingerprintsResultInner Result {
      get { return result_; }
      set {
        result_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override bool Equals(object other) {
      return Equals(other as GetOwnPublicKeyFingerprintsResult);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool Equals(GetOwnPublicKeyFingerprintsResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals counts two nulls as equal and a null against a set value as unequal, so an
      // absent submessage differs from a present one with default contents.
      if (!object.Equals(Query, other.Query)) return false;
      if (!object.Equals(Error, other.Error)) return false;
      if (!object.Equals(Result, other.Result)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override int GetHashCode() {
      int hash = 1;
      if (query_ != null) hash ^= Query.GetHashCode();
      if (error_ != null) hash ^= Error.GetHashCode();
      if (result_ != null) hash ^= Result.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void WriteTo(pb::CodedOutputStream output) {
      if (query_ != null) {
        // Tags 10, 18 and 26 are fields 1, 2 and 3 with wire type 2, each followed by the
        // submessage's length and bytes, written in field order.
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

    [global::System.Diagnostics.DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      if (query_ != null) {
        // Each present field costs one tag byte plus ComputeMessageSize, which covers the length
        // prefix and the body; an Error of 12 bytes adds 1 + 1 + 12 = 14.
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

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(GetOwnPublicKeyFingerprintsResult other) {
      if (other == null) {
        return;
      }
      if (other.query_ != null) {
        // A missing submessage is created empty first and the other's fields are then merged into
        // it, so fields set only on this side are kept.
        if (query_ == null) {
          Query = new global::Zenlavo.AsyncApi.Messages.Empty();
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
          Result = new global::Zenlavo.AsyncApi.Messages.GetOwnPublicKeyFingerprintsResultInner();
        }
        Result.MergeFrom(other.Result);
      }
      // Unknown fields from both sides are combined instead of the other side's replacing these.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            // A repeated tag merges into the submessage already read instead of replacing it, so
            // two tag-18 records combine their Error contents.
            if (query_ == null) {
              Query = new global::Zenlavo.AsyncApi.Messages.Empty();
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
              Result = new global::Zenlavo.AsyncApi.Messages.GetOwnPublicKeyFingerprintsResultInner();
            }
            input.ReadMessage(Result);
            break;
          }
        }
      }
    }

    private static readonly pb::MessageParser<GetOwnPublicKeyFingerprintsResult> _parser = new pb::MessageParser<GetOwnPublicKeyFingerprintsResult>(() => new GetOwnPublicKeyFingerprintsResult());
  }
}
