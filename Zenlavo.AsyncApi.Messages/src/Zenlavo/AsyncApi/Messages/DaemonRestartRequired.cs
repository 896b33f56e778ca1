/*
 * Defines a protobuf message that announces a restart, holding a RestartReason enum and an
 * unsigned 32-bit Timeout, both plain scalars. Copying, merging and equality therefore work on two
 * values plus the unknown-field set. The static Parser feeds bytes into
 * MergeFrom(CodedInputStream), while CalculateSize and WriteTo both skip a zero Reason and a zero
 * Timeout. A message holding Update and 0 therefore encodes to no known-field bytes at all.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Zenlavo.AsyncApi.Messages {

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
  public sealed class DaemonRestartRequired : pb::IMessage<DaemonRestartRequired> {
    /// <summary>
    /// Shared by all parses; the lambda supplies a new empty instance each time.
    /// </summary>
    private static readonly pb::MessageParser<DaemonRestartRequired> _parser = new pb::MessageParser<DaemonRestartRequired>(() => new DaemonRestartRequired());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public static pb::MessageParser<DaemonRestartRequired> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[384]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public DaemonRestartRequired() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public DaemonRestartRequired(DaemonRestartRequired other) : this() {
      // Both fields are value types, so plain assignment copies them; only the unknown-field set
      // needs a deep copy.
      reason_ = other.reason_;
      timeout_ = other.timeout_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public DaemonRestartRequired Clone() {
      return new DaemonRestartRequired(this);
    }

    /// <summary>Field number for the "reason" field.</summary>
    public const int ReasonFieldNumber = 1;
    /// <summary>
    /// Defaults to 0, Update, which is also what an absent field 1 decodes to.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.DaemonRestartRequired.Types.RestartReason reason_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public global::Zenlavo.AsyncApi.Messages.DaemonRestartRequired.Types.RestartReason Reason {
      get { return reason_; }
      set {
        reason_ = value;
      }
    }

    /// <summary>Field number for the "timeout" field.</summary>
    public const int TimeoutFieldNumber = 2;
    /// <summary>
    /// Zero is never written, so a Timeout of 0 and an absent Timeout cannot be told apart after a
    /// round trip.
    /// </summary>
    private uint timeout_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public uint Timeout {
      get { return timeout_; }
      set {
        timeout_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public override bool Equals(object other) {
      return Equals(other as DaemonRestartRequired);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public bool Equals(DaemonRestartRequired other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Reason and Timeout compare by value; the final step uses the static object.Equals, so two
      // null unknown-field sets are equal.
      if (Reason != other.Reason) return false;
      if (Timeout != other.Timeout) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // Only non-default fields contribute, keeping the hash consistent with Equals; Reason Update
      // with Timeout 0 and no unknown fields hashes to 1.
      if (Reason != 0) hash ^= Reason.GetHashCode();
      if (Timeout != 0) hash ^= Timeout.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Reason != 0) {
        // Tag 8 is field number 1 shifted left three bits, with wire type 0 (varint).
        output.WriteRawTag(8);
        output.WriteEnum((int) Reason);
      }
      if (Timeout != 0) {
        // Tag 16 is field number 2 shifted left three bits, also wire type 0, so Timeout is
        // written as a variable-length unsigned integer.
        output.WriteRawTag(16);
        output.WriteUInt32(Timeout);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (Reason != 0) {
        // Reason DatabaseCorrupt (1) costs one tag byte plus one varint byte, 2 in all.
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Reason);
      }
      if (Timeout != 0) {
        // Varint size grows with the value: Timeout 300 needs 9 bits, so two 7-bit groups, giving
        // 1 + 2 = 3 bytes; the largest uint needs 5 varint bytes.
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(Timeout);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public void MergeFrom(DaemonRestartRequired other) {
      if (other == null) {
        return;
      }
      // Zero in other is treated as unset, so merging can never reset Reason to Update or Timeout
      // to 0.
      if (other.Reason != 0) {
        Reason = other.Reason;
      }
      if (other.Timeout != 0) {
        Timeout = other.Timeout;
      }
      // The static helper is used because _unknownFields may be null on either side.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current length limit, which ends the
      // loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Tags other than 8 and 16 are kept so that WriteTo can emit them again.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            // The cast keeps whatever number was read, so values other than Update and
            // DatabaseCorrupt are stored and written back unchanged.
            reason_ = (global::Zenlavo.AsyncApi.Messages.DaemonRestartRequired.Types.RestartReason) input.ReadEnum();
            break;
          }
          case 16: {
            // Goes through the setter, which stores the value unchanged; if field 2 appears again
            // later in the input, the later value wins.
            Timeout = input.ReadUInt32();
            break;
          }
        }
      }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the DaemonRestartRequired message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public static partial class Types {
      /// <summary>
      /// Update is value 0 and therefore the default, so a message with no reason set reads as
      /// Update.
      /// </summary>
      public enum RestartReason {
        [pbr::OriginalName("Update")] Update = 0,
        [pbr::OriginalName("DatabaseCorrupt")] DatabaseCorrupt = 1,
        /// <summary>Captures unknown enum values for forwards compatibility. You should not reference
        /// this value.</summary>
        [pbr::OriginalName("_ThisEnumIsNonExhaustiveUseDefaultClause_DaemonRestartRequired_RestartReason")] ThisEnumIsNonExhaustiveUseDefaultClauseDaemonRestartRequiredRestartReason = 2,
      }

    }
    #endregion

  }

}

#endregion Designer generated code
