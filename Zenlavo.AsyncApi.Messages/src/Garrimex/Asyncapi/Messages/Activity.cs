/*
 * Serializes and parses a protobuf message that groups activities of one action type, together
 * with an optional subject user, an end timestamp, a count of distinct target objects and a list
 * of nested Activity entries. Each Activity in turn holds one target's paths, versions,
 * before-and-after permissions, link limit and expiration values, trash flags and two lists of
 * InvitationLinkInvitedUser (a User paired with a Permission). Each of the three message classes
 * works the same way: the static Parser creates an empty instance and fills it through
 * MergeFrom(CodedInputStream), WriteTo emits only non-default fields in field-number order, and
 * CalculateSize must predict exactly the bytes WriteTo produces. Equals, GetHashCode, Clone and
 * MergeFrom(other) all walk the same field set, so a field added to one of them has to be added to
 * all of them and to the parse switch.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
namespace Garrimex.Asyncapi.Messages {

  /// <summary>
  /// Message containing a list of activities and possibly meta information about the target of the activities.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed partial class ActivityGroup : pb::IMessage<ActivityGroup> {
    /// <summary>
    /// The one shared parser builds every decoded ActivityGroup from a fresh instance made by the
    /// parameterless constructor, so parsing never writes into an instance a caller already holds.
    /// </summary>
    private static readonly pb::MessageParser<ActivityGroup> _parser = new pb::MessageParser<ActivityGroup>(() => new ActivityGroup());
    /// <summary>
    /// Readonly, so the list object is set only here or in the copy constructor; parsing, merging
    /// and callers all change its contents rather than swapping in a new list.
    /// </summary>
    private readonly pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.ActivityGroup.Types.Activity> activity_ = new pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.ActivityGroup.Types.Activity>();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<ActivityGroup> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // The index is this message's position in the reflection class's message type list;
      // descriptor-based operations such as ToString rely on it, so it has to stay in step with
      // that list's order.
      get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[220]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // Explicit interface member so code that holds the message only as IMessage reaches the same
      // static descriptor.
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ActivityGroup() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ActivityGroup(ActivityGroup other) : this() {
      action_ = other.action_;
      // The User is cloned so that the copy and the original never share one mutable sub-message;
      // a null source stays null.
      SubjectUser = other.subjectUser_ != null ? other.SubjectUser.Clone() : null;
      endDate_ = other.endDate_;
      // RepeatedField.Clone makes a new list and clones each Activity in it, so editing the copy's
      // entries leaves the original's entries unchanged.
      activity_ = other.activity_.Clone();
      differentObjectCount_ = other.differentObjectCount_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ActivityGroup Clone() {
      // Deep copy through the copy constructor; scalar fields and strings are plain values,
      // sub-messages and lists are cloned.
      return new ActivityGroup(this);
    }

    /// <summary>Field number for the "action" field.</summary>
    public const int ActionFieldNumber = 1;
    /// <summary>
    /// Starts at 0, which is FileCreate; because 0 is the protobuf default, a FileCreate group
    /// writes no action field, and a reader that finds none also ends up with FileCreate.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.ActivityGroup.Types.Action action_ = 0;
    /// <summary>
    /// Type of the activity batch
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.ActivityGroup.Types.Action Action {
      get { return action_; }
      set {
        action_ = value;
      }
    }

    /// <summary>Field number for the "subjectUser" field.</summary>
    public const int SubjectUserFieldNumber = 2;
    /// <summary>
    /// Null means the field is absent: WriteTo skips it, CalculateSize counts nothing for it and
    /// Equals treats two nulls as equal.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.User subjectUser_;
    /// <summary>
    /// Associated user of the activity. Might be missing if the target of activity is a live link (no subject user involved)
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.User SubjectUser {
      get { return subjectUser_; }
      set {
        subjectUser_ = value;
      }
    }

    /// <summary>Field number for the "endDate" field.</summary>
    public const int EndDateFieldNumber = 3;
    /// <summary>
    /// 0 is the default and is never written, so a receiver cannot tell an EndDate of zero from one
    /// that was not sent.
    /// </summary>
    private long endDate_;
    /// <summary>
    /// Timestamp: UTC timestamp of the end of the batch in milliseconds (UNIX timestamp)
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public long EndDate {
      get { return endDate_; }
      set {
        endDate_ = value;
      }
    }

    /// <summary>Field number for the "activity" field.</summary>
    public const int ActivityFieldNumber = 4;
    /// <summary>
    /// 34 is the full wire tag for this field: field number 4 shifted left three bits gives 32,
    /// plus wire type 2 for length-delimited data gives 34; each entry is written as its own record
    /// under this tag.
    /// </summary>
    private static readonly pb::FieldCodec<global::Garrimex.Asyncapi.Messages.ActivityGroup.Types.Activity> _repeated_activity_codec
        = pb::FieldCodec.ForMessage(34, global::Garrimex.Asyncapi.Messages.ActivityGroup.Types.Activity.Parser);
    /// <summary>
    /// Single activities with the same type and grouping
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.ActivityGroup.Types.Activity> Activity {
      // Getter only: callers add, remove or reorder entries on the returned list, but cannot
      // replace the list itself.
      get { return activity_; }
    }

    /// <summary>Field number for the "differentObjectCount" field.</summary>
    public const int DifferentObjectCountFieldNumber = 5;
    /// <summary>
    /// Written as an unsigned varint under tag 40; a count of zero is skipped like every other
    /// default.
    /// </summary>
    private ulong differentObjectCount_;
    /// <summary>
    /// Count of different target objects
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ulong DifferentObjectCount {
      get { return differentObjectCount_; }
      set {
        differentObjectCount_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      // The as cast turns null or any object of another type into null, which the typed overload
      // then rejects with false.
      return Equals(other as ActivityGroup);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(ActivityGroup other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // A shortcut for comparing an instance with itself; the field checks below would give the
      // same answer more slowly.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Action != other.Action) return false;
      // object.Equals treats two nulls as equal and otherwise calls the User's own Equals, so the
      // subject users are compared by content.
      if (!object.Equals(SubjectUser, other.SubjectUser)) return false;
      if (EndDate != other.EndDate) return false;
      // RepeatedField equality compares counts and then elements pairwise in order, so the same
      // activities in a different order make the groups unequal.
      if(!activity_.Equals(other.activity_)) return false;
      if (DifferentObjectCount != other.DifferentObjectCount) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each field that differs from its default; skipping
      // defaults keeps the hash consistent with Equals, where an unset field and a default one are
      // the same. For example, with only Action set to FileUpdate, the result is 1 XOR the enum's
      // hash XOR the hash of the empty list.
      int hash = 1;
      if (Action != 0) hash ^= Action.GetHashCode();
      if (subjectUser_ != null) hash ^= SubjectUser.GetHashCode();
      if (EndDate != 0L) hash ^= EndDate.GetHashCode();
      // The list's hash is mixed in on every call, even when the list is empty.
      hash ^= activity_.GetHashCode();
      if (DifferentObjectCount != 0UL) hash ^= DifferentObjectCount.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      // Renders the message as JSON through its descriptor, which makes it readable in logs and
      // debugger output.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // Each field is written as its tag followed by its value, in ascending field-number order,
      // and only when it differs from the default.
      if (Action != 0) {
        // Tag 8 is field 1 shifted left three bits with wire type 0 (varint): 1 times 8 plus 0.
        output.WriteRawTag(8);
        output.WriteEnum((int) Action);
      }
      if (subjectUser_ != null) {
        // Tag 18 is field 2 with wire type 2: 2 times 8 plus 2; WriteMessage writes the User's
        // length first and then its bytes.
        output.WriteRawTag(18);
        output.WriteMessage(SubjectUser);
      }
      if (EndDate != 0L) {
        // Tag 24 is field 3 with varint wire type: 3 times 8 plus 0.
        output.WriteRawTag(24);
        output.WriteInt64(EndDate);
      }
      // Writes one tag-34 record per entry and nothing at all for an empty list.
      activity_.WriteTo(output, _repeated_activity_codec);
      if (DifferentObjectCount != 0UL) {
        // Tag 40 is field 5 with varint wire type: 5 times 8 plus 0.
        output.WriteRawTag(40);
        output.WriteUInt64(DifferentObjectCount);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      // Must agree byte for byte with WriteTo. The leading 1 in each term is the tag byte, since
      // every field number here is below 16 and so its tag fits in a single varint byte. For
      // example, an EndDate of 1000 needs ten bits, which is two 7-bit varint groups, so the field
      // adds 1 plus 2, which is 3 bytes.
      int size = 0;
      if (Action != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Action);
      }
      if (subjectUser_ != null) {
        // ComputeMessageSize counts both the varint length prefix and the User's own CalculateSize
        // result.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SubjectUser);
      }
      if (EndDate != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(EndDate);
      }
      // The codec adds one tag byte, one length prefix and the body size for each entry.
      size += activity_.CalculateSize(_repeated_activity_codec);
      if (DifferentObjectCount != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(DifferentObjectCount);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(ActivityGroup other) {
      // Merging from null leaves this instance unchanged rather than throwing.
      if (other == null) {
        return;
      }
      // Scalars are copied only when the other's value is non-default, so a merge can set a field
      // but never clear it: with this EndDate at 500, merging an EndDate of 0 keeps 500 and
      // merging 700 gives 700.
      if (other.Action != 0) {
        Action = other.Action;
      }
      if (other.subjectUser_ != null) {
        // A User is created only when this instance has none, and the other's user is then merged
        // into it field by field rather than being assigned, so the two groups do not end up
        // holding the same User object.
        if (subjectUser_ == null) {
          subjectUser_ = new global::Garrimex.Asyncapi.Messages.User();
        }
        SubjectUser.MergeFrom(other.SubjectUser);
      }
      if (other.EndDate != 0L) {
        EndDate = other.EndDate;
      }
      // Appends the other's activities after the existing ones; no entries are dropped as
      // duplicates.
      activity_.Add(other.activity_);
      if (other.DifferentObjectCount != 0UL) {
        DifferentObjectCount = other.DifferentObjectCount;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      // Reads tags until ReadTag returns 0, which marks the end of the input or of the current
      // embedded message. Each case matches the full tag, so a known field number arriving with
      // another wire type falls to default like an unknown field.
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unknown fields are skipped and not stored, so writing the message again leaves them
            // out.
            input.SkipLastField();
            break;
          case 8: {
            // The number read is cast straight into the enum with no range check, so a value that
            // has no Action member is kept as an unnamed number; the backing field is set
            // directly.
            action_ = (global::Garrimex.Asyncapi.Messages.ActivityGroup.Types.Action) input.ReadEnum();
            break;
          }
          case 18: {
            // When field 2 occurs more than once, later occurrences merge into the User already
            // read instead of replacing it, as the protobuf format requires for embedded messages.
            if (subjectUser_ == null) {
              subjectUser_ = new global::Garrimex.Asyncapi.Messages.User();
            }
            input.ReadMessage(subjectUser_);
            break;
          }
          case 24: {
            // A repeated occurrence overwrites the earlier value, so the last EndDate in the input
            // wins.
            EndDate = input.ReadInt64();
            break;
          }
          case 34: {
            // Each tag-34 record holds one Activity, which is parsed and appended, so entries from
            // scattered records still accumulate in input order.
            activity_.AddEntriesFrom(input, _repeated_activity_codec);
            break;
          }
          case 40: {
            DifferentObjectCount = input.ReadUInt64();
            break;
          }
        }
      }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the ActivityGroup message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static partial class Types {
      /// <summary>
      /// Types of activities
      /// </summary>
      public enum Action {
        /// <summary>
        /// The numbers are the values sent on the wire, so renumbering a member changes how data
        /// already stored or sent is read; the OriginalName attribute supplies the name used by
        /// JSON formatting. There are no members numbered 4 or 5.
        /// </summary>
        [pbr::OriginalName("FileCreate")] FileCreate = 0,
        [pbr::OriginalName("FileUpdate")] FileUpdate = 1,
        [pbr::OriginalName("FileDelete")] FileDelete = 2,
        [pbr::OriginalName("FileRename")] FileRename = 3,
        [pbr::OriginalName("FileCopy")] FileCopy = 6,
        [pbr::OriginalName("FileMove")] FileMove = 7,
        [pbr::OriginalName("TresorCreation")] TresorCreation = 8,
        [pbr::OriginalName("SendInvitation")] SendInvitation = 9,
        [pbr::OriginalName("AcceptInvitation")] AcceptInvitation = 10,
        [pbr::OriginalName("DeclineInvitation")] DeclineInvitation = 11,
        [pbr::OriginalName("Leave")] Leave = 12,
        [pbr::OriginalName("RemoveUser")] RemoveUser = 13,
        [pbr::OriginalName("AcknowledgeUserRemoval")] AcknowledgeUserRemoval = 14,
        [pbr::OriginalName("PermissionChange")] PermissionChange = 15,
        [pbr::OriginalName("EncryptedLinkCreate")] EncryptedLinkCreate = 16,
        [pbr::OriginalName("EncryptedLinkDownload")] EncryptedLinkDownload = 17,
        [pbr::OriginalName("EncryptedLinkExtend")] EncryptedLinkExtend = 18,
        [pbr::OriginalName("EncryptedLinkReset")] EncryptedLinkReset = 19,
        [pbr::OriginalName("EncryptedLinkRevoke")] EncryptedLinkRevoke = 20,
        [pbr::OriginalName("InvitationLinkCreate")] InvitationLinkCreate = 21,
        [pbr::OriginalName("InvitationLinkAccept")] InvitationLinkAccept = 22,
        [pbr::OriginalName("InvitationLinkModify")] InvitationLinkModify = 23,
        [pbr::OriginalName("InvitationLinkRevoke")] InvitationLinkRevoke = 24,
        [pbr::OriginalName("LiveLinkCreate")] LiveLinkCreate = 25,
        [pbr::OriginalName("LiveLinkDownload")] LiveLinkDownload = 26,
        [pbr::OriginalName("LiveLinkModify")] LiveLinkModify = 27,
        [pbr::OriginalName("LiveLinkRevoke")] LiveLinkRevoke = 28,
        [pbr::OriginalName("FileMoveToTrash")] FileMoveToTrash = 29,
        [pbr::OriginalName("FileMoveFromTrash")] FileMoveFromTrash = 30,
        [pbr::OriginalName("FileCreateInTrash")] FileCreateInTrash = 31,
        [pbr::OriginalName("FileModifyInTrash")] FileModifyInTrash = 32,
        [pbr::OriginalName("FileDeleteFromTrash")] FileDeleteFromTrash = 33,
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed partial class InvitationLinkInvitedUser : pb::IMessage<InvitationLinkInvitedUser> {
        /// <summary>
        /// Pairs a User with a Permission; Activity holds two lists of these, one for earlier and
        /// one for current invitation link user states.
        /// </summary>
        private static readonly pb::MessageParser<InvitationLinkInvitedUser> _parser = new pb::MessageParser<InvitationLinkInvitedUser>(() => new InvitationLinkInvitedUser());

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pb::MessageParser<InvitationLinkInvitedUser> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pbr::MessageDescriptor Descriptor {
          // Position 0 among ActivityGroup's nested message descriptors; Activity uses position 1,
          // so the two indexes must follow the nested declaration order.
          get { return global::Garrimex.Asyncapi.Messages.ActivityGroup.Descriptor.NestedTypes[0]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public InvitationLinkInvitedUser() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public InvitationLinkInvitedUser(ActivityGroup.Types.InvitationLinkInvitedUser other) : this() {
          // Deep-copies the User so that the clone and the source do not share it; the permission
          // is a value and is copied directly.
          User = other.user_ != null ? other.User.Clone() : null;
          permission_ = other.permission_;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ActivityGroup.Types.InvitationLinkInvitedUser Clone() {
          return new ActivityGroup.Types.InvitationLinkInvitedUser(this);
        }

        /// <summary>Field number for the "user" field.</summary>
        public const int UserFieldNumber = 1;
        /// <summary>
        /// Null means absent, and it is then skipped by WriteTo, CalculateSize and GetHashCode.
        /// </summary>
        private global::Garrimex.Asyncapi.Messages.User user_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::Garrimex.Asyncapi.Messages.User User {
          get { return user_; }
          set {
            user_ = value;
          }
        }

        /// <summary>Field number for the "permission" field.</summary>
        public const int PermissionFieldNumber = 2;
        /// <summary>
        /// Permission is an enum declared on TresorMemberState; its 0 value is the default and is
        /// never written.
        /// </summary>
        private global::Garrimex.Asyncapi.Messages.TresorMemberState.Types.Permission permission_ = 0;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::Garrimex.Asyncapi.Messages.TresorMemberState.Types.Permission Permission {
          get { return permission_; }
          set {
            permission_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override bool Equals(object other) {
          return Equals(other as InvitationLinkInvitedUser);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool Equals(InvitationLinkInvitedUser other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          // User contents are compared through object.Equals, which handles a null on either side.
          if (!object.Equals(User, other.User)) return false;
          if (Permission != other.Permission) return false;
          return true;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetHashCode() {
          int hash = 1;
          // Same XOR scheme as the outer message: only non-default fields contribute, so an
          // instance with no fields set hashes to 1.
          if (user_ != null) hash ^= User.GetHashCode();
          if (Permission != 0) hash ^= Permission.GetHashCode();
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void WriteTo(pb::CodedOutputStream output) {
          if (user_ != null) {
            // Tag 10 is field 1 with wire type 2: 1 times 8 plus 2.
            output.WriteRawTag(10);
            output.WriteMessage(User);
          }
          if (Permission != 0) {
            // Tag 16 is field 2 with varint wire type: 2 times 8 plus 0.
            output.WriteRawTag(16);
            output.WriteEnum((int) Permission);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int CalculateSize() {
          int size = 0;
          if (user_ != null) {
            // One tag byte plus the length-prefixed size of the User; both field numbers are below
            // 16, so each tag takes one byte.
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(User);
          }
          if (Permission != 0) {
            size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Permission);
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(InvitationLinkInvitedUser other) {
          if (other == null) {
            return;
          }
          // Merges into an existing User rather than replacing it, creating one first when this
          // instance has none.
          if (other.user_ != null) {
            if (user_ == null) {
              user_ = new global::Garrimex.Asyncapi.Messages.User();
            }
            User.MergeFrom(other.User);
          }
          // A permission of 0 in the other instance does not overwrite a non-zero permission here.
          if (other.Permission != 0) {
            Permission = other.Permission;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          // Same loop as the outer parser; it stops at the end of this nested message's
          // length-limited range, and unknown tags are skipped.
          while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
              default:
                input.SkipLastField();
                break;
              case 10: {
                if (user_ == null) {
                  user_ = new global::Garrimex.Asyncapi.Messages.User();
                }
                input.ReadMessage(user_);
                break;
              }
              case 16: {
                // Cast without validation, so permission numbers the enum does not name are kept
                // as raw values.
                permission_ = (global::Garrimex.Asyncapi.Messages.TresorMemberState.Types.Permission) input.ReadEnum();
                break;
              }
            }
          }
        }
      }
      
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed partial class Activity : pb::IMessage<Activity> {
        /// <summary>
        /// Parser for single Activity entries; the ActivityGroup list codec uses it to build each
        /// entry it reads.
        /// </summary>
        private static readonly pb::MessageParser<Activity> _parser = new pb::MessageParser<Activity>(() => new Activity());

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pb::MessageParser<Activity> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pbr::MessageDescriptor Descriptor {
          // Position 1 among ActivityGroup's nested message descriptors.
          get { return global::Garrimex.Asyncapi.Messages.ActivityGroup.Descriptor.NestedTypes[1]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public Activity() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public Activity(Activity other) : this() {
          // Strings, numbers, enums and bools are copied by value; strings need no cloning because
          // .NET strings cannot be changed in place.
          objectId_ = other.objectId_;
          date_ = other.date_;
          objectPath_ = other.objectPath_;
          sourcePath_ = other.sourcePath_;
          isDirectory_ = other.isDirectory_;
          // The ObjectUser is cloned so that the two activities never share one mutable User.
          ObjectUser = other.objectUser_ != null ? other.ObjectUser.Clone() : null;
          fromFileVersion_ = other.fromFileVersion_;
          fileVersion_ = other.fileVersion_;
          fromPermission_ = other.fromPermission_;
          permission_ = other.permission_;
          fromLinkLimit_ = other.fromLinkLimit_;
          linkLimit_ = other.linkLimit_;
          fromIsLimitSet_ = other.fromIsLimitSet_;
          isLimitSet_ = other.isLimitSet_;
          fromExpirationDate_ = other.fromExpirationDate_;
          expirationDate_ = other.expirationDate_;
          fromIsExpirationDateSet_ = other.fromIsExpirationDateSet_;
          isExpirationDateSet_ = other.isExpirationDateSet_;
          hasPasswordChanged_ = other.hasPasswordChanged_;
          // Both invitation user lists are cloned along with their entries, so changes to the
          // copy's lists do not reach the original.
          fromInvitationLinkInvitedUser_ = other.fromInvitationLinkInvitedUser_.Clone();
          invitationLinkInvitedUser_ = other.invitationLinkInvitedUser_.Clone();
          isObjectInTrash_ = other.isObjectInTrash_;
          isSourceInTrash_ = other.isSourceInTrash_;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ActivityGroup.Types.Activity Clone() {
          return new ActivityGroup.Types.Activity(this);
        }

        /// <summary>Field number for the "objectId" field.</summary>
        public const int ObjectIdFieldNumber = 1;
        /// <summary>
        /// Starts empty, and the setter rejects null, so the empty string is the only way to
        /// express no id; an empty id is never written.
        /// </summary>
        private string objectId_ = "";
        /// <summary>
        /// ID of the target
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ObjectId {
          get { return objectId_; }
          set {
            // CheckNotNull throws ArgumentNullException for null, so parsing and merging, which go
            // through this setter, can never leave the field null.
            objectId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "date" field.</summary>
        public const int DateFieldNumber = 2;
        /// <summary>
        /// Signed 64-bit varint; zero is skipped, and a negative value takes the full ten varint
        /// bytes.
        /// </summary>
        private long date_;
        /// <summary>
        /// Timestamp: UTC timestamp in milliseconds (UNIX timestamp)
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public long Date {
          get { return date_; }
          set {
            date_ = value;
          }
        }

        /// <summary>Field number for the "objectPath" field.</summary>
        public const int ObjectPathFieldNumber = 3;
        private string objectPath_ = "";
        /// <summary>
        /// Path of the target
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ObjectPath {
          get { return objectPath_; }
          set {
            objectPath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "sourcePath" field.</summary>
        public const int SourcePathFieldNumber = 4;
        /// <summary>
        /// Empty by default; WriteTo omits it when empty, which is how activities that have no
        /// source send it.
        /// </summary>
        private string sourcePath_ = "";
        /// <summary>
        /// Path of the source(Used only if the action type is move, copy, or rename)
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string SourcePath {
          get { return sourcePath_; }
          set {
            sourcePath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "isDirectory" field.</summary>
        public const int IsDirectoryFieldNumber = 5;
        /// <summary>
        /// False is the default and is not written, so only true values reach the wire.
        /// </summary>
        private bool isDirectory_;
        /// <summary>
        /// Flag that indicates if the target is a file or a folder
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsDirectory {
          get { return isDirectory_; }
          set {
            isDirectory_ = value;
          }
        }

        /// <summary>Field number for the "objectUser" field.</summary>
        public const int ObjectUserFieldNumber = 6;
        private global::Garrimex.Asyncapi.Messages.User objectUser_;
        /// <summary>
        /// Associated user of the activity.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::Garrimex.Asyncapi.Messages.User ObjectUser {
          get { return objectUser_; }
          set {
            objectUser_ = value;
          }
        }

        /// <summary>Field number for the "fromFileVersion" field.</summary>
        public const int FromFileVersionFieldNumber = 7;
        /// <summary>
        /// Together with FileVersion this gives the before and after versions; zero is skipped on
        /// the wire.
        /// </summary>
        private ulong fromFileVersion_;
        /// <summary>
        /// Version of the editable object if applicable (live links don't have it)
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ulong FromFileVersion {
          get { return fromFileVersion_; }
          set {
            fromFileVersion_ = value;
          }
        }

        /// <summary>Field number for the "fileVersion" field.</summary>
        public const int FileVersionFieldNumber = 8;
        private ulong fileVersion_;
        /// <summary>
        /// Current version of the editable object if applicable (live links don't have it)
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ulong FileVersion {
          get { return fileVersion_; }
          set {
            fileVersion_ = value;
          }
        }

        /// <summary>Field number for the "fromPermission" field.</summary>
        public const int FromPermissionFieldNumber = 9;
        /// <summary>
        /// Paired with Permission below as the before and after values; 0 is the default and is not
        /// written.
        /// </summary>
        private global::Garrimex.Asyncapi.Messages.TresorMemberState.Types.Permission fromPermission_ = 0;
        /// <summary>
        /// Original permission of the PermissionChange activity and the InvitationLinkAccept activity
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::Garrimex.Asyncapi.Messages.TresorMemberState.Types.Permission FromPermission {
          get { return fromPermission_; }
          set {
            fromPermission_ = value;
          }
        }

        /// <summary>Field number for the "permission" field.</summary>
        public const int PermissionFieldNumber = 10;
        private global::Garrimex.Asyncapi.Messages.TresorMemberState.Types.Permission permission_ = 0;
        /// <summary>
        /// New permission of the PermissionChange activity and the InvitationLinkAccept activity
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::Garrimex.Asyncapi.Messages.TresorMemberState.Types.Permission Permission {
          get { return permission_; }
          set {
            permission_ = value;
          }
        }

        /// <summary>Field number for the "fromLinkLimit" field.</summary>
        public const int FromLinkLimitFieldNumber = 11;
        /// <summary>
        /// Unsigned 32-bit varint; FromIsLimitSet is a separate flag, so a limit of 0 and an unset
        /// limit are sent the same way here and told apart only by that flag.
        /// </summary>
        private uint fromLinkLimit_;
        /// <summary>
        /// Original link limit of the LinkLimitChange activity
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public uint FromLinkLimit {
          get { return fromLinkLimit_; }
          set {
            fromLinkLimit_ = value;
          }
        }

        /// <summary>Field number for the "linkLimit" field.</summary>
        public const int LinkLimitFieldNumber = 12;
        private uint linkLimit_;
        /// <summary>
        /// New link limit of the LinkLimitChange or the EncryptedLinkCreate activity.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public uint LinkLimit {
          get { return linkLimit_; }
          set {
            linkLimit_ = value;
          }
        }

        /// <summary>Field number for the "fromIsLimitSet" field.</summary>
        public const int FromIsLimitSetFieldNumber = 13;
        private bool fromIsLimitSet_;
        /// <summary>
        /// Original link limit state of the LinkLimitChange activity
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool FromIsLimitSet {
          get { return fromIsLimitSet_; }
          set {
            fromIsLimitSet_ = value;
          }
        }

        /// <summary>Field number for the "isLimitSet" field.</summary>
        public const int IsLimitSetFieldNumber = 14;
        private bool isLimitSet_;
        ///<summary>
        /// New link limit state of the LinkLimitChange activity
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsLimitSet {
          get { return isLimitSet_; }
          set {
            isLimitSet_ = value;
          }
        }

        /// <summary>Field number for the "fromExpirationDate" field.</summary>
        public const int FromExpirationDateFieldNumber = 15;
        /// <summary>
        /// Signed varint like Date; FromIsExpirationDateSet carries whether a date exists at all,
        /// because 0 is never written.
        /// </summary>
        private long fromExpirationDate_;
        /// <summary>
        /// Original expiration date of the LinkExpirationChange activity
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public long FromExpirationDate {
          get { return fromExpirationDate_; }
          set {
            fromExpirationDate_ = value;
          }
        }

        /// <summary>Field number for the "expirationDate" field.</summary>
        public const int ExpirationDateFieldNumber = 16;
        private long expirationDate_;
        /// <summary>
        /// New expiration date of the LinkExpirationChange or the EncryptedLinkCreate activity.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public long ExpirationDate {
          get { return expirationDate_; }
          set {
            expirationDate_ = value;
          }
        }

        /// <summary>Field number for the "fromIsExpirationDateSet" field.</summary>
        public const int FromIsExpirationDateSetFieldNumber = 17;
        private bool fromIsExpirationDateSet_;
        /// <summary>
        /// Original expiration date state of the LinkExpirationChange activity
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool FromIsExpirationDateSet {
          get { return fromIsExpirationDateSet_; }
          set {
            fromIsExpirationDateSet_ = value;
          }
        }

        /// <summary>Field number for the "isExpirationDateSet" field.</summary>
        public const int IsExpirationDateSetFieldNumber = 18;
        private bool isExpirationDateSet_;
        /// <summary>
        /// New expiration date state of the LinkExpirationChange activity
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsExpirationDateSet {
          get { return isExpirationDateSet_; }
          set {
            isExpirationDateSet_ = value;
          }
        }

        /// <summary>Field number for the "hasPasswordChanged" field.</summary>
        public const int HasPasswordChangedFieldNumber = 19;
        private bool hasPasswordChanged_;
        /// <summary>
        /// Flag that indicates if the EncryptedLinkCreate activity belongs to an existing link (credentials has been changed) or a new one
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool HasPasswordChanged {
          get { return hasPasswordChanged_; }
          set {
            hasPasswordChanged_ = value;
          }
        }

        /// <summary>Field number for the "fromInvitationLinkInvitedUser" field.</summary>
        public const int FromInvitationLinkInvitedUserFieldNumber = 20;
        /// <summary>
        /// 162 is field 20 times 8 plus wire type 2; since a tag above 127 needs two varint bytes,
        /// every entry of this list costs two tag bytes.
        /// </summary>
        private static readonly pb::FieldCodec<global::Garrimex.Asyncapi.Messages.ActivityGroup.Types.InvitationLinkInvitedUser> _repeated_fromInvitationLinkInvitedUser_codec
            = pb::FieldCodec.ForMessage(162, global::Garrimex.Asyncapi.Messages.ActivityGroup.Types.InvitationLinkInvitedUser.Parser);
        private readonly pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.ActivityGroup.Types.InvitationLinkInvitedUser> fromInvitationLinkInvitedUser_ = new pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.ActivityGroup.Types.InvitationLinkInvitedUser>();
        /// <summary>
        /// Set of new users added and permissions changed by the InvitationLinkModify and the InvitationLinkAccept Activities
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.ActivityGroup.Types.InvitationLinkInvitedUser> FromInvitationLinkInvitedUser {
          get { return fromInvitationLinkInvitedUser_; }
        }

        /// <summary>Field number for the "invitationLinkInvitedUser" field.</summary>
        public const int InvitationLinkInvitedUserFieldNumber = 21;
        /// <summary>
        /// 170 is field 21 times 8 plus wire type 2, also a two-byte tag.
        /// </summary>
        private static readonly pb::FieldCodec<global::Garrimex.Asyncapi.Messages.ActivityGroup.Types.InvitationLinkInvitedUser> _repeated_invitationLinkInvitedUser_codec
            = pb::FieldCodec.ForMessage(170, global::Garrimex.Asyncapi.Messages.ActivityGroup.Types.InvitationLinkInvitedUser.Parser);
        private readonly pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.ActivityGroup.Types.InvitationLinkInvitedUser> invitationLinkInvitedUser_ = new pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.ActivityGroup.Types.InvitationLinkInvitedUser>();
        /// <summary>
        /// Set of foreign users and their permissions (who joined and left since the last update) in an InvitationLinkCreate, an InvitationLinkModify and an InvitationLinkAccept Activities
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.ActivityGroup.Types.InvitationLinkInvitedUser> InvitationLinkInvitedUser {
          get { return invitationLinkInvitedUser_; }
        }

        /// <summary>Field number for the "isObjectInTrash" field.</summary>
        public const int IsObjectInTrashFieldNumber = 22;
        /// <summary>
        /// False is the default and is not written; a true value uses a two-byte tag because the
        /// field number is above 15.
        /// </summary>
        private bool isObjectInTrash_;
        /// <summary>
        /// Flag that indicates if the target is in the trash
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsObjectInTrash {
          get { return isObjectInTrash_; }
          set {
            isObjectInTrash_ = value;
          }
        }

        /// <summary>Field number for the "isSourceInTrash" field.</summary>
        public const int IsSourceInTrashFieldNumber = 23;
        private bool isSourceInTrash_;
        /// <summary>
        /// Flag that indicates if the source is in the trash. Used only in certain activities (move, copy, rename) 
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsSourceInTrash {
          get { return isSourceInTrash_; }
          set {
            isSourceInTrash_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override bool Equals(object other) {
          return Equals(other as Activity);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool Equals(Activity other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          // C# string inequality compares contents by ordinal value, so two separate but identical
          // paths count as equal.
          if (ObjectId != other.ObjectId) return false;
          if (Date != other.Date) return false;
          if (ObjectPath != other.ObjectPath) return false;
          if (SourcePath != other.SourcePath) return false;
          if (IsDirectory != other.IsDirectory) return false;
          if (!object.Equals(ObjectUser, other.ObjectUser)) return false;
          if (FromFileVersion != other.FromFileVersion) return false;
          if (FileVersion != other.FileVersion) return false;
          if (FromPermission != other.FromPermission) return false;
          if (Permission != other.Permission) return false;
          if (FromLinkLimit != other.FromLinkLimit) return false;
          if (LinkLimit != other.LinkLimit) return false;
          if (FromIsLimitSet != other.FromIsLimitSet) return false;
          if (IsLimitSet != other.IsLimitSet) return false;
          if (FromExpirationDate != other.FromExpirationDate) return false;
          if (ExpirationDate != other.ExpirationDate) return false;
          if (FromIsExpirationDateSet != other.FromIsExpirationDateSet) return false;
          if (IsExpirationDateSet != other.IsExpirationDateSet) return false;
          if (HasPasswordChanged != other.HasPasswordChanged) return false;
          // Both invitation user lists are compared element by element in order.
          if(!fromInvitationLinkInvitedUser_.Equals(other.fromInvitationLinkInvitedUser_)) return false;
          if(!invitationLinkInvitedUser_.Equals(other.invitationLinkInvitedUser_)) return false;
          if (IsObjectInTrash != other.IsObjectInTrash) return false;
          if (IsSourceInTrash != other.IsSourceInTrash) return false;
          return true;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetHashCode() {
          int hash = 1;
          // Strings add to the hash only when non-empty, matching WriteTo's rule that empty means
          // unset.
          if (ObjectId.Length != 0) hash ^= ObjectId.GetHashCode();
          if (Date != 0L) hash ^= Date.GetHashCode();
          if (ObjectPath.Length != 0) hash ^= ObjectPath.GetHashCode();
          if (SourcePath.Length != 0) hash ^= SourcePath.GetHashCode();
          if (IsDirectory != false) hash ^= IsDirectory.GetHashCode();
          if (objectUser_ != null) hash ^= ObjectUser.GetHashCode();
          if (FromFileVersion != 0UL) hash ^= FromFileVersion.GetHashCode();
          if (FileVersion != 0UL) hash ^= FileVersion.GetHashCode();
          if (FromPermission != 0) hash ^= FromPermission.GetHashCode();
          if (Permission != 0) hash ^= Permission.GetHashCode();
          if (FromLinkLimit != 0) hash ^= FromLinkLimit.GetHashCode();
          if (LinkLimit != 0) hash ^= LinkLimit.GetHashCode();
          if (FromIsLimitSet != false) hash ^= FromIsLimitSet.GetHashCode();
          if (IsLimitSet != false) hash ^= IsLimitSet.GetHashCode();
          if (FromExpirationDate != 0L) hash ^= FromExpirationDate.GetHashCode();
          if (ExpirationDate != 0L) hash ^= ExpirationDate.GetHashCode();
          if (FromIsExpirationDateSet != false) hash ^= FromIsExpirationDateSet.GetHashCode();
          if (IsExpirationDateSet != false) hash ^= IsExpirationDateSet.GetHashCode();
          if (HasPasswordChanged != false) hash ^= HasPasswordChanged.GetHashCode();
          // Both lists are always mixed into the hash, even when they are empty.
          hash ^= fromInvitationLinkInvitedUser_.GetHashCode();
          hash ^= invitationLinkInvitedUser_.GetHashCode();
          if (IsObjectInTrash != false) hash ^= IsObjectInTrash.GetHashCode();
          if (IsSourceInTrash != false) hash ^= IsSourceInTrash.GetHashCode();
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void WriteTo(pb::CodedOutputStream output) {
          // Fields 1 to 15 use one-byte tags; 16 and above use two-byte tags, which shows in the
          // WriteRawTag calls further down.
          if (ObjectId.Length != 0) {
            // Tag 10 is field 1 with wire type 2; the string goes out as a length prefix followed
            // by its UTF-8 bytes.
            output.WriteRawTag(10);
            output.WriteString(ObjectId);
          }
          if (Date != 0L) {
            // Tag 16 is field 2 with varint wire type.
            output.WriteRawTag(16);
            output.WriteInt64(Date);
          }
          if (ObjectPath.Length != 0) {
            // Tag 26 is field 3 times 8 plus 2.
            output.WriteRawTag(26);
            output.WriteString(ObjectPath);
          }
          if (SourcePath.Length != 0) {
            // Tag 34 is field 4 times 8 plus 2.
            output.WriteRawTag(34);
            output.WriteString(SourcePath);
          }
          if (IsDirectory != false) {
            output.WriteRawTag(40);
            output.WriteBool(IsDirectory);
          }
          if (objectUser_ != null) {
            // Tag 50 is field 6 times 8 plus 2, followed by the length-prefixed ObjectUser.
            output.WriteRawTag(50);
            output.WriteMessage(ObjectUser);
          }
          if (FromFileVersion != 0UL) {
            // Tags 56 and 64 are fields 7 and 8 with varint wire type.
            output.WriteRawTag(56);
            output.WriteUInt64(FromFileVersion);
          }
          if (FileVersion != 0UL) {
            output.WriteRawTag(64);
            output.WriteUInt64(FileVersion);
          }
          if (FromPermission != 0) {
            // Tags 72 and 80 are fields 9 and 10 with varint wire type; enums are written as their
            // int value.
            output.WriteRawTag(72);
            output.WriteEnum((int) FromPermission);
          }
          if (Permission != 0) {
            output.WriteRawTag(80);
            output.WriteEnum((int) Permission);
          }
          if (FromLinkLimit != 0) {
            // Tags 88 and 96 are fields 11 and 12 with varint wire type.
            output.WriteRawTag(88);
            output.WriteUInt32(FromLinkLimit);
          }
          if (LinkLimit != 0) {
            output.WriteRawTag(96);
            output.WriteUInt32(LinkLimit);
          }
          if (FromIsLimitSet != false) {
            // Tags 104 and 112 are fields 13 and 14; a bool is written as the single byte 1 and
            // only when true.
            output.WriteRawTag(104);
            output.WriteBool(FromIsLimitSet);
          }
          if (IsLimitSet != false) {
            output.WriteRawTag(112);
            output.WriteBool(IsLimitSet);
          }
          if (FromExpirationDate != 0L) {
            // Tag 120 is field 15 times 8, the last field number whose tag fits in one byte.
            output.WriteRawTag(120);
            output.WriteInt64(FromExpirationDate);
          }
          if (ExpirationDate != 0L) {
            // Field 16 gives tag 128, which as a varint is the byte 128 (low seven bits 0 with the
            // continuation bit set) followed by 1; the parser sees this as tag value 128 again.
            output.WriteRawTag(128, 1);
            output.WriteInt64(ExpirationDate);
          }
          if (FromIsExpirationDateSet != false) {
            // Field 17 gives tag 136, encoded as the bytes 136 and 1; fields 18 and 19 follow the
            // same pattern, with tags 144 and 152.
            output.WriteRawTag(136, 1);
            output.WriteBool(FromIsExpirationDateSet);
          }
          if (IsExpirationDateSet != false) {
            output.WriteRawTag(144, 1);
            output.WriteBool(IsExpirationDateSet);
          }
          if (HasPasswordChanged != false) {
            output.WriteRawTag(152, 1);
            output.WriteBool(HasPasswordChanged);
          }
          // The two lists are written between field 19 and field 22 to keep field-number order,
          // each entry with its two-byte codec tag.
          fromInvitationLinkInvitedUser_.WriteTo(output, _repeated_fromInvitationLinkInvitedUser_codec);
          invitationLinkInvitedUser_.WriteTo(output, _repeated_invitationLinkInvitedUser_codec);
          if (IsObjectInTrash != false) {
            // Field 22 gives tag 176, and field 23 below gives tag 184, each written as that byte
            // followed by 1.
            output.WriteRawTag(176, 1);
            output.WriteBool(IsObjectInTrash);
          }
          if (IsSourceInTrash != false) {
            output.WriteRawTag(184, 1);
            output.WriteBool(IsSourceInTrash);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int CalculateSize() {
          // The terms mirror WriteTo exactly: 1 tag byte for fields up to 15, 2 for fields 16 and
          // above, plus the value's encoded size.
          int size = 0;
          if (ObjectId.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(ObjectId);
          }
          if (Date != 0L) {
            size += 1 + pb::CodedOutputStream.ComputeInt64Size(Date);
          }
          if (ObjectPath.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(ObjectPath);
          }
          if (SourcePath.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(SourcePath);
          }
          if (IsDirectory != false) {
            // One tag byte plus the one byte a true bool takes.
            size += 1 + 1;
          }
          if (objectUser_ != null) {
            // Tag byte plus the User's length prefix and body.
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(ObjectUser);
          }
          if (FromFileVersion != 0UL) {
            size += 1 + pb::CodedOutputStream.ComputeUInt64Size(FromFileVersion);
          }
          if (FileVersion != 0UL) {
            size += 1 + pb::CodedOutputStream.ComputeUInt64Size(FileVersion);
          }
          if (FromPermission != 0) {
            size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) FromPermission);
          }
          if (Permission != 0) {
            size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Permission);
          }
          if (FromLinkLimit != 0) {
            size += 1 + pb::CodedOutputStream.ComputeUInt32Size(FromLinkLimit);
          }
          if (LinkLimit != 0) {
            size += 1 + pb::CodedOutputStream.ComputeUInt32Size(LinkLimit);
          }
          if (FromIsLimitSet != false) {
            size += 1 + 1;
          }
          if (IsLimitSet != false) {
            size += 1 + 1;
          }
          if (FromExpirationDate != 0L) {
            size += 1 + pb::CodedOutputStream.ComputeInt64Size(FromExpirationDate);
          }
          if (ExpirationDate != 0L) {
            // The 2 is the two-byte tag for field 16; for example, an ExpirationDate of 1000 adds
            // 2 plus 2, which is 4 bytes.
            size += 2 + pb::CodedOutputStream.ComputeInt64Size(ExpirationDate);
          }
          if (FromIsExpirationDateSet != false) {
            // Two tag bytes plus one value byte, so each true flag from field 17 upward adds 3
            // bytes.
            size += 2 + 1;
          }
          if (IsExpirationDateSet != false) {
            size += 2 + 1;
          }
          if (HasPasswordChanged != false) {
            size += 2 + 1;
          }
          // The codec counts the two tag bytes, the length prefix and the body for each entry; an
          // empty list adds 0.
          size += fromInvitationLinkInvitedUser_.CalculateSize(_repeated_fromInvitationLinkInvitedUser_codec);
          size += invitationLinkInvitedUser_.CalculateSize(_repeated_invitationLinkInvitedUser_codec);
          if (IsObjectInTrash != false) {
            size += 2 + 1;
          }
          if (IsSourceInTrash != false) {
            size += 2 + 1;
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(Activity other) {
          // Null is ignored, as in the outer message.
          if (other == null) {
            return;
          }
          if (other.ObjectId.Length != 0) {
            // Goes through the setter, but the value is already non-null here because it has
            // passed the length check.
            ObjectId = other.ObjectId;
          }
          if (other.Date != 0L) {
            Date = other.Date;
          }
          if (other.ObjectPath.Length != 0) {
            ObjectPath = other.ObjectPath;
          }
          if (other.SourcePath.Length != 0) {
            SourcePath = other.SourcePath;
          }
          // Bools only ever move from false to true in a merge: merging true sets true, while
          // merging false keeps a true already here.
          if (other.IsDirectory != false) {
            IsDirectory = other.IsDirectory;
          }
          if (other.objectUser_ != null) {
            // Creates an ObjectUser only when this activity has none, then merges the other's
            // fields into it.
            if (objectUser_ == null) {
              objectUser_ = new global::Garrimex.Asyncapi.Messages.User();
            }
            ObjectUser.MergeFrom(other.ObjectUser);
          }
          if (other.FromFileVersion != 0UL) {
            FromFileVersion = other.FromFileVersion;
          }
          if (other.FileVersion != 0UL) {
            FileVersion = other.FileVersion;
          }
          if (other.FromPermission != 0) {
            FromPermission = other.FromPermission;
          }
          if (other.Permission != 0) {
            Permission = other.Permission;
          }
          // Link limits and versions follow the same rule: a 0 in the other never clears a value
          // here.
          if (other.FromLinkLimit != 0) {
            FromLinkLimit = other.FromLinkLimit;
          }
          if (other.LinkLimit != 0) {
            LinkLimit = other.LinkLimit;
          }
          if (other.FromIsLimitSet != false) {
            FromIsLimitSet = other.FromIsLimitSet;
          }
          if (other.IsLimitSet != false) {
            IsLimitSet = other.IsLimitSet;
          }
          if (other.FromExpirationDate != 0L) {
            FromExpirationDate = other.FromExpirationDate;
          }
          if (other.ExpirationDate != 0L) {
            ExpirationDate = other.ExpirationDate;
          }
          if (other.FromIsExpirationDateSet != false) {
            FromIsExpirationDateSet = other.FromIsExpirationDateSet;
          }
          if (other.IsExpirationDateSet != false) {
            IsExpirationDateSet = other.IsExpirationDateSet;
          }
          if (other.HasPasswordChanged != false) {
            HasPasswordChanged = other.HasPasswordChanged;
          }
          // Both lists grow by appending the other's entries after the current ones.
          fromInvitationLinkInvitedUser_.Add(other.fromInvitationLinkInvitedUser_);
          invitationLinkInvitedUser_.Add(other.invitationLinkInvitedUser_);
          if (other.IsObjectInTrash != false) {
            IsObjectInTrash = other.IsObjectInTrash;
          }
          if (other.IsSourceInTrash != false) {
            IsSourceInTrash = other.IsSourceInTrash;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          // Loops until ReadTag returns 0 at the end of the input or of this entry's
          // length-limited range; unmatched tags are skipped and not kept.
          while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
              default:
                input.SkipLastField();
                break;
              case 10: {
                // ReadString decodes a length-prefixed UTF-8 string, and the setter then stores
                // it; a repeated occurrence replaces the earlier value.
                ObjectId = input.ReadString();
                break;
              }
              case 16: {
                Date = input.ReadInt64();
                break;
              }
              case 26: {
                ObjectPath = input.ReadString();
                break;
              }
              case 34: {
                SourcePath = input.ReadString();
                break;
              }
              case 40: {
                IsDirectory = input.ReadBool();
                break;
              }
              case 50: {
                if (objectUser_ == null) {
                  objectUser_ = new global::Garrimex.Asyncapi.Messages.User();
                }
                input.ReadMessage(objectUser_);
                break;
              }
              case 56: {
                FromFileVersion = input.ReadUInt64();
                break;
              }
              case 64: {
                FileVersion = input.ReadUInt64();
                break;
              }
              case 72: {
                // Both permission fields are cast from the raw number and stored directly, without
                // checking that the enum defines it.
                fromPermission_ = (global::Garrimex.Asyncapi.Messages.TresorMemberState.Types.Permission) input.ReadEnum();
                break;
              }
              case 80: {
                permission_ = (global::Garrimex.Asyncapi.Messages.TresorMemberState.Types.Permission) input.ReadEnum();
                break;
              }
              case 88: {
                FromLinkLimit = input.ReadUInt32();
                break;
              }
              case 96: {
                LinkLimit = input.ReadUInt32();
                break;
              }
              case 104: {
                FromIsLimitSet = input.ReadBool();
                break;
              }
              case 112: {
                IsLimitSet = input.ReadBool();
                break;
              }
              case 120: {
                FromExpirationDate = input.ReadInt64();
                break;
              }
              // The case value is the decoded tag, so the two bytes written as 128 and 1 for field
              // 16 arrive here as 128.
              case 128: {
                ExpirationDate = input.ReadInt64();
                break;
              }
              case 136: {
                FromIsExpirationDateSet = input.ReadBool();
                break;
              }
              case 144: {
                IsExpirationDateSet = input.ReadBool();
                break;
              }
              case 152: {
                HasPasswordChanged = input.ReadBool();
                break;
              }
              case 162: {
                // Each tag-162 or tag-170 record holds one InvitationLinkInvitedUser, which is
                // parsed and appended to its list.
                fromInvitationLinkInvitedUser_.AddEntriesFrom(input, _repeated_fromInvitationLinkInvitedUser_codec);
                break;
              }
              case 170: {
                invitationLinkInvitedUser_.AddEntriesFrom(input, _repeated_invitationLinkInvitedUser_codec);
                break;
              }
              case 176: {
                // Fields 22 and 23 arrive as decoded tags 176 and 184; like the other bools, a
                // later occurrence overwrites an earlier one.
                IsObjectInTrash = input.ReadBool();
                break;
              }
              case 184: {
                IsSourceInTrash = input.ReadBool();
                break;
              }
            }
          }
        }
      }
      
    }
    #endregion
    
  }
}
#endregion Messages

#endregion Designer generated code
