/*
 * Data contracts for shell-communicator messages about encrypted email: requests to create, decode
 * and delete encrypted emails, the matching responses, an attachment description, and log and
 * metric requests. Each request and response derives from MessageRequestBase or
 * MessageResponseBase, which stamp a TypeName and a fresh MessageId, so these classes add only
 * properties. String properties start as empty strings and collections as empty lists, while the
 * log and metric requests leave their reference-typed properties null until set.
 */
using System;
using System.Collections.Generic;

namespace WinGuiV5.ShellCommunicator
{
    /// <summary>
    /// Shared base of the three decode variants, so every decode request carries a DownloadPath.
    /// </summary>
    internal class DecodeRequest : MessageRequestBase
    {
        public string DownloadPath { get; set; } = "";
    }

    internal class DecodeEncryptedEmailReplyRequest : DecodeRequest
    {
        public string DatabaseId { get; set; } = "";
        public string SessionId { get; set; } = "";
    }

    internal class DecodeEncryptedEmailRequest : DecodeRequest
    {
        public string LinkPath { get; set; } = "";
    }

    internal class DecodeEncryptedEmailFromLinkRequest : DecodeRequest
    {
        public string Link { get; set; } = "";
    }

    /// <summary>
    /// The lists start empty, so callers can add to them without creating them first.
    /// </summary>
    internal class CreateEncryptedEmailRequest : MessageRequestBase
    {
        public string Subject { get; set; } = "";
        public string ConversationId { get; set; } = "";
        public IList<string> AllowList { get; set; } = new List<string>();
        public IList<string> BodyPath { get; set; } = new List<string>();
        public IList<Attachment> Attachment { get; set; } = new List<Attachment>();
    }

    internal class DeleteEncryptedEmailRequest : MessageRequestBase
    {
        public string RelPath { get; set; } = "";
    }

    internal class DeleteEncryptedEmailReplyRequest : DeleteEncryptedEmailRequest
    {
        public string SessionId { get; set; } = "";
        public string DatabaseId { get; set; } = "";
    }

    internal class DeleteEncryptedEmailResponse : MessageResponseBase
    {
    }

    /// <summary>
    /// The nested static Types class holding the enum is what lets the Convert overloads in
    /// Extensions write Attachment.Types.Type.Normal or Inline.
    /// </summary>
    internal class Attachment
    {
        internal static class Types
        {
            internal enum Type
            {
                Normal,
                Inline
            }
        }

        public string Path { get; set; } = "";
        public string DisplayName { get; set; } = "";
        public Types.Type Type { get; set; }
    }

    internal class CreateEncryptedEmailResponse : MessageResponseBase
    {
        public string Link { get; set; } = "";
        public string ConversationId { get; set; } = "";
        public string LinkPath { get; set; } = "";
        public string DatabaseId { get; set; } = "";
        public string ContainerId { get; set; } = "";
    }

    internal class DecodeEncryptedEmailResponse : MessageResponseBase
    {
        public string ConversationId { get; set; } = "";
        /// <summary>
        /// No initializer, so this stays DateTime.MinValue until a conversion sets it.
        /// </summary>
        public DateTime SentDate { get; set; }
        public string UploaderEmail { get; set; } = "";
        public string Subject { get; set; } = "";
        public IList<string> BodyPath { get; set; } = new List<string>();
        public IList<Attachment> Attachment { get; set; } = new List<Attachment>();
        public string DatabaseId { get; set; } = "";
    }

    internal class LogRequest : MessageRequestBase
    {
        public string Message { get; set; }
        public string File { get; set; }
        public string Member { get; set; }
        /// <summary>
        /// Defaults to 0 when not set.
        /// </summary>
        public int Line { get; set; }
        public Zenlavo.AsyncApi.Messages.Log.Types.Severity Severity { get; set; }
    }

    internal class MetricRequest : MessageRequestBase
    {
        public string Event { get; set; }
        public Dictionary<string, string> Properties { get; set; }
    }
}
