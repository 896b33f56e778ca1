/*
 * Defines two message types that read and write themselves in the Protocol Buffers binary format
 * and also support copying, merging and value equality. RefreshRate holds two scalar fields: an
 * enum rate and an unsigned timeout. SetRefreshRateResult holds three nested messages: a
 * RefreshRate query, an Error and an Empty result. Data enters through the Parser or
 * MergeFrom(CodedInputStream) and leaves through WriteTo, and CalculateSize reports the byte count
 * WriteTo will produce. Fields still at their default (zero or null) are skipped by WriteTo,
 * CalculateSize, GetHashCode and MergeFrom(other).
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Garrimex.Asyncapi.Messages {
  #region Messages

  /// <summary>
  /// refresh rate
  /// </summary>
  public sealed class RefreshRate : pb::IMessage<RefreshRate> {
    /// <summary>
    /// One parser per type is shared by all callers, and its factory gives each parse a new empty
    /// instance to fill.
    /// </summary>
    private static readonly pb::MessageParser<RefreshRate> _parser = new pb::MessageParser<RefreshRate>(() => new RefreshRate());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<RefreshRate> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Finds this type's descriptor at position 69 in the shared MessagesReflection message list,
      // and ToString's JSON output reads fields through that descriptor.
      get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[69]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public RefreshRate() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public RefreshRate(RefreshRate other) : this() {
      // Both fields are value types, so the copy does not change when the source is later changed.
      rate_ = other.rate_;
      timeout_ = other.timeout_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public RefreshRate Clone() {
      return new RefreshRate(this);
    }

    /// <summary>Field number for the "rate" field.</summary>
    public const int RateFieldNumber = 1;
    /// <summary>
    /// Enum value 0 counts as unset, so it is never written or merged over another value.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.GlobalState.Types.RefreshRate rate_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.GlobalState.Types.RefreshRate Rate {
      get { return rate_; }
      set {
        rate_ = value;
      }
    }

    /// <summary>Field number for the "timeout" field.</summary>
    public const int TimeoutFieldNumber = 2;
    /// <summary>
    /// A Timeout of 0 is treated as unset in the same way as Rate.
    /// </summary>
    private uint timeout_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public uint Timeout {
      get { return timeout_; }
      set {
        timeout_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as RefreshRate);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(RefreshRate other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Equality compares the two fields by value, so two separate instances with the same rate
      // and timeout are equal.
      if (Rate != other.Rate) return false;
      if (Timeout != other.Timeout) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // Starts from 1 and XORs in only non-default fields, so equal messages give equal hashes
      // whatever their history.
      if (Rate != 0) hash ^= Rate.GetHashCode();
      if (Timeout != 0) hash ^= Timeout.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tag 8 is field 1 with varint wire type, because (1 << 3) | 0 = 8, and tag 16 is field 2,
      // because (2 << 3) | 0 = 16.
      if (Rate != 0) {
        output.WriteRawTag(8);
        output.WriteEnum((int) Rate);
      }
      if (Timeout != 0) {
        output.WriteRawTag(16);
        output.WriteUInt32(Timeout);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (Rate != 0) {
        // Each present field costs one tag byte plus its varint. For example, Timeout 300 takes 2
        // varint bytes, so it adds 3, and a Rate of 1 adds 2, giving a total of 5.
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Rate);
      }
      if (Timeout != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(Timeout);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(RefreshRate other) {
      if (other == null) {
        return;
      }
      // Only non-zero values in other overwrite this one, so merging cannot reset a field back to
      // 0.
      if (other.Rate != 0) {
        Rate = other.Rate;
      }
      if (other.Timeout != 0) {
        Timeout = other.Timeout;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which stops the loop, and a field that appears
      // twice keeps the last value read.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognised tags are skipped and dropped, so they are not kept on re-serialisation.
            input.SkipLastField();
            break;
          case 8: {
            // The cast keeps any integer read, including numbers that match no named enum member.
            rate_ = (global::Garrimex.Asyncapi.Messages.GlobalState.Types.RefreshRate) input.ReadEnum();
            break;
          }
          case 16: {
            Timeout = input.ReadUInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// set refresh rate
  /// </summary>
  public sealed class SetRefreshRateResult : pb::IMessage<SetRefreshRateResult> {
    /// <summary>
    /// Shared parser for result messages; each parse fills a new instance.
    /// </summary>
    private static readonly pb::MessageParser<SetRefreshRateResult> _parser = new pb::MessageParser<SetRefreshRateResult>(() => new SetRefreshRateResult());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<SetRefreshRateResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[70]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public SetRefreshRateResult() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public SetRefreshRateResult(SetRefreshRateResult other) : this() {
      // Nested messages are cloned rather than shared, so editing the copy's Query, Error or
      // Result leaves the source unchanged.
      Query = other.query_ != null ? other.Query.Clone() : null;
      Error = other.error_ != null ? other.Error.Clone() : null;
      Result = other.result_ != null ? other.Result.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public SetRefreshRateResult Clone() {
      return new SetRefreshRateResult(this);
    }

    /// <summary>Field number for the "query" field.</summary>
    public const int QueryFieldNumber = 1;
    /// <summary>
    /// Each of the three nested fields is an independent, nullable reference, and null means
    /// absent.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.RefreshRate query_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.RefreshRate Query {
      get { return query_; }
      set {
        query_ = value;
      }
    }

    /// <summary>Field number for the "error" field.</summary>
    public const int ErrorFieldNumber = 2;
    private global::Garrimex.Asyncapi.Messages.Error error_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.Error Error {
      get { return error_; }
      set {
        error_ = value;
      }
    }

    /// <summary>Field number for the "result" field.</summary>
    public const int ResultFieldNumber = 3;
    private global::Garrimex.Asyncapi.Messages.Empty result_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.Empty Result {
      get { return result_; }
      set {
        result_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as SetRefreshRateResult);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(SetRefreshRateResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and null against non-null as unequal, then
      // compares nested messages by value.
      if (!object.Equals(Query, other.Query)) return false;
      if (!object.Equals(Error, other.Error)) return false;
      if (!object.Equals(Result, other.Result)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // Null fields are left out of the hash, matching how Equals treats them.
      if (query_ != null) hash ^= Query.GetHashCode();
      if (error_ != null) hash ^= Error.GetHashCode();
      if (result_ != null) hash ^= Result.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tags 10, 18 and 26 mark fields 1, 2 and 3 with length-delimited wire type 2. WriteMessage
      // writes a length prefix before the nested bytes.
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (query_ != null) {
        // ComputeMessageSize includes the nested message's length prefix, and the extra 1 is the
        // tag byte.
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(SetRefreshRateResult other) {
      if (other == null) {
        return;
      }
      if (other.query_ != null) {
        // A missing nested message is created empty first, so other's fields merge into it rather
        // than replacing the reference. The two messages therefore never share an instance.
        if (query_ == null) {
          query_ = new global::Garrimex.Asyncapi.Messages.RefreshRate();
        }
        // This calls RefreshRate.MergeFrom, where a zero rate or timeout in other leaves the
        // existing value in place.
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          // ReadMessage fills the existing instance. If field 1 appears twice in the input, the
          // second copy merges into the first rather than replacing it.
          case 10: {
            if (query_ == null) {
              query_ = new global::Garrimex.Asyncapi.Messages.RefreshRate();
            }
            input.ReadMessage(query_);
            break;
          }
          case 18: {
            // Error and Result are each created lazily in the same way, and absent fields stay
            // null after parsing.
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

  #endregion

}

#endregion Designer generated code
