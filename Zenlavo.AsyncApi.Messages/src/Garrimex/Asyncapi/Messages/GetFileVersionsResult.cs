/*
 * Defines the wire messages that carry a file's version history for a path query.
 * GetFileVersionsResult wraps an optional RelPathWithTrash query, an optional Error and an
 * optional GetFileVersionsResultInner, which holds an ordered list of FileVersion entries and a
 * State enum. Each FileVersion pairs a FileVersionId of two unsigned counters with an Action, an
 * optional modifying User, a signed 64-bit ModificationDate and a FileId string. Every class
 * follows the same Google.Protobuf pattern: MergeFrom(CodedInputStream) dispatches on tags into
 * fields or nested messages, WriteTo emits only non-default fields in field-number order, and
 * CalculateSize counts exactly the bytes WriteTo writes. Descriptors resolve by index into
 * MessagesReflection, so those indexes must match the schema's declaration order.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Garrimex.Asyncapi.Messages {

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed partial class GetFileVersionsResultInner : pb::IMessage<GetFileVersionsResultInner> {
    private static readonly pb::MessageParser<GetFileVersionsResultInner> _parser = new pb::MessageParser<GetFileVersionsResultInner>(() => new GetFileVersionsResultInner());
    /// <summary>
    /// Codec for the repeated FileVersion field. Tag 10 is (1 &lt;&lt; 3) | 2, which is field 1
    /// with the length-delimited wire type, and each element is parsed with FileVersion.Parser.
    /// WriteTo, CalculateSize and MergeFrom all pass this same codec, so a change of field number
    /// has to be made here.
    /// </summary>
    private static readonly pb::FieldCodec<global::Garrimex.Asyncapi.Messages.GetFileVersionsResultInner.Types.FileVersion> _repeated_fileVersion_codec
        = pb::FieldCodec.ForMessage(10, global::Garrimex.Asyncapi.Messages.GetFileVersionsResultInner.Types.FileVersion.Parser);
    /// <summary>
    /// Only the copy constructor assigns this list after construction. Callers mutate it through
    /// the FileVersion getter, which returns this same instance. Entries are written and read one
    /// by one, so list order survives a round trip.
    /// </summary>
    private readonly pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.GetFileVersionsResultInner.Types.FileVersion> fileVersion_ = new pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.GetFileVersionsResultInner.Types.FileVersion>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<GetFileVersionsResultInner> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Index 201 must be this message's position among the top-level messages of the reflection
      // descriptor. If it shifted, ToString and reflection would bind the wrong descriptor, while
      // WriteTo and MergeFrom here do not read it.
      get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[201]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public GetFileVersionsResultInner() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public GetFileVersionsResultInner(GetFileVersionsResultInner other) : this() {
      // The list is cloned, so adding to or removing from the copy's list leaves the source's list
      // unchanged. State is a plain enum value and is copied directly.
      fileVersion_ = other.fileVersion_.Clone();
      state_ = other.state_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public GetFileVersionsResultInner Clone() {
      return new GetFileVersionsResultInner(this);
    }

    /// <summary>Field number for the "fileVersion" field.</summary>
    public const int FileVersionFieldNumber = 1;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.GetFileVersionsResultInner.Types.FileVersion> FileVersion {
      get { return fileVersion_; }
    }

    /// <summary>Field number for the "state" field.</summary>
    public const int StateFieldNumber = 2;
    /// <summary>
    /// Loading is 0, the enum default. A result in the Loading state is therefore never written,
    /// and a decoder that sees no field 2 reads it back as Loading.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.GetFileVersionsResultInner.Types.State state_ = global::Garrimex.Asyncapi.Messages.GetFileVersionsResultInner.Types.State.Loading;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.GetFileVersionsResultInner.Types.State State {
      get { return state_; }
      set {
        state_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as GetFileVersionsResultInner);
    }

    /// <summary>
    /// RepeatedField.Equals compares the lists element by element in order, so the same versions in
    /// a different order make the results unequal. State is compared even when both sides are
    /// Loading.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(GetFileVersionsResultInner other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if(!fileVersion_.Equals(other.fileVersion_)) return false;
      if (State != other.State) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the list hash. The State hash is added only when State is not
      // Loading, which mirrors WriteTo leaving the default out. Equal messages still hash alike.
      int hash = 1;
      hash ^= fileVersion_.GetHashCode();
      if (State != global::Garrimex.Asyncapi.Messages.GetFileVersionsResultInner.Types.State.Loading) hash ^= State.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // Each list entry becomes its own tag-10 record, and an empty list writes nothing.
      fileVersion_.WriteTo(output, _repeated_fileVersion_codec);
      if (State != global::Garrimex.Asyncapi.Messages.GetFileVersionsResultInner.Types.State.Loading) {
        // 16 is (2 << 3) | 0, field 2 as a varint. For State = LimitReached the output is the two
        // bytes 16, 2.
        output.WriteRawTag(16);
        output.WriteEnum((int) State);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      size += fileVersion_.CalculateSize(_repeated_fileVersion_codec);
      if (State != global::Garrimex.Asyncapi.Messages.GetFileVersionsResultInner.Types.State.Loading) {
        // The 1 counts the single-byte tag and ComputeEnumSize gives the varint length.
        // LimitReached adds 1 + 1 = 2, matching the two bytes WriteTo emits.
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) State);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(GetFileVersionsResultInner other) {
      if (other == null) {
        return;
      }
      // Entries from other are appended after the current ones, with no matching or deduplication.
      // Merging two pages of versions therefore concatenates them in call order.
      fileVersion_.Add(other.fileVersion_);
      // Only a non-Loading State overwrites this one. Merging in a result that is still Loading
      // leaves the current State as it is, so this method can never reset State to Loading.
      if (other.State != global::Garrimex.Asyncapi.Messages.GetFileVersionsResultInner.Types.State.Loading) {
        State = other.State;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the enclosing length-delimited message,
      // and that ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags are skipped and not kept, so re-serializing a parsed message drops
            // them.
            input.SkipLastField();
            break;
          case 10: {
            // Each tag-10 record appends one FileVersion, and repeated records accumulate in wire
            // order.
            fileVersion_.AddEntriesFrom(input, _repeated_fileVersion_codec);
            break;
          }
          case 16: {
            // Unlike MergeFrom(GetFileVersionsResultInner), this assigns every value read,
            // including 0, so a wire value of 0 does reset State to Loading. A number outside the
            // declared members is kept as a cast enum value.
            state_ = (global::Garrimex.Asyncapi.Messages.GetFileVersionsResultInner.Types.State) input.ReadEnum();
            break;
          }
        }
      }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the GetFileVersionsResultInner message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static partial class Types {
      /// <summary>
      /// Member values are the wire numbers, so renumbering changes how already encoded data
      /// decodes. Loading = 0 is the default that the field initializer and the default checks rely
      /// on.
      /// </summary>
      public enum State {
        [pbr::OriginalName("Loading")] Loading = 0,
        [pbr::OriginalName("AllLoaded")] AllLoaded = 1,
        [pbr::OriginalName("LimitReached")] LimitReached = 2,
        [pbr::OriginalName("FileDeleted")] FileDeleted = 3,
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed partial class FileVersion : pb::IMessage<FileVersion> {
        private static readonly pb::MessageParser<FileVersion> _parser = new pb::MessageParser<FileVersion>(() => new FileVersion());
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pb::MessageParser<FileVersion> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pbr::MessageDescriptor Descriptor {
          // FileVersion is the first nested type of GetFileVersionsResultInner in the descriptor.
          // FileVersionId is, in turn, the first nested type of FileVersion.
          get { return global::Garrimex.Asyncapi.Messages.GetFileVersionsResultInner.Descriptor.NestedTypes[0]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public FileVersion() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public FileVersion(FileVersion other) : this() {
          // Nested messages are cloned when present and stay null when absent, so the copy shares
          // no nested message object with the source. The scalar fields and the string are copied
          // by value.
          FileVersionId = other.fileVersionId_ != null ? other.FileVersionId.Clone() : null;
          action_ = other.action_;
          Modifier = other.modifier_ != null ? other.Modifier.Clone() : null;
          modificationDate_ = other.modificationDate_;
          fileId_ = other.fileId_;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public FileVersion Clone() {
          return new FileVersion(this);
        }

        /// <summary>Field number for the "fileVersionId" field.</summary>
        public const int FileVersionIdFieldNumber = 1;
        /// <summary>
        /// Null means the field is absent, and WriteTo, CalculateSize and GetHashCode then leave it
        /// out.
        /// </summary>
        private global::Garrimex.Asyncapi.Messages.GetFileVersionsResultInner.Types.FileVersion.Types.FileVersionId fileVersionId_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::Garrimex.Asyncapi.Messages.GetFileVersionsResultInner.Types.FileVersion.Types.FileVersionId FileVersionId {
          get { return fileVersionId_; }
          set {
            fileVersionId_ = value;
          }
        }

        /// <summary>Field number for the "action" field.</summary>
        public const int ActionFieldNumber = 2;
        /// <summary>
        /// FileCreation is 0, the default, so a creation entry carries no field 2 on the wire.
        /// </summary>
        private global::Garrimex.Asyncapi.Messages.GetFileVersionsResultInner.Types.FileVersion.Types.Action action_ = global::Garrimex.Asyncapi.Messages.GetFileVersionsResultInner.Types.FileVersion.Types.Action.FileCreation;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::Garrimex.Asyncapi.Messages.GetFileVersionsResultInner.Types.FileVersion.Types.Action Action {
          get { return action_; }
          set {
            action_ = value;
          }
        }

        /// <summary>Field number for the "modifier" field.</summary>
        public const int ModifierFieldNumber = 3;
        private global::Garrimex.Asyncapi.Messages.User modifier_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::Garrimex.Asyncapi.Messages.User Modifier {
          get { return modifier_; }
          set {
            modifier_ = value;
          }
        }

        /// <summary>Field number for the "modificationDate" field.</summary>
        public const int ModificationDateFieldNumber = 4;
        /// <summary>
        /// Signed 64-bit value written as a plain varint. 0 counts as unset and is not written.
        /// </summary>
        private long modificationDate_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public long ModificationDate {
          get { return modificationDate_; }
          set {
            modificationDate_ = value;
          }
        }

        /// <summary>Field number for the "fileId" field.</summary>
        public const int FileIdFieldNumber = 5;
        /// <summary>
        /// Starts as an empty string and cannot become null through the setter. An empty FileId
        /// counts as unset and is not written.
        /// </summary>
        private string fileId_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string FileId {
          get { return fileId_; }
          set {
            // CheckNotNull throws ArgumentNullException for null, so FileId = null fails instead
            // of storing null.
            fileId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override bool Equals(object other) {
          return Equals(other as FileVersion);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool Equals(FileVersion other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          // object.Equals treats two nulls as equal, but a null and a present empty message as
          // unequal. An absent FileVersionId therefore differs from one with both counters at 0,
          // and the wire keeps that difference because WriteTo still emits the empty one.
          if (!object.Equals(FileVersionId, other.FileVersionId)) return false;
          if (Action != other.Action) return false;
          if (!object.Equals(Modifier, other.Modifier)) return false;
          if (ModificationDate != other.ModificationDate) return false;
          // String == is ordinal, so FileId values that differ only in case are unequal.
          if (FileId != other.FileId) return false;
          return true;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetHashCode() {
          int hash = 1;
          if (fileVersionId_ != null) hash ^= FileVersionId.GetHashCode();
          if (Action != global::Garrimex.Asyncapi.Messages.GetFileVersionsResultInner.Types.FileVersion.Types.Action.FileCreation) hash ^= Action.GetHashCode();
          if (modifier_ != null) hash ^= Modifier.GetHashCode();
          if (ModificationDate != 0L) hash ^= ModificationDate.GetHashCode();
          // Each optional field joins the XOR only when set, so an empty FileVersion hashes to 1.
          if (FileId.Length != 0) hash ^= FileId.GetHashCode();
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void WriteTo(pb::CodedOutputStream output) {
          if (fileVersionId_ != null) {
            // Fields are written in field-number order, and 10 is field 1, length-delimited. A
            // present but empty FileVersionId still writes the bytes 10, 0, which keeps it
            // distinct from an absent one after a round trip.
            output.WriteRawTag(10);
            output.WriteMessage(FileVersionId);
          }
          if (Action != global::Garrimex.Asyncapi.Messages.GetFileVersionsResultInner.Types.FileVersion.Types.Action.FileCreation) {
            // 16 is (2 << 3) | 0, field 2 as a varint. It is written only when Action is not
            // FileCreation.
            output.WriteRawTag(16);
            output.WriteEnum((int) Action);
          }
          if (modifier_ != null) {
            // 26 is (3 << 3) | 2, field 3, length-delimited, holding the modifying User.
            output.WriteRawTag(26);
            output.WriteMessage(Modifier);
          }
          if (ModificationDate != 0L) {
            // 32 is (4 << 3) | 0. WriteInt64 sign-extends to 64 bits, so a negative
            // ModificationDate takes a ten-byte varint.
            output.WriteRawTag(32);
            output.WriteInt64(ModificationDate);
          }
          if (FileId.Length != 0) {
            // 42 is (5 << 3) | 2. The string goes out as its UTF-8 byte length followed by the
            // bytes.
            output.WriteRawTag(42);
            output.WriteString(FileId);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int CalculateSize() {
          int size = 0;
          if (fileVersionId_ != null) {
            // ComputeMessageSize includes the nested length prefix, so an empty FileVersionId
            // counts 1 + 1 = 2 bytes.
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(FileVersionId);
          }
          if (Action != global::Garrimex.Asyncapi.Messages.GetFileVersionsResultInner.Types.FileVersion.Types.Action.FileCreation) {
            size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Action);
          }
          if (modifier_ != null) {
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(Modifier);
          }
          if (ModificationDate != 0L) {
            // ModificationDate = 300 costs 1 + 2 = 3 bytes, and any negative value costs 1 + 10 =
            // 11.
            size += 1 + pb::CodedOutputStream.ComputeInt64Size(ModificationDate);
          }
          if (FileId.Length != 0) {
            // ComputeStringSize counts the length prefix plus the UTF-8 bytes, so FileId "abc"
            // adds 1 + (1 + 3) = 5.
            size += 1 + pb::CodedOutputStream.ComputeStringSize(FileId);
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(FileVersion other) {
          if (other == null) {
            return;
          }
          // A present FileVersionId in other is merged field by field into this one, which is
          // created empty first if it is absent. A non-zero counter in other overwrites, and a
          // zero counter leaves this one's value.
          if (other.fileVersionId_ != null) {
            if (fileVersionId_ == null) {
              fileVersionId_ = new global::Garrimex.Asyncapi.Messages.GetFileVersionsResultInner.Types.FileVersion.Types.FileVersionId();
            }
            FileVersionId.MergeFrom(other.FileVersionId);
          }
          // Scalars follow the non-default-overwrites rule. An Action of FileCreation, a
          // ModificationDate of 0 or an empty FileId in other never clears the value held here.
          if (other.Action != global::Garrimex.Asyncapi.Messages.GetFileVersionsResultInner.Types.FileVersion.Types.Action.FileCreation) {
            Action = other.Action;
          }
          if (other.modifier_ != null) {
            if (modifier_ == null) {
              modifier_ = new global::Garrimex.Asyncapi.Messages.User();
            }
            // The User is merged into the existing one rather than replaced, so fields set only on
            // this side survive.
            Modifier.MergeFrom(other.Modifier);
          }
          if (other.ModificationDate != 0L) {
            ModificationDate = other.ModificationDate;
          }
          if (other.FileId.Length != 0) {
            FileId = other.FileId;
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
              case 10: {
                // A second tag-10 record merges into the FileVersionId already read instead of
                // replacing it.
                if (fileVersionId_ == null) {
                  fileVersionId_ = new global::Garrimex.Asyncapi.Messages.GetFileVersionsResultInner.Types.FileVersion.Types.FileVersionId();
                }
                input.ReadMessage(fileVersionId_);
                break;
              }
              case 16: {
                // 0 is assigned too, so a FileCreation read later in the same stream overrides an
                // earlier Action.
                action_ = (global::Garrimex.Asyncapi.Messages.GetFileVersionsResultInner.Types.FileVersion.Types.Action) input.ReadEnum();
                break;
              }
              case 26: {
                if (modifier_ == null) {
                  modifier_ = new global::Garrimex.Asyncapi.Messages.User();
                }
                input.ReadMessage(modifier_);
                break;
              }
              case 32: {
                // For a scalar record repeated in the stream, the last occurrence wins.
                ModificationDate = input.ReadInt64();
                break;
              }
              case 42: {
                // ReadString decodes UTF-8 and does not return null, so the setter's null check
                // does not trip here.
                FileId = input.ReadString();
                break;
              }
            }
          }
        }

        #region Nested types
        /// <summary>Container for nested types declared in the FileVersion message type.</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static partial class Types {
          /// <summary>
          /// Action numbers are the wire values. FileCreation = 0 is the default and is never
          /// written.
          /// </summary>
          public enum Action {
            [pbr::OriginalName("FileCreation")] FileCreation = 0,
            [pbr::OriginalName("FileModification")] FileModification = 1,
            [pbr::OriginalName("FileRename")] FileRename = 2,
            [pbr::OriginalName("FileMove")] FileMove = 3,
            [pbr::OriginalName("FileMoveToTrash")] FileMoveToTrash = 4,
            [pbr::OriginalName("FileMoveFromTrash")] FileMoveFromTrash = 5,
          }

          [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
          public sealed partial class FileVersionId : pb::IMessage<FileVersionId> {
            private static readonly pb::MessageParser<FileVersionId> _parser = new pb::MessageParser<FileVersionId>(() => new FileVersionId());
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static pb::MessageParser<FileVersionId> Parser { get { return _parser; } }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static pbr::MessageDescriptor Descriptor {
              get { return global::Garrimex.Asyncapi.Messages.GetFileVersionsResultInner.Types.FileVersion.Descriptor.NestedTypes[0]; }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            pbr::MessageDescriptor pb::IMessage.Descriptor {
              get { return Descriptor; }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public FileVersionId() {
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public FileVersionId(FileVersionId other) : this() {
              // Both counters are plain ulong values, so the copy is fully independent of the
              // source.
              fileVersion_ = other.fileVersion_;
              moveCount_ = other.moveCount_;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public FileVersionId Clone() {
              return new FileVersionId(this);
            }

            /// <summary>Field number for the "fileVersion" field.</summary>
            public const int FileVersionFieldNumber = 1;
            /// <summary>
            /// Unsigned 64-bit counter. 0 counts as unset and is not written, so a FileVersionId
            /// with both counters at 0 encodes as an empty message.
            /// </summary>
            private ulong fileVersion_;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ulong FileVersion {
              get { return fileVersion_; }
              set {
                fileVersion_ = value;
              }
            }

            /// <summary>Field number for the "moveCount" field.</summary>
            public const int MoveCountFieldNumber = 2;
            private ulong moveCount_;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ulong MoveCount {
              get { return moveCount_; }
              set {
                moveCount_ = value;
              }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override bool Equals(object other) {
              return Equals(other as FileVersionId);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Equals(FileVersionId other) {
              if (ReferenceEquals(other, null)) {
                return false;
              }
              if (ReferenceEquals(other, this)) {
                return true;
              }
              // Compares the two counters directly, with no null or default handling needed for
              // value types.
              if (FileVersion != other.FileVersion) return false;
              if (MoveCount != other.MoveCount) return false;
              return true;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override int GetHashCode() {
              int hash = 1;
              // Equal non-zero counters cancel under XOR. FileVersion = 5 with MoveCount = 5 gives
              // 1 ^ 5 ^ 5 = 1, the same hash as an empty FileVersionId, while Equals still tells
              // the two apart.
              if (FileVersion != 0UL) hash ^= FileVersion.GetHashCode();
              if (MoveCount != 0UL) hash ^= MoveCount.GetHashCode();
              return hash;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override string ToString() {
              return pb::JsonFormatter.ToDiagnosticString(this);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void WriteTo(pb::CodedOutputStream output) {
              if (FileVersion != 0UL) {
                // 8 is (1 << 3) | 0, field 1 as a varint. The 16 below is field 2 as a varint.
                output.WriteRawTag(8);
                output.WriteUInt64(FileVersion);
              }
              if (MoveCount != 0UL) {
                output.WriteRawTag(16);
                output.WriteUInt64(MoveCount);
              }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int CalculateSize() {
              int size = 0;
              if (FileVersion != 0UL) {
                // ComputeUInt64Size is 1 byte up to 127 and 10 bytes at the top of the range.
                // FileVersion = 200 adds 1 + 2 = 3.
                size += 1 + pb::CodedOutputStream.ComputeUInt64Size(FileVersion);
              }
              if (MoveCount != 0UL) {
                size += 1 + pb::CodedOutputStream.ComputeUInt64Size(MoveCount);
              }
              return size;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void MergeFrom(FileVersionId other) {
              if (other == null) {
                return;
              }
              // A zero counter in other leaves this one unchanged.
              if (other.FileVersion != 0UL) {
                FileVersion = other.FileVersion;
              }
              if (other.MoveCount != 0UL) {
                MoveCount = other.MoveCount;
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
                  case 8: {
                    // Values are read straight into the properties, so a record carrying 0 does
                    // set the counter to 0.
                    FileVersion = input.ReadUInt64();
                    break;
                  }
                  case 16: {
                    MoveCount = input.ReadUInt64();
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
    #endregion

  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed partial class GetFileVersionsResult : pb::IMessage<GetFileVersionsResult> {
    private static readonly pb::MessageParser<GetFileVersionsResult> _parser = new pb::MessageParser<GetFileVersionsResult>(() => new GetFileVersionsResult());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<GetFileVersionsResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Index 202 must be this message's position among the top-level messages in the reflection
      // descriptor, just after GetFileVersionsResultInner at 201.
      get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[202]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public GetFileVersionsResult() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public GetFileVersionsResult(GetFileVersionsResult other) : this() {
      // Each present nested message is cloned through its own Clone, and absent ones stay null.
      Query = other.query_ != null ? other.Query.Clone() : null;
      Error = other.error_ != null ? other.Error.Clone() : null;
      Result = other.result_ != null ? other.Result.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public GetFileVersionsResult Clone() {
      return new GetFileVersionsResult(this);
    }

    /// <summary>Field number for the "query" field.</summary>
    public const int QueryFieldNumber = 1;
    /// <summary>
    /// Query, Error and Result are independent optional fields, not a oneof. Any combination can be
    /// set, including all three or none, and nothing in this class stops a message from carrying
    /// both Error and Result.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.RelPathWithTrash query_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.RelPathWithTrash Query {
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
    /// <summary>
    /// Holds the version list and its State. Null means the field was absent. That differs from a
    /// present Result with an empty list and State Loading, which is written as the bytes 26, 0.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.GetFileVersionsResultInner result_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.GetFileVersionsResultInner Result {
      get { return result_; }
      set {
        result_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as GetFileVersionsResult);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(GetFileVersionsResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals compares null-safely and calls each nested message's Equals, so equality
      // runs through the whole tree.
      if (!object.Equals(Query, other.Query)) return false;
      if (!object.Equals(Error, other.Error)) return false;
      if (!object.Equals(Result, other.Result)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // Only present nested messages join the XOR, so a message with all three absent hashes to 1.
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
      if (query_ != null) {
        // Tags 10, 18 and 26 are fields 1, 2 and 3, all length-delimited nested messages.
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
        // Each present nested message costs one tag byte plus its length prefix and body, so an
        // empty Error adds 2.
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
    public void MergeFrom(GetFileVersionsResult other) {
      if (other == null) {
        return;
      }
      // A present nested message in other is merged into the existing one, which is created empty
      // first if missing. Absent ones in other leave this message's fields untouched, so merging
      // cannot clear Query, Error or Result.
      if (other.query_ != null) {
        if (query_ == null) {
          query_ = new global::Garrimex.Asyncapi.Messages.RelPathWithTrash();
        }
        Query.MergeFrom(other.Query);
      }
      if (other.error_ != null) {
        if (error_ == null) {
          error_ = new global::Garrimex.Asyncapi.Messages.Error();
        }
        Error.MergeFrom(other.Error);
      }
      // The inner MergeFrom appends other's version list to this one's, and sets State only if
      // other's State is not Loading.
      if (other.result_ != null) {
        if (result_ == null) {
          result_ = new global::Garrimex.Asyncapi.Messages.GetFileVersionsResultInner();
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
            // Unknown fields are skipped and discarded, as in the nested messages.
            input.SkipLastField();
            break;
          case 10: {
            // Each nested message is created on first sight and then filled by ReadMessage, which
            // reads the length prefix and merges the body. A second record with the same tag
            // merges into the same instance.
            if (query_ == null) {
              query_ = new global::Garrimex.Asyncapi.Messages.RelPathWithTrash();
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
              result_ = new global::Garrimex.Asyncapi.Messages.GetFileVersionsResultInner();
            }
            input.ReadMessage(result_);
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
