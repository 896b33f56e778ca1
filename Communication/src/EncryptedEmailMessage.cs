/*
 * Message shapes for the encrypted-email exchanges: creating a message, decoding it by database
 * and session ids or by link, deleting, revoking and checking whether it is revoked, plus log and
 * metric requests. Each class derives from MessageRequestBase or MessageResponseBase, so it
 * records its own class name in TypeName and Serialize writes it whole to JSON. Most string and
 * list properties start empty rather than null, so a fresh message serializes without nulls in
 * those fields.
 */
using System;
using System.Collections.Generic;
using Communication.Enums;

namespace Communication
{
    /// <summary>
    /// Every decode variant inherits DownloadPath from here, so a handler can read it after
    /// matching any of them as DecodeRequest.
    /// </summary>
    public class DecodeRequest : MessageRequestBase
    {
        public string DownloadPath { get; set; } = "";
    }

    /// <summary>
    /// The reply and link decode requests are siblings, not subclasses of one another, so each
    /// type name dispatches to its own handler.
    /// </summary>
    public class DecodeEncryptedEmailReplyRequest : DecodeRequest
    {
        public string DatabaseId { get; set; } = "";
        public string SessionId { get; set; } = "";
    }

    /// <summary>
    /// This class has the same id fields as the reply request but is a class of its own, so its
    /// TypeName and Type entry differ and a handler can tell the variants apart by type alone.
    /// </summary>
    public class DecodeEncryptedEmailReplyWithoutAttachmentsRequest : DecodeRequest
    {
        public string DatabaseId { get; set; } = "";
        public string SessionId { get; set; } = "";
    }

    public class DecodeEncryptedEmailReplyAttachmentsRequest : DecodeRequest
    {
        public string DatabaseId { get; set; } = "";
        public string SessionId { get; set; } = "";
        /// <summary>
        /// Holds any number of attachments despite the singular name, and starts as an empty list.
        /// </summary>
        public IList<Attachment> Attachment { get; set; } = new List<Attachment>();
    }

    public class DecodeEncryptedEmailRequest : DecodeRequest
    {
        public string LinkPath { get; set; } = "";
    }

    public class DecodeEncryptedEmailFromLinkRequest : DecodeRequest
    {
        public string Link { get; set; } = "";
    }

    public class DecodeEncryptedEmailFromLinkWithoutAttachmentsRequest : DecodeRequest
    {
        public string Link { get; set; } = "";
    }

    public class DecodeEncryptedEmailFromLinkAttachmentsRequest : DecodeRequest
    {
        public string Link { get; set; } = "";
        public IList<Attachment> Attachment { get; set; } = new List<Attachment>();
    }

    public class CreateEncryptedEmailRequest : MessageRequestBase
    {
        public string Subject { get; set; } = "";
        public string ConversationId { get; set; } = "";
        /// <summary>
        /// With no initializer, an unset MessageType is the enum's zero value.
        /// </summary>
        public EmailType MessageType { get; set; }
        public IList<string> AllowList { get; set; } = new List<string>();
        public IList<string> BodyPath { get; set; } = new List<string>();
        public IList<Attachment> Attachment { get; set; } = new List<Attachment>();
    }

    public class DeleteEncryptedEmailRequest : MessageRequestBase
    {
        public string RelPath { get; set; } = "";
    }

    /// <summary>
    /// Deriving from DeleteEncryptedEmailRequest gives this class RelPath too and makes it match
    /// the base type as well. A type switch must therefore test this class before its base, or the
    /// base case catches it.
    /// </summary>
    public class DeleteEncryptedEmailReplyRequest : DeleteEncryptedEmailRequest
    {
        public string SessionId { get; set; } = "";
        public string DatabaseId { get; set; } = "";
    }

    public class DeleteEncryptedEmailResponse : MessageResponseBase
    {
    }

    public class RevokeEncryptedEmailRequest : MessageRequestBase
    {
        public string RelPath { get; set; } = "";
    }

    public class RevokeEncryptedEmailResponse : MessageResponseBase
    {
    }

    public class CheckEncryptedEmailFromLinkRequest : MessageRequestBase
    {
        public string Link { get; set; } = "";
    }

    public class CheckEncryptedEmailFromLinkResponse : MessageResponseBase
    {
        public bool IsRevoked { get; set; }
    }

    public class GetEncryptedEmailFromLinkPathInfoRequest : MessageRequestBase
    {
        public string LinkPath { get; set; } = "";
    }

    public class GetEncryptedEmailFromLinkPathInfoResponse : MessageResponseBase
    {
        public bool IsRevoked { get; set; }
    }

    /// <summary>
    /// Client-side attachment; its type maps one to one to the protobuf attachment type. Size is
    /// set only for decoded attachments, Icon is a base64 PNG.
    /// </summary>
    public class Attachment
    {
        public static class Types
        {
            public enum Type
            {
                Normal,
                Inline
            }
        }

        public string Path { get; set; } = "";
        public string DisplayName { get; set; } = "";
        public Types.Type Type { get; set; }
        public ulong Size { get; set; }
        /// <summary>
        /// Unlike the other strings, Icon has no initializer and is null until set.
        /// </summary>
        public string Icon { get; set; }
    }

    public class CreateEncryptedEmailResponse : MessageResponseBase
    {
        public string Link { get; set; } = "";
        public string ConversationId { get; set; } = "";
        public string LinkPath { get; set; } = "";
        public string DatabaseId { get; set; } = "";
        public string ContainerId { get; set; } = "";
    }

    public class DecodeEncryptedEmailResponse : MessageResponseBase
    {
        public string ConversationId { get; set; } = "";
        /// <summary>
        /// A response that never sets SentDate leaves it at DateTime.MinValue.
        /// </summary>
        public DateTime SentDate { get; set; }
        public string UploaderEmail { get; set; } = "";
        public string Subject { get; set; } = "";
        /// <summary>
        /// Nullable here, unlike in CreateEncryptedEmailRequest, so a decode can report no type at
        /// all.
        /// </summary>
        public EmailType? MessageType { get; set; }
        public IList<string> BodyPath { get; set; } = new List<string>();
        public IList<Attachment> Attachment { get; set; } = new List<Attachment>();
        public string DatabaseId { get; set; } = "";
        /// <summary>
        /// Defaults to the enum's zero value when the responder sets none; IsEncryptedEmailRevoked
        /// likewise starts false.
        /// </summary>
        public DecodeEncryptedEmailError ErrorCode { get; set; }
        public bool IsEncryptedEmailRevoked { get; set; }
    }

    /// <summary>
    /// A log line from the add-in, written under the add-in's own file, member and line. Severity
    /// numbers match the engine's Log severity.
    /// </summary>
    public class LogRequest : MessageRequestBase
    {
        public static class Types
        {
            /// <summary>
            /// No member is 0, so a LogRequest whose Severity is never set carries 0, which matches
            /// none of the names.
            /// </summary>
            public enum Severity
            {
                Info = 1,
                Warning = 2,
                Error = 3,
                Critical = 4
            }
        }

        /// <summary>
        /// These strings have no initializers and stay null unless the sender fills them.
        /// </summary>
        public string Message { get; set; }
        public string File { get; set; }
        public string Member { get; set; }
        public int Line { get; set; }
        public Types.Severity Severity { get; set; }
    }

    public class MetricRequest : MessageRequestBase
    {
        public string Event { get; set; }
        /// <summary>
        /// Properties starts null, so a reader must check it before enumerating.
        /// </summary>
        public Dictionary<string, string> Properties { get; set; }
    }
}
