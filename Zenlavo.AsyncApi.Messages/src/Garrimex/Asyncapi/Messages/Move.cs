/*
 * Defines the `Move` message, which uses the same five fields, field numbers and tags as `Copy`,
 * plus a nested `Types` class. `Types` holds the `Item` message and the two collision enums, and
 * `Copy` uses them too. `Move` stores two relative directory strings, a list of `Item` entries
 * each holding a source and a target name, and file and directory collision enums. Writing emits
 * only non-default fields, merging overwrites only with non-default values and appends list
 * entries, and parsing reads tags until the stream ends while skipping unknown ones. `Item`
 * follows the same scheme with two string fields.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace Garrimex.Asyncapi.Messages {
	#region Messages
	public sealed class Move : pb::IMessage<Move>, pb::IMessage, pb::IDeepCloneable<Move>, global::System.IEquatable<Move> {
		/// <summary>
		/// Tags come from (field &lt;&lt; 3) | wire type. The strings and the item list are
		/// length-delimited, giving 10, 18 and 26, and the enums are varints, giving 32 and 40.
		/// </summary>
		public const int SourceDirectoryRelPathFieldNumber = 1;
		public const int TargetDirectoryRelPathFieldNumber = 2;
		public const int ItemToMoveFieldNumber = 3;
		public const int FileCollisionHandlingFieldNumber = 4;
		public const int DirectoryCollisionHandlingFieldNumber = 5;
		/// <summary>
		/// Strings default to empty, never null, because the setters reject null, and the `Length`
		/// checks rely on that.
		/// </summary>
		private string sourceDirectoryRelPath_ = "";
		private string targetDirectoryRelPath_ = "";
		/// <summary>
		/// The list is readonly, so it is edited through `ItemToMove` and never replaced, and the
		/// copy constructor is the only place that assigns a new one.
		/// </summary>
		private readonly pbc::RepeatedField<Move.Types.Item> itemToMove_ = new pbc::RepeatedField<Move.Types.Item>();
		/// <summary>
		/// Zero is `ErrorOnFileCollision`, which is also what a message parsed without field 4
		/// reports.
		/// </summary>
		private Move.Types.FileCollisionHandling fileCollisionHandling_ = ((Move.Types.FileCollisionHandling) 0);
		private Move.Types.DirectoryCollisionHandling directoryCollisionHandling_ = ((Move.Types.DirectoryCollisionHandling) 0);

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public static pb::MessageParser<Move> Parser { get { return _parser; } }

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public static pbr::MessageDescriptor Descriptor {
			// Index 188 selects this message's entry in the shared descriptor list, next to 186
			// for `Copy` and 187 for `CopyResult`.
			get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[188]; }
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		pbr::MessageDescriptor pb::IMessage.Descriptor {
			get { return Descriptor; }
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public Move() {
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public Move(Move other) : this() {
			// Strings are immutable, so assigning them is enough, while the list is cloned so that
			// the copy and the source can be edited independently.
			sourceDirectoryRelPath_ = other.sourceDirectoryRelPath_;
			targetDirectoryRelPath_ = other.targetDirectoryRelPath_;
			itemToMove_ = other.itemToMove_.Clone();
			fileCollisionHandling_ = other.fileCollisionHandling_;
			directoryCollisionHandling_ = other.directoryCollisionHandling_;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public Move Clone() {
			return new Move(this);
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public string SourceDirectoryRelPath {
			get { return sourceDirectoryRelPath_; }
			set {
				// `CheckNotNull` throws on null, so clear a path by assigning "".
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
		/// There is no setter. Items are added or removed on the returned list, and `MergeFrom` and
		/// parsing append to the same list.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public pbc::RepeatedField<Move.Types.Item> ItemToMove {
			get { return itemToMove_; }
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
			return Equals(other as Move);
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public bool Equals(Move other) {
			if (ReferenceEquals(other, null)) {
				return false;
			}
			if (ReferenceEquals(other, this)) {
				return true;
			}
			if (SourceDirectoryRelPath != other.SourceDirectoryRelPath) return false;
			if (TargetDirectoryRelPath != other.TargetDirectoryRelPath) return false;
			// List equality is order-sensitive, so moving items [a, b] and [b, a] counts as
			// different requests.
			if(!itemToMove_.Equals(other.itemToMove_)) return false;
			if (FileCollisionHandling != other.FileCollisionHandling) return false;
			if (DirectoryCollisionHandling != other.DirectoryCollisionHandling) return false;
			return true;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public override int GetHashCode() {
			// XOR over the non-default fields starting from 1. A message with every field at
			// default hashes to 1 combined with the empty list's hash.
			int hash = 1;
			if (SourceDirectoryRelPath.Length != 0) hash ^= SourceDirectoryRelPath.GetHashCode();
			if (TargetDirectoryRelPath.Length != 0) hash ^= TargetDirectoryRelPath.GetHashCode();
			hash ^= itemToMove_.GetHashCode();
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
			// Fields are written in field-number order, and any field at its default is left out
			// entirely.
			if (SourceDirectoryRelPath.Length != 0) {
				output.WriteRawTag(10);
				output.WriteString(SourceDirectoryRelPath);
			}
			if (TargetDirectoryRelPath.Length != 0) {
				output.WriteRawTag(18);
				output.WriteString(TargetDirectoryRelPath);
			}
			// Each `Item` becomes its own tag-26 record, and an empty list adds no bytes.
			itemToMove_.WriteTo(output, _repeated_itemToMove_codec);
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
			// Single-byte tags are assumed because every field number is below 16. For example,
			// `RenameFile` (1) adds 1 tag byte + 1 varint byte = 2, while `ErrorOnFileCollision`
			// adds nothing.
			int size = 0;
			if (SourceDirectoryRelPath.Length != 0) {
				size += 1 + pb::CodedOutputStream.ComputeStringSize(SourceDirectoryRelPath);
			}
			if (TargetDirectoryRelPath.Length != 0) {
				size += 1 + pb::CodedOutputStream.ComputeStringSize(TargetDirectoryRelPath);
			}
			size += itemToMove_.CalculateSize(_repeated_itemToMove_codec);
			if (FileCollisionHandling != 0) {
				size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) FileCollisionHandling);
			}
			if (DirectoryCollisionHandling != 0) {
				size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) DirectoryCollisionHandling);
			}
			return size;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public void MergeFrom(Move other) {
			if (other == null) {
				return;
			}
			// An empty or zero value in `other` leaves the current value alone, so a merge cannot
			// set a field back to its default.
			if (other.SourceDirectoryRelPath.Length != 0) {
				SourceDirectoryRelPath = other.SourceDirectoryRelPath;
			}
			if (other.TargetDirectoryRelPath.Length != 0) {
				TargetDirectoryRelPath = other.TargetDirectoryRelPath;
			}
			// Entries are appended, not deduplicated, so merging a message into itself doubles the
			// list.
			itemToMove_.Add(other.itemToMove_);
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
			// The loop ends when `ReadTag` returns 0. A second occurrence of a string or enum tag
			// overwrites the first.
			while ((tag = input.ReadTag()) != 0) {
				switch (tag) {
					default: {
						// Unrecognized tags are skipped and not kept, so re-serializing drops
						// them.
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
						// Each tag-26 record parses one `Item` and appends it.
						itemToMove_.AddEntriesFrom(input, _repeated_itemToMove_codec);
						break;
					}
					case 32: {
						// The cast accepts any integer, so values outside the named members are
						// stored unchanged.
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

		/// <summary>
		/// The factory yields an empty `Move` that the parser fills through the stream `MergeFrom`.
		/// </summary>
		private static readonly pb::MessageParser<Move> _parser = new pb::MessageParser<Move>(() => new Move());
		/// <summary>
		/// Shared by `WriteTo`, `CalculateSize` and parsing, so all three use tag 26 with
		/// `Item.Parser`.
		/// </summary>
		private static readonly pb::FieldCodec<Move.Types.Item> _repeated_itemToMove_codec
			= pb::FieldCodec.ForMessage(26, global::Garrimex.Asyncapi.Messages.Move.Types.Item.Parser);

		#region Nested types
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public static class Types {
			/// <summary>
			/// Member 0 is the value an unset or omitted field reads as, and it is never written to
			/// the wire.
			/// </summary>
			public enum FileCollisionHandling {
				/// <summary>
				/// `OriginalName` records the schema name used when the enum is shown as text, such
				/// as in JSON output.
				/// </summary>
				[pbr::OriginalName("ErrorOnFileCollision")] ErrorOnFileCollision = 0,
				[pbr::OriginalName("RenameFile")] RenameFile = 1,
				[pbr::OriginalName("OverwriteFile")] OverwriteFile = 2,
			}

			public enum DirectoryCollisionHandling {
				/// <summary>
				/// As with the file enum, 0 is the default and is never written, so leaving this
				/// field unset means `ErrorOnDirectoryCollision`.
				/// </summary>
				[pbr::OriginalName("ErrorOnDirectoryCollision")] ErrorOnDirectoryCollision = 0,
				[pbr::OriginalName("RenameDirectory")] RenameDirectory = 1,
				[pbr::OriginalName("MergeDirectory")] MergeDirectory = 2,
				[pbr::OriginalName("MergeOrRenameDirectoryUntilMergeable")] MergeOrRenameDirectoryUntilMergeable = 3,
				[pbr::OriginalName("MergeOrRenameDirectoryUntilUnique")] MergeOrRenameDirectoryUntilUnique = 4,
			}

			#region Messages
			/// <summary>
			/// Pairs a source name with a target name. `Move` and `Copy` list one `Item` per entry.
			/// </summary>
			public sealed class Item : pb::IMessage<Item>, pb::IMessage, pb::IDeepCloneable<Item>, global::System.IEquatable<Item> {
				public const int SourceNameFieldNumber = 1;
				public const int TargetNameFieldNumber = 2;
				/// <summary>
				/// Both names start empty, never null, which the `Length` checks below depend on.
				/// </summary>
				private string sourceName_ = "";
				private string targetName_ = "";

				[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
				public static pb::MessageParser<Item> Parser { get { return _parser; } }

				[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
				public static pbr::MessageDescriptor Descriptor {
					// `Item`'s descriptor is entry 0 among `Move`'s nested types, so it is reached
					// through `Move.Descriptor`.
					get { return global::Garrimex.Asyncapi.Messages.Move.Descriptor.NestedTypes[0]; }
				}

				[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
				pbr::MessageDescriptor pb::IMessage.Descriptor {
					get { return Descriptor; }
				}

				[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
				public Item() {
				}

				[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
				public Item(Item other) : this() {
					// Both fields are immutable strings, so copying the references gives a full
					// copy.
					sourceName_ = other.sourceName_;
					targetName_ = other.targetName_;
				}

				[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
				public Item Clone() {
					return new Item(this);
				}

				[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
				public string SourceName {
					get { return sourceName_; }
					set {
						// Null throws here, so an absent name is represented by "".
						sourceName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
					}
				}

				[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
				public string TargetName {
					get { return targetName_; }
					set {
						targetName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
					}
				}

				[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
				public override bool Equals(object other) {
					return Equals(other as Item);
				}

				[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
				public bool Equals(Item other) {
					if (ReferenceEquals(other, null)) {
						return false;
					}
					if (ReferenceEquals(other, this)) {
						return true;
					}
					// String `==` is ordinal and case-sensitive, so "a.txt" and "A.txt" make
					// different items.
					if (SourceName != other.SourceName) return false;
					if (TargetName != other.TargetName) return false;
					return true;
				}

				[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
				public override int GetHashCode() {
					int hash = 1;
					// If both names are equal, their hashes cancel, so an `Item` with "x" as both
					// source and target hashes to 1.
					if (SourceName.Length != 0) hash ^= SourceName.GetHashCode();
					if (TargetName.Length != 0) hash ^= TargetName.GetHashCode();
					return hash;
				}

				[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
				public override string ToString() {
					return pb::JsonFormatter.ToDiagnosticString(this);
				}

				[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
				public void WriteTo(pb::CodedOutputStream output) {
					// Empty names are skipped, so an `Item` with both names empty encodes to zero
					// bytes. In a parent list it still appears as tag 26 plus a zero length, which
					// is 2 bytes.
					if (SourceName.Length != 0) {
						output.WriteRawTag(10);
						output.WriteString(SourceName);
					}
					if (TargetName.Length != 0) {
						output.WriteRawTag(18);
						output.WriteString(TargetName);
					}
				}

				[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
				public int CalculateSize() {
					int size = 0;
					if (SourceName.Length != 0) {
						// Each non-empty name costs a tag byte, a length prefix and its UTF-8
						// bytes. For example, "ab" adds 1 + 1 + 2 = 4.
						size += 1 + pb::CodedOutputStream.ComputeStringSize(SourceName);
					}
					if (TargetName.Length != 0) {
						size += 1 + pb::CodedOutputStream.ComputeStringSize(TargetName);
					}
					return size;
				}

				[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
				public void MergeFrom(Item other) {
					if (other == null) {
						return;
					}
					// A name is taken from `other` only when that name is non-empty, so merging
					// never blanks an existing name.
					if (other.SourceName.Length != 0) {
						SourceName = other.SourceName;
					}
					if (other.TargetName.Length != 0) {
						TargetName = other.TargetName;
					}
				}

				[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
				public void MergeFrom(pb::CodedInputStream input) {
					uint tag;
					// Reads until `ReadTag` returns 0. Repeated name tags keep the last value, and
					// unknown tags are skipped.
					while ((tag = input.ReadTag()) != 0) {
						switch (tag) {
							default: {
								input.SkipLastField();
								break;
							}
							case 10: {
								SourceName = input.ReadString();
								break;
							}
							case 18: {
								TargetName = input.ReadString();
								break;
							}
						}
					}
				}

				/// <summary>
				/// Used by the item codec in `Move` and `Copy` to build each `Item` from a tag-26
				/// record.
				/// </summary>
				private static readonly pb::MessageParser<Item> _parser = new pb::MessageParser<Item>(() => new Item());
			}

			#endregion

		}
		#endregion

	}

	#endregion
}
