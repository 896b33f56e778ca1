/*
 * Holds a message with three optional sub-messages (a RelPath query, an Error and a Url result)
 * and gives it protobuf binary encoding, decoding, merging, deep cloning and value equality. Each
 * sub-message counts as present only when its field is non-null, and every serialization, size,
 * merge and equality method checks that same null test. Fields the parser does not recognise are
 * kept in _unknownFields, so they are written back out and take part in equality and hashing.
 */
namespace Zenlavo.AsyncApi.Messages {
    public sealed class CreateZenlavoPathResult : Google.Protobuf.IMessage<CreateZenlavoPathResult>, Google.Protobuf.IMessage, System.IEquatable<CreateZenlavoPathResult>, Google.Protobuf.IDeepCloneable<CreateZenlavoPathResult>  {
        /// <summary>
        /// Stays null until an unrecognised tag is read or merged in; the UnknownFieldSet helpers
        /// accept a null set.
        /// </summary>
        private Google.Protobuf.UnknownFieldSet _unknownFields;
        public const int QueryFieldNumber = 1;
        private Zenlavo.AsyncApi.Messages.RelPath query_;
        public const int ErrorFieldNumber = 2;
        private Zenlavo.AsyncApi.Messages.Error error_;
        public const int ResultFieldNumber = 3;
        private Zenlavo.AsyncApi.Messages.Url result_;
        private static readonly Google.Protobuf.MessageParser<CreateZenlavoPathResult> _parser = new Google.Protobuf.MessageParser<CreateZenlavoPathResult>(() => new CreateZenlavoPathResult());
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static Google.Protobuf.MessageParser<CreateZenlavoPathResult> Parser { get { return _parser; } }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
          get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[398]; }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor {
          get { return Descriptor; }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public CreateZenlavoPathResult() {
        }
        /// <summary>
        /// Makes a deep copy: each present sub-message is cloned, and absent ones stay null. Later
        /// edits to the copy therefore never reach the source.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public CreateZenlavoPathResult(CreateZenlavoPathResult other) : this() {
          query_ = other.query_ != null ? other.query_.Clone() : null;
          error_ = other.error_ != null ? other.error_.Clone() : null;
          result_ = other.result_ != null ? other.result_.Clone() : null;
          _unknownFields = Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public CreateZenlavoPathResult Clone() {
          return new CreateZenlavoPathResult(this);
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::Zenlavo.AsyncApi.Messages.RelPath Query {
          get { return query_; }
          // Stores the reference as given, without copying, so the caller and this message share
          // the instance. Assigning null clears the field, and it is then left out of
          // serialization.
          set {
            query_ = value;
          }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::Zenlavo.AsyncApi.Messages.Error Error {
          get { return error_; }
          set {
            error_ = value;
          }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::Zenlavo.AsyncApi.Messages.Url Result {
          get { return result_; }
          set {
            result_ = value;
          }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
          return Equals(other as CreateZenlavoPathResult);
        }

        /// <summary>
        /// Compares field by field through object.Equals, so two nulls match. A null field and an
        /// empty but present sub-message do not match, because presence is part of the value.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(CreateZenlavoPathResult other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          if (!object.Equals(Query, other.Query)) return false;
          if (!object.Equals(Error, other.Error)) return false;
          if (!object.Equals(Result, other.Result)) return false;
          return Equals(_unknownFields, other._unknownFields);
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
          // Folds each present field's hash in with XOR, starting from 1. Equal messages have the
          // same fields present with equal values, so they always produce equal hashes.
          int hash = 1;
          if (query_ != null) hash ^= Query.GetHashCode();
          if (error_ != null) hash ^= Error.GetHashCode();
          if (result_ != null) hash ^= Result.GetHashCode();
          if (_unknownFields != null) {
            hash ^= _unknownFields.GetHashCode();
          }
          return hash;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
          return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
        }

        /// <summary>
        /// Writes each present field as a tag followed by a length-prefixed sub-message. Tag 10 is
        /// field 1 with wire type 2 ((1 &lt;&lt; 3) | 2), and 18 and 26 are fields 2 and 3 encoded
        /// the same way. Unknown fields are written last.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(Google.Protobuf.CodedOutputStream output) {
          if (query_ != null) {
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
          if (_unknownFields != null) {
            _unknownFields.WriteTo(output);
          }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
          // Must stay in step with WriteTo. Each present field adds 1 byte, because field numbers
          // below 16 fit a one-byte tag, plus ComputeMessageSize, which counts the length prefix
          // and the body.
          int size = 0;
          if (query_ != null) {
            size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(Query);
          }
          if (error_ != null) {
            size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(Error);
          }
          if (result_ != null) {
            size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(Result);
          }
          if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
          }
          return size;
        }

        /// <summary>
        /// Merges instead of replacing: a sub-message present in other is merged into this one's,
        /// and an empty instance is created first if needed. Fields absent in other are left
        /// untouched, and a null other does nothing.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(CreateZenlavoPathResult other) {
          if (other == null) {
            return;
          }
          if (other.query_ != null) {
            if (query_ == null) {
              query_ = new global::Zenlavo.AsyncApi.Messages.RelPath();
            }
            Query.MergeFrom(other.Query);
          }
          if (other.error_ != null) {
            if (error_ == null) {
              error_ = new global::Zenlavo.AsyncApi.Messages.Error();
            }
            Error.MergeFrom(other.Error);
          }
          if (other.result_ != null) {
            if (result_ == null) {
              result_ = new global::Zenlavo.AsyncApi.Messages.Url();
            }
            Result.MergeFrom(other.Result);
          }
          _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(Google.Protobuf.CodedInputStream input) {
          uint tag;
          // ReadTag returns 0 at the end of the input, which ends the loop.
          while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
              default:
                // Any tag not matched below, including known field numbers with an unexpected wire
                // type, is stored rather than dropped.
                _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                break;
              // If the field appears more than once in the stream, each later occurrence is merged
              // into the instance already held rather than replacing it.
              case 10: {
                if (query_ == null) {
                  query_ = new global::Zenlavo.AsyncApi.Messages.RelPath();
                }
                input.ReadMessage(Query);
                break;
              }
              case 18: {
                if (error_ == null) {
                  error_ = new global::Zenlavo.AsyncApi.Messages.Error();
                }
                input.ReadMessage(Error);
                break;
              }
              case 26: {
                if (result_ == null) {
                  result_ = new global::Zenlavo.AsyncApi.Messages.Url();
                }
                input.ReadMessage(Result);
                break;
              }
            }
          }
        }

    }
}
