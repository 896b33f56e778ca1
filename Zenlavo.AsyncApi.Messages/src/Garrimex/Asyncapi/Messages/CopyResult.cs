/*
 * Wraps three optional nested messages: a `Copy` in field 1, an `Error` in field 2 and a `GroupId`
 * in field 3, each null when absent. Every method checks the backing field for null first, so
 * absent parts are not cloned, hashed, written or merged. Object merging and stream parsing both
 * recurse into the nested messages and create an empty one when none exists yet, so incoming data
 * combines with what is present rather than replacing it.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace Garrimex.Asyncapi.Messages {
	public sealed class CopyResult : pb::IMessage<CopyResult>, pb::IMessage, pb::IDeepCloneable<CopyResult>, global::System.IEquatable<CopyResult> {
		public const int QueryFieldNumber = 1;
		public const int ErrorFieldNumber = 2;
		public const int ResultFieldNumber = 3;
		/// <summary>
		/// Null means absent. Nothing ties the three fields together, so any combination, from none
		/// to all three, can be set.
		/// </summary>
		private Copy query_;
		private Error error_;
		private GroupId result_;

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public static pb::MessageParser<CopyResult> Parser { get { return _parser; } }

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public static pbr::MessageDescriptor Descriptor {
			get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[187]; }
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		pbr::MessageDescriptor pb::IMessage.Descriptor {
			get { return Descriptor; }
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public CopyResult() {
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public CopyResult(CopyResult other) : this() {
			// Each present part is cloned through its own `Clone`, so the new result shares no
			// nested objects with `other`.
			Query = other.query_ != null ? other.Query.Clone() : null;
			Error = other.error_ != null ? other.Error.Clone() : null;
			Result = other.result_ != null ? other.Result.Clone() : null;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public CopyResult Clone() {
			return new CopyResult(this);
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public Copy Query {
			get { return query_; }
			set {
				// The setter accepts null to clear the field and stores the reference as given, so
				// later changes to the passed object show through this property.
				query_ = value;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public Error Error {
			get { return error_; }
			set {
				error_ = value;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public GroupId Result {
			get { return result_; }
			set {
				result_ = value;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public override bool Equals(object other) {
			return Equals(other as CopyResult);
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public bool Equals(CopyResult other) {
			if (ReferenceEquals(other, null)) {
				return false;
			}
			if (ReferenceEquals(other, this)) {
				return true;
			}
			// `object.Equals` treats two nulls as equal and a single null as unequal; otherwise it
			// defers to the nested type's `Equals`.
			if (!object.Equals(Query, other.Query)) return false;
			if (!object.Equals(Error, other.Error)) return false;
			if (!object.Equals(Result, other.Result)) return false;
			return true;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public override int GetHashCode() {
			int hash = 1;
			// Absent parts are skipped, so a result with no parts set hashes to 1.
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
				// Tags 10, 18 and 26 mark fields 1 to 3 as length-delimited, and `WriteMessage`
				// puts the nested message's byte length before its bytes.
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
				// The cost is one tag byte plus a length prefix plus the nested bytes. For
				// example, a 3-byte nested `Copy` adds 1 + 1 + 3 = 5.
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
		public void MergeFrom(CopyResult other) {
			if (other == null) {
				return;
			}
			if (other.query_ != null) {
				// An empty target is created first, so a null field takes in all of `other`'s
				// part, while a present one keeps any values that `other`'s part leaves at
				// default.
				if (query_ == null) {
					query_ = new Copy();
				}
				Query.MergeFrom(other.Query);
			}
			if (other.error_ != null) {
				if (error_ == null) {
					error_ = new Error();
				}
				Error.MergeFrom(other.Error);
			}
			if (other.result_ != null) {
				if (result_ == null) {
					result_ = new GroupId();
				}
				Result.MergeFrom(other.Result);
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public void MergeFrom(pb::CodedInputStream input) {
			uint tag;
			while ((tag = input.ReadTag()) != 0) {
				switch (tag) {
					default: {
						// Unknown fields are skipped and lost.
						input.SkipLastField();
						break;
					}
					case 10: {
						// A repeated field-1 record merges into the existing `Copy` instead of
						// replacing it. Two records carrying 1 and 2 items yield one `Copy` with 3
						// items.
						if (query_ == null) {
							query_ = new Copy();
						}
						input.ReadMessage(query_);
						break;
					}
					case 18: {
						if (error_ == null) {
							error_ = new Error();
						}
						input.ReadMessage(error_);
						break;
					}
					case 26: {
						if (result_ == null) {
							result_ = new GroupId();
						}
						input.ReadMessage(result_);
						break;
					}
				}
			}
		}

		private static readonly pb::MessageParser<CopyResult> _parser = new pb::MessageParser<CopyResult>(() => new CopyResult());
	}

}
