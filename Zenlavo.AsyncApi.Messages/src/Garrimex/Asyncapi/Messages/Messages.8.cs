/*
 * Three protocol buffer message classes: TresorMemberState describes one member (state,
 * permission, inviter, invitation times and link, a removal flag and the permissions they may be
 * switched to), ChangeTresorMemberPermission carries one requested Permission, and
 * ChangeTresorMemberPermissionResult pairs that query with an Error and an Empty result. Every
 * class follows the same cycle: its static Parser builds an empty instance and fills it through
 * MergeFrom(CodedInputStream), WriteTo emits only fields that differ from their defaults, and
 * CalculateSize must predict exactly the bytes WriteTo will produce. All three messages use the
 * Permission enum nested in TresorMemberState, so its numbering is shared on the wire.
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
  /// Mutable reference type: assigning it shares the instance, so call Clone before handing it to
  /// code that may change it.
  /// </summary>
  public sealed class TresorMemberState : pb::IMessage<TresorMemberState> {
    /// <summary>
    /// Shared parser whose factory makes an empty TresorMemberState; parsing then fills that
    /// instance through MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<TresorMemberState> _parser = new pb::MessageParser<TresorMemberState>(() => new TresorMemberState());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<TresorMemberState> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 206 picks this message out of the MessageTypes list held by MessagesReflection, so
      // it depends on that list's order; the other two classes here use 207 and 208.
      get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[206]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TresorMemberState() {
    }

    /// <summary>
    /// Deep copy: enums, longs, the bool and the string reference are copied directly, while each
    /// User and the permission list get their own clones, so editing the copy never changes other.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TresorMemberState(TresorMemberState other) : this() {
      state_ = other.state_;
      // A null User stays null instead of becoming an empty User, so the copy's WriteTo, Equals
      // and GetHashCode see the same presence as the source.
      User = other.user_ != null ? other.User.Clone() : null;
      permission_ = other.permission_;
      Inviter = other.inviter_ != null ? other.Inviter.Clone() : null;
      invitationDate_ = other.invitationDate_;
      invitationExpirationDate_ = other.invitationExpirationDate_;
      invitationLinkUrl_ = other.invitationLinkUrl_;
      canRemove_ = other.canRemove_;
      canChangePermissionTo_ = other.canChangePermissionTo_.Clone();
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TresorMemberState Clone() {
      return new TresorMemberState(this);
    }

    /// <summary>Field number for the "State" field.</summary>
    public const int StateFieldNumber = 1;
    /// <summary>
    /// Defaults to Invited (0); since WriteTo skips zero values, an Invited state never reaches the
    /// wire and the reader falls back to the same default.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.TresorMemberState.Types.State state_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.TresorMemberState.Types.State State {
      get { return state_; }
      set {
        state_ = value;
      }
    }

    /// <summary>Field number for the "User" field.</summary>
    public const int UserFieldNumber = 2;
    /// <summary>
    /// Null means the field is absent; WriteTo, CalculateSize, GetHashCode and MergeFrom test this
    /// backing field against null.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.User user_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.User User {
      get { return user_; }
      set {
        user_ = value;
      }
    }

    /// <summary>Field number for the "Permission" field.</summary>
    public const int PermissionFieldNumber = 3;
    private global::Garrimex.Asyncapi.Messages.TresorMemberState.Types.Permission permission_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.TresorMemberState.Types.Permission Permission {
      get { return permission_; }
      set {
        permission_ = value;
      }
    }

    /// <summary>Field number for the "Inviter" field.</summary>
    public const int InviterFieldNumber = 4;
    private global::Garrimex.Asyncapi.Messages.User inviter_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.User Inviter {
      get { return inviter_; }
      set {
        inviter_ = value;
      }
    }

    /// <summary>Field number for the "InvitationDate" field.</summary>
    public const int InvitationDateFieldNumber = 5;
    /// <summary>
    /// Zero counts as unset and is not written; a negative value is still written and, as an int64
    /// varint, takes ten bytes.
    /// </summary>
    private long invitationDate_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long InvitationDate {
      get { return invitationDate_; }
      set {
        invitationDate_ = value;
      }
    }

    /// <summary>Field number for the "InvitationExpirationDate" field.</summary>
    public const int InvitationExpirationDateFieldNumber = 6;
    private long invitationExpirationDate_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long InvitationExpirationDate {
      get { return invitationExpirationDate_; }
      set {
        invitationExpirationDate_ = value;
      }
    }

    /// <summary>Field number for the "InvitationLinkUrl" field.</summary>
    public const int InvitationLinkUrlFieldNumber = 7;
    /// <summary>
    /// Starts as the empty string, not null; the setter's CheckNotNull throws ArgumentNullException
    /// on null, and an empty string counts as unset in WriteTo and CalculateSize.
    /// </summary>
    private string invitationLinkUrl_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string InvitationLinkUrl {
      get { return invitationLinkUrl_; }
      set {
        invitationLinkUrl_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "CanRemove" field.</summary>
    public const int CanRemoveFieldNumber = 8;
    private bool canRemove_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CanRemove {
      get { return canRemove_; }
      set {
        canRemove_ = value;
      }
    }

    /// <summary>Field number for the "CanChangePermissionTo" field.</summary>
    public const int CanChangePermissionToFieldNumber = 9;
    /// <summary>
    /// Codec tag 74 is field 9 (9 &lt;&lt; 3 = 72) with wire type 2 (72 | 2 = 74), so the list is
    /// written packed: one tag, a length, then each value as a varint. The lambdas convert between
    /// the enum and its int value.
    /// </summary>
    private static readonly pb::FieldCodec<global::Garrimex.Asyncapi.Messages.TresorMemberState.Types.Permission> _repeated_canChangePermissionTo_codec
        = pb::FieldCodec.ForEnum(74, x => (int) x, x => (global::Garrimex.Asyncapi.Messages.TresorMemberState.Types.Permission) x);
    /// <summary>
    /// Readonly with no setter, so callers edit the list in place; it is never null, which lets
    /// Equals, GetHashCode and both merges use it without a check.
    /// </summary>
    private readonly pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.TresorMemberState.Types.Permission> canChangePermissionTo_ = new pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.TresorMemberState.Types.Permission>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.TresorMemberState.Types.Permission> CanChangePermissionTo {
      get { return canChangePermissionTo_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as TresorMemberState);
    }

    /// <summary>
    /// Compares field by field; nested Users go through object.Equals, so two nulls are equal but
    /// null against an empty User is not, and the permission lists must match in length and order.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(TresorMemberState other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (State != other.State) return false;
      if (!object.Equals(User, other.User)) return false;
      if (Permission != other.Permission) return false;
      if (!object.Equals(Inviter, other.Inviter)) return false;
      if (InvitationDate != other.InvitationDate) return false;
      if (InvitationExpirationDate != other.InvitationExpirationDate) return false;
      if (InvitationLinkUrl != other.InvitationLinkUrl) return false;
      if (CanRemove != other.CanRemove) return false;
      if(!canChangePermissionTo_.Equals(other.canChangePermissionTo_)) return false;
      return true;
    }

    /// <summary>
    /// Starts at 1 and XORs in the hash of each field that differs from its default, then the
    /// list's hash; messages equal under Equals therefore hash alike. With only CanRemove set the
    /// result is 1 ^ true.GetHashCode() ^ the empty list's hash.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (State != 0) hash ^= State.GetHashCode();
      if (user_ != null) hash ^= User.GetHashCode();
      if (Permission != 0) hash ^= Permission.GetHashCode();
      if (inviter_ != null) hash ^= Inviter.GetHashCode();
      if (InvitationDate != 0L) hash ^= InvitationDate.GetHashCode();
      if (InvitationExpirationDate != 0L) hash ^= InvitationExpirationDate.GetHashCode();
      if (InvitationLinkUrl.Length != 0) hash ^= InvitationLinkUrl.GetHashCode();
      if (CanRemove != false) hash ^= CanRemove.GetHashCode();
      hash ^= canChangePermissionTo_.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Returns JSON text through the protobuf JsonFormatter.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes fields in field-number order, each as a one-byte tag then its value; every tag fits
    /// one byte because all field numbers here are 15 or below. Fields holding 0, null, an empty
    /// string or false are left out.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (State != 0) {
        // Tag 8 is field 1 with wire type 0 (varint).
        output.WriteRawTag(8);
        output.WriteEnum((int) State);
      }
      if (user_ != null) {
        // Tag 18 is field 2 with wire type 2; WriteMessage puts the User's length before its
        // bytes.
        output.WriteRawTag(18);
        output.WriteMessage(User);
      }
      if (Permission != 0) {
        output.WriteRawTag(24);
        output.WriteEnum((int) Permission);
      }
      if (inviter_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(Inviter);
      }
      if (InvitationDate != 0L) {
        output.WriteRawTag(40);
        output.WriteInt64(InvitationDate);
      }
      if (InvitationExpirationDate != 0L) {
        output.WriteRawTag(48);
        output.WriteInt64(InvitationExpirationDate);
      }
      if (InvitationLinkUrl.Length != 0) {
        output.WriteRawTag(58);
        output.WriteString(InvitationLinkUrl);
      }
      if (CanRemove != false) {
        output.WriteRawTag(64);
        output.WriteBool(CanRemove);
      }
      // An empty list writes nothing; otherwise the packed form is used, so [Reader, Manager]
      // becomes the bytes 74, 2, 1, 3.
      canChangePermissionTo_.WriteTo(output, _repeated_canChangePermissionTo_codec);
    }

    /// <summary>
    /// Must match WriteTo byte for byte, because an enclosing message writes this number as the
    /// length prefix before the bytes; the leading 1 in each branch is the one-byte tag.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (State != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) State);
      }
      if (user_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(User);
      }
      if (Permission != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Permission);
      }
      if (inviter_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Inviter);
      }
      if (InvitationDate != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(InvitationDate);
      }
      if (InvitationExpirationDate != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(InvitationExpirationDate);
      }
      if (InvitationLinkUrl.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(InvitationLinkUrl);
      }
      if (CanRemove != false) {
        // One byte for tag 64 plus one for the bool, which always encodes as a single varint byte.
        size += 1 + 1;
      }
      // Counts tag, length prefix and packed values together with the same codec WriteTo uses: 4
      // for [Reader, Manager], 0 for an empty list.
      size += canChangePermissionTo_.CalculateSize(_repeated_canChangePermissionTo_codec);
      return size;
    }

    /// <summary>
    /// Copies only fields that are set in other, so a default there (Invited, No, 0, empty string,
    /// false) never clears a value already held here; a null other is ignored.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(TresorMemberState other) {
      if (other == null) {
        return;
      }
      if (other.State != 0) {
        State = other.State;
      }
      if (other.user_ != null) {
        // Creates a target first so the incoming User is merged field by field into this message's
        // own instance rather than shared by reference.
        if (user_ == null) {
          user_ = new global::Garrimex.Asyncapi.Messages.User();
        }
        User.MergeFrom(other.User);
      }
      if (other.Permission != 0) {
        Permission = other.Permission;
      }
      if (other.inviter_ != null) {
        if (inviter_ == null) {
          inviter_ = new global::Garrimex.Asyncapi.Messages.User();
        }
        Inviter.MergeFrom(other.Inviter);
      }
      if (other.InvitationDate != 0L) {
        InvitationDate = other.InvitationDate;
      }
      if (other.InvitationExpirationDate != 0L) {
        InvitationExpirationDate = other.InvitationExpirationDate;
      }
      if (other.InvitationLinkUrl.Length != 0) {
        InvitationLinkUrl = other.InvitationLinkUrl;
      }
      if (other.CanRemove != false) {
        CanRemove = other.CanRemove;
      }
      // Appends instead of replacing: merging [Reader] into [Writer] gives [Writer, Reader],
      // duplicates kept.
      canChangePermissionTo_.Add(other.canChangePermissionTo_);
    }

    /// <summary>
    /// Reads tags until ReadTag returns 0 at the end of the input or current limit. A repeated
    /// field overwrites scalars, merges into the existing nested User and appends to the list;
    /// unrecognised tags are skipped and not stored, so they are absent if the message is written
    /// again.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            // The int is cast straight to the enum, so a number other than 0, 1 or 2 is stored as
            // it is rather than rejected.
            state_ = (global::Garrimex.Asyncapi.Messages.TresorMemberState.Types.State) input.ReadEnum();
            break;
          }
          case 18: {
            // Reuses an existing User, so a second field 2 in the stream merges into the first
            // rather than replacing it.
            if (user_ == null) {
              user_ = new global::Garrimex.Asyncapi.Messages.User();
            }
            input.ReadMessage(user_);
            break;
          }
          case 24: {
            permission_ = (global::Garrimex.Asyncapi.Messages.TresorMemberState.Types.Permission) input.ReadEnum();
            break;
          }
          case 34: {
            if (inviter_ == null) {
              inviter_ = new global::Garrimex.Asyncapi.Messages.User();
            }
            input.ReadMessage(inviter_);
            break;
          }
          case 40: {
            InvitationDate = input.ReadInt64();
            break;
          }
          case 48: {
            InvitationExpirationDate = input.ReadInt64();
            break;
          }
          case 58: {
            // ReadString returns an empty string for a zero-length value, so the setter's null
            // check is not triggered here.
            InvitationLinkUrl = input.ReadString();
            break;
          }
          case 64: {
            CanRemove = input.ReadBool();
            break;
          }
          // Accepts both shapes of field 9: 74 for the packed block and 72 for a single unpacked
          // varint; AddEntriesFrom reads whichever shape the tag announces and appends the values.
          case 74:
          case 72: {
            canChangePermissionTo_.AddEntriesFrom(input, _repeated_canChangePermissionTo_codec);
            break;
          }
        }
      }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the TresorMemberState message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static class Types {
      /// <summary>
      /// Invited is 0, the default, so a new or empty-parsed message reports Invited.
      /// </summary>
      public enum State {
        [pbr::OriginalName("Invited")] Invited = 0,
        [pbr::OriginalName("InvitationExpired")] InvitationExpired = 1,
        [pbr::OriginalName("Member")] Member = 2,
      }

      /// <summary>
      /// Ordered from No (0) to Owner (4); No is the default and, being zero, is omitted from the
      /// wire by every message here that carries a Permission.
      /// </summary>
      public enum Permission {
        [pbr::OriginalName("No")] No = 0,
        [pbr::OriginalName("Reader")] Reader = 1,
        [pbr::OriginalName("Writer")] Writer = 2,
        [pbr::OriginalName("Manager")] Manager = 3,
        [pbr::OriginalName("Owner")] Owner = 4,
      }

    }
    #endregion

  }

  /// <summary>
  /// Request with a single Permission field; no member is identified inside this message.
  /// </summary>
  public sealed class ChangeTresorMemberPermission : pb::IMessage<ChangeTresorMemberPermission> {
    private static readonly pb::MessageParser<ChangeTresorMemberPermission> _parser = new pb::MessageParser<ChangeTresorMemberPermission>(() => new ChangeTresorMemberPermission());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ChangeTresorMemberPermission> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 207 in the same descriptor list, right after TresorMemberState's 206.
      get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[207]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ChangeTresorMemberPermission() {
    }

    /// <summary>
    /// The only field is an enum value, so the copy needs no nested clone.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ChangeTresorMemberPermission(ChangeTresorMemberPermission other) : this() {
      permission_ = other.permission_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ChangeTresorMemberPermission Clone() {
      return new ChangeTresorMemberPermission(this);
    }

    /// <summary>Field number for the "Permission" field.</summary>
    public const int PermissionFieldNumber = 1;
    private global::Garrimex.Asyncapi.Messages.TresorMemberState.Types.Permission permission_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.TresorMemberState.Types.Permission Permission {
      get { return permission_; }
      set {
        permission_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ChangeTresorMemberPermission);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ChangeTresorMemberPermission other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Permission != other.Permission) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (Permission != 0) hash ^= Permission.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// With Permission No nothing is written and the encoding is empty; with Writer (2) the bytes
    /// are 8, 2.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Permission != 0) {
        output.WriteRawTag(8);
        output.WriteEnum((int) Permission);
      }
    }

    /// <summary>
    /// Matches WriteTo: 0 for No, otherwise one tag byte plus ComputeEnumSize, e.g. 1 + 1 = 2 for
    /// Owner (4).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Permission != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Permission);
      }
      return size;
    }

    /// <summary>
    /// A No in other leaves the current Permission unchanged, so merging cannot lower it to the
    /// default.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ChangeTresorMemberPermission other) {
      if (other == null) {
        return;
      }
      if (other.Permission != 0) {
        Permission = other.Permission;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            // As in TresorMemberState, any integer is kept through the cast, named in the enum or
            // not.
            permission_ = (global::Garrimex.Asyncapi.Messages.TresorMemberState.Types.Permission) input.ReadEnum();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Reply that echoes the query together with an Error and an Empty result; the type does not tie
  /// Error and Result together, so any mix of the three may be present, each written only when
  /// non-null.
  /// </summary>
  public sealed class ChangeTresorMemberPermissionResult : pb::IMessage<ChangeTresorMemberPermissionResult> {
    private static readonly pb::MessageParser<ChangeTresorMemberPermissionResult> _parser = new pb::MessageParser<ChangeTresorMemberPermissionResult>(() => new ChangeTresorMemberPermissionResult());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ChangeTresorMemberPermissionResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[208]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ChangeTresorMemberPermissionResult() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ChangeTresorMemberPermissionResult(ChangeTresorMemberPermissionResult other) : this() {
      // Each present sub-message is cloned so the copy shares no mutable object with other.
      Query = other.query_ != null ? other.Query.Clone() : null;
      Error = other.error_ != null ? other.Error.Clone() : null;
      Result = other.result_ != null ? other.Result.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ChangeTresorMemberPermissionResult Clone() {
      return new ChangeTresorMemberPermissionResult(this);
    }

    /// <summary>Field number for the "Query" field.</summary>
    public const int QueryFieldNumber = 1;
    private global::Garrimex.Asyncapi.Messages.ChangeTresorMemberPermission query_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.ChangeTresorMemberPermission Query {
      get { return query_; }
      set {
        query_ = value;
      }
    }

    /// <summary>Field number for the "Error" field.</summary>
    public const int ErrorFieldNumber = 2;
    private global::Garrimex.Asyncapi.Messages.Error error_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.Error Error {
      get { return error_; }
      set {
        error_ = value;
      }
    }

    /// <summary>Field number for the "Result" field.</summary>
    public const int ResultFieldNumber = 3;
    /// <summary>
    /// Null means no Result; a non-null instance is written under tag 26 even when it holds
    /// nothing, because WriteTo checks only the reference.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.Empty result_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.Empty Result {
      get { return result_; }
      set {
        result_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ChangeTresorMemberPermissionResult);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ChangeTresorMemberPermissionResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and calls the nested Equals otherwise, so presence
      // and content must both match.
      if (!object.Equals(Query, other.Query)) return false;
      if (!object.Equals(Error, other.Error)) return false;
      if (!object.Equals(Result, other.Result)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in each present sub-message's hash; absent ones add nothing.
      int hash = 1;
      if (query_ != null) hash ^= Query.GetHashCode();
      if (error_ != null) hash ^= Error.GetHashCode();
      if (result_ != null) hash ^= Result.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tags 10, 18 and 26 are fields 1, 2 and 3 with wire type 2, each followed by the nested
      // message's length and bytes.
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

    /// <summary>
    /// Mirrors WriteTo: each present sub-message costs one tag byte plus ComputeMessageSize, which
    /// includes its length prefix.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (query_ != null) {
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

    /// <summary>
    /// Sub-messages present in other are merged into this message's own instances, created on
    /// demand; absent ones leave the current values alone.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ChangeTresorMemberPermissionResult other) {
      if (other == null) {
        return;
      }
      if (other.query_ != null) {
        if (query_ == null) {
          query_ = new global::Garrimex.Asyncapi.Messages.ChangeTresorMemberPermission();
        }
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

    /// <summary>
    /// Repeated occurrences of the same field merge into the existing sub-message rather than
    /// replacing it; other tags are skipped and not kept.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            if (query_ == null) {
              query_ = new global::Garrimex.Asyncapi.Messages.ChangeTresorMemberPermission();
            }
            input.ReadMessage(query_);
            break;
          }
          case 18: {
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
