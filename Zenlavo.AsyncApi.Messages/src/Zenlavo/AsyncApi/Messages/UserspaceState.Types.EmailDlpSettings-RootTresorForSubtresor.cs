/*
 * Holds three protobuf message types nested in UserspaceState. The first is email DLP settings:
 * three optional rules, each an on/off switch with an action. The second is e-signature limits and
 * expiration defaults. The third is a tresor id paired with a list of subtresor ids. Readers loop
 * over wire tags and dispatch on each tag value, keeping tags they do not recognize in
 * _unknownFields so that WriteTo can emit them again. Writers and CalculateSize skip the same
 * default-valued fields, so the computed size matches the bytes written. Merging from another
 * instance copies only non-default scalars, merges sub-messages recursively and appends repeated
 * lists.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Zenlavo.AsyncApi.Messages {

    /// <summary>
    /// Represents the state of a given user space.
    /// </summary>
    public sealed partial class UserspaceState : pb::IMessage<UserspaceState> {
      #region Nested types
      /// <summary>Container for nested types declared in the UserspaceState message type.</summary>
      public static partial class Types {
        public sealed partial class EmailDlpSettings : pb::IMessage<EmailDlpSettings> {
          /// <summary>
          /// Shared parser whose factory supplies a fresh empty EmailDlpSettings, into which the
          /// parsed input is then merged.
          /// </summary>
          private static readonly pb::MessageParser<EmailDlpSettings> _parser = new pb::MessageParser<EmailDlpSettings>(() => new EmailDlpSettings());

          [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
          public void MergeFrom(EmailDlpSettings other) {
            // Merging from null is a no-op rather than an error.
            if (other == null) {
              return;
            }
            // A rule set in the other message is merged into this one's rule. An empty rule is
            // created first if this one has none, so the result holds the other rule's non-default
            // values layered over whatever was here.
            if (other.externalRecipients_ != null) {
              if (externalRecipients_ == null) {
                ExternalRecipients = new global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.EmailDlpSettings.Types.EmailDlpRule();
              }
              ExternalRecipients.MergeFrom(other.ExternalRecipients);
            }
            if (other.attachmentPresent_ != null) {
              if (attachmentPresent_ == null) {
                AttachmentPresent = new global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.EmailDlpSettings.Types.EmailDlpRule();
              }
              AttachmentPresent.MergeFrom(other.AttachmentPresent);
            }
            if (other.attachmentPresentWithExternalRecipients_ != null) {
              if (attachmentPresentWithExternalRecipients_ == null) {
                AttachmentPresentWithExternalRecipients = new global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.EmailDlpSettings.Types.EmailDlpRule();
              }
              AttachmentPresentWithExternalRecipients.MergeFrom(other.AttachmentPresentWithExternalRecipients);
            }
            // Unknown fields from both messages are combined, so data that neither side
            // understands survives the merge.
            _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
          }

          [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
          public void MergeFrom(pb::CodedInputStream input) {
            uint tag;
            // ReadTag returns 0 at the end of the input or the current length limit, which ends
            // the loop. Each iteration consumes exactly one field.
            while ((tag = input.ReadTag()) != 0) {
              switch(tag) {
                default:
                  // Any tag that is not matched below is kept verbatim. This includes a known
                  // field number arriving with a different wire type.
                  _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                  break;
                // Tag 10 is field 1 shifted left by 3 (8) plus wire type 2 (length-delimited), the
                // encoding of an embedded message.
                case 10: {
                  // The rule is created only if missing, so a second occurrence of field 1 in the
                  // stream merges into the same rule instead of discarding the first.
                  if (externalRecipients_ == null) {
                    ExternalRecipients = new global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.EmailDlpSettings.Types.EmailDlpRule();
                  }
                  input.ReadMessage(ExternalRecipients);
                  break;
                }
                case 18: {
                  if (attachmentPresent_ == null) {
                    AttachmentPresent = new global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.EmailDlpSettings.Types.EmailDlpRule();
                  }
                  input.ReadMessage(AttachmentPresent);
                  break;
                }
                // Tag 26 is field 3 (24) plus wire type 2, the combined
                // attachment-and-external-recipients rule.
                case 26: {
                  if (attachmentPresentWithExternalRecipients_ == null) {
                    AttachmentPresentWithExternalRecipients = new global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.EmailDlpSettings.Types.EmailDlpRule();
                  }
                  input.ReadMessage(AttachmentPresentWithExternalRecipients);
                  break;
                }
              }
            }
          }

          #region Nested types
          [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
          public static partial class Types {
            /// <summary>
            /// Represents the enabled state of a given rule.
            /// </summary>
            public sealed partial class EmailDlpRule : pb::IMessage<EmailDlpRule> {
              /// <summary>
              /// Shared parser that builds each parsed rule from an empty instance with IsEnabled
              /// false and Action Encrypt.
              /// </summary>
              private static readonly pb::MessageParser<EmailDlpRule> _parser = new pb::MessageParser<EmailDlpRule>(() => new EmailDlpRule());
              private pb::UnknownFieldSet _unknownFields;

              /// <summary>Field number for the "isEnabled" field.</summary>
              public const int IsEnabledFieldNumber = 1;
              /// <summary>
              /// Starts false, the proto3 default, which is also the value that serialization
              /// treats as absent.
              /// </summary>
              private bool isEnabled_;
              /// <summary>
              /// If true the rule is turned on.
              /// </summary>
              [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
              public bool IsEnabled {
                get { return isEnabled_; }
                set {
                  isEnabled_ = value;
                }
              }

              /// <summary>Field number for the "action" field.</summary>
              public const int ActionFieldNumber = 2;
              /// <summary>
              /// Starts at Encrypt, value 0. Because 0 is the enum default, a rule whose action is
              /// Encrypt writes no action field at all.
              /// </summary>
              private global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.EmailDlpSettings.Types.EmailDlpAction action_ = global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.EmailDlpSettings.Types.EmailDlpAction.Encrypt;
              /// <summary>
              /// Decides the action of the rule. If the rule is not enabled this value is ignored.
              /// </summary>
              [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
              public global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.EmailDlpSettings.Types.EmailDlpAction Action {
                get { return action_; }
                set {
                  action_ = value;
                }
              }

              [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
              public static pb::MessageParser<EmailDlpRule> Parser { get { return _parser; } }

              [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
              public static pbr::MessageDescriptor Descriptor {
                // Index 0 selects this rule type from the parent settings descriptor's nested
                // types. The index must follow the declaration order in the schema.
                get { return global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.EmailDlpSettings.Descriptor.NestedTypes[0]; }
              }

              [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
              pbr::MessageDescriptor pb::IMessage.Descriptor {
                get { return Descriptor; }
              }

              [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
              public EmailDlpRule() {
              }

              [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
              public EmailDlpRule(EmailDlpRule other) : this() {
                // Both fields are value types, so plain assignment gives the copy its own values.
                isEnabled_ = other.isEnabled_;
                action_ = other.action_;
                // Unknown fields are cloned so that later merges into the copy do not alter the
                // source.
                _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
              }

              [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
              public EmailDlpRule Clone() {
                return new EmailDlpRule(this);
              }

              [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
              public override bool Equals(object other) {
                // A non-rule object turns into null through the cast and compares unequal.
                return Equals(other as EmailDlpRule);
              }

              [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
              public bool Equals(EmailDlpRule other) {
                if (ReferenceEquals(other, null)) {
                  return false;
                }
                if (ReferenceEquals(other, this)) {
                  return true;
                }
                // Fields are compared by value. The first mismatch returns false before the
                // unknown fields are checked.
                if (IsEnabled != other.IsEnabled) return false;
                if (Action != other.Action) return false;
                // The static Equals treats two null unknown-field sets as equal and one null set
                // as unequal.
                return Equals(_unknownFields, other._unknownFields);
              }

              [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
              public override int GetHashCode() {
                // Default-valued fields are left out of the XOR. A rule with IsEnabled false and
                // Action Encrypt therefore hashes to 1 when it has no unknown fields, matching its
                // empty encoding.
                int hash = 1;
                if (IsEnabled != false) hash ^= IsEnabled.GetHashCode();
                if (Action != global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.EmailDlpSettings.Types.EmailDlpAction.Encrypt) hash ^= Action.GetHashCode();
                if (_unknownFields != null) {
                  hash ^= _unknownFields.GetHashCode();
                }
                return hash;
              }

              [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
              public override string ToString() {
                // Renders the rule as diagnostic JSON for logging and debugging.
                return pb::JsonFormatter.ToDiagnosticString(this);
              }

              [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
              public void WriteTo(pb::CodedOutputStream output) {
                // Tag 8 is field 1 (1 shifted left by 3) with wire type 0 (varint). A false value
                // is skipped because readers assume false when the field is absent.
                if (IsEnabled != false) {
                  output.WriteRawTag(8);
                  output.WriteBool(IsEnabled);
                }
                if (Action != global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.EmailDlpSettings.Types.EmailDlpAction.Encrypt) {
                  // Tag 16 is field 2 (16) with wire type 0. The enum is written as its integer
                  // value.
                  output.WriteRawTag(16);
                  output.WriteEnum((int) Action);
                }
                if (_unknownFields != null) {
                  _unknownFields.WriteTo(output);
                }
              }

              [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
              public int CalculateSize() {
                int size = 0;
                if (IsEnabled != false) {
                  // One tag byte plus one byte for the encoded bool.
                  size += 1 + 1;
                }
                if (Action != global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.EmailDlpSettings.Types.EmailDlpAction.Encrypt) {
                  // For ReplaceAttachmentsWithLinks (1) the varint takes 1 byte, so the field
                  // costs 1 + 1 = 2 bytes.
                  size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Action);
                }
                if (_unknownFields != null) {
                  size += _unknownFields.CalculateSize();
                }
                return size;
              }

              [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
              public void MergeFrom(EmailDlpRule other) {
                if (other == null) {
                  return;
                }
                // Only a true value is copied. A merge can turn a rule on but cannot turn it off,
                // because false is indistinguishable from unset.
                if (other.IsEnabled != false) {
                  IsEnabled = other.IsEnabled;
                }
                // Likewise an incoming Encrypt is treated as unset, so merging cannot move Action
                // back to Encrypt.
                if (other.Action != global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.EmailDlpSettings.Types.EmailDlpAction.Encrypt) {
                  Action = other.Action;
                }
                _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
              }

              [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
              public void MergeFrom(pb::CodedInputStream input) {
                uint tag;
                while ((tag = input.ReadTag()) != 0) {
                  switch(tag) {
                    default:
                      _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                      break;
                    case 8: {
                      // A later occurrence of the same tag overwrites the earlier value: the last
                      // one read wins.
                      IsEnabled = input.ReadBool();
                      break;
                    }
                    case 16: {
                      // The cast keeps any integer read, including numbers not declared in
                      // EmailDlpAction, so callers need a default branch when switching on Action.
                      Action = (global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.EmailDlpSettings.Types.EmailDlpAction) input.ReadEnum();
                      break;
                    }
                  }
                }
              }

            }

            /// <summary>
            /// Encrypt is 0, so it is the value a rule takes when the action field is missing from
            /// the wire.
            /// </summary>
            public enum EmailDlpAction {
              [pbr::OriginalName("Encrypt")] Encrypt = 0,
              [pbr::OriginalName("ReplaceAttachmentsWithLinks")] ReplaceAttachmentsWithLinks = 1,
              [pbr::OriginalName("_ThisEnumIsNonExhaustiveUseDefaultClause_UserspaceState_EmailDlpSettings_EmailDlpAction")] ThisEnumIsNonExhaustiveUseDefaultClauseUserspaceStateEmailDlpSettingsEmailDlpAction = 2,
            }

          }
          #endregion

        }

        /// <summary>
        /// Represents eIDAS esign associated state.
        /// </summary>
        public sealed partial class EsignState : pb::IMessage<EsignState> {
          /// <summary>
          /// Shared parser whose factory yields an EsignState with empty list, zero counts, false
          /// toggles and an empty date format.
          /// </summary>
          private static readonly pb::MessageParser<EsignState> _parser = new pb::MessageParser<EsignState>(() => new EsignState());
          private pb::UnknownFieldSet _unknownFields;

          /// <summary>Field number for the "availableEsignType" field.</summary>
          public const int AvailableEsignTypeFieldNumber = 1;
          /// <summary>
          /// The codec is built for tag 10, field 1 with wire type 2, so the list is written
          /// packed: one length prefix followed by the varint enum values.
          /// </summary>
          private static readonly pb::FieldCodec<global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.EsignType> _repeated_availableEsignType_codec
              = pb::FieldCodec.ForEnum(10, x => (int) x, x => (global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.EsignType) x);
          /// <summary>
          /// Readonly with a getter only. Callers change the contents of this list rather than
          /// replacing it.
          /// </summary>
          private readonly pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.EsignType> availableEsignType_ = new pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.EsignType>();
          [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
          public pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.EsignType> AvailableEsignType {
            get { return availableEsignType_; }
          }

          /// <summary>Field number for the "availableSimpleEsignCount" field.</summary>
          public const int AvailableSimpleEsignCountFieldNumber = 2;
          /// <summary>
          /// Zero is the default and is not written, so a zero count and an absent count read back
          /// the same.
          /// </summary>
          private uint availableSimpleEsignCount_;
          /// <summary>
          /// Number of available simple esings (remaining).
          /// </summary>
          [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
          public uint AvailableSimpleEsignCount {
            get { return availableSimpleEsignCount_; }
            set {
              availableSimpleEsignCount_ = value;
            }
          }

          /// <summary>Field number for the "availableQualifiedEsignCount" field.</summary>
          public const int AvailableQualifiedEsignCountFieldNumber = 3;
          private uint availableQualifiedEsignCount_;
          /// <summary>
          /// Number of available qualified esings (remaining).
          /// </summary>
          [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
          public uint AvailableQualifiedEsignCount {
            get { return availableQualifiedEsignCount_; }
            set {
              availableQualifiedEsignCount_ = value;
            }
          }

          /// <summary>Field number for the "maximumExpirationTime" field.</summary>
          public const int MaximumExpirationTimeFieldNumber = 4;
          /// <summary>
          /// Kept as a day count. The shown code places no bound relating it to
          /// DefaultExpirationTime.
          /// </summary>
          private uint maximumExpirationTime_;
          /// <summary>
          /// Max esign expiration time (in calendar days) that the user can decide to set.
          /// </summary>
          [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
          public uint MaximumExpirationTime {
            get { return maximumExpirationTime_; }
            set {
              maximumExpirationTime_ = value;
            }
          }

          /// <summary>Field number for the "defaultExpirationTime" field.</summary>
          public const int DefaultExpirationTimeFieldNumber = 5;
          private uint defaultExpirationTime_;
          /// <summary>
          /// Default expiration time in days.
          /// </summary>
          [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
          public uint DefaultExpirationTime {
            get { return defaultExpirationTime_; }
            set {
              defaultExpirationTime_ = value;
            }
          }

          /// <summary>Field number for the "defaultExpirationTimeToggleState" field.</summary>
          public const int DefaultExpirationTimeToggleStateFieldNumber = 6;
          private bool defaultExpirationTimeToggleState_;
          /// <summary>
          /// Default toggle state (1: enabled, 0: disabled) for the document expiration.
          /// </summary>
          [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
          public bool DefaultExpirationTimeToggleState {
            get { return defaultExpirationTimeToggleState_; }
            set {
              defaultExpirationTimeToggleState_ = value;
            }
          }

          /// <summary>Field number for the "canModifyExpirationTimeToggle" field.</summary>
          public const int CanModifyExpirationTimeToggleFieldNumber = 7;
          private bool canModifyExpirationTimeToggle_;
          /// <summary>
          /// If true the user is able to modify the expiration toggle default.
          /// </summary>
          [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
          public bool CanModifyExpirationTimeToggle {
            get { return canModifyExpirationTimeToggle_; }
            set {
              canModifyExpirationTimeToggle_ = value;
            }
          }

          /// <summary>Field number for the "canModifyExpirationTimeDays" field.</summary>
          public const int CanModifyExpirationTimeDaysFieldNumber = 8;
          private bool canModifyExpirationTimeDays_;
          /// <summary>
          /// If true the user is able to modify the expiration time default.
          /// </summary>
          [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
          public bool CanModifyExpirationTimeDays {
            get { return canModifyExpirationTimeDays_; }
            set {
              canModifyExpirationTimeDays_ = value;
            }
          }

          /// <summary>Field number for the "dateFormat" field.</summary>
          public const int DateFormatFieldNumber = 9;
          /// <summary>
          /// Starts empty and, because the setter rejects null, the shown code never leaves it
          /// null. The Length checks below rely on that.
          /// </summary>
          private string dateFormat_ = "";

          [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
          public static pb::MessageParser<EsignState> Parser { get { return _parser; } }

          [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
          public static pbr::MessageDescriptor Descriptor {
            // Index 5 selects this type from the UserspaceState descriptor's nested types and must
            // match the schema order.
            get { return global::Zenlavo.AsyncApi.Messages.UserspaceState.Descriptor.NestedTypes[5]; }
          }

          [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
          pbr::MessageDescriptor pb::IMessage.Descriptor {
            get { return Descriptor; }
          }

          [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
          public EsignState() {
          }

          [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
          public EsignState(EsignState other) : this() {
            // Cloning the list gives the copy its own storage, so adding to one instance's list
            // does not change the other's.
            availableEsignType_ = other.availableEsignType_.Clone();
            availableSimpleEsignCount_ = other.availableSimpleEsignCount_;
            availableQualifiedEsignCount_ = other.availableQualifiedEsignCount_;
            maximumExpirationTime_ = other.maximumExpirationTime_;
            defaultExpirationTime_ = other.defaultExpirationTime_;
            defaultExpirationTimeToggleState_ = other.defaultExpirationTimeToggleState_;
            canModifyExpirationTimeToggle_ = other.canModifyExpirationTimeToggle_;
            canModifyExpirationTimeDays_ = other.canModifyExpirationTimeDays_;
            // Strings are immutable, so sharing the reference is enough for an independent copy.
            dateFormat_ = other.dateFormat_;
            _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
          }

          [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
          public EsignState Clone() {
            return new EsignState(this);
          }

          /// <summary>
          /// Dates in UI
          /// </summary>
          [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
          public string DateFormat {
            get { return dateFormat_; }
            set {
              // Assigning null throws ArgumentNullException instead of storing it.
              dateFormat_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
          }

          [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
          public override bool Equals(object other) {
            return Equals(other as EsignState);
          }

          [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
          public bool Equals(EsignState other) {
            if (ReferenceEquals(other, null)) {
              return false;
            }
            if (ReferenceEquals(other, this)) {
              return true;
            }
            // List equality requires the same count and the same elements in the same order.
            if(!availableEsignType_.Equals(other.availableEsignType_)) return false;
            if (AvailableSimpleEsignCount != other.AvailableSimpleEsignCount) return false;
            if (AvailableQualifiedEsignCount != other.AvailableQualifiedEsignCount) return false;
            if (MaximumExpirationTime != other.MaximumExpirationTime) return false;
            if (DefaultExpirationTime != other.DefaultExpirationTime) return false;
            if (DefaultExpirationTimeToggleState != other.DefaultExpirationTimeToggleState) return false;
            if (CanModifyExpirationTimeToggle != other.CanModifyExpirationTimeToggle) return false;
            if (CanModifyExpirationTimeDays != other.CanModifyExpirationTimeDays) return false;
            // String inequality here is ordinal, so formats differing only in letter case count as
            // different.
            if (DateFormat != other.DateFormat) return false;
            return Equals(_unknownFields, other._unknownFields);
          }

          [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
          public override int GetHashCode() {
            int hash = 1;
            // The list hash is always mixed in. An empty list contributes a fixed value, so two
            // empty states still hash alike.
            hash ^= availableEsignType_.GetHashCode();
            if (AvailableSimpleEsignCount != 0) hash ^= AvailableSimpleEsignCount.GetHashCode();
            if (AvailableQualifiedEsignCount != 0) hash ^= AvailableQualifiedEsignCount.GetHashCode();
            if (MaximumExpirationTime != 0) hash ^= MaximumExpirationTime.GetHashCode();
            if (DefaultExpirationTime != 0) hash ^= DefaultExpirationTime.GetHashCode();
            if (DefaultExpirationTimeToggleState != false) hash ^= DefaultExpirationTimeToggleState.GetHashCode();
            if (CanModifyExpirationTimeToggle != false) hash ^= CanModifyExpirationTimeToggle.GetHashCode();
            if (CanModifyExpirationTimeDays != false) hash ^= CanModifyExpirationTimeDays.GetHashCode();
            // Only a non-empty format contributes, matching WriteTo's rule that an empty string is
            // not written.
            if (DateFormat.Length != 0) hash ^= DateFormat.GetHashCode();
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
            // Writes field 1 through the packed codec. An empty list produces no bytes.
            availableEsignType_.WriteTo(output, _repeated_availableEsignType_codec);
            if (AvailableSimpleEsignCount != 0) {
              // Tags 16 through 64 are fields 2 to 8 shifted left by 3, all with wire type 0
              // (varint).
              output.WriteRawTag(16);
              output.WriteUInt32(AvailableSimpleEsignCount);
            }
            if (AvailableQualifiedEsignCount != 0) {
              output.WriteRawTag(24);
              output.WriteUInt32(AvailableQualifiedEsignCount);
            }
            if (MaximumExpirationTime != 0) {
              output.WriteRawTag(32);
              output.WriteUInt32(MaximumExpirationTime);
            }
            if (DefaultExpirationTime != 0) {
              output.WriteRawTag(40);
              output.WriteUInt32(DefaultExpirationTime);
            }
            if (DefaultExpirationTimeToggleState != false) {
              output.WriteRawTag(48);
              output.WriteBool(DefaultExpirationTimeToggleState);
            }
            if (CanModifyExpirationTimeToggle != false) {
              output.WriteRawTag(56);
              output.WriteBool(CanModifyExpirationTimeToggle);
            }
            if (CanModifyExpirationTimeDays != false) {
              output.WriteRawTag(64);
              output.WriteBool(CanModifyExpirationTimeDays);
            }
            if (DateFormat.Length != 0) {
              // Tag 74 is field 9 (72) plus wire type 2, a length-delimited UTF-8 string.
              output.WriteRawTag(74);
              output.WriteString(DateFormat);
            }
            if (_unknownFields != null) {
              _unknownFields.WriteTo(output);
            }
          }

          [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
          public int CalculateSize() {
            int size = 0;
            // Includes the tag, length prefix and packed enum varints when the list is non-empty.
            size += availableEsignType_.CalculateSize(_repeated_availableEsignType_codec);
            if (AvailableSimpleEsignCount != 0) {
              // For example, a count of 300 needs a 2-byte varint, so the field costs 1 + 2 = 3
              // bytes. A count of 5 costs 1 + 1 = 2.
              size += 1 + pb::CodedOutputStream.ComputeUInt32Size(AvailableSimpleEsignCount);
            }
            if (AvailableQualifiedEsignCount != 0) {
              size += 1 + pb::CodedOutputStream.ComputeUInt32Size(AvailableQualifiedEsignCount);
            }
            if (MaximumExpirationTime != 0) {
              size += 1 + pb::CodedOutputStream.ComputeUInt32Size(MaximumExpirationTime);
            }
            if (DefaultExpirationTime != 0) {
              size += 1 + pb::CodedOutputStream.ComputeUInt32Size(DefaultExpirationTime);
            }
            if (DefaultExpirationTimeToggleState != false) {
              size += 1 + 1;
            }
            if (CanModifyExpirationTimeToggle != false) {
              size += 1 + 1;
            }
            if (CanModifyExpirationTimeDays != false) {
              size += 1 + 1;
            }
            if (DateFormat.Length != 0) {
              // The string size counts its length prefix plus the UTF-8 bytes. A 10-character
              // ASCII format costs 1 + 10, plus the tag byte: 12 in all.
              size += 1 + pb::CodedOutputStream.ComputeStringSize(DateFormat);
            }
            if (_unknownFields != null) {
              size += _unknownFields.CalculateSize();
            }
            return size;
          }

          [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
          public void MergeFrom(EsignState other) {
            if (other == null) {
              return;
            }
            // Entries are appended, not replaced. Merging two states that both list the same type
            // leaves that type in the list twice.
            availableEsignType_.Add(other.availableEsignType_);
            // Only non-zero counts are copied, so merging cannot reset a count to zero.
            if (other.AvailableSimpleEsignCount != 0) {
              AvailableSimpleEsignCount = other.AvailableSimpleEsignCount;
            }
            if (other.AvailableQualifiedEsignCount != 0) {
              AvailableQualifiedEsignCount = other.AvailableQualifiedEsignCount;
            }
            if (other.MaximumExpirationTime != 0) {
              MaximumExpirationTime = other.MaximumExpirationTime;
            }
            if (other.DefaultExpirationTime != 0) {
              DefaultExpirationTime = other.DefaultExpirationTime;
            }
            // True toggles overwrite. A false in the other message leaves this one unchanged.
            if (other.DefaultExpirationTimeToggleState != false) {
              DefaultExpirationTimeToggleState = other.DefaultExpirationTimeToggleState;
            }
            if (other.CanModifyExpirationTimeToggle != false) {
              CanModifyExpirationTimeToggle = other.CanModifyExpirationTimeToggle;
            }
            if (other.CanModifyExpirationTimeDays != false) {
              CanModifyExpirationTimeDays = other.CanModifyExpirationTimeDays;
            }
            // An empty incoming format is treated as unset and keeps the current value.
            if (other.DateFormat.Length != 0) {
              DateFormat = other.DateFormat;
            }
            _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
          }

          [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
          public void MergeFrom(pb::CodedInputStream input) {
            uint tag;
            while ((tag = input.ReadTag()) != 0) {
              switch(tag) {
                default:
                  _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                  break;
                // Tag 10 is the packed form of field 1 and tag 8 the unpacked varint form. Both
                // are accepted and handed to AddEntriesFrom, which reads according to the tag, so
                // input written either way parses.
                case 10:
                case 8: {
                  availableEsignType_.AddEntriesFrom(input, _repeated_availableEsignType_codec);
                  break;
                }
                case 16: {
                  // A repeated scalar tag overwrites the value: the last occurrence read wins.
                  AvailableSimpleEsignCount = input.ReadUInt32();
                  break;
                }
                case 24: {
                  AvailableQualifiedEsignCount = input.ReadUInt32();
                  break;
                }
                case 32: {
                  MaximumExpirationTime = input.ReadUInt32();
                  break;
                }
                case 40: {
                  DefaultExpirationTime = input.ReadUInt32();
                  break;
                }
                case 48: {
                  DefaultExpirationTimeToggleState = input.ReadBool();
                  break;
                }
                case 56: {
                  CanModifyExpirationTimeToggle = input.ReadBool();
                  break;
                }
                case 64: {
                  CanModifyExpirationTimeDays = input.ReadBool();
                  break;
                }
                case 74: {
                  // The read string goes through the DateFormat setter, whose null check never
                  // fails here because a string read from input is never null.
                  DateFormat = input.ReadString();
                  break;
                }
              }
            }
          }

        }

        /// <summary>
        /// This type contains the tresor id of a parent tresor and
        /// a set of subtresor ids of an encrypted subtresor tree.
        /// The tree contains all those known subtresors which belong
        /// to the parent tresor.
        /// </summary>
        public sealed partial class RootTresorForSubtresor : pb::IMessage<RootTresorForSubtresor> {
          /// <summary>
          /// Holds fields this type could not map, so that WriteTo and CalculateSize can emit and
          /// count them again.
          /// </summary>
          private pb::UnknownFieldSet _unknownFields;

          /// <summary>Field number for the "tresorId" field.</summary>
          public const int TresorIdFieldNumber = 1;
          /// <summary>
          /// Readonly list with a getter only. Ids are added to it in place and are not required to
          /// be unique.
          /// </summary>
          private readonly pbc::RepeatedField<ulong> subtresorId_ = new pbc::RepeatedField<ulong>();

          /// <summary>Field number for the "subtresorId" field.</summary>
          public const int SubtresorIdFieldNumber = 2;

          [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
          public static pb::MessageParser<RootTresorForSubtresor> Parser { get { return _parser; } }

          [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
          public static pbr::MessageDescriptor Descriptor {
            // Index 6 selects this type from the UserspaceState descriptor's nested types.
            get { return global::Zenlavo.AsyncApi.Messages.UserspaceState.Descriptor.NestedTypes[6]; }
          }

          [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
          pbr::MessageDescriptor pb::IMessage.Descriptor {
            get { return Descriptor; }
          }

          [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
          public RootTresorForSubtresor() {
          }

          [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
          public RootTresorForSubtresor(RootTresorForSubtresor other) : this() {
            // The id is a value type and is copied by assignment. The list is cloned below, so the
            // copy and the source do not share storage.
            tresorId_ = other.tresorId_;
            subtresorId_ = other.subtresorId_.Clone();
            _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
          }

          [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
          public RootTresorForSubtresor Clone() {
            return new RootTresorForSubtresor(this);
          }

          [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
          public ulong TresorId {
            get { return tresorId_; }
            set {
              tresorId_ = value;
            }
          }
          private ulong tresorId_;

          [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
          public pbc::RepeatedField<ulong> SubtresorId {
            get { return subtresorId_; }
          }



          [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
          public override bool Equals(object other) {
            return Equals(other as RootTresorForSubtresor);
          }

          [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
          public bool Equals(RootTresorForSubtresor other) {
            if (ReferenceEquals(other, null)) {
              return false;
            }
            if (ReferenceEquals(other, this)) {
              return true;
            }
            // The scalar id is checked first. The list is then compared element by element in
            // order.
            if (TresorId != other.TresorId) return false;
            if(!subtresorId_.Equals(other.subtresorId_)) return false;
            return Equals(_unknownFields, other._unknownFields);
          }

          [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
          public override int GetHashCode() {
            int hash = 1;
            // An id of 0 is the default and is left out of the hash, just as WriteTo leaves it out
            // of the output.
            if (TresorId != 0UL) hash ^= TresorId.GetHashCode();
            // The list hash is mixed in unconditionally, including when the list is empty.
            hash ^= subtresorId_.GetHashCode();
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
            // Tag 8 is field 1 with wire type 0. An id of 0 is skipped and reads back as 0 when
            // absent.
            if (TresorId != 0UL) {
              output.WriteRawTag(8);
              output.WriteUInt64(TresorId);
            }
            // Field 2 is written with the list's codec, which decides its wire layout. An empty
            // list writes nothing.
            subtresorId_.WriteTo(output, _repeated_subtresorId_codec);
            if (_unknownFields != null) {
              _unknownFields.WriteTo(output);
            }
          }

          [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
          public int CalculateSize() {
            int size = 0;
            if (TresorId != 0UL) {
              // A ulong varint takes 1 to 10 bytes. Id 1 costs 1 + 1 = 2 bytes, while
              // ulong.MaxValue costs 1 + 10 = 11.
              size += 1 + pb::CodedOutputStream.ComputeUInt64Size(TresorId);
            }
            // Uses the same codec as WriteTo, so the counted size matches the bytes written for
            // the list.
            size += subtresorId_.CalculateSize(_repeated_subtresorId_codec);
            if (_unknownFields != null) {
              size += _unknownFields.CalculateSize();
            }
            return size;
          }

        }

      }
      #endregion

    }
}

#endregion Designer generated code
