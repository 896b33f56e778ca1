/*
 * Wraps server operations as typed asynchronous requests on the shared CoreBase partial class.
 * Each operation comes as a pair: one overload takes a ready Protobuf message, checks that a
 * non-zero UserspaceId is set (and, for Tresor-scoped calls, a non-zero id), then hands a request
 * topic, the expected reply topic, routing ids and the message to SendMessageAsync. The other
 * overload builds that message from plain parameters and delegates to the first. UserspaceId is
 * state that all of the senders read, so it must be set before any call. The checks throw
 * synchronously, before a Task exists, because none of the methods is marked async.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf;
using Zenlavo.AsyncApi.Messages;
#region Methods
namespace Zenlavo.AsyncCore.ManagedWrapper
{
    public abstract partial class CoreBase
    {
        ///<summary> Request to change the password </summary>
        public virtual Task<ChangePasswordResult> ChangePasswordAsync(
            string password = default,
            bool increasedStretching = default,
            CancellationToken cancellationToken = default)
        {
            // Builds the Password message from plain arguments. Generated Google.Protobuf string
            // setters throw ArgumentNullException on null, and password defaults to null, so the
            // string goes through ToProtobufString before it reaches the field.
            var message = new Password
            {
                Password_ = (password).ToProtobufString(),
                IncreasedStretching = increasedStretching
            };
            // Delegates to the overload taking a Password message, so the send happens there; both
            // are virtual, so overriding that overload also changes this path.
            return ChangePasswordAsync(message, cancellationToken);
        }

        ///<summary> Changes the test user subscription </summary>

        public virtual Task<ChangeTestUserSubscriptionResult> ChangeTestUserSubscriptionAsync(ChangeTestUserSubscription message,
            CancellationToken cancellationToken = default)
        {
            // UserspaceId must pass three tests: the outer value is present, the inner one has a
            // value, and that value is non-zero. For example, an unset UserspaceId or an inner
            // value of 0 both fail, while 42 passes.
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0)
            {
                // The exception is InvalidOperationException rather than an argument exception,
                // because the missing id is object state and not something the caller passed in.
                throw new InvalidOperationException("userspaceId");
            }

            // SendMessageAsync takes the request and reply topics, the userspace, then TresorId,
            // Id, Id2 and QueryId routing slots. This call is userspace-wide, so every slot is
            // default and only the message carries data.
            return SendMessageAsync<ChangeTestUserSubscriptionResult>(Topic.Types.Type.ChangeTestUserSubscription, Topic.Types.Type.ChangeTestUserSubscriptionResult, UserspaceId.Value, default(TresorId), default(Id), default(Id2), default(QueryId?), message, cancellationToken);
        }

        ///<summary> Changes the test user subscription </summary>

        public virtual Task<ChangeTestUserSubscriptionResult> ChangeTestUserSubscriptionAsync(UserspaceState.Types.SubscriptionType subscriptionType = default,
            uint seatCount = default,
            ChangeTestUserSubscription.Types.CustomLimits customLimits = default,
            ChangeTestUserSubscription.Types.CustomSubscriptionQuota customSubscriptionQuota = default,
            bool createDomain = default,
            CancellationToken cancellationToken = default)
        {
            // CustomLimits and CustomSubscriptionQuota are message-typed and default to null.
            // SubscriptionType defaults to its enum's zero member and seatCount to 0, so callers
            // that omit them send those zero values.
            var message = new ChangeTestUserSubscription
            {
                SubscriptionType = subscriptionType,
                SeatCount = seatCount,
                CustomLimits = customLimits,
                CustomSubscriptionQuota = customSubscriptionQuota,
                CreateDomain = createDomain,
            };
            // The UserspaceId check runs only in the delegated overload, after this message has
            // been built.
            return ChangeTestUserSubscriptionAsync(message, cancellationToken);
        }

        ///<summary> Changes tresor member permission </summary>
        public virtual Task<ChangeTresorMemberPermissionResult> ChangeTresorMemberPermissionAsync(
            Id id,
            ChangeTresorMemberPermission message,
            TresorId tresorId = default,
            CancellationToken cancellationToken = default)
        {
            // UserspaceId is checked before id, so with both unset the caller sees
            // InvalidOperationException, not ArgumentOutOfRangeException.
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0)
            {
                throw new InvalidOperationException("userspaceId");
            }
            // The member id is mandatory: a default Id has no value and fails, as does an explicit
            // 0. tresorId is not checked in this method, so a default TresorId is passed through
            // as is.
            if (!id.HasValue || id.Value == 0)
            {
                throw new ArgumentOutOfRangeException(nameof(id));
            }

            // Unlike the userspace-wide calls, this fills both the TresorId and the Id routing
            // slots, leaving Id2 and QueryId empty; the permission travels in the message.
            return SendMessageAsync<ChangeTresorMemberPermissionResult>(Topic.Types.Type.ChangeTresorMemberPermission, Topic.Types.Type.ChangeTresorMemberPermissionResult, UserspaceId.Value, tresorId, id, default(Id2), default(QueryId?), message, cancellationToken);
        }

        ///<summary> Changes tresor member permission </summary>
        public virtual Task<ChangeTresorMemberPermissionResult> ChangeTresorMemberPermissionAsync(Id id,
            TresorId tresorId = default,
            TresorMemberState.Types.Permission permission = default,
            CancellationToken cancellationToken = default)
        {
            // Permission falls back to its enum's zero member when the caller omits it, and that
            // value is sent unchanged.
            var message = new ChangeTresorMemberPermission
            {
                Permission = permission
            };
            // Argument order differs between the two overloads: here tresorId comes before
            // permission, while the message overload takes the message before tresorId.
            return ChangeTresorMemberPermissionAsync(id, message, tresorId, cancellationToken);
        }

        ///<summary> Check user subscription policies </summary>

        public virtual Task CheckPoliciesAsync(CancellationToken cancellationToken = default)
        {
            // The check runs even though no payload is sent, since the userspace id is the only
            // value that addresses this request.
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0)
            {
                throw new InvalidOperationException("userspaceId");
            }

            // The reply type is EmptyResult and the message argument is default. The
            // Task<EmptyResult> is returned as a plain Task, so callers learn of completion or
            // failure but get no value.
            return SendMessageAsync<EmptyResult>(Topic.Types.Type.CheckPolicies, Topic.Types.Type.PoliciesChecked, UserspaceId.Value, default(TresorId), default(Id), default(Id2), default(QueryId?), default, cancellationToken);
        }

        ///<summary> Sets UnseenRecentsCount to 0 in the local state and sends it to the server </summary>

        public virtual Task ClearUnseenRecentsCountAsync(CancellationToken cancellationToken = default)
        {
            // Same precondition as the other userspace calls: without a set, non-zero UserspaceId,
            // no request is sent.
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0)
            {
                throw new InvalidOperationException("userspaceId");
            }

            // Like CheckPoliciesAsync, this pairs a request topic with a differently named reply
            // topic and sends a default message; only completion is reported back.
            return SendMessageAsync<EmptyResult>(Topic.Types.Type.ClearUnseenRecentsCount, Topic.Types.Type.UnseenRecentsCountCleared, UserspaceId.Value, default(TresorId), default(Id), default(Id2), default(QueryId?), default, cancellationToken);
        }

        ///<summary> Marks a gamification step as completed </summary>

        public virtual Task<CompleteGamificationStepResult> CompleteGamificationStepAsync(CompleteGamificationStep message,
            CancellationToken cancellationToken = default)
        {
            // Gamification requests are addressed by the userspace alone, so only UserspaceId is
            // validated.
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0)
            {
                throw new InvalidOperationException("userspaceId");
            }

            // The reply is awaited under the CompleteGamificationStepResult topic and typed as
            // that result.
            return SendMessageAsync<CompleteGamificationStepResult>(Topic.Types.Type.CompleteGamificationStep, Topic.Types.Type.CompleteGamificationStepResult, UserspaceId.Value, default(TresorId), default(Id), default(Id2), default(QueryId?), message, cancellationToken);
        }

        ///<summary> Marks a gamification step as completed </summary>

        public virtual Task<CompleteGamificationStepResult> CompleteGamificationStepAsync(string @event = default,
            CancellationToken cancellationToken = default)
        {
            // Event is filled from the @event parameter, where the @ lets a C# keyword serve as a
            // name; its null default passes through ToProtobufString before assignment.
            var message = new CompleteGamificationStep
            {
                Event = (@event).ToProtobufString()
            };
            // Delegating keeps the UserspaceId check in the message overload alone.
            return CompleteGamificationStepAsync(message, cancellationToken);
        }

        ///<summary> Copies a file or a directory inside a Tresor. </summary>

        public virtual Task<CopyResult> CopyAsync(TresorId tresorId,
            Copy message,
            CancellationToken cancellationToken = default)
        {
            // Copy is Tresor-scoped, so two preconditions hold in this order: first a set,
            // non-zero UserspaceId (else InvalidOperationException), then a set, non-zero tresorId
            // (else ArgumentOutOfRangeException).
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0)
            {
                throw new InvalidOperationException("userspaceId");
            }
            // A default TresorId has no value and fails here. Callers of the convenience overload
            // must therefore pass a real Tresor, even though every other parameter there is
            // optional.
            if (!tresorId.HasValue || tresorId.Value == 0)
            {
                throw new ArgumentOutOfRangeException("tresor_id");
            }

            // Only one TresorId is sent in the routing slot; the source and target paths travel
            // inside the Copy message.
            return SendMessageAsync<CopyResult>(Topic.Types.Type.Copy, Topic.Types.Type.Copied, UserspaceId.Value, tresorId, default(Id), default(Id2), default(QueryId?), message, cancellationToken);
        }

        ///<summary> Copies a file or a directory inside a Tresor. </summary>
        public virtual Task<CopyResult> CopyAsync(TresorId tresorId,
            string sourceDirectoryRelPath = default,
            string targetDirectoryRelPath = default,
            System.Collections.Generic.IEnumerable<Move.Types.Item> itemToCopies = default,
            Move.Types.FileCollisionHandling fileCollisionHandling = default,
            Move.Types.DirectoryCollisionHandling directoryCollisionHandling = default,
            RelPathChanged.Types.Source source = default,
            CancellationToken cancellationToken = default)
        {
            // Reuses Move's nested item and collision-handling types for a copy; each enum
            // parameter defaults to its zero member when omitted.
            var message = new Copy
            {
                SourceDirectoryRelPath = (sourceDirectoryRelPath).ToProtobufString(),
                TargetDirectoryRelPath = (targetDirectoryRelPath).ToProtobufString(),
                FileCollisionHandling = fileCollisionHandling,
                DirectoryCollisionHandling = directoryCollisionHandling,
                Source = source,
            };
            // ItemToCopy is a repeated Protobuf field exposed as a get-only RepeatedField, so it
            // cannot be set in the object initializer and is filled after construction.
            // itemToCopies defaults to null, and SafeAddRange is what receives that value.
            message.ItemToCopy.SafeAddRange(itemToCopies);
            // Passes tresorId through unchanged, so its non-zero check runs in the message
            // overload, after the message is built.
            return CopyAsync(tresorId, message, cancellationToken);
        }

        ///<summary> Copies a file or a directory from one Tresor to another. </summary>

        public virtual Task<CopyBetweenTresorsResult> CopyBetweenTresorsAsync(CopyBetweenTresors message,
            CancellationToken cancellationToken = default)
        {
            // Only the userspace is checked. The two Tresor ids are plain ulong fields inside the
            // message, not routing values, so a 0 there is not rejected by this code.
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0)
            {
                throw new InvalidOperationException("userspaceId");
            }

            // Sends default(TresorId) even though two Tresors are involved, because both ids
            // travel in the payload.
            return SendMessageAsync<CopyBetweenTresorsResult>(Topic.Types.Type.CopyBetweenTresors, Topic.Types.Type.CopiedBetweenTresors, UserspaceId.Value, default(TresorId), default(Id), default(Id2), default(QueryId?), message, cancellationToken);
        }

        ///<summary> Copies a file or a directory from one Tresor to another. </summary>
        public virtual Task<CopyBetweenTresorsResult> CopyBetweenTresorsAsync(
            ulong sourceTresorId = default,
            string sourceDirectoryRelPath = default,
            ulong targetTresorId = default,
            string targetDirectoryRelPath = default,
            System.Collections.Generic.IEnumerable<Move.Types.Item> itemToCopies = default,
            Move.Types.FileCollisionHandling fileCollisionHandling = default,
            Move.Types.DirectoryCollisionHandling directoryCollisionHandling = default,
            RelPathChanged.Types.Source source = default,
            CancellationToken cancellationToken = default)
        {
            // sourceTresorId and targetTresorId default to 0 and are copied straight into the
            // message; for example, omitting both sends 0 for each.
            var message = new CopyBetweenTresors
            {
                SourceTresorId = sourceTresorId,
                SourceDirectoryRelPath = (sourceDirectoryRelPath).ToProtobufString(),
                TargetTresorId = targetTresorId,
                TargetDirectoryRelPath = (targetDirectoryRelPath).ToProtobufString(),
                FileCollisionHandling = fileCollisionHandling,
                DirectoryCollisionHandling = directoryCollisionHandling,
                Source = source,
            };
            // Same repeated-field pattern as CopyAsync: items are added after the initializer
            // because ItemToCopy has no setter.
            message.ItemToCopy.SafeAddRange(itemToCopies);
            // Delegates; from here on the request matches one built by hand and passed to the
            // message overload.
            return CopyBetweenTresorsAsync(message, cancellationToken);
        }

        ///<summary> Generates a deeplink to make the given path in the Data Room visible within the UI, if it, or its ancestors
        /// are shared to the user. If the given relative path is not specified, the returned deeplink targets the Dashboard/Recent
        /// page or one of the available (shared) Data Rooms. In other cases, the returned deeplink also encodes the target Data
        /// Room whenever possible, and may also encode the given relative path. </summary>

        public virtual Task<CreateDataRoomDeepLinkResult> CreateDataRoomDeepLinkAsync(TresorId tresorId,
            CreateDataRoomDeepLink message,
            CancellationToken cancellationToken = default)
        {
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0)
            {
                throw new InvalidOperationException("userspaceId");
            }
            // A concrete Data Room is required: tresorId must be set and non-zero even though
            // relPath may be left empty.
            if (!tresorId.HasValue || tresorId.Value == 0)
            {
                throw new ArgumentOutOfRangeException("tresor_id");
            }

            // The Data Room goes in the TresorId slot, while the target and relPath travel in the
            // message.
            return SendMessageAsync<CreateDataRoomDeepLinkResult>(Topic.Types.Type.CreateDataRoomDeepLink, Topic.Types.Type.CreatedDataRoomDeepLink, UserspaceId.Value, tresorId, default(Id), default(Id2), default(QueryId?), message, cancellationToken);
        }

        ///<summary> Generates a deeplink to make the given path in the Data Room visible within the UI, if it, or its ancestors
        /// are shared to the user. If the given relative path is not specified, the returned deeplink targets the Dashboard/Recent
        /// page or one of the available (shared) Data Rooms. In other cases, the returned deeplink also encodes the target Data
        /// Room whenever possible, and may also encode the given relative path. </summary>
        public virtual Task<CreateDataRoomDeepLinkResult> CreateDataRoomDeepLinkAsync(TresorId tresorId,
            CreateDataRoomDeepLink.Types.DeepLinkTarget target = default,
            string relPath = default,
            CancellationToken cancellationToken = default)
        {
            // Target defaults to its enum's zero member, and relPath defaults to null, which
            // passes through ToProtobufString before assignment.
            var message = new CreateDataRoomDeepLink
            {
                Target = target,
                RelPath = (relPath).ToProtobufString(),
            };
            // Delegates with tresorId untouched, so the Tresor check happens in the message
            // overload.
            return CreateDataRoomDeepLinkAsync(tresorId, message, cancellationToken);
        }

        ///<summary> Creates a directory inside a Tresor. </summary>

        public virtual Task<CreateDirectoryResult> CreateDirectoryAsync(TresorId tresorId,
            RelPath message,
            CancellationToken cancellationToken = default)
        {
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0)
            {
                throw new InvalidOperationException("userspaceId");
            }
            if (!tresorId.HasValue || tresorId.Value == 0)
            {
                throw new ArgumentOutOfRangeException("tresor_id");
            }

            // The payload is a bare RelPath message, so the directory path is the only data
            // besides the routing ids.
            return SendMessageAsync<CreateDirectoryResult>(Topic.Types.Type.CreateDirectory, Topic.Types.Type.CreatedDirectory, UserspaceId.Value, tresorId, default(Id), default(Id2), default(QueryId?), message, cancellationToken);
        }

        ///<summary> Creates a directory inside a Tresor. </summary>
        public virtual Task<CreateDirectoryResult> CreateDirectoryAsync(TresorId tresorId,
            string path = default,
            CancellationToken cancellationToken = default)
        {
            // RelPath wraps the single path string; the path itself is not checked in this code.
            var message = new RelPath
            {
                Path = (path).ToProtobufString()
            };
            return CreateDirectoryAsync(tresorId, message, cancellationToken);
        }

        ///<summary> Creates a directory inside a Tresor. </summary>

        public virtual Task<CreateDirectoryHierarchyResult> CreateDirectoryHierarchyAsync(TresorId tresorId,
            CreateDirectoryHierarchy message,
            CancellationToken cancellationToken = default)
        {
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0)
            {
                throw new InvalidOperationException("userspaceId");
            }
            if (!tresorId.HasValue || tresorId.Value == 0)
            {
                throw new ArgumentOutOfRangeException("tresor_id");
            }

            // The request and reply topics are CreateDirectoryHierarchy and
            // CreatedDirectoryHierarchy, and the reply is typed as CreateDirectoryHierarchyResult.
            return SendMessageAsync<CreateDirectoryHierarchyResult>(Topic.Types.Type.CreateDirectoryHierarchy, Topic.Types.Type.CreatedDirectoryHierarchy, UserspaceId.Value, tresorId, default(Id), default(Id2), default(QueryId?), message, cancellationToken);
        }

        ///<summary> Creates a directory inside a Tresor. </summary>
        public virtual Task<CreateDirectoryHierarchyResult> CreateDirectoryHierarchyAsync(
            TresorId tresorId,
            string parentRelPath = default,
            string childRelPath = default,
            Move.Types.DirectoryCollisionHandling collisionHandling = default,
            RelPathChanged.Types.Source source = default,
            CancellationToken cancellationToken = default)
        {
            // Parent and child paths are separate fields. collisionHandling reuses Move's
            // directory-collision enum and source uses RelPathChanged's source enum; both are zero
            // when omitted.
            var message = new CreateDirectoryHierarchy
            {
                ParentRelPath = (parentRelPath).ToProtobufString(),
                ChildRelPath = (childRelPath).ToProtobufString(),
                CollisionHandling = collisionHandling,
                Source = source,
            };
            return CreateDirectoryHierarchyAsync(tresorId, message, cancellationToken);
        }

        ///<summary> Creates a directory inside a Tresor taking into account
        /// the collision handling method that is set in the supplied message.
        /// </summary>

        public virtual Task<CreateDirectoryWithCollisionHandlingResult> CreateDirectoryWithCollisionHandlingAsync(TresorId tresorId,
            CreateDirectory message,
            CancellationToken cancellationToken = default)
        {
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0)
            {
                throw new InvalidOperationException("userspaceId");
            }
            if (!tresorId.HasValue || tresorId.Value == 0)
            {
                throw new ArgumentOutOfRangeException("tresor_id");
            }

            // This differs from CreateDirectoryAsync in topic and payload: it sends a
            // CreateDirectory message with collision settings instead of a bare RelPath.
            return SendMessageAsync<CreateDirectoryWithCollisionHandlingResult>(Topic.Types.Type.CreateDirectoryWithCollisionHandling, Topic.Types.Type.CreatedDirectoryWithCollisionHandling, UserspaceId.Value, tresorId, default(Id), default(Id2), default(QueryId?), message, cancellationToken);
        }

        ///<summary> Creates a directory inside a Tresor taking into account
        /// the collision handling method that is set in the supplied message.
        /// </summary>
        public virtual Task<CreateDirectoryWithCollisionHandlingResult> CreateDirectoryWithCollisionHandlingAsync(
            TresorId tresorId,
            string dirPath = default,
            Move.Types.DirectoryCollisionHandling collisionHandling = default,
            RelPathChanged.Types.Source source = default,
            CancellationToken cancellationToken = default)
        {
            // Only DirPath, CollisionHandling and Source are set; omitted enums send their zero
            // members.
            var message = new CreateDirectory
            {
                DirPath = (dirPath).ToProtobufString(),
                CollisionHandling = collisionHandling,
                Source = source,
            };
            return CreateDirectoryWithCollisionHandlingAsync(tresorId, message, cancellationToken);
        }

        ///<summary> Creates a domain group. </summary>

        public virtual Task<CreateDomainGroupResult> CreateDomainGroupAsync(CreateDomainGroup message,
            CancellationToken cancellationToken = default)
        {
            // Domain groups are addressed by the userspace alone, so no Tresor check is made.
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0)
            {
                throw new InvalidOperationException("userspaceId");
            }

            // The reply topic is DomainGroupCreated, and the result is typed as
            // CreateDomainGroupResult.
            return SendMessageAsync<CreateDomainGroupResult>(Topic.Types.Type.CreateDomainGroup, Topic.Types.Type.DomainGroupCreated, UserspaceId.Value, default(TresorId), default(Id), default(Id2), default(QueryId?), message, cancellationToken);
        }

        ///<summary> Creates a domain group. </summary>

        public virtual Task<CreateDomainGroupResult> CreateDomainGroupAsync(string name = default,
            CancellationToken cancellationToken = default)
        {
            // The name is the only field set; a null name passes through ToProtobufString first.
            var message = new CreateDomainGroup
            {
                Name = (name).ToProtobufString()
            };
            return CreateDomainGroupAsync(message, cancellationToken);
        }

        /// <summary>
        /// Sends a CreateEncryptedEmail wrapper that pairs the email settings with link settings;
        /// unlike the reply variant, it needs no Tresor.
        /// </summary>
        public virtual Task<CreateEncryptedEmailResult> CreateEncryptedEmailAsync(CreateEncryptedEmail message,
            CancellationToken cancellationToken = default)
        {
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0)
            {
                throw new InvalidOperationException("userspaceId");
            }

            return SendMessageAsync<CreateEncryptedEmailResult>(Topic.Types.Type.CreateEncryptedEmail, Topic.Types.Type.CreatedEncryptedEmail, UserspaceId.Value, default(TresorId), default(Id), default(Id2), default(QueryId?), message, cancellationToken);
        }

        /// <summary>
        /// Both parts are message-typed and default to null, and a null Protobuf message field
        /// counts as not present, so omitting one leaves that part out of the wrapper.
        /// </summary>
        public virtual Task<CreateEncryptedEmailResult> CreateEncryptedEmailAsync(CreateEncryptedEmailInner encryptedEmailSettings = default,
            CreateLiveLink linkSettings = default,
            CancellationToken cancellationToken = default)
        {
            var message = new CreateEncryptedEmail
            {
                EncryptedEmailSettings = encryptedEmailSettings,
                LinkSettings = linkSettings,
            };
            // Delegates, so the UserspaceId check applies to this path too.
            return CreateEncryptedEmailAsync(message, cancellationToken);
        }

        ///<summary> Create an ecrypted email object for sending a reply </summary>

        public virtual Task<CreateEncryptedEmailReplyResult> CreateEncryptedEmailReplyAsync(TresorId tresorId,
            CreateEncryptedEmailInner message,
            CancellationToken cancellationToken = default)
        {
            // The reply variant is Tresor-scoped, so both the userspace and the Tresor are
            // checked, in that order.
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0)
            {
                throw new InvalidOperationException("userspaceId");
            }
            if (!tresorId.HasValue || tresorId.Value == 0)
            {
                throw new ArgumentOutOfRangeException("tresor_id");
            }

            // Sends CreateEncryptedEmailInner directly rather than the CreateEncryptedEmail
            // wrapper, and routes it by tresorId.
            return SendMessageAsync<CreateEncryptedEmailReplyResult>(Topic.Types.Type.CreateEncryptedEmailReply, Topic.Types.Type.CreatedEncryptedEmailReply, UserspaceId.Value, tresorId, default(Id), default(Id2), default(QueryId?), message, cancellationToken);
        }

        ///<summary> Create an ecrypted email object for sending a reply </summary>
        public virtual Task<CreateEncryptedEmailReplyResult> CreateEncryptedEmailReplyAsync(TresorId tresorId,
            string subject = default,
            System.Collections.Generic.IEnumerable<string> bodyPaths = default,
            System.Collections.Generic.IEnumerable<CreateEncryptedEmailInner.Types.Attachment> attachments = default,
            string conversationId = default,
            CreateEncryptedEmailInner.Types.MessageType messageType = default,
            CancellationToken cancellationToken = default)
        {
            // Scalar fields go in the initializer: the strings pass through ToProtobufString, and
            // messageType defaults to its zero member.
            var message = new CreateEncryptedEmailInner
            {
                Subject = (subject).ToProtobufString(),
                ConversationId = (conversationId).ToProtobufString(),
                MessageType = messageType,
            };
            // BodyPath and Attachment are repeated fields with no setter, so they are filled after
            // construction; both enumerables default to null.
            message.BodyPath.SafeAddRange(bodyPaths);
            message.Attachment.SafeAddRange(attachments);
            // Delegates to the message overload, which checks tresorId, so a default tresorId
            // fails only after this message has been built.
            return CreateEncryptedEmailReplyAsync(tresorId, message, cancellationToken);
        }
    }
}
#endregion Methods
