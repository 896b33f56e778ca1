/*
 * Converts the async API's encrypted-email result messages into shell-communicator responses, and
 * maps attachments and their Normal/Inline type in both directions. The create conversion also
 * reads the core service cache, resolved from the SimpleIoc container, so that service must be
 * registered and its cache filled before it runs. The other conversions only copy fields.
 * Attachment conversions call the enum conversions, and the decode conversion runs the attachment
 * conversion on each element.
 */
using System.Linq;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Services;

namespace WinGuiV5.ShellCommunicator
{
    internal static class Extensions
    {
        /// <summary>
        /// DatabaseId comes from the first cached file request whose key value equals the result's
        /// FileRequestLinkId, and is an empty string if there is no such entry or it has no Proto.
        /// ContainerId comes from the first cached tresor of the encrypted-email special type, and
        /// First throws InvalidOperationException if the cache holds none.
        /// </summary>
        public static CreateEncryptedEmailResponse Convert(this Zenlavo.AsyncApi.Messages.CreateEncryptedEmailResult result)
        {
            var coreService = SimpleIoc.Default.GetInstance<ICoreService>();

            var databaseId = coreService.Cache.FileRequests.FirstOrDefault(x => x.Key.Value == result.Result.FileRequestLinkId).Value?.Proto?.DatabaseId ?? string.Empty;

            var containerId = coreService.Cache.Tresors.First(x => x.Value.Proto.SpecialTresorType == Zenlavo.AsyncApi.Messages.TresorState.Types.SpecialTresorType.Encryptedemail).Value.Proto.ContainerId;

            return new CreateEncryptedEmailResponse
            {
                Success = true,
                Link = result.Result.Url,
                ConversationId = result.Result.ConversationId,
                LinkPath = result.Result.LinkPath,
                DatabaseId = databaseId,
                ContainerId = containerId
            };
        }

        /// <summary>
        /// SentDate goes to the single-argument DateTime constructor, so it is read as ticks with
        /// DateTimeKind.Unspecified. Attachments are converted one by one into a new list.
        /// </summary>
        public static DecodeEncryptedEmailResponse Convert(this Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailResultInner result)
        {
            return new DecodeEncryptedEmailResponse
            {
                Success = true,
                ConversationId = result.ConversationId,
                UploaderEmail = result.UploaderEmail,
                Subject = result.Subject,
                SentDate = new System.DateTime(result.SentDate),
                BodyPath = result.BodyPath,
                Attachment = result.Attachment.Select(a => a.Convert()).ToList()
            };
        }

        public static Attachment Convert(this Zenlavo.AsyncApi.Messages.CreateEncryptedEmail.Types.Attachment attachment)
        {
            return new Attachment
            {
                Path = attachment.Path,
                DisplayName = attachment.DisplayName,
                Type = attachment.Type.Convert()
            };
        }

        public static Zenlavo.AsyncApi.Messages.CreateEncryptedEmail.Types.Attachment Convert(this Attachment attachment)
        {
            return new Zenlavo.AsyncApi.Messages.CreateEncryptedEmail.Types.Attachment
            {
                Path = attachment.Path,
                DisplayName = attachment.DisplayName,
                Type = attachment.Type.Convert()
            };
        }

        public static Attachment Convert(this Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailResultInner.Types.Attachment attachment)
        {
            return new Attachment
            {
                Path = attachment.Path,
                DisplayName = attachment.DisplayName,
                Type = attachment.Type.Convert()
            };
        }

        /// <summary>
        /// A value that is neither Normal nor Inline, such as a cast integer, falls back to Normal
        /// instead of throwing.
        /// </summary>
        public static Zenlavo.AsyncApi.Messages.CreateEncryptedEmail.Types.Attachment.Types.Type Convert(this Attachment.Types.Type type)
        {
            switch (type)
            {
                case Attachment.Types.Type.Normal:
                    return Zenlavo.AsyncApi.Messages.CreateEncryptedEmail.Types.Attachment.Types.Type.Normal;
                case Attachment.Types.Type.Inline:
                    return Zenlavo.AsyncApi.Messages.CreateEncryptedEmail.Types.Attachment.Types.Type.Inline;
                default:
                    return Zenlavo.AsyncApi.Messages.CreateEncryptedEmail.Types.Attachment.Types.Type.Normal;
            }
        }

        /// <summary>
        /// Same fallback in this direction: any unnamed value becomes Normal.
        /// </summary>
        public static Attachment.Types.Type Convert(this Zenlavo.AsyncApi.Messages.CreateEncryptedEmail.Types.Attachment.Types.Type type)
        {
            switch (type)
            {
                case Zenlavo.AsyncApi.Messages.CreateEncryptedEmail.Types.Attachment.Types.Type.Normal:
                    return Attachment.Types.Type.Normal;
                case Zenlavo.AsyncApi.Messages.CreateEncryptedEmail.Types.Attachment.Types.Type.Inline:
                    return Attachment.Types.Type.Inline;
                default:
                    return Attachment.Types.Type.Normal;
            }
        }
    }
}
