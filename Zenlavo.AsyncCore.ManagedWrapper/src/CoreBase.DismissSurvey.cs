using System;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;
using System.Threading;
using Google.Protobuf.Collections;
using MESSAGE_TYPE = Zenlavo.AsyncApi.Messages;

namespace Zenlavo.AsyncCore.ManagedWrapper
{
    public partial class CoreBase
    {
        #region DismissSurvey

        /// <summary>
        /// Make a backend dismiss for the current user of the given survey variant so back-end doesn't offer this to the user and doesn't count.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="cancellationToken">A cancellation token object, to cancel the async task before finishing.</param>
        /// <returns>A task object, to await the result.</returns>
        /// <exception cref="AsyncApi.Messages.ApiException">The request failed with an error code.</exception>
        /// <exception cref="System.InvalidOperationException">Throws if the core was not created by a userspace login.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">Throws if some parameters are out or range.</exception>
        /// <exception cref="System.Threading.Tasks.TaskCanceledException">The task was cancelled.</exception>
        public virtual Task<MESSAGE_TYPE.DismissSurveyResult> DismissSurveyAsync(MESSAGE_TYPE.Survey message, CancellationToken cancellationToken = default(CancellationToken))
        {
            // A dismissal is stored per user, so a userspace login is required.
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0)
                throw new InvalidOperationException("userspaceId");
            // No ids other than the userspace are sent. The survey variant is carried in the
            // message.
            return SendMessageAsync<MESSAGE_TYPE.DismissSurveyResult>(MESSAGE_TYPE.Topic.Types.Type.DismissSurvey, MESSAGE_TYPE.Topic.Types.Type.DismissSurveyResult, UserspaceId.Value, default(TresorId), default(Id), default(Id2), null, message, cancellationToken, nameof(DismissSurveyAsync));
        }

        /// <summary>
        /// Make a backend dismiss for the current user of the given survey variant so back-end doesn't offer this to the user and doesn't count.
        /// </summary>
        /// <param name="variant">The survey variant for which the user doesn't wanna participate.</param>
        /// <param name="cancellationToken">A cancellation token object, to cancel the async task before finishing.</param>
        /// <returns>A task object, to await the result.</returns>
        /// <exception cref="AsyncApi.Messages.ApiException">The request failed with an error code.</exception>
        /// <exception cref="System.InvalidOperationException">Throws if the core was not created by a userspace login.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">Throws if some parameters are out or range.</exception>
        /// <exception cref="System.Threading.Tasks.TaskCanceledException">The task was cancelled.</exception>
        public virtual Task<MESSAGE_TYPE.DismissSurveyResult> DismissSurveyAsync(string variant = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // A null variant becomes a protobuf-safe string. The variant is not checked for being
            // empty.
            var message = new MESSAGE_TYPE.Survey
            {
                Variant = variant.ToProtobufString()
            };
            // Delegates to the message overload.
            return DismissSurveyAsync(message, cancellationToken);
        }

        #endregion
    }
}
