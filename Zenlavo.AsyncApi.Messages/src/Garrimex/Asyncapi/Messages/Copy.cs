/*
 * Defines a protobuf message holding two relative directory path strings, a list of
 * `Move.Types.Item` entries and two collision-handling enums, all taken from `Move`, so `Copy` and
 * `Move` share these types. Values set through the properties are read by `WriteTo` and
 * `CalculateSize`, which both skip empty strings and zero enums. The two `MergeFrom` overloads
 * fill the same fields, either from another instance or from a wire stream. `Parser` builds an
 * empty instance and then runs the stream overload on it.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace Garrimex.Asyncapi.Messages {
	public sealed class Copy : pb::IMessage<Copy>, pb::IMessage, pb::IDeepCloneable<Copy>, global::System.IEquatable<Copy> {
		/// <summary>
		/// Each field number joins a wire type to form the tags used below. Field 1, a string, gets
		/// tag (1&lt;&lt;3)|2 = 10, and field 4, an enum varint, gets tag (4&lt;&lt;3)|0 = 32.
		/// </summary>
		public const int SourceDirectoryRelPathFieldNumber = 1;
		public const int TargetDirectoryRelPathFieldNumber = 2;
		public const int ItemToCopyFieldNumber = 3;
		public const int FileCollisionHandlingFieldNumber = 4;
		public const int DirectoryCollisionHandlingFieldNumber = 5;
		/// <summary>
		/// Strings start empty rather than null, and the setters reject null, so the `Length`
		/// checks elsewhere never meet a null.
		/// </summary>
		private string sourceDirectoryRelPath_ = "";
		private string targetDirectoryRelPath_ = "";
		/// <summary>
		/// The list object is readonly and lives as long as the message, so callers change its
		/// contents through `ItemToCopy` instead of replacing it.
		/// </summary>
		private readonly pbc::RepeatedField<Move.Types.Item> itemToCopy_ = new pbc::RepeatedField<Move.Types.Item>();
		/// <summary>
		/// Zero is the enum default and `WriteTo` omits it, so an unset policy and an explicit zero
		/// look the same on the wire.
		/// </summary>
		private Move.Types.FileCollisionHandling fileCollisionHandling_ = ((Move.Types.FileCollisionHandling) 0);
		private Move.Types.DirectoryCollisionHandling directoryCollisionHandling_ = ((Move.Types.DirectoryCollisionHandling) 0);

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public static pb::MessageParser<Copy> Parser { get { return _parser; } }

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public static pbr::MessageDescriptor Descriptor {
			// Resolved by position in the shared descriptor's message list, so this index picks
			// the schema entry that describes this class.
			get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[186]; }
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		pbr::MessageDescriptor pb::IMessage.Descriptor {
			get { return Descriptor; }
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public Copy() {
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public Copy(Copy other) : this() {
			sourceDirectoryRelPath_ = other.sourceDirectoryRelPath_;
			targetDirectoryRelPath_ = other.targetDirectoryRelPath_;
			itemToCopy_ = other.itemToCopy_.Clone();
			fileCollisionHandling_ = other.fileCollisionHandling_;
			directoryCollisionHandling_ = other.directoryCollisionHandling_;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public Copy Clone() {
			return new Copy(this);
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public string SourceDirectoryRelPath {
			get { return sourceDirectoryRelPath_; }
			set {
				// `CheckNotNull` throws on null, so assign "" to clear the path.
				sourceDirectoryRelPath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public string TargetDirectoryRelPath {
			get { return targetDirectoryRelPath_; }
			set {
				targetDirectoryRelPath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
			}
		}

		/// <summary>
		/// There is no setter, so items are changed through the list's own `Add`, `Remove` and
		/// `Clear`.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public pbc::RepeatedField<Move.Types.Item> ItemToCopy {
			get { return itemToCopy_; }
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public Move.Types.FileCollisionHandling FileCollisionHandling {
			get { return fileCollisionHandling_; }
			set {
				fileCollisionHandling_ = value;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public Move.Types.DirectoryCollisionHandling DirectoryCollisionHandling {
			get { return directoryCollisionHandling_; }
			set {
				directoryCollisionHandling_ = value;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public override bool Equals(object other) {
			return Equals(other as Copy);
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public bool Equals(Copy other) {
			if (ReferenceEquals(other, null)) {
				return false;
			}
			if (ReferenceEquals(other, this)) {
				return true;
			}
			if (SourceDirectoryRelPath != other.SourceDirectoryRelPath) return false;
			if (TargetDirectoryRelPath != other.TargetDirectoryRelPath) return false;
			// Items are compared element by element in order, so the same items in a different
			// order make the two messages unequal.
			if(!itemToCopy_.Equals(other.itemToCopy_)) return false;
			if (FileCollisionHandling != other.FileCollisionHandling) return false;
			if (DirectoryCollisionHandling != other.DirectoryCollisionHandling) return false;
			return true;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public override int GetHashCode() {
			// Starts at 1 and XORs in only non-default fields. Equal values cancel out: if both
			// paths are "a", their two string hashes cancel and leave 1 combined with the list
			// hash.
			int hash = 1;
			if (SourceDirectoryRelPath.Length != 0) hash ^= SourceDirectoryRelPath.GetHashCode();
			if (TargetDirectoryRelPath.Length != 0) hash ^= TargetDirectoryRelPath.GetHashCode();
			hash ^= itemToCopy_.GetHashCode();
			if (FileCollisionHandling != 0) hash ^= FileCollisionHandling.GetHashCode();
			if (DirectoryCollisionHandling != 0) hash ^= DirectoryCollisionHandling.GetHashCode();
			return hash;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public override string ToString() {
			return pb::JsonFormatter.ToDiagnosticString(this);
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public void WriteTo(pb::CodedOutputStream output) {
			// Empty strings are skipped, so a message with every field at its default writes zero
			// bytes.
			if (SourceDirectoryRelPath.Length != 0) {
				output.WriteRawTag(10);
				output.WriteString(SourceDirectoryRelPath);
			}
			if (TargetDirectoryRelPath.Length != 0) {
				output.WriteRawTag(18);
				output.WriteString(TargetDirectoryRelPath);
			}
			// The codec writes each item as its own tag-26 record with a length prefix, and an
			// empty list writes nothing.
			itemToCopy_.WriteTo(output, _repeated_itemToCopy_codec);
			if (FileCollisionHandling != 0) {
				output.WriteRawTag(32);
				output.WriteEnum((int) FileCollisionHandling);
			}
			if (DirectoryCollisionHandling != 0) {
				output.WriteRawTag(40);
				output.WriteEnum((int) DirectoryCollisionHandling);
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public int CalculateSize() {
			// Field numbers below 16 need only one tag byte. For example, `SourceDirectoryRelPath`
			// "abc" adds 1 tag byte + 1 length byte + 3 bytes = 5.
			int size = 0;
			if (SourceDirectoryRelPath.Length != 0) {
				size += 1 + pb::CodedOutputStream.ComputeStringSize(SourceDirectoryRelPath);
			}
			if (TargetDirectoryRelPath.Length != 0) {
				size += 1 + pb::CodedOutputStream.ComputeStringSize(TargetDirectoryRelPath);
			}
			size += itemToCopy_.CalculateSize(_repeated_itemToCopy_codec);
			if (FileCollisionHandling != 0) {
				size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) FileCollisionHandling);
			}
			if (DirectoryCollisionHandling != 0) {
				size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) DirectoryCollisionHandling);
			}
			return size;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public void MergeFrom(Copy other) {
			if (other == null) {
				return;
			}
			// Only non-empty strings and nonzero enums overwrite, so a merge can never reset a
			// field back to its default.
			if (other.SourceDirectoryRelPath.Length != 0) {
				SourceDirectoryRelPath = other.SourceDirectoryRelPath;
			}
			if (other.TargetDirectoryRelPath.Length != 0) {
				TargetDirectoryRelPath = other.TargetDirectoryRelPath;
			}
			// Items are appended, so merging a message with 2 items into one with 3 leaves 5.
			itemToCopy_.Add(other.itemToCopy_);
			if (other.FileCollisionHandling != 0) {
				FileCollisionHandling = other.FileCollisionHandling;
			}
			if (other.DirectoryCollisionHandling != 0) {
				DirectoryCollisionHandling = other.DirectoryCollisionHandling;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public void MergeFrom(pb::CodedInputStream input) {
			uint tag;
			// `ReadTag` returns 0 at the end of input. Fields may come in any order, and a later
			// value for a singular field replaces an earlier one.
			while ((tag = input.ReadTag()) != 0) {
				switch (tag) {
					default: {
						// Unknown tags are skipped and discarded, so they are not carried into a
						// later `WriteTo`.
						input.SkipLastField();
						break;
					}
					case 10: {
						SourceDirectoryRelPath = input.ReadString();
						break;
					}
					case 18: {
						TargetDirectoryRelPath = input.ReadString();
						break;
					}
					case 26: {
						itemToCopy_.AddEntriesFrom(input, _repeated_itemToCopy_codec);
						break;
					}
					case 32: {
						// The cast keeps any number, including ones with no named enum member, and
						// stores it directly in the backing field.
						fileCollisionHandling_ = (Move.Types.FileCollisionHandling) input.ReadEnum();
						break;
					}
					case 40: {
						directoryCollisionHandling_ = (Move.Types.DirectoryCollisionHandling) input.ReadEnum();
						break;
					}
				}
			}
		}

		private static readonly pb::MessageParser<Copy> _parser = new pb::MessageParser<Copy>(() => new Copy());
		/// <summary>
		/// This one codec ties tag 26 to `Item.Parser`, so `WriteTo`, `CalculateSize` and stream
		/// parsing all agree on how items are encoded.
		/// </summary>
		private static readonly pb::FieldCodec<Move.Types.Item> _repeated_itemToCopy_codec
			= pb::FieldCodec.ForMessage(26, global::Garrimex.Asyncapi.Messages.Move.Types.Item.Parser);
	}

}
