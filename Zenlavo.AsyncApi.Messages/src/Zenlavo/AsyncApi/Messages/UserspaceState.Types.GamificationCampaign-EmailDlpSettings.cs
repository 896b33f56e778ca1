/*
 * Defines protobuf message classes nested in UserspaceState: a gamification campaign with a
 * repeated list of steps, an A/B test assignment, custom branding strings, and email DLP settings
 * holding three optional rule submessages. Each class writes itself to a CodedOutputStream in
 * WriteTo, predicts that byte count in CalculateSize, and most rebuild themselves from a
 * CodedInputStream in a tag-driven MergeFrom loop. Fields at their default (zero, false, empty
 * string, null submessage, or the Tutorial campaign) are skipped alike when writing, sizing,
 * hashing and merging, so the conditions in those methods must stay in step with each other.
 * Unrecognized fields met while reading are kept in _unknownFields and written back after the
 * known ones.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Designer generated code

namespace Zenlavo.AsyncApi.Messages {

    public sealed partial class UserspaceState : pb::IMessage<UserspaceState> {
    #region Messages
    /// <summary>Container for nested types declared in the UserspaceState message type.</summary>
    public static partial class Types {
      public sealed partial class GamificationCampaign : pb::IMessage<GamificationCampaign> {
        /// <summary>
        /// One shared parser per class; its factory builds a fresh empty GamificationCampaign for
        /// each parse.
        /// </summary>
        private static readonly pb::MessageParser<GamificationCampaign> _parser = new pb::MessageParser<GamificationCampaign>(() => new GamificationCampaign());
        /// <summary>
        /// Wire tag 26 is field number 3 shifted left three bits (24) plus wire type 2 for
        /// length-delimited data. WriteTo, CalculateSize and the case 26 branch of MergeFrom all
        /// use this codec, so the tag here and that case label must change together.
        /// </summary>
        private static readonly pb::FieldCodec<global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.GamificationCampaign.Types.Step> _repeated_step_codec
            = pb::FieldCodec.ForMessage(26, global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.GamificationCampaign.Types.Step.Parser);

        /// <summary>
        /// The setter stores any ulong without checks; zero is the default and is then left out of
        /// WriteTo, CalculateSize, GetHashCode and MergeFrom.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ulong BonusSize {
          get { return bonusSize_; }
          set {
            bonusSize_ = value;
          }
        }

        /// <summary>
        /// There is no setter, so callers add, remove or clear steps on the returned list in place;
        /// Equals, WriteTo and both MergeFrom overloads work on this same step_ instance.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.GamificationCampaign.Types.Step> Step {
          get { return step_; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override bool Equals(object other) {
          // The as cast yields null for a non-GamificationCampaign argument, which the typed
          // overload turns into false.
          return Equals(other as GamificationCampaign);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool Equals(GamificationCampaign other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          // After the null and same-instance shortcuts, fields are compared in order and the first
          // difference returns false; step_.Equals compares the two lists entry by entry through
          // Step.Equals, and the static Equals on unknown fields treats two null sets as equal.
          if (Campaign != other.Campaign) return false;
          if (BonusSize != other.BonusSize) return false;
          if (!step_.Equals(other.step_)) return false;
          return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetHashCode() {
          // Starts at 1 and XORs in the hash of each field that differs from its default, so the
          // hash follows the same skip rules as the encoder and equal messages hash alike; the
          // step list is mixed in even when empty.
          int hash = 1;
          if (Campaign != global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.GamificationCampaign.Types.Campaign.Tutorial) hash ^= Campaign.GetHashCode();
          if (BonusSize != 0UL) hash ^= BonusSize.GetHashCode();
          hash ^= step_.GetHashCode();
          if (_unknownFields != null) {
            hash ^= _unknownFields.GetHashCode();
          }
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override string ToString() {
          // Renders the message as diagnostic JSON through JsonFormatter; this text is for logs
          // and debugging, not the binary wire format.
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void WriteTo(pb::CodedOutputStream output) {
          // Tag 8 is field 1 with wire type 0 (varint). Tutorial is enum value 0, the default, so
          // it is not written; a reader that finds no field 1 keeps Tutorial.
          if (Campaign != global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.GamificationCampaign.Types.Campaign.Tutorial) {
            output.WriteRawTag(8);
            output.WriteEnum((int) Campaign);
          }
          if (BonusSize != 0UL) {
            // Tag 16 is field 2 as a varint. For example, BonusSize 300 is written as the tag byte
            // followed by two varint bytes.
            output.WriteRawTag(16);
            output.WriteUInt64(BonusSize);
          }
          // Writes each step with tag 26 and its length prefix; an empty list writes nothing.
          step_.WriteTo(output, _repeated_step_codec);
          // Unknown fields go last, so fields this code does not recognize survive a read and
          // write round trip.
          if (_unknownFields != null) {
            _unknownFields.WriteTo(output);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int CalculateSize() {
          // Mirrors WriteTo condition by condition; if the two disagree, the reported size will
          // not match the bytes written. Example: Campaign BusinessTutorial (3) and BonusSize 300
          // give 1+1 plus 1+2, so 5 bytes before any steps.
          int size = 0;
          if (Campaign != global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.GamificationCampaign.Types.Campaign.Tutorial) {
            size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Campaign);
          }
          if (BonusSize != 0UL) {
            size += 1 + pb::CodedOutputStream.ComputeUInt64Size(BonusSize);
          }
          // Adds, for every step, its tag byte, length prefix and encoded body.
          size += step_.CalculateSize(_repeated_step_codec);
          if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(GamificationCampaign other) {
          // Merging from null leaves this message unchanged.
          if (other == null) {
            return;
          }
          // Scalars are copied only when the source holds a non-default value, so a merge cannot
          // reset Campaign to Tutorial or BonusSize to 0; clearing needs a direct property
          // assignment.
          if (other.Campaign != global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.GamificationCampaign.Types.Campaign.Tutorial) {
            Campaign = other.Campaign;
          }
          if (other.BonusSize != 0UL) {
            BonusSize = other.BonusSize;
          }
          // Steps are appended after the existing ones rather than replacing them: merging a
          // message with 2 steps into one with 3 leaves 5.
          step_.Add(other.step_);
          _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          // ReadTag returns 0 at the end of the input or of the current length limit, which ends
          // the loop. Fields may arrive in any order and may repeat; a later scalar value
          // overwrites an earlier one.
          while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
              default:
                // Any tag not listed below, including a known field number with an unexpected wire
                // type, is kept in _unknownFields instead of being dropped.
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                break;
              case 8: {
                // The cast keeps any int read from the wire, so Campaign can hold a number with no
                // named member in the enum.
                Campaign = (global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.GamificationCampaign.Types.Campaign) input.ReadEnum();
                break;
              }
              case 16: {
                BonusSize = input.ReadUInt64();
                break;
              }
              case 26: {
                // Each occurrence of tag 26 holds one length-prefixed Step, which is parsed and
                // appended to the list.
                step_.AddEntriesFrom(input, _repeated_step_codec);
                break;
              }
            }
          }
        }

        /// <summary>Container for nested types declared in the GamificationCampaign message type.</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static class Types {
          /// <summary>
          /// Tutorial = 0 is the default value, so an unset campaign reads as Tutorial and is
          /// skipped when encoding, hashing and merging; OriginalName keeps the schema names for
          /// reflection and JSON.
          /// </summary>
          public enum Campaign {
            [pbr::OriginalName("Tutorial")] Tutorial = 0,
            [pbr::OriginalName("BasicTutorial")] BasicTutorial = 1,
            [pbr::OriginalName("SimpleBusinessTutorial")] SimpleBusinessTutorial = 2,
            [pbr::OriginalName("BusinessTutorial")] BusinessTutorial = 3,
            [pbr::OriginalName("_ThisEnumIsNonExhaustiveUseDefaultClause_UserspaceState_GamificationCampaign_Campaign")] ThisEnumIsNonExhaustiveUseDefaultClauseUserspaceStateGamificationCampaignCampaign = 4,
          }

          /// <summary>
          /// Message of one event string and one done flag, carried as each entry in
          /// GamificationCampaign's repeated step field.
          /// </summary>
          public sealed class Step : pb::IMessage<Step> {
            /// <summary>
            /// Stays null until an unrecognized field is read or merged in, which is why every use
            /// of it is null-checked.
            /// </summary>
            private pb::UnknownFieldSet _unknownFields;
            /// <summary>Field number for the "event" field.</summary>
            public const int EventFieldNumber = 1;
            private static readonly pb::MessageParser<Step> _parser = new pb::MessageParser<Step>(() => new Step());
            /// <summary>
            /// Starts as an empty string, and the Event setter rejects null, so the Event.Length
            /// checks below do not run on null.
            /// </summary>
            private string event_ = "";
            /// <summary>Field number for the "done" field.</summary>
            public const int DoneFieldNumber = 2;
            private bool done_;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static pb::MessageParser<Step> Parser { get { return _parser; } }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static pbr::MessageDescriptor Descriptor {
              // Index 0 picks the first nested type in GamificationCampaign's descriptor, so this
              // index must follow the nested-type order of the schema.
              get { return global::Zenlavo.AsyncApi.Messages.UserspaceState.Types.GamificationCampaign.Descriptor.NestedTypes[0]; }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            pbr::MessageDescriptor pb::IMessage.Descriptor {
              get { return Descriptor; }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Step() {
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Step(Step other) : this() {
              // Sharing string references is enough because strings are immutable; unknown fields
              // are passed through UnknownFieldSet.Clone rather than shared.
              event_ = other.event_;
              done_ = other.done_;
              _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Step Clone() {
              return new Step(this);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Event {
              get { return event_; }
              set {
                // CheckNotNull throws on null, so the field holds an empty string rather than null
                // when unset.
                event_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
              }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Done {
              get { return done_; }
              set {
                done_ = value;
              }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override bool Equals(object other) {
              return Equals(other as Step);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Equals(Step other) {
              if (ReferenceEquals(other, null)) {
                return false;
              }
              if (ReferenceEquals(other, this)) {
                return true;
              }
              // String inequality in C# compares characters ordinally, so events differing only in
              // case are unequal.
              if (Event != other.Event) return false;
              if (Done != other.Done) return false;
              return Equals(_unknownFields, other._unknownFields);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override int GetHashCode() {
              int hash = 1;
              // Empty Event and false Done are skipped, matching the conditions in WriteTo.
              if (Event.Length != 0) hash ^= Event.GetHashCode();
              if (Done != false) hash ^= Done.GetHashCode();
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
              // Tag 10 is field 1 with wire type 2; an empty Event is not written.
              if (Event.Length != 0) {
                output.WriteRawTag(10);
                output.WriteString(Event);
              }
              if (Done != false) {
                // Tag 16 is field 2 as a varint; only true is written, since false is the default.
                output.WriteRawTag(16);
                output.WriteBool(Done);
              }
              if (_unknownFields != null) {
                _unknownFields.WriteTo(output);
              }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int CalculateSize() {
              int size = 0;
              // Example: Event "abc" costs 1 tag byte, 1 length byte and 3 UTF-8 bytes, so 5; with
              // Done true the total is 7.
              if (Event.Length != 0) {
                size += 1 + pb::CodedOutputStream.ComputeStringSize(Event);
              }
              if (Done != false) {
                // One tag byte plus the single varint byte that encodes true.
                size += 1 + 1;
              }
              if (_unknownFields != null) {
                size += _unknownFields.CalculateSize();
              }
              return size;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void MergeFrom(Step other) {
              if (other == null) {
                return;
              }
              // Only non-default values are taken, so merging can set Done to true but cannot turn
              // it back to false or empty Event.
              if (other.Event.Length != 0) {
                Event = other.Event;
              }
              if (other.Done != false) {
                Done = other.Done;
              }
              _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void MergeFrom(pb::CodedInputStream input) {
              uint tag;
              // Reads until ReadTag returns 0; repeated fields in the stream overwrite earlier
              // values.
              while ((tag = input.ReadTag()) != 0) {
                switch(tag) {
                  default:
                    // Unrecognized tags, such as field 1 sent with a varint wire type, end up here
                    // and are kept.
                    _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                    break;
                  case 10: {
                    // ReadString decodes a length-prefixed UTF-8 string.
                    Event = input.ReadString();
                    break;
                  }
                  case 16: {
                    Done = input.ReadBool();
                    break;
                  }
                }
              }
            }

          }

        }

      }

      /// <summary>
      /// Message pairing a key string with a variant string, both defaulting to empty.
      /// </summary>
      public sealed class ABTest : pb::IMessage<ABTest> {
        private pb::UnknownFieldSet _unknownFields;
        /// <summary>Field number for the "key" field.</summary>
        public const int KeyFieldNumber = 1;
        /// <summary>
        /// Shared parser whose factory starts each parse from an empty ABTest.
        /// </summary>
        private static readonly pb::MessageParser<ABTest> _parser = new pb::MessageParser<ABTest>(() => new ABTest());
        private string key_ = "";
        /// <summary>Field number for the "variant" field.</summary>
        public const int VariantFieldNumber = 2;
        private string variant_ = "";

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pb::MessageParser<ABTest> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pbr::MessageDescriptor Descriptor {
          // Index 2 in UserspaceState's nested types; it must match the position of this message
          // in the schema.
          get { return global::Zenlavo.AsyncApi.Messages.UserspaceState.Descriptor.NestedTypes[2]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ABTest() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ABTest(ABTest other) : this() {
          // Both strings are immutable and can be shared; unknown fields go through
          // UnknownFieldSet.Clone.
          key_ = other.key_;
          variant_ = other.variant_;
          _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ABTest Clone() {
          return new ABTest(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Key {
          get { return key_; }
          set {
            // Null is rejected by CheckNotNull, so Key holds an empty string when unset, and the
            // same holds for Variant below.
            key_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Variant {
          get { return variant_; }
          set {
            variant_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override bool Equals(object other) {
          return Equals(other as ABTest);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool Equals(ABTest other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          // Ordinal string comparison of Key, then Variant, then the unknown fields.
          if (Key != other.Key) return false;
          if (Variant != other.Variant) return false;
          return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetHashCode() {
          int hash = 1;
          // Empty strings are skipped so the hash follows the encoder's default rules.
          if (Key.Length != 0) hash ^= Key.GetHashCode();
          if (Variant.Length != 0) hash ^= Variant.GetHashCode();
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
          // Tag 10 is field 1 and tag 18 is field 2 (16) plus wire type 2; empty strings are
          // omitted.
          if (Key.Length != 0) {
            output.WriteRawTag(10);
            output.WriteString(Key);
          }
          if (Variant.Length != 0) {
            output.WriteRawTag(18);
            output.WriteString(Variant);
          }
          if (_unknownFields != null) {
            _unknownFields.WriteTo(output);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int CalculateSize() {
          int size = 0;
          if (Key.Length != 0) {
            // Example: Key "exp" costs 1+1+3 = 5 and Variant "b" costs 1+1+1 = 3, so 8 bytes in
            // all.
            size += 1 + pb::CodedOutputStream.ComputeStringSize(Key);
          }
          if (Variant.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(Variant);
          }
          if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(ABTest other) {
          if (other == null) {
            return;
          }
          // An empty Key or Variant in the source leaves the current value in place.
          if (other.Key.Length != 0) {
            Key = other.Key;
          }
          if (other.Variant.Length != 0) {
            Variant = other.Variant;
          }
          _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          // Reads tags until 0; case 10 fills Key, case 18 fills Variant, anything else is kept as
          // unknown.
          while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
              default:
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                break;
              case 10: {
                Key = input.ReadString();
                break;
              }
              case 18: {
                Variant = input.ReadString();
                break;
              }
            }
          }
        }

      }

      /// <summary>
      /// Message holding a color string and a blob URL string; the setters check only for null, so
      /// any text, including a malformed color or URL, is stored as given.
      /// </summary>
      public sealed class CustomBranding : pb::IMessage<CustomBranding> {
        private pb::UnknownFieldSet _unknownFields;
        /// <summary>Field number for the "color_hex" field.</summary>
        public const int ColorHexFieldNumber = 1;
        /// <summary>
        /// Shared parser creating an empty CustomBranding for each parse.
        /// </summary>
        private static readonly pb::MessageParser<CustomBranding> _parser = new pb::MessageParser<CustomBranding>(() => new CustomBranding());
        private string colorHex_ = "";
        /// <summary>Field number for the "blob_url" field.</summary>
        public const int BlobUrlFieldNumber = 2;
        private string blobUrl_ = "";

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pb::MessageParser<CustomBranding> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pbr::MessageDescriptor Descriptor {
          // Index 3 in UserspaceState's nested types, tied to the message order in the schema.
          get { return global::Zenlavo.AsyncApi.Messages.UserspaceState.Descriptor.NestedTypes[3]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public CustomBranding() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public CustomBranding(CustomBranding other) : this() {
          // Copies both string references and clones the unknown field set.
          colorHex_ = other.colorHex_;
          blobUrl_ = other.blobUrl_;
          _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public CustomBranding Clone() {
          return new CustomBranding(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ColorHex {
          get { return colorHex_; }
          set {
            // CheckNotNull throws on null; clear the value with an empty string instead.
            colorHex_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string BlobUrl {
          get { return blobUrl_; }
          set {
            blobUrl_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override bool Equals(object other) {
          return Equals(other as CustomBranding);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool Equals(CustomBranding other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          // Compares ColorHex, then BlobUrl, ordinally, then the unknown fields.
          if (ColorHex != other.ColorHex) return false;
          if (BlobUrl != other.BlobUrl) return false;
          return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetHashCode() {
          int hash = 1;
          // Empty strings contribute nothing, matching Equals and WriteTo.
          if (ColorHex.Length != 0) hash ^= ColorHex.GetHashCode();
          if (BlobUrl.Length != 0) hash ^= BlobUrl.GetHashCode();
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
          // Tag 10 writes ColorHex as field 1 and tag 18 writes BlobUrl as field 2, each only when
          // non-empty.
          if (ColorHex.Length != 0) {
            output.WriteRawTag(10);
            output.WriteString(ColorHex);
          }
          if (BlobUrl.Length != 0) {
            output.WriteRawTag(18);
            output.WriteString(BlobUrl);
          }
          if (_unknownFields != null) {
            _unknownFields.WriteTo(output);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int CalculateSize() {
          int size = 0;
          if (ColorHex.Length != 0) {
            // Each present string costs one tag byte plus its length prefix and UTF-8 bytes.
            size += 1 + pb::CodedOutputStream.ComputeStringSize(ColorHex);
          }
          if (BlobUrl.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(BlobUrl);
          }
          if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(CustomBranding other) {
          if (other == null) {
            return;
          }
          // Non-empty source strings overwrite; empty ones leave the current values untouched.
          if (other.ColorHex.Length != 0) {
            ColorHex = other.ColorHex;
          }
          if (other.BlobUrl.Length != 0) {
            BlobUrl = other.BlobUrl;
          }
          _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          // Reads tags until 0; unmatched tags go to _unknownFields.
          while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
              default:
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                break;
              case 10: {
                ColorHex = input.ReadString();
                break;
              }
              case 18: {
                BlobUrl = input.ReadString();
                break;
              }
            }
          }
        }

      }

      public sealed partial class EmailDlpSettings : pb::IMessage<EmailDlpSettings> {
        /// <summary>
        /// Null until an unrecognized field is stored; WriteTo, CalculateSize and GetHashCode check
        /// for null before using it.
        /// </summary>
        private pb::UnknownFieldSet _unknownFields;
        /// <summary>Field number for the "external_recipients" field.</summary>
        public const int ExternalRecipientsFieldNumber = 1;
        /// <summary>
        /// Submessage fields have no empty default: null means the rule is absent, and each of the
        /// three fields is tested for null before use.
        /// </summary>
        private UserspaceState.Types.EmailDlpSettings.Types.EmailDlpRule externalRecipients_;
        /// <summary>Field number for the "attachment_present" field.</summary>
        public const int AttachmentPresentFieldNumber = 2;
        private UserspaceState.Types.EmailDlpSettings.Types.EmailDlpRule attachmentPresent_;
        /// <summary>Field number for the "attachment_present_with_external_recipients" field.</summary>
        public const int AttachmentPresentWithExternalRecipientsFieldNumber = 3;
        private UserspaceState.Types.EmailDlpSettings.Types.EmailDlpRule attachmentPresentWithExternalRecipients_;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pb::MessageParser<EmailDlpSettings> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pbr::MessageDescriptor Descriptor {
          // Index 4 in UserspaceState's nested types, tied to the message order in the schema.
          get { return global::Zenlavo.AsyncApi.Messages.UserspaceState.Descriptor.NestedTypes[4]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public EmailDlpSettings() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public EmailDlpSettings(EmailDlpSettings other) : this() {
          // Each present rule is copied through its own Clone instead of sharing the reference,
          // and an absent rule stays null.
          externalRecipients_ = other.externalRecipients_ != null ? other.externalRecipients_.Clone() : null;
          attachmentPresent_ = other.attachmentPresent_ != null ? other.attachmentPresent_.Clone() : null;
          attachmentPresentWithExternalRecipients_ = other.attachmentPresentWithExternalRecipients_ != null ? other.attachmentPresentWithExternalRecipients_.Clone() : null;
          _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public EmailDlpSettings Clone() {
          return new EmailDlpSettings(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public UserspaceState.Types.EmailDlpSettings.Types.EmailDlpRule ExternalRecipients {
          get { return externalRecipients_; }
          set {
            // The setters accept null, which marks the rule absent and removes it from WriteTo,
            // CalculateSize and GetHashCode.
            externalRecipients_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public UserspaceState.Types.EmailDlpSettings.Types.EmailDlpRule AttachmentPresent {
          get { return attachmentPresent_; }
          set {
            attachmentPresent_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public UserspaceState.Types.EmailDlpSettings.Types.EmailDlpRule AttachmentPresentWithExternalRecipients {
          get { return attachmentPresentWithExternalRecipients_; }
          set {
            attachmentPresentWithExternalRecipients_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override bool Equals(object other) {
          return Equals(other as EmailDlpSettings);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool Equals(EmailDlpSettings other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          // The static object.Equals treats two null rules as equal and one null as unequal;
          // otherwise it defers to the rule's own Equals.
          if (!object.Equals(ExternalRecipients, other.ExternalRecipients)) return false;
          if (!object.Equals(AttachmentPresent, other.AttachmentPresent)) return false;
          if (!object.Equals(AttachmentPresentWithExternalRecipients, other.AttachmentPresentWithExternalRecipients)) return false;
          return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetHashCode() {
          int hash = 1;
          // Only present rules are mixed into the hash.
          if (externalRecipients_ != null) hash ^= ExternalRecipients.GetHashCode();
          if (attachmentPresent_ != null) hash ^= AttachmentPresent.GetHashCode();
          if (attachmentPresentWithExternalRecipients_ != null) hash ^= AttachmentPresentWithExternalRecipients.GetHashCode();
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
          if (externalRecipients_ != null) {
            // Tags 10, 18 and 26 are fields 1, 2 and 3 with wire type 2; WriteMessage writes a
            // length prefix and then the rule body, so a present but empty rule still emits a tag
            // and a zero length.
            output.WriteRawTag(10);
            output.WriteMessage(ExternalRecipients);
          }
          if (attachmentPresent_ != null) {
            output.WriteRawTag(18);
            output.WriteMessage(AttachmentPresent);
          }
          if (attachmentPresentWithExternalRecipients_ != null) {
            output.WriteRawTag(26);
            output.WriteMessage(AttachmentPresentWithExternalRecipients);
          }
          if (_unknownFields != null) {
            _unknownFields.WriteTo(output);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int CalculateSize() {
          int size = 0;
          // Each present rule costs one tag byte plus ComputeMessageSize, which covers the length
          // prefix and the body; a rule with a 4-byte body adds 1+1+4 = 6.
          if (externalRecipients_ != null) {
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(ExternalRecipients);
          }
          if (attachmentPresent_ != null) {
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(AttachmentPresent);
          }
          if (attachmentPresentWithExternalRecipients_ != null) {
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(AttachmentPresentWithExternalRecipients);
          }
          // Unknown fields are counted last, as in WriteTo.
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
