/*
 * Carries a list of results, one per member, and reads and writes it in the protobuf wire format.
 * The outer message has a single repeated field of MemberResult entries, each encoded under tag 10
 * through one shared codec. Each nested MemberResult holds two optional submessages, User and
 * Error, plus a numeric member id. On the outer message, writing, sizing, equality and merging are
 * all handed to RepeatedField, which calls each MemberResult's own methods. At both levels, tags
 * the code does not know are kept in _unknownFields, so they survive being read and written again.
 */
using System;
using System.Diagnostics;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace Zenlavo.AsyncApi.Messages
{
	public sealed class InviteDomainMembersResultInner : IMessage<InviteDomainMembersResultInner>, IEquatable<InviteDomainMembersResultInner>, IDeepCloneable<InviteDomainMembersResultInner>
	{
		private static readonly MessageParser<InviteDomainMembersResultInner> _parser = new MessageParser<InviteDomainMembersResultInner>(() => new InviteDomainMembersResultInner());
		private UnknownFieldSet _unknownFields;

		public const int ResultFieldNumber = 1;
		/// <summary>
		/// Tag 10 is field 1 with the length-delimited wire type, (1 &lt;&lt; 3) | 2. WriteTo,
		/// CalculateSize and MergeFrom all use this same codec, so they stay in agreement.
		/// </summary>
		private static readonly FieldCodec<Types.MemberResult> _repeated_result_codec = FieldCodec.ForMessage(10, Types.MemberResult.Parser);
		/// <summary>
		/// Readonly and never null. Callers change the list through Result; they cannot replace it.
		/// </summary>
		private readonly RepeatedField<Types.MemberResult> result_ = new RepeatedField<Types.MemberResult>();

		[DebuggerNonUserCode]
		public static MessageParser<InviteDomainMembersResultInner> Parser => _parser;

		[DebuggerNonUserCode]
		public static MessageDescriptor Descriptor => MessagesReflection.Descriptor.MessageTypes[364];

		[DebuggerNonUserCode]
		MessageDescriptor IMessage.Descriptor => Descriptor;

		[DebuggerNonUserCode]
		public InviteDomainMembersResultInner()
		{
		}

		[DebuggerNonUserCode]
		public InviteDomainMembersResultInner(InviteDomainMembersResultInner other) : this()
		{
			// The list is cloned, not shared, so adding to or removing from either copy later does
			// not change the other.
			result_ = other.result_.Clone();
			_unknownFields = UnknownFieldSet.Clone(other._unknownFields);
		}

		[DebuggerNonUserCode]
		public InviteDomainMembersResultInner Clone()
		{
			return new InviteDomainMembersResultInner(this);
		}

		/// <summary>
		/// Returns the live list, so changes made through it are what WriteTo writes next.
		/// </summary>
		[DebuggerNonUserCode]
		public RepeatedField<Types.MemberResult> Result => result_;

		[DebuggerNonUserCode]
		public override bool Equals(object other)
		{
			return Equals(other as InviteDomainMembersResultInner);
		}

		[DebuggerNonUserCode]
		public bool Equals(InviteDomainMembersResultInner other)
		{
			if (ReferenceEquals(other, null))
			{
				return false;
			}
			if (ReferenceEquals(other, this))
			{
				return true;
			}
			// RepeatedField compares element by element in order, so the same results in a
			// different order are not equal.
			if (!result_.Equals(other.result_)) return false;
			return Equals(_unknownFields, other._unknownFields);
		}

		[DebuggerNonUserCode]
		public override int GetHashCode()
		{
			int hash = 1;
			// Mixed in even when the list is empty. MemberResult does it differently: it skips
			// fields that are at their defaults.
			hash ^= result_.GetHashCode();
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
			// Writes one tag-10 record per entry; an empty list writes nothing.
			result_.WriteTo(output, _repeated_result_codec);
			if (_unknownFields != null)
			{
				_unknownFields.WriteTo(output);
			}
		}

		[DebuggerNonUserCode]
		public int CalculateSize()
		{
			int size = 0;
			size += result_.CalculateSize(_repeated_result_codec);
			if (_unknownFields != null)
			{
				size += _unknownFields.CalculateSize();
			}
			return size;
		}

		[DebuggerNonUserCode]
		public void MergeFrom(InviteDomainMembersResultInner other)
		{
			if (other == null)
			{
				return;
			}
			// Adds the other message's entries after the existing ones, without replacing or
			// removing duplicates. For example, merging a list of two into a list of three gives
			// five entries.
			result_.Add(other.result_);
			_unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
		}

		[DebuggerNonUserCode]
		public void MergeFrom(CodedInputStream input)
		{
			uint tag;
			while ((tag = input.ReadTag()) != 0)
			{
				switch (tag)
				{
					default:
						_unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
						break;
					case 10:
						// Each tag-10 record adds one entry, so the results keep the order in
						// which they were written.
						result_.AddEntriesFrom(input, _repeated_result_codec);
						break;
				}
			}
		}

		[DebuggerNonUserCode]
		public static class Types
		{
			/// <summary>
			/// The result for one member. User and Error are each null when absent, and nothing
			/// here makes them exclusive, so both, one or neither may be set.
			/// </summary>
			public sealed class MemberResult : IMessage<MemberResult>, IEquatable<MemberResult>, IDeepCloneable<MemberResult>
			{
				private static readonly MessageParser<MemberResult> _parser = new MessageParser<MemberResult>(() => new MemberResult());
				private UnknownFieldSet _unknownFields;

				public const int UserFieldNumber = 1;
				private User user_;
				public const int ErrorFieldNumber = 2;
				private Error error_;
				public const int MemberIdFieldNumber = 3;
				private ulong memberId_;

				/// <summary>
				/// Built from MemberId each time it is read. It is not stored and plays no part in
				/// equality or serialization.
				/// </summary>
				public Id MemberIdWrapper => new Id(MemberId);

				[DebuggerNonUserCode]
				public static MessageParser<MemberResult> Parser => _parser;

				/// <summary>
				/// Its descriptor is the first nested type of the outer message's descriptor, so
				/// this index depends on the nesting order there.
				/// </summary>
				[DebuggerNonUserCode]
				public static MessageDescriptor Descriptor => InviteDomainMembersResultInner.Descriptor.NestedTypes[0];

				[DebuggerNonUserCode]
				MessageDescriptor IMessage.Descriptor => Descriptor;

				[DebuggerNonUserCode]
				public MemberResult()
				{
				}

				[DebuggerNonUserCode]
				public MemberResult(MemberResult other) : this()
				{
					// Submessages are cloned, not shared, so editing the User or Error of a copy
					// leaves the source unchanged.
					user_ = other.user_ != null ? other.user_.Clone() : null;
					error_ = other.error_ != null ? other.error_.Clone() : null;
					memberId_ = other.memberId_;
					_unknownFields = UnknownFieldSet.Clone(other._unknownFields);
				}

				[DebuggerNonUserCode]
				public MemberResult Clone()
				{
					return new MemberResult(this);
				}

				[DebuggerNonUserCode]
				public User User
				{
					get { return user_; }
					// Accepts null, which clears the submessage so that WriteTo skips it.
					set { user_ = value; }
				}

				[DebuggerNonUserCode]
				public Error Error
				{
					get { return error_; }
					set { error_ = value; }
				}

				[DebuggerNonUserCode]
				public ulong MemberId
				{
					get { return memberId_; }
					set { memberId_ = value; }
				}

				[DebuggerNonUserCode]
				public override bool Equals(object other)
				{
					return Equals(other as MemberResult);
				}

				[DebuggerNonUserCode]
				public bool Equals(MemberResult other)
				{
					if (ReferenceEquals(other, null))
					{
						return false;
					}
					if (ReferenceEquals(other, this))
					{
						return true;
					}
					if (!Equals(User, other.User)) return false;
					if (!Equals(Error, other.Error)) return false;
					if (MemberId != other.MemberId) return false;
					return Equals(_unknownFields, other._unknownFields);
				}

				[DebuggerNonUserCode]
				public override int GetHashCode()
				{
					int hash = 1;
					// A submessage adds to the hash only when present, so a null User and an empty
					// User give different hashes.
					if (user_ != null) hash ^= User.GetHashCode();
					if (error_ != null) hash ^= Error.GetHashCode();
					if (MemberId != 0UL) hash ^= MemberId.GetHashCode();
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
					if (user_ != null)
					{
						output.WriteRawTag(10);
						output.WriteMessage(User);
					}
					if (error_ != null)
					{
						output.WriteRawTag(18);
						output.WriteMessage(Error);
					}
					if (MemberId != 0UL)
					{
						output.WriteRawTag(24);
						output.WriteUInt64(MemberId);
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
					if (user_ != null)
					{
						// ComputeMessageSize includes the length prefix, so a present submessage
						// costs one tag byte, its length varint and its body.
						size += 1 + CodedOutputStream.ComputeMessageSize(User);
					}
					if (error_ != null)
					{
						size += 1 + CodedOutputStream.ComputeMessageSize(Error);
					}
					if (MemberId != 0UL)
					{
						size += 1 + CodedOutputStream.ComputeUInt64Size(MemberId);
					}
					if (_unknownFields != null)
					{
						size += _unknownFields.CalculateSize();
					}
					return size;
				}

				[DebuggerNonUserCode]
				public void MergeFrom(MemberResult other)
				{
					if (other == null)
					{
						return;
					}
					// A present User is merged into the existing one field by field, not swapped
					// in. If this side has no User yet, an empty one is created first.
					if (other.user_ != null)
					{
						if (user_ == null)
						{
							User = new User();
						}
						User.MergeFrom(other.User);
					}
					if (other.error_ != null)
					{
						if (error_ == null)
						{
							Error = new Error();
						}
						Error.MergeFrom(other.Error);
					}
					// A MemberId of 0 counts as unset and never overwrites the current value.
					if (other.MemberId != 0UL)
					{
						MemberId = other.MemberId;
					}
					_unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
				}

				[DebuggerNonUserCode]
				public void MergeFrom(CodedInputStream input)
				{
					uint tag;
					while ((tag = input.ReadTag()) != 0)
					{
						switch (tag)
						{
							default:
								_unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
								break;
							case 10:
								// If tag 10 comes more than once, each later copy is merged into
								// the same User rather than replacing it, the same as
								// MergeFrom(MemberResult) does.
								if (user_ == null)
								{
									User = new User();
								}
								input.ReadMessage(User);
								break;
							case 18:
								if (error_ == null)
								{
									Error = new Error();
								}
								input.ReadMessage(Error);
								break;
							case 24:
								MemberId = input.ReadUInt64();
								break;
						}
					}
				}
			}
		}
	}
}
