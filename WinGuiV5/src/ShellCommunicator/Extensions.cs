/*
 * Extension methods that convert between the core library's encrypted-email results, the pipe
 * protocol's messages, and the two log severity types. Handlers use them to turn a core result
 * into a response they can send back. Converting a CreateEncryptedEmailResult also reads the core
 * service's cache, taken from the IoC container, to fill in the database and container ids.
 * Message and attachment types go through intermediate enums, and values that are unknown or
 * cannot be parsed end up as Normal or null.
 */
using System.Linq;
using Communication;
using Communication.Enums;
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncApi.Messages;
using static Zenlavo.AsyncApi.Messages.Log.Types;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Services;

namespace WinGuiV5.ShellCommunicator
{
    internal static class Extensions
    {
        public static CreateEncryptedEmailResponse Convert(this CreateEncryptedEmailResult result)
        {
            var coreService = SimpleIoc.Default.GetInstance<ICoreService>();

            // Finds the cached file request whose key Value equals the result's FileRequestLinkId;
            // if there is none, or its Proto is null, DatabaseId becomes an empty string rather
            // than null.
            var linkId = coreService.Cache.FileRequests.FirstOrDefault(x => x.Key.Value == result.Result.FileRequestLinkId).Value?.Proto?.DatabaseId ?? string.Empty;

            // First throws InvalidOperationException when no cached tresor has the
            // EncryptedemailTresors special type, so this conversion needs that tresor to be in
            // the cache already.
            var encryptedEmailTresorContainerId = coreService.Cache.Tresors.First(x => x.Value.Proto.SpecialTresorType == TresorState.Types.SpecialTresorType.EncryptedemailTresors).Value.Proto.ContainerId;

            return new CreateEncryptedEmailResponse()
            {
                Success = true,
                Link = result.Result.Url,
                ConversationId = result.Result.ConversationId,
                LinkPath = result.Result.LinkPath,
                DatabaseId = linkId,
                ContainerId = encryptedEmailTresorContainerId
            };
        }

        public static DecodeEncryptedEmailResponse Convert(this DecodeEncryptedEmailResultInner result)
        {
            // SentDate goes through the single-argument DateTime constructor, so the value is read
            // as ticks. The message type text is parsed and then mapped; a Normal result has no
            // EmailType and gives null.
            return new DecodeEncryptedEmailResponse()
            {
                Success = true,
                ConversationId = result.ConversationId,
                UploaderEmail = result.UploaderEmail,
                Subject = result.Subject,
                SentDate = new System.DateTime(result.SentDate),
                BodyPath = result.BodyPath,
                Attachment = result.Attachment.Select(a => a.Convert()).ToList(),
                MessageType = result.MessageType.ToMessageType().Convert()
            };
        }

        /// <summary>
        /// The decode result names the message and attachment types as text: the enum names,
        /// case-insensitive; unknown text is taken as Normal.
        /// </summary>
        internal static CreateEncryptedEmailInner.Types.MessageType ToMessageType(this string messageType)
        {
            // Because the parse ignores case, "forward" and "FORWARD" both give Forward.
            return System.Enum.TryParse(messageType, true, out CreateEncryptedEmailInner.Types.MessageType type) ? type : CreateEncryptedEmailInner.Types.MessageType.Normal;
        }

        internal static CreateEncryptedEmailInner.Types.Attachment.Types.Type ToAttachmentType(this string attachmentType)
        {
            // Text that cannot be parsed gives the enum's zero value, and the attachment mapping
            // below turns that into Normal unless the zero value is Inline.
            return System.Enum.TryParse(attachmentType, true, out CreateEncryptedEmailInner.Types.Attachment.Types.Type type) ? type : default;
        }

        /// <summary>
        /// Forward, NewConversation and Reply map by name; Normal and any other value leave the
        /// result null.
        /// </summary>
        private static EmailType? Convert(this CreateEncryptedEmailInner.Types.MessageType messageType)
        {
            EmailType? type = null;
            switch (messageType)
            {
                case CreateEncryptedEmailInner.Types.MessageType.Forward:
                    {
                        type = EmailType.Forward;
                        break;
                    }
                case CreateEncryptedEmailInner.Types.MessageType.NewConversation:
                    {
                        type = EmailType.NewConversation;
                        break;
                    }
                case CreateEncryptedEmailInner.Types.MessageType.Reply:
                    {
                        type = EmailType.Reply;
                        break;
                    }
            }

            return type;
        }


        /// <summary>
        /// This and the next converter copy only Path, DisplayName and Type; Size is carried over
        /// only when converting from the decode result.
        /// </summary>
        public static Attachment Convert(this CreateEncryptedEmailInner.Types.Attachment attachment)
        {
            return new Attachment()
            {
                Path = attachment.Path,
                DisplayName = attachment.DisplayName,
                Type = attachment.Type.Convert()
            };
        }

        public static CreateEncryptedEmailInner.Types.Attachment Convert(this Attachment attachment)
        {
            return new CreateEncryptedEmailInner.Types.Attachment()
            {
                Path = attachment.Path,
                DisplayName = attachment.DisplayName,
                Type = attachment.Type.Convert()
            };
        }

        /// <summary>
        /// Size is copied here, and the type text first goes through ToAttachmentType, so an
        /// unknown name ends up as Normal.
        /// </summary>
        public static Attachment Convert(this DecodeEncryptedEmailResultInner.Types.Attachment attachment)
        {
            return new Attachment()
            {
                Path = attachment.Path,
                DisplayName = attachment.DisplayName,
                Type = attachment.Type.ToAttachmentType().Convert(),
                Size = attachment.Size
            };
        }

        /// <summary>
        /// Normal and Inline map by name; any other value becomes Normal.
        /// </summary>
        public static CreateEncryptedEmailInner.Types.Attachment.Types.Type Convert(this Attachment.Types.Type type)
        {
            switch (type)
            {
                case Attachment.Types.Type.Normal:
                    return CreateEncryptedEmailInner.Types.Attachment.Types.Type.Normal;
                case Attachment.Types.Type.Inline:
                    return CreateEncryptedEmailInner.Types.Attachment.Types.Type.Inline;
                default:
                    return CreateEncryptedEmailInner.Types.Attachment.Types.Type.Normal;
            }
        }

        /// <summary>
        /// Mirror of the mapping above: Normal and Inline keep their names and anything else
        /// becomes Normal.
        /// </summary>
        public static Attachment.Types.Type Convert(this CreateEncryptedEmailInner.Types.Attachment.Types.Type type)
        {
            switch (type)
            {
                case CreateEncryptedEmailInner.Types.Attachment.Types.Type.Normal:
                    return Attachment.Types.Type.Normal;
                case CreateEncryptedEmailInner.Types.Attachment.Types.Type.Inline:
                    return Attachment.Types.Type.Inline;
                default:
                    return Attachment.Types.Type.Normal;
            }
        }

        /// <summary>
        /// Info, Warning, Error and Critical map by name; every other incoming severity becomes
        /// Verbose on the log side.
        /// </summary>
        public static Zenlavo.AsyncApi.Messages.Log.Types.Severity Convert(this LogRequest.Types.Severity severity)
        {
            switch (severity)
            {
                case LogRequest.Types.Severity.Info:
                    return Zenlavo.AsyncApi.Messages.Log.Types.Severity.Info;
                case LogRequest.Types.Severity.Warning:
                    return Zenlavo.AsyncApi.Messages.Log.Types.Severity.Warning;
                case LogRequest.Types.Severity.Error:
                    return Zenlavo.AsyncApi.Messages.Log.Types.Severity.Error;
                case LogRequest.Types.Severity.Critical:
                    return Zenlavo.AsyncApi.Messages.Log.Types.Severity.Critical;
                default:
                    return Zenlavo.AsyncApi.Messages.Log.Types.Severity.Verbose;
            }
        }
    }
}
