/*
 * Carries six scalar values (an open-limit flag and count, an expiration flag and value, and a
 * new-password flag and string) and converts them to and from the Protocol Buffers wire format.
 * Parser creates an empty instance that MergeFrom(CodedInputStream) fills. WriteTo and
 * CalculateSize visit the fields in number order under the same non-default tests and must be kept
 * in step. Defaults are never written, so on the wire a zero limit, zero date or empty password
 * looks the same as an omitted one; only the companion flags carry that difference, and this class
 * never checks that a flag and its value agree.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Garrimex.Asyncapi.Messages {

  /// <summary>
  /// * ModifyLiveLink RPC
  /// ****************************************
  /// </summary>
  public sealed class ModifyLiveLink : pb::IMessage<ModifyLiveLink> {
    /// <summary>
    /// Each parse through this shared parser starts from a fresh, all-default instance.
    /// </summary>
    private static readonly pb::MessageParser<ModifyLiveLink> _parser = new pb::MessageParser<ModifyLiveLink>(() => new ModifyLiveLink());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ModifyLiveLink> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The index must match this message's position in the shared file descriptor;
      // reflection-based JSON formatting depends on it.
      get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[212]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ModifyLiveLink() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ModifyLiveLink(ModifyLiveLink other) : this() {
      // A plain field copy gives an independent clone, because every field is a value type or an
      // immutable string.
      isOpenLimitSet_ = other.isOpenLimitSet_;
      openLimit_ = other.openLimit_;
      isExpirationDateSet_ = other.isExpirationDateSet_;
      expirationDate_ = other.expirationDate_;
      isNewPasswordSet_ = other.isNewPasswordSet_;
      newPassword_ = other.newPassword_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ModifyLiveLink Clone() {
      return new ModifyLiveLink(this);
    }

    /// <summary>Field number for the "IsOpenLimitSet" field.</summary>
    public const int IsOpenLimitSetFieldNumber = 1;
    /// <summary>
    /// Independent of OpenLimit. The pair lets a receiver distinguish a limit of 0 from no limit,
    /// since a 0 OpenLimit alone is indistinguishable from absence after a round trip.
    /// </summary>
    private bool isOpenLimitSet_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsOpenLimitSet {
      get { return isOpenLimitSet_; }
      set {
        isOpenLimitSet_ = value;
      }
    }

    /// <summary>Field number for the "OpenLimit" field.</summary>
    public const int OpenLimitFieldNumber = 2;
    private uint openLimit_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint OpenLimit {
      get { return openLimit_; }
      set {
        openLimit_ = value;
      }
    }

    /// <summary>Field number for the "IsExpirationDateSet" field.</summary>
    public const int IsExpirationDateSetFieldNumber = 3;
    private bool isExpirationDateSet_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsExpirationDateSet {
      get { return isExpirationDateSet_; }
      set {
        isExpirationDateSet_ = value;
      }
    }

    /// <summary>Field number for the "ExpirationDate" field.</summary>
    public const int ExpirationDateFieldNumber = 4;
    /// <summary>
    /// A plain varint on the wire, so a negative value such as -1 takes ten bytes plus its tag.
    /// </summary>
    private long expirationDate_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long ExpirationDate {
      get { return expirationDate_; }
      set {
        expirationDate_ = value;
      }
    }

    /// <summary>Field number for the "IsNewPasswordSet" field.</summary>
    public const int IsNewPasswordSetFieldNumber = 5;
    /// <summary>
    /// Paired with NewPassword in the same way as the other flags: an empty NewPassword is never
    /// written, so this flag is the only wire signal that a password value was supplied.
    /// </summary>
    private bool isNewPasswordSet_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsNewPasswordSet {
      get { return isNewPasswordSet_; }
      set {
        isNewPasswordSet_ = value;
      }
    }

    /// <summary>Field number for the "NewPassword" field.</summary>
    public const int NewPasswordFieldNumber = 6;
    /// <summary>
    /// Initialised to "" so that Length checks in WriteTo, CalculateSize and GetHashCode never meet
    /// null.
    /// </summary>
    private string newPassword_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string NewPassword {
      get { return newPassword_; }
      set {
        // Null throws ArgumentNullException; assign "" to clear the field.
        newPassword_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ModifyLiveLink);
    }

    /// <summary>
    /// Returns false for null and true for the same reference. Otherwise every field must match,
    /// with NewPassword compared ordinally.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ModifyLiveLink other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (IsOpenLimitSet != other.IsOpenLimitSet) return false;
      if (OpenLimit != other.OpenLimit) return false;
      if (IsExpirationDateSet != other.IsExpirationDateSet) return false;
      if (ExpirationDate != other.ExpirationDate) return false;
      if (IsNewPasswordSet != other.IsNewPasswordSet) return false;
      if (NewPassword != other.NewPassword) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // XORs the hashes of non-default fields into a seed of 1, so an all-default instance hashes
      // to 1 and equal instances hash the same.
      int hash = 1;
      if (IsOpenLimitSet != false) hash ^= IsOpenLimitSet.GetHashCode();
      if (OpenLimit != 0) hash ^= OpenLimit.GetHashCode();
      if (IsExpirationDateSet != false) hash ^= IsExpirationDateSet.GetHashCode();
      if (ExpirationDate != 0L) hash ^= ExpirationDate.GetHashCode();
      if (IsNewPasswordSet != false) hash ^= IsNewPasswordSet.GetHashCode();
      if (NewPassword.Length != 0) hash ^= NewPassword.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Produces JSON for display through the library's diagnostic formatter, not the binary form.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tags follow field<<3|wiretype: field 1 as a varint is 1<<3|0 = 8, and field 6, the
      // length-delimited NewPassword, is 6<<3|2 = 50. Because defaults are skipped, an all-default
      // instance writes nothing.
      if (IsOpenLimitSet != false) {
        output.WriteRawTag(8);
        output.WriteBool(IsOpenLimitSet);
      }
      if (OpenLimit != 0) {
        output.WriteRawTag(16);
        output.WriteUInt32(OpenLimit);
      }
      if (IsExpirationDateSet != false) {
        output.WriteRawTag(24);
        output.WriteBool(IsExpirationDateSet);
      }
      if (ExpirationDate != 0L) {
        output.WriteRawTag(32);
        output.WriteInt64(ExpirationDate);
      }
      if (IsNewPasswordSet != false) {
        output.WriteRawTag(40);
        output.WriteBool(IsNewPasswordSet);
      }
      if (NewPassword.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(NewPassword);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Mirrors the conditions in WriteTo exactly; a mismatch would make buffers sized from this
      // value too small or too large. Each tag is one byte and each true bool one more. Example:
      // an ExpirationDate of -1 adds 1 + 10 = 11, and a NewPassword of "pw12" adds 1 + 1 + 4 = 6.
      int size = 0;
      if (IsOpenLimitSet != false) {
        size += 1 + 1;
      }
      if (OpenLimit != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(OpenLimit);
      }
      if (IsExpirationDateSet != false) {
        size += 1 + 1;
      }
      if (ExpirationDate != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(ExpirationDate);
      }
      if (IsNewPasswordSet != false) {
        size += 1 + 1;
      }
      if (NewPassword.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(NewPassword);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ModifyLiveLink other) {
      // Ignores a null source and copies only non-default values, so a merge cannot turn a flag
      // back to false or empty NewPassword.
      if (other == null) {
        return;
      }
      if (other.IsOpenLimitSet != false) {
        IsOpenLimitSet = other.IsOpenLimitSet;
      }
      if (other.OpenLimit != 0) {
        OpenLimit = other.OpenLimit;
      }
      if (other.IsExpirationDateSet != false) {
        IsExpirationDateSet = other.IsExpirationDateSet;
      }
      if (other.ExpirationDate != 0L) {
        ExpirationDate = other.ExpirationDate;
      }
      if (other.IsNewPasswordSet != false) {
        IsNewPasswordSet = other.IsNewPasswordSet;
      }
      if (other.NewPassword.Length != 0) {
        NewPassword = other.NewPassword;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // The loop ends when ReadTag returns 0 at the end of the input or the current limit.
      // Duplicate tags overwrite, so the last occurrence wins.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognised tags are skipped and lost, so they do not reappear when the message is
            // written again.
            input.SkipLastField();
            break;
          case 8: {
            IsOpenLimitSet = input.ReadBool();
            break;
          }
          case 16: {
            OpenLimit = input.ReadUInt32();
            break;
          }
          case 24: {
            IsExpirationDateSet = input.ReadBool();
            break;
          }
          case 32: {
            ExpirationDate = input.ReadInt64();
            break;
          }
          case 40: {
            IsNewPasswordSet = input.ReadBool();
            break;
          }
          case 50: {
            // Reads through the setter, so the value passes the same null check as a direct
            // assignment.
            NewPassword = input.ReadString();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
