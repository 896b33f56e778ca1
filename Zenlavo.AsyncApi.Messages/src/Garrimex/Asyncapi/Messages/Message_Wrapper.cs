/*
 * Defines two protocol-buffer message classes: GroupId holds one unsigned 64-bit value as field 1,
 * and RelPathInfo holds thirteen scalar fields describing one path entry, plus two nested enums.
 * Both classes work the same way. Values live in private backing fields. Clone goes through the
 * copy constructor. WriteTo and CalculateSize skip any field still at its default, so their
 * outputs agree byte for byte. MergeFrom(other) copies only non-default values, and
 * MergeFrom(stream) reads tags until the input ends and skips tags it does not know. Each class
 * finds its reflection descriptor by a fixed position in the shared MessagesReflection descriptor.
 */
using System;
using System.Diagnostics;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace Garrimex.Asyncapi.Messages {
    /// <summary>
    /// Message with a single unsigned 64-bit field; an instance whose value is 0 serializes to zero
    /// bytes and equals a freshly constructed one.
    /// </summary>
    public sealed class GroupId : Google.Protobuf.IMessage<GroupId>, Google.Protobuf.IMessage, System.IEquatable<GroupId>, Google.Protobuf.IDeepCloneable<GroupId>  {
        /// <summary>
        /// Wire field number for GroupId_; the tag 8 used in WriteTo and MergeFrom is this number
        /// shifted left three bits with wire type 0 (varint): 1 &lt;&lt; 3 | 0 = 8.
        /// </summary>
        public const int GroupId_FieldNumber = 1;
        /// <summary>
        /// Backing field; 0 is both the default and the "not present" value, since nothing is
        /// written for it.
        /// </summary>
        ulong groupId_;

        /// <summary>
        /// Produces a ManagedWrapper.Id from the raw value through an explicit conversion on every
        /// read; nothing is cached, so later changes to GroupId_ show up at once.
        /// </summary>
        public Zenlavo.AsyncCore.ManagedWrapper.Id GroupIdWrapper => (Zenlavo.AsyncCore.ManagedWrapper.Id)((ulong)(GroupId_));

        [DebuggerNonUserCode]
        public static MessageParser<GroupId> Parser => _parser;

        [DebuggerNonUserCode]
        public static MessageDescriptor Descriptor => global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[224];

        [DebuggerNonUserCode]
        MessageDescriptor Google.Protobuf.IMessage.Descriptor => Descriptor;

        [DebuggerNonUserCode]
        public GroupId() {
        }

        [DebuggerNonUserCode]
        public GroupId(GroupId other) : this() {
            // Only a value-type field exists, so the copy shares no state with the source and
            // later changes to either do not affect the other.
            groupId_ = other.groupId_;
        }

        [DebuggerNonUserCode]
        public GroupId Clone() {
            return new GroupId(this);
        }

        [DebuggerNonUserCode]
        public ulong GroupId_ {
            get {
                return groupId_;
            }
            set {
                groupId_ = value;
            }
        }

        [DebuggerNonUserCode]
        public override bool Equals(object other) {
            return Equals(other as GroupId);
        }

        [DebuggerNonUserCode]
        public bool Equals(GroupId other) {
            // Null never equals an instance, so Equals(object) with a non-GroupId argument also
            // lands here via the "as" cast and returns false.
            if (ReferenceEquals(other, null)) {
                return false;
            }
            if (ReferenceEquals(other, this)) {
                return true;
            }
            // Equality rests only on the stored value, matching what GetHashCode mixes in.
            if (GroupId_ != other.GroupId_) {
                return false;
            }
            return true;
        }

        [DebuggerNonUserCode]
        public override int GetHashCode() {
            // The hash starts at 1 and XORs in the value's hash only when it is nonzero, so every
            // default instance hashes to 1, which stays consistent with Equals.
            int hash = 1;
            if (GroupId_ != 0UL) {
                hash ^= GroupId_.GetHashCode();
            }
            return hash;
        }

        [DebuggerNonUserCode]
        public override string ToString() {
            return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
        }

        [DebuggerNonUserCode]
        public void WriteTo(Google.Protobuf.CodedOutputStream output) {
            // A zero value is omitted entirely; a reader therefore sees no field and keeps its own
            // default of 0, which round-trips the same value.
            if (GroupId_ != 0UL) {
                output.WriteRawTag(8);
                output.WriteUInt64(GroupId_);
            }
        }

        [DebuggerNonUserCode]
        public int CalculateSize() {
            int size = 0;
            if (GroupId_ != 0UL) {
                // One byte for tag 8 plus the varint length of the value; for example 300 needs 2
                // varint bytes, giving 3 in total, and 0 adds nothing because WriteTo writes
                // nothing.
                size += 1 + pb::CodedOutputStream.ComputeUInt64Size(GroupId_);
            }
            return size;
        }

        [DebuggerNonUserCode]
        public void MergeFrom(GroupId other) {
            if (other == null) {
                return;
            }
            // Only a nonzero value overwrites, so merging from a default instance can never reset
            // this one back to 0.
            if (other.GroupId_ != 0UL) {
                GroupId_ = other.GroupId_;
            }
        }

        [DebuggerNonUserCode]
        public void MergeFrom(pb::CodedInputStream input) {
            uint tag;
            // ReadTag returns 0 once the input is exhausted, which ends the loop.
            while ((tag = input.ReadTag()) != 0) {
                switch(tag) {
                    default:
                        // Tags other than 8 are skipped and not stored anywhere, so re-serializing
                        // this object drops them.
                        input.SkipLastField();
                        break;
                    case 8: {
                        // If field 1 appears more than once, each read overwrites the previous one
                        // and the last occurrence wins.
                        GroupId_ = input.ReadUInt64();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The parser builds each result by creating an empty instance and filling it through
        /// MergeFrom(CodedInputStream).
        /// </summary>
        private static readonly pb::MessageParser<GroupId> _parser = new pb::MessageParser<GroupId>(() => new GroupId());
    }

    /// <summary>
    /// Message of thirteen fields describing one path entry: name, directory, trash and DRM flags,
    /// size, dates, version, thumbnail state and link id, with status and thumbnail state as nested
    /// enums.
    /// </summary>
    public sealed class RelPathInfo : Google.Protobuf.IMessage<RelPathInfo>, Google.Protobuf.IMessage, System.IEquatable<RelPathInfo>, Google.Protobuf.IDeepCloneable<RelPathInfo>  {
        /// <summary>
        /// Turns LiveLinkId into a ManagedWrapper.Id through an explicit conversion each time it is
        /// read.
        /// </summary>
        public Zenlavo.AsyncCore.ManagedWrapper.Id LiveLinkIdWrapper => (Zenlavo.AsyncCore.ManagedWrapper.Id)((LiveLinkId));

        [DebuggerNonUserCode]
        public static MessageParser<RelPathInfo> Parser => _parser;

        /// <summary>
        /// Descriptor looked up at position 163 in the shared message list; this index must point
        /// at the RelPathInfo entry for reflection and JSON formatting to describe this class.
        /// </summary>
        [DebuggerNonUserCode]
        public static MessageDescriptor Descriptor => global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[163];

        [DebuggerNonUserCode]
        MessageDescriptor Google.Protobuf.IMessage.Descriptor => Descriptor;

        [DebuggerNonUserCode]
        public RelPathInfo() {
        }

        [DebuggerNonUserCode]
        public RelPathInfo(RelPathInfo other) : this() {
            // Copies all thirteen backing fields; the two strings are shared by reference, which
            // is harmless because strings are immutable, so the clone is independent of the
            // source.
            name_ = other.name_;
            isDirectory_ = other.isDirectory_;
            isTrash_ = other.isTrash_;
            status_ = other.status_;
            isSubjectToDrm_ = other.isSubjectToDrm_;
            drmDecryptedFileName_ = other.drmDecryptedFileName_;
            fileSize_ = other.fileSize_;
            modificationDate_ = other.modificationDate_;
            fileVersion_ = other.fileVersion_;
            hasThumbnail_ = other.hasThumbnail_;
            liveLinkId_ = other.liveLinkId_;
            creationDate_ = other.creationDate_;
            isLocallyInvalid_ = other.isLocallyInvalid_;
        }

        [DebuggerNonUserCode]
        public RelPathInfo Clone() {
            return new RelPathInfo(this);
        }

        /// <summary>Field number for the "Name" field.</summary>
        public const int NameFieldNumber = 1;
        /// <summary>
        /// Starts as an empty string and the setter rejects null, so Name is never null and its
        /// Length checks elsewhere cannot throw.
        /// </summary>
        private string name_ = "";

        /// <summary>Field number for the "IsDirectory" field.</summary>
        public const int IsDirectoryFieldNumber = 2;
        private bool isDirectory_;

        /// <summary>Field number for the "IsTrash" field.</summary>
        public const int IsTrashFieldNumber = 3;
        private bool isTrash_;

        /// <summary>Field number for the "Status" field.</summary>
        public const int StatusFieldNumber = 4;
        /// <summary>
        /// 0 is Status.Normal, the default, which is therefore never written on the wire.
        /// </summary>
        private global::Garrimex.Asyncapi.Messages.RelPathInfo.Types.Status status_ = 0;

        /// <summary>Field number for the "IsSubjectToDrm" field.</summary>
        public const int IsSubjectToDrmFieldNumber = 5;
        private bool isSubjectToDrm_;

        /// <summary>Field number for the "DrmDecryptedFileName" field.</summary>
        public const int DrmDecryptedFileNameFieldNumber = 6;
        /// <summary>
        /// Same non-null rule as name_: empty by default and guarded against null in the setter.
        /// </summary>
        private string drmDecryptedFileName_ = "";

        /// <summary>Field number for the "FileSize" field.</summary>
        public const int FileSizeFieldNumber = 7;
        private ulong fileSize_;

        /// <summary>Field number for the "ModificationDate" field.</summary>
        public const int ModificationDateFieldNumber = 8;
        private long modificationDate_;

        /// <summary>Field number for the "FileVersion" field.</summary>
        public const int FileVersionFieldNumber = 9;
        private ulong fileVersion_;

        /// <summary>Field number for the "HasThumbnail" field.</summary>
        public const int HasThumbnailFieldNumber = 10;
        /// <summary>
        /// 0 is ThumbnailPresence.No, so "No" is never serialized and cannot be told apart from an
        /// absent field.
        /// </summary>
        private global::Garrimex.Asyncapi.Messages.RelPathInfo.Types.ThumbnailPresence hasThumbnail_ = 0;

        /// <summary>Field number for the "LiveLinkId" field.</summary>
        public const int LiveLinkIdFieldNumber = 11;
        private ulong liveLinkId_;

        /// <summary>Field number for the "CreationDate" field.</summary>
        public const int CreationDateFieldNumber = 12;
        private long creationDate_;

        /// <summary>Field number for the "IsLocallyInvalid" field.</summary>
        public const int IsLocallyInvalidFieldNumber = 13;
        private bool isLocallyInvalid_;

        [DebuggerNonUserCode]
        public string Name {
            get {
                return name_;
            }
            set {
                // CheckNotNull throws ArgumentNullException for null, so clearing the name means
                // assigning an empty string.
                name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [DebuggerNonUserCode]
        public bool IsDirectory {
            get {
                return isDirectory_;
            }
            set {
                isDirectory_ = value;
            }
        }

        [DebuggerNonUserCode]
        public bool IsTrash {
            get {
                return isTrash_;
            }
            set {
                isTrash_ = value;
            }
        }

        [DebuggerNonUserCode]
        public global::Garrimex.Asyncapi.Messages.RelPathInfo.Types.Status Status {
            get {
                return status_;
            }
            set {
                status_ = value;
            }
        }

        [DebuggerNonUserCode]
        public bool IsSubjectToDrm {
            get {
                return isSubjectToDrm_;
            }
            set {
                isSubjectToDrm_ = value;
            }
        }

        [DebuggerNonUserCode]
        public string DrmDecryptedFileName {
            get {
                return drmDecryptedFileName_;
            }
            set {
                drmDecryptedFileName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [DebuggerNonUserCode]
        public ulong FileSize {
            get {
                return fileSize_;
            }
            set {
                fileSize_ = value;
            }
        }

        [DebuggerNonUserCode]
        public long ModificationDate {
            get {
                return modificationDate_;
            }
            set {
                modificationDate_ = value;
            }
        }

        [DebuggerNonUserCode]
        public ulong FileVersion {
            get {
                return fileVersion_;
            }
            set {
                fileVersion_ = value;
            }
        }

        [DebuggerNonUserCode]
        public global::Garrimex.Asyncapi.Messages.RelPathInfo.Types.ThumbnailPresence HasThumbnail {
            get {
                return hasThumbnail_;
            }
            set {
                hasThumbnail_ = value;
            }
        }

        [DebuggerNonUserCode]
        public ulong LiveLinkId {
            get {
                return liveLinkId_;
            }
            set {
                liveLinkId_ = value;
            }
        }

        [DebuggerNonUserCode]
        public long CreationDate {
            get {
                return creationDate_;
            }
            set {
                creationDate_ = value;
            }
        }

        [DebuggerNonUserCode]
        public bool IsLocallyInvalid {
            get {
                return isLocallyInvalid_;
            }
            set {
                isLocallyInvalid_ = value;
            }
        }

        [DebuggerNonUserCode]
        public override bool Equals(object other) {
            return Equals(other as RelPathInfo);
        }

        [DebuggerNonUserCode]
        public bool Equals(RelPathInfo other) {
            if (ReferenceEquals(other, null)) {
                return false;
            }
            if (ReferenceEquals(other, this)) {
                return true;
            }
            // Fields are compared one by one in field-number order, and the first difference
            // returns false; string comparison with != is ordinal.
            if (Name != other.Name) return false;
            if (IsDirectory != other.IsDirectory) return false;
            if (IsTrash != other.IsTrash) return false;
            if (Status != other.Status) return false;
            if (IsSubjectToDrm != other.IsSubjectToDrm) return false;
            if (DrmDecryptedFileName != other.DrmDecryptedFileName) return false;
            if (FileSize != other.FileSize) return false;
            if (ModificationDate != other.ModificationDate) return false;
            if (FileVersion != other.FileVersion) return false;
            if (HasThumbnail != other.HasThumbnail) return false;
            if (LiveLinkId != other.LiveLinkId) return false;
            if (CreationDate != other.CreationDate) return false;
            if (IsLocallyInvalid != other.IsLocallyInvalid) return false;
            return true;
        }

        [DebuggerNonUserCode]
        public override int GetHashCode() {
            int hash = 1;
            // Each field's hash is XORed in only when it differs from its default, so instances
            // that Equals treats as equal always produce the same hash, and an all-default
            // instance hashes to 1.
            if (Name.Length != 0) hash ^= Name.GetHashCode();
            if (IsDirectory != false) hash ^= IsDirectory.GetHashCode();
            if (IsTrash != false) hash ^= IsTrash.GetHashCode();
            if (Status != 0) hash ^= Status.GetHashCode();
            if (IsSubjectToDrm != false) hash ^= IsSubjectToDrm.GetHashCode();
            if (DrmDecryptedFileName.Length != 0) hash ^= DrmDecryptedFileName.GetHashCode();
            if (FileSize != 0UL) hash ^= FileSize.GetHashCode();
            if (ModificationDate != 0L) hash ^= ModificationDate.GetHashCode();
            if (FileVersion != 0UL) hash ^= FileVersion.GetHashCode();
            if (HasThumbnail != 0) hash ^= HasThumbnail.GetHashCode();
            if (LiveLinkId != 0UL) hash ^= LiveLinkId.GetHashCode();
            if (CreationDate != 0L) hash ^= CreationDate.GetHashCode();
            if (IsLocallyInvalid != false) hash ^= IsLocallyInvalid.GetHashCode();
            return hash;
        }

        [DebuggerNonUserCode]
        public override string ToString() {
            return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
        }

        [DebuggerNonUserCode]
        public void WriteTo(Google.Protobuf.CodedOutputStream output) {
            // Fields are written in field-number order, each with a precomputed tag of field
            // number << 3 | wire type; strings use wire type 2, for example Name is 1 << 3 | 2 =
            // 10 and DrmDecryptedFileName is 6 << 3 | 2 = 50.
            if (Name.Length != 0) {
                output.WriteRawTag(10);
                output.WriteString(Name);
            }
            if (IsDirectory != false) {
                output.WriteRawTag(16);
                output.WriteBool(IsDirectory);
            }
            if (IsTrash != false) {
                output.WriteRawTag(24);
                output.WriteBool(IsTrash);
            }
            // Enums go out as their integer value in varint form under tag 32 (4 << 3 | 0).
            if (Status != 0) {
                output.WriteRawTag(32);
                output.WriteEnum((int) Status);
            }
            if (IsSubjectToDrm != false) {
                output.WriteRawTag(40);
                output.WriteBool(IsSubjectToDrm);
            }
            if (DrmDecryptedFileName.Length != 0) {
                output.WriteRawTag(50);
                output.WriteString(DrmDecryptedFileName);
            }
            if (FileSize != 0UL) {
                output.WriteRawTag(56);
                output.WriteUInt64(FileSize);
            }
            if (ModificationDate != 0L) {
                output.WriteRawTag(64);
                output.WriteInt64(ModificationDate);
            }
            if (FileVersion != 0UL) {
                output.WriteRawTag(72);
                output.WriteUInt64(FileVersion);
            }
            if (HasThumbnail != 0) {
                output.WriteRawTag(80);
                output.WriteEnum((int) HasThumbnail);
            }
            if (LiveLinkId != 0UL) {
                output.WriteRawTag(88);
                output.WriteUInt64(LiveLinkId);
            }
            // Tag 96 is 12 << 3 | 0; tags for fields up to 15 fit in one byte, which is why
            // CalculateSize counts 1 for every tag.
            if (CreationDate != 0L) {
                output.WriteRawTag(96);
                output.WriteInt64(CreationDate);
            }
            if (IsLocallyInvalid != false) {
                output.WriteRawTag(104);
                output.WriteBool(IsLocallyInvalid);
            }
        }

        [DebuggerNonUserCode]
        public int CalculateSize() {
            int size = 0;
            if (Name.Length != 0) {
                // ComputeStringSize counts the length prefix plus the UTF-8 bytes; for example
                // "abc" gives 1 + 3 = 4, so this field adds 5 in total.
                size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
            }
            if (IsDirectory != false) {
                // A true bool is one tag byte plus one value byte.
                size += 1 + 1;
            }
            if (IsTrash != false) {
                size += 1 + 1;
            }
            if (Status != 0) {
                size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Status);
            }
            if (IsSubjectToDrm != false) {
                size += 1 + 1;
            }
            if (DrmDecryptedFileName.Length != 0) {
                size += 1 + pb::CodedOutputStream.ComputeStringSize(DrmDecryptedFileName);
            }
            if (FileSize != 0UL) {
                size += 1 + pb::CodedOutputStream.ComputeUInt64Size(FileSize);
            }
            if (ModificationDate != 0L) {
                // Signed 64-bit values use plain varints, so any negative date takes 10 bytes,
                // giving 11 with the tag.
                size += 1 + pb::CodedOutputStream.ComputeInt64Size(ModificationDate);
            }
            if (FileVersion != 0UL) {
                size += 1 + pb::CodedOutputStream.ComputeUInt64Size(FileVersion);
            }
            if (HasThumbnail != 0) {
                size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) HasThumbnail);
            }
            if (LiveLinkId != 0UL) {
                size += 1 + pb::CodedOutputStream.ComputeUInt64Size(LiveLinkId);
            }
            if (CreationDate != 0L) {
                size += 1 + pb::CodedOutputStream.ComputeInt64Size(CreationDate);
            }
            if (IsLocallyInvalid != false) {
                size += 1 + 1;
            }
            // The sum must match exactly what WriteTo emits, so any change to one method's default
            // checks or tags has to be made in the other as well.
            return size;
        }

        [DebuggerNonUserCode]
        public void MergeFrom(RelPathInfo other) {
            if (other == null) {
                return;
            }
            // Merging copies only non-default values from other, so false, 0, empty strings,
            // Normal and No in the source never overwrite values already set here.
            if (other.Name.Length != 0) {
                Name = other.Name;
            }
            if (other.IsDirectory != false) {
                IsDirectory = other.IsDirectory;
            }
            if (other.IsTrash != false) {
                IsTrash = other.IsTrash;
            }
            if (other.Status != 0) {
                Status = other.Status;
            }
            if (other.IsSubjectToDrm != false) {
                IsSubjectToDrm = other.IsSubjectToDrm;
            }
            if (other.DrmDecryptedFileName.Length != 0) {
                DrmDecryptedFileName = other.DrmDecryptedFileName;
            }
            if (other.FileSize != 0UL) {
                FileSize = other.FileSize;
            }
            if (other.ModificationDate != 0L) {
                ModificationDate = other.ModificationDate;
            }
            if (other.FileVersion != 0UL) {
                FileVersion = other.FileVersion;
            }
            if (other.HasThumbnail != 0) {
                HasThumbnail = other.HasThumbnail;
            }
            if (other.LiveLinkId != 0UL) {
                LiveLinkId = other.LiveLinkId;
            }
            if (other.CreationDate != 0L) {
                CreationDate = other.CreationDate;
            }
            if (other.IsLocallyInvalid != false) {
                IsLocallyInvalid = other.IsLocallyInvalid;
            }
        }

        [DebuggerNonUserCode]
        public void MergeFrom(pb::CodedInputStream input) {
            uint tag;
            // The loop runs until ReadTag returns 0 at end of input; a repeated field overwrites
            // the earlier value, so the last occurrence wins.
            while ((tag = input.ReadTag()) != 0) {
                switch(tag) {
                    default:
                        // Unrecognized tags are skipped and discarded rather than kept, so they
                        // are lost if the object is serialized again.
                        input.SkipLastField();
                        break;
                    case 10: {
                        Name = input.ReadString();
                        break;
                    }
                    case 16: {
                        IsDirectory = input.ReadBool();
                        break;
                    }
                    case 24: {
                        IsTrash = input.ReadBool();
                        break;
                    }
                    case 32: {
                        // The value read is cast straight into the enum, so numbers outside the
                        // declared members are kept as-is rather than rejected.
                        status_ = (global::Garrimex.Asyncapi.Messages.RelPathInfo.Types.Status) input.ReadEnum();
                        break;
                    }
                    case 40: {
                        IsSubjectToDrm = input.ReadBool();
                        break;
                    }
                    case 50: {
                        DrmDecryptedFileName = input.ReadString();
                        break;
                    }
                    case 56: {
                        FileSize = input.ReadUInt64();
                        break;
                    }
                    case 64: {
                        ModificationDate = input.ReadInt64();
                        break;
                    }
                    case 72: {
                        FileVersion = input.ReadUInt64();
                        break;
                    }
                    case 80: {
                        // Same direct cast as for status_: an unlisted number such as 7 is stored
                        // unchanged and is written back by WriteTo, because it is nonzero.
                        hasThumbnail_ = (global::Garrimex.Asyncapi.Messages.RelPathInfo.Types.ThumbnailPresence) input.ReadEnum();
                        break;
                    }
                    case 88: {
                        LiveLinkId = input.ReadUInt64();
                        break;
                    }
                    case 96: {
                        CreationDate = input.ReadInt64();
                        break;
                    }
                    case 104: {
                        IsLocallyInvalid = input.ReadBool();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Parser factory: each parse starts from a new all-default RelPathInfo and fills it
        /// through MergeFrom(CodedInputStream).
        /// </summary>
        private static readonly pb::MessageParser<RelPathInfo> _parser = new pb::MessageParser<RelPathInfo>(() => new RelPathInfo());
        #region Nested types
        /// <summary>Container for nested types declared in the RelPathInfo message type.</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static class Types {
            /// <summary>
            /// Entry status codes 0 to 9; Normal = 0 is the default, so an entry in that state
            /// carries no status bytes at all.
            /// </summary>
            public enum Status {
                /// <summary>
                /// OriginalName attributes give the names that reflection and JSON formatting use
                /// for each value.
                /// </summary>
                [pbr::OriginalName("Normal")] Normal = 0,
                [pbr::OriginalName("NotYetUploaded")] NotYetUploaded = 1,
                [pbr::OriginalName("Uploading")] Uploading = 2,
                [pbr::OriginalName("PermanentlyDeleting")] PermanentlyDeleting = 3,
                [pbr::OriginalName("MovingToTrash")] MovingToTrash = 4,
                [pbr::OriginalName("MovingFromTrash")] MovingFromTrash = 5,
                [pbr::OriginalName("CopyingTo")] CopyingTo = 6,
                [pbr::OriginalName("MovingFrom")] MovingFrom = 7,
                [pbr::OriginalName("MovingTo")] MovingTo = 8,
                [pbr::OriginalName("Temporary")] Temporary = 9,
            }

            /// <summary>
            /// Three-way thumbnail state; Unknown is an explicit 2, while No is the default 0 and
            /// is omitted on the wire.
            /// </summary>
            public enum ThumbnailPresence {
                [pbr::OriginalName("No")] No = 0,
                [pbr::OriginalName("Yes")] Yes = 1,
                [pbr::OriginalName("Unknown")] Unknown = 2,
            }

        }
        #endregion

    }
}
