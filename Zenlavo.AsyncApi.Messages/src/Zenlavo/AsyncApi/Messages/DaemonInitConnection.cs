/*
 * Defines a protobuf message that carries a connection kind enum and an optional VersionNumber,
 * with binary encoding, decoding, merging, cloning and value equality over those two fields plus
 * any unrecognized fields read from the wire. Parsing runs through the static Parser, which
 * creates a blank instance and feeds the bytes to MergeFrom(CodedInputStream). Serialization pairs
 * CalculateSize with WriteTo, and both skip a zero Type and a null Version, so the size they
 * report and the bytes they write agree. Fields with unrecognized tags are held in _unknownFields
 * and written back after the known fields, so they survive a read-write round trip.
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
  public sealed class DaemonInitConnection : pb::IMessage<DaemonInitConnection> {
    /// <summary>
    /// Shared by all parses; its factory lambda gives each parse a fresh empty instance to merge
    /// bytes into.
    /// </summary>
    private static readonly pb::MessageParser<DaemonInitConnection> _parser = new pb::MessageParser<DaemonInitConnection>(() => new DaemonInitConnection());
    /// <summary>
    /// Stays null until an unrecognized field is read or merged in, which is why each use is
    /// guarded or goes through the static UnknownFieldSet helpers that accept null.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public static pb::MessageParser<DaemonInitConnection> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Resolves this type's descriptor by its position in the MessagesReflection descriptor's
      // message list.
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[382]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public DaemonInitConnection() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public DaemonInitConnection(DaemonInitConnection other) : this() {
      type_ = other.type_;
      // Version is cloned rather than shared, so changes to the copy's nested message never reach
      // the source; Type is an enum value and is copied directly.
      version_ = other.version_ != null ? other.version_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public DaemonInitConnection Clone() {
      return new DaemonInitConnection(this);
    }

    /// <summary>Field number for the "type" field.</summary>
    public const int TypeFieldNumber = 1;
    /// <summary>
    /// Starts at 0 (Normal), the proto default, which WriteTo leaves out.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.DaemonInitConnection.Types.Type type_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public global::Zenlavo.AsyncApi.Messages.DaemonInitConnection.Types.Type Type {
      get { return type_; }
      set {
        type_ = value;
      }
    }

    /// <summary>Field number for the "version" field.</summary>
    public const int VersionFieldNumber = 2;
    private global::Zenlavo.AsyncApi.Messages.VersionNumber version_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public global::Zenlavo.AsyncApi.Messages.VersionNumber Version {
      get { return version_; }
      set {
        // There is no null check: assigning null clears Version, after which WriteTo,
        // CalculateSize and GetHashCode all skip it.
        version_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public override bool Equals(object other) {
      // An argument of any other type becomes null through the as cast and so compares unequal.
      return Equals(other as DaemonInitConnection);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public bool Equals(DaemonInitConnection other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Type != other.Type) return false;
      // object.Equals treats two null Versions as equal and otherwise defers to VersionNumber's
      // own equality.
      if (!object.Equals(Version, other.Version)) return false;
      // The two-argument call resolves to the static object.Equals, so two null unknown-field sets
      // count as equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // Fields at their defaults add nothing, in line with WriteTo leaving them out; Type Normal
      // with no Version and no unknown fields hashes to 1.
      if (Type != 0) hash ^= Type.GetHashCode();
      if (version_ != null) hash ^= Version.GetHashCode();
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
      // Default values are not written: Type Normal (0) produces no bytes and reads back as Normal
      // because a fresh instance already holds 0.
      if (Type != 0) {
        // Tag 8 is field number 1 shifted left three bits, with wire type 0 (varint).
        output.WriteRawTag(8);
        output.WriteEnum((int) Type);
      }
      if (version_ != null) {
        // Tag 18 is field number 2 shifted left three bits (16), plus wire type 2
        // (length-delimited).
        output.WriteRawTag(18);
        output.WriteMessage(Version);
      }
      if (_unknownFields != null) {
        // Unknown fields are written after the known ones, reproducing whatever was read.
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (Type != 0) {
        // One byte for the tag, since field numbers below 16 fit a single tag byte, plus the
        // varint of the value; Gui (2) gives 1 + 1 = 2 bytes.
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Type);
      }
      if (version_ != null) {
        // ComputeMessageSize counts the nested message's length prefix as well as its body,
        // matching what WriteMessage emits.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Version);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public void MergeFrom(DaemonInitConnection other) {
      if (other == null) {
        return;
      }
      // A zero Type in other cannot be told apart from an unset one, so it never overwrites a
      // non-zero value here.
      if (other.Type != 0) {
        Type = other.Type;
      }
      // Version is merged field by field into the existing nested message rather than replaced,
      // and an empty one is created first if this side has none.
      if (other.version_ != null) {
        if (version_ == null) {
          version_ = new global::Zenlavo.AsyncApi.Messages.VersionNumber();
        }
        Version.MergeFrom(other.Version);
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
            // Any tag not matched below, including field 1 or 2 arriving with a different wire
            // type, is stored rather than dropped.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            // The cast keeps whatever number was read, so a value other than Normal, Observer or
            // Gui is stored as it is rather than rejected.
            type_ = (global::Zenlavo.AsyncApi.Messages.DaemonInitConnection.Types.Type) input.ReadEnum();
            break;
          }
          case 18: {
            // If field 2 appears more than once in the input, later occurrences merge into the
            // Version already read instead of replacing it.
            if (version_ == null) {
              version_ = new global::Zenlavo.AsyncApi.Messages.VersionNumber();
            }
            input.ReadMessage(version_);
            break;
          }
        }
      }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the DaemonInitConnection message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public static partial class Types {
      /// <summary>
      /// Value 0 is also the default, so an unset Type and Normal cannot be told apart.
      /// </summary>
      public enum Type {
        [pbr::OriginalName("Normal")] Normal = 0,
        [pbr::OriginalName("Observer")] Observer = 1,
        [pbr::OriginalName("Gui")] Gui = 2,
        /// <summary>Captures unknown enum values for forwards compatibility. You should not reference
        /// this value.</summary>
        [pbr::OriginalName("_ThisEnumIsNonExhaustiveUseDefaultClause_DaemonInitConnection_Type")] ThisEnumIsNonExhaustiveUseDefaultClauseDaemonInitConnectionType = 3,
      }

    }
    #endregion

  }

}

#endregion Designer generated code
