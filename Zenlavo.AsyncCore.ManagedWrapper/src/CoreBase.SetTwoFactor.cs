/*
 * Sends the user's two-factor settings: an overall enabled flag plus one flag each for SMS, voice,
 * email and TOTP. The convenience overload copies the five flags into a SetTwoFactor message and
 * passes it to the message overload. That overload checks the userspace id and sends the message
 * through SendMessageAsync under the SetTwoFactor and SetTwoFactorResult topics.
 */
namespace Zenlavo.AsyncCore.ManagedWrapper
{
    using System.Threading.Tasks;
    using Zenlavo.AsyncApi.Messages;

    public abstract partial class CoreBase
    {
        public virtual Task<SetTwoFactorResult> SetTwoFactorAsync(Zenlavo.AsyncApi.Messages.SetTwoFactor message, System.Threading.CancellationToken cancellationToken = default)
        {
            var userspaceId = UserspaceId;
            // The userspace id is read once. A missing outer or inner value, or 0, throws
            // InvalidOperationException.
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0)
            {
                throw new System.InvalidOperationException("userspaceId");
            }

            return SendMessageAsync<SetTwoFactorResult>(
                messageTopic: Topic.Types.Type.SetTwoFactor,
                resultTopic: Topic.Types.Type.SetTwoFactorResult,
                userspaceId: userspaceId.Value,
                tresorId: default,
                id: default,
                id2: default,
                queryId: null,
                message: message,
                cancellationToken: cancellationToken);
        }

        /// <summary>
        /// All five flags default to false, so any flag that is left out is sent as disabled. For
        /// example, SetTwoFactorAsync(true, totpEnabled: true) sends enabled and TOTP on, with SMS,
        /// voice and email off.
        /// </summary>
        public virtual Task<SetTwoFactorResult> SetTwoFactorAsync(bool enabled = default, bool smsEnabled = default, bool voiceEnabled = default, bool emailEnabled = default, bool totpEnabled = default, System.Threading.CancellationToken cancellationToken = default)
        {
            var message = new SetTwoFactor
            {
                Enabled = enabled,
                SmsEnabled = smsEnabled,
                VoiceEnabled = voiceEnabled,
                EmailEnabled = emailEnabled,
                TotpEnabled = totpEnabled,
            };
            return SetTwoFactorAsync(message, cancellationToken);
        }
    }
}
