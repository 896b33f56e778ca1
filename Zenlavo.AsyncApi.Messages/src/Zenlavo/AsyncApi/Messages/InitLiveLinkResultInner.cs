/*
 * Holds one protobuf message with five fields (a link id, a URL, an already-exists flag, a tresor
 * id and a parent relative path) and converts it to and from the protobuf wire format. WriteTo and
 * CalculateSize go through the fields in the same order with the same checks, so the size always
 * matches the bytes written. Both skip any field at its default (0, empty string or false), so on
 * the wire a default value looks the same as a missing one. MergeFrom(CodedInputStream) reads the
 * same tags back, and it keeps tags it does not know in _unknownFields so that WriteTo writes them
 * out again.
 */
using System;
using System.Diagnostics;
using Google.Protobuf;
using Google.Protobuf.Reflection;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace Zenlavo.AsyncApi.Messages
{
	public sealed class InitLiveLinkResultInner : IMessage<InitLiveLinkResultInner>, IEquatable<InitLiveLinkResultInner>, IDeepCloneable<InitLiveLinkResultInner>
	{
		/// <summary>
		/// A shared parser: each parse starts from a new empty instance made by the lambda, which
		/// is then filled through MergeFrom(CodedInputStream).
		/// </summary>
		private static readonly MessageParser<InitLiveLinkResultInner> _parser = new MessageParser<InitLiveLinkResultInner>(() => new InitLiveLinkResultInner());
		/// <summary>
		/// Stays null until an unknown tag is read or merged in, so every member that uses it
		/// checks for null first.
		/// </summary>
		private UnknownFieldSet _unknownFields;

		/// <summary>
		/// Each tag is the field number shifted left by three, OR the wire type. Field 1 as a
		/// varint gives (1 &lt;&lt; 3) | 0 = 8, and field 2 as a length-delimited string gives (2
		/// &lt;&lt; 3) | 2 = 18, which are the values used in WriteTo and MergeFrom.
		/// </summary>
		public const int LinkIdFieldNumber = 1;
		private ulong linkId_;
		public const int UrlFieldNumber = 2;
		private string url_ = "";
		public const int AlreadyExistsFieldNumber = 3;
		private bool alreadyExists_;
		public const int CommonTresorIdFieldNumber = 4;
		private ulong commonTresorId_;
		public const int CommonParentRelPathFieldNumber = 5;
		private string commonParentRelPath_ = "";

		/// <summary>
		/// Built from LinkId each time it is read. It is not stored and plays no part in equality,
		/// hashing or serialization.
		/// </summary>
		public Id LinkIdWrapper => new Id(LinkId);

		[DebuggerNonUserCode]
		public static MessageParser<InitLiveLinkResultInner> Parser => _parser;

		/// <summary>
		/// Finds the descriptor by its position in MessagesReflection's list of message types, so
		/// this index must match that list.
		/// </summary>
		[DebuggerNonUserCode]
		public static MessageDescriptor Descriptor => MessagesReflection.Descriptor.MessageTypes[185];

		[DebuggerNonUserCode]
		MessageDescriptor IMessage.Descriptor => Descriptor;

		[DebuggerNonUserCode]
		public InitLiveLinkResultInner()
		{
		}

		/// <summary>
		/// The copy constructor used by Clone. Scalars and strings are assigned directly because
		/// strings cannot change, and only the unknown-field set is cloned, so the two copies do
		/// not share it.
		/// </summary>
		[DebuggerNonUserCode]
		public InitLiveLinkResultInner(InitLiveLinkResultInner other) : this()
		{
			linkId_ = other.linkId_;
			url_ = other.url_;
			alreadyExists_ = other.alreadyExists_;
			commonTresorId_ = other.commonTresorId_;
			commonParentRelPath_ = other.commonParentRelPath_;
			_unknownFields = UnknownFieldSet.Clone(other._unknownFields);
		}

		[DebuggerNonUserCode]
		public InitLiveLinkResultInner Clone()
		{
			return new InitLiveLinkResultInner(this);
		}

		[DebuggerNonUserCode]
		public ulong LinkId
		{
			get { return linkId_; }
			set { linkId_ = value; }
		}

		[DebuggerNonUserCode]
		public string Url
		{
			get { return url_; }
			// A null value throws through ProtoPreconditions. Use "" to clear the field; an empty
			// field is then not written.
			set { url_ = ProtoPreconditions.CheckNotNull(value, "value"); }
		}

		[DebuggerNonUserCode]
		public bool AlreadyExists
		{
			get { return alreadyExists_; }
			set { alreadyExists_ = value; }
		}

		[DebuggerNonUserCode]
		public ulong CommonTresorId
		{
			get { return commonTresorId_; }
			set { commonTresorId_ = value; }
		}

		[DebuggerNonUserCode]
		public string CommonParentRelPath
		{
			get { return commonParentRelPath_; }
			set { commonParentRelPath_ = ProtoPreconditions.CheckNotNull(value, "value"); }
		}

		[DebuggerNonUserCode]
		public override bool Equals(object other)
		{
			return Equals(other as InitLiveLinkResultInner);
		}

		[DebuggerNonUserCode]
		public bool Equals(InitLiveLinkResultInner other)
		{
			if (ReferenceEquals(other, null))
			{
				return false;
			}
			if (ReferenceEquals(other, this))
			{
				return true;
			}
			if (LinkId != other.LinkId) return false;
			if (Url != other.Url) return false;
			if (AlreadyExists != other.AlreadyExists) return false;
			if (CommonTresorId != other.CommonTresorId) return false;
			if (CommonParentRelPath != other.CommonParentRelPath) return false;
			return Equals(_unknownFields, other._unknownFields);
		}

		[DebuggerNonUserCode]
		public override int GetHashCode()
		{
			// Only fields that are not at their default are XORed in, matching what WriteTo
			// writes. For example, a message whose only set field is LinkId = 5 hashes to 1 ^
			// 5UL.GetHashCode().
			int hash = 1;
			if (LinkId != 0UL) hash ^= LinkId.GetHashCode();
			if (Url.Length != 0) hash ^= Url.GetHashCode();
			if (AlreadyExists) hash ^= AlreadyExists.GetHashCode();
			if (CommonTresorId != 0UL) hash ^= CommonTresorId.GetHashCode();
			if (CommonParentRelPath.Length != 0) hash ^= CommonParentRelPath.GetHashCode();
			if (_unknownFields != null)
			{
				hash ^= _unknownFields.GetHashCode();
			}
			return hash;
		}

		[DebuggerNonUserCode]
		public override string ToString()
		{
			return JsonFormatter.ToDiagnosticString(this);
		}

		[DebuggerNonUserCode]
		public void WriteTo(CodedOutputStream output)
		{
			if (LinkId != 0UL)
			{
				output.WriteRawTag(8);
				output.WriteUInt64(LinkId);
			}
			if (Url.Length != 0)
			{
				output.WriteRawTag(18);
				output.WriteString(Url);
			}
			if (AlreadyExists)
			{
				output.WriteRawTag(24);
				output.WriteBool(AlreadyExists);
			}
			if (CommonTresorId != 0UL)
			{
				output.WriteRawTag(32);
				output.WriteUInt64(CommonTresorId);
			}
			if (CommonParentRelPath.Length != 0)
			{
				output.WriteRawTag(42);
				output.WriteString(CommonParentRelPath);
			}
			if (_unknownFields != null)
			{
				_unknownFields.WriteTo(output);
			}
		}

		[DebuggerNonUserCode]
		public int CalculateSize()
		{
			int size = 0;
			if (LinkId != 0UL)
			{
				// Each tag takes one byte because all field numbers are below 16. For example,
				// LinkId = 300 adds 1 + 2 = 3 bytes, since 300 needs two varint bytes.
				size += 1 + CodedOutputStream.ComputeUInt64Size(LinkId);
			}
			if (Url.Length != 0)
			{
				size += 1 + CodedOutputStream.ComputeStringSize(Url);
			}
			if (AlreadyExists)
			{
				size += 1 + 1;
			}
			if (CommonTresorId != 0UL)
			{
				size += 1 + CodedOutputStream.ComputeUInt64Size(CommonTresorId);
			}
			if (CommonParentRelPath.Length != 0)
			{
				size += 1 + CodedOutputStream.ComputeStringSize(CommonParentRelPath);
			}
			if (_unknownFields != null)
			{
				size += _unknownFields.CalculateSize();
			}
			return size;
		}

		[DebuggerNonUserCode]
		public void MergeFrom(InitLiveLinkResultInner other)
		{
			if (other == null)
			{
				return;
			}
			// Only values that are not defaults overwrite, so a merge can never reset a field to
			// 0, "" or false. To do that, assign the property directly.
			if (other.LinkId != 0UL)
			{
				LinkId = other.LinkId;
			}
			if (other.Url.Length != 0)
			{
				Url = other.Url;
			}
			if (other.AlreadyExists)
			{
				AlreadyExists = other.AlreadyExists;
			}
			if (other.CommonTresorId != 0UL)
			{
				CommonTresorId = other.CommonTresorId;
			}
			if (other.CommonParentRelPath.Length != 0)
			{
				CommonParentRelPath = other.CommonParentRelPath;
			}
			_unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
		}

		[DebuggerNonUserCode]
		public void MergeFrom(CodedInputStream input)
		{
			uint tag;
			// ReadTag returns 0 at the end of the input, which ends the loop. If a tag appears
			// twice, the last value read wins.
			while ((tag = input.ReadTag()) != 0)
			{
				switch (tag)
				{
					default:
						// Any tag not listed below, including a known field number sent with a
						// different wire type, is kept here as it was read.
						_unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
						break;
					case 8:
						LinkId = input.ReadUInt64();
						break;
					case 18:
						Url = input.ReadString();
						break;
					case 24:
						AlreadyExists = input.ReadBool();
						break;
					case 32:
						CommonTresorId = input.ReadUInt64();
						break;
					case 42:
						CommonParentRelPath = input.ReadString();
						break;
				}
			}
		}
	}
}
