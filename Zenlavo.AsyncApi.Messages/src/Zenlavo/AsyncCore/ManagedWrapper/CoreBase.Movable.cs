/*
 * Exposes static async wrappers that turn each request into a message sent through
 * SendMessageAsync, plus instance events that forward subscriptions and a static Init that
 * assembles a ZenlavoConfig. Each request has two overloads: one takes a ready message and hands
 * it straight to SendMessageAsync with a request topic and its matching result topic, and one
 * takes loose arguments, builds that message and calls the first. Every request here passes
 * default userspace, tresor, Id, Id2 and QueryId values, so none of them names a specific
 * userspace or tresor. Each event has add and remove accessors that pass the handler on to the
 * member with the same name minus the "Event" suffix. Init follows the same two-overload shape,
 * and the argument overload ends in the config overload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Google.Protobuf;
using Google.Protobuf.Collections;
using System.Threading;
using System.Threading.Tasks;
using Garrimex.Asyncapi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper.Native;

namespace Zenlavo.AsyncCore.ManagedWrapper
{
	public abstract partial class CoreBase
	{
        // Auto login.

        public static Task<Garrimex.Asyncapi.Messages.AutoLoginResult> AutoLoginAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            // Sends no payload (null message), so only the topic pair tells the receiver what is
            // wanted; the awaited task completes with the AutoLoginResult that SendMessageAsync
            // produces for the AutoLoginResult topic.
            return SendMessageAsync<Garrimex.Asyncapi.Messages.AutoLoginResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.AutoLogin, Garrimex.Asyncapi.Messages.Topic.Types.Type.AutoLoginResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), default(QueryId?), null, cancellationToken);  
        }

        // TotpPassword calculation.
        public static Task<Garrimex.Asyncapi.Messages.CalculateTOTPPasswordResult> CalculateTOTPPasswordAsync(Garrimex.Asyncapi.Messages.TOTPSettings message, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Returns the task from SendMessageAsync without awaiting it, so this overload adds no
            // async state machine, and the cancellation token and any fault travel in that task
            // unchanged. The caller owns the TOTPSettings message once it is passed in.
            return SendMessageAsync<Garrimex.Asyncapi.Messages.CalculateTOTPPasswordResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.CalculateTotppassword, Garrimex.Asyncapi.Messages.Topic.Types.Type.CalculateTotppasswordResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), default(QueryId?), message, cancellationToken);
        }

        /// <summary>
        /// Every argument is optional. The numeric ones default to 0 and the algorithm defaults to
        /// DigestAlgorithm.No, so calling with only a secret sends a settings message whose digits,
        /// time step and start time fields all hold 0.
        /// </summary>
        public static async Task<Garrimex.Asyncapi.Messages.CalculateTOTPPasswordResult> CalculateTOTPPasswordAsync(string secret = default(string), string issuer = default(string), string email = default(string), Garrimex.Asyncapi.Messages.TOTPSettings.Types.DigestAlgorithm algorithm = Garrimex.Asyncapi.Messages.TOTPSettings.Types.DigestAlgorithm.No, uint digits = default(uint), uint timeStep = default(uint), long startTime = default(long), CancellationToken cancellationToken = default(CancellationToken))
        {
	        // Strings go through Helpers.ToProtobufString before assignment, while enums and
	        // numbers are copied as they are. That pattern recurs in every argument overload in
	        // this class.
	        var message = new Garrimex.Asyncapi.Messages.TOTPSettings
            {
                Secret = Helpers.ToProtobufString(secret),
                Issuer = Helpers.ToProtobufString(issuer),
                Email = Helpers.ToProtobufString(email),
                Algorithm = algorithm,
                Digits = digits,
                TimeStep = timeStep,
                StartTime = startTime,
            };

	        // Routes through the message overload so both entry points share one send path; the
	        // await only passes through the result.
	        return await CalculateTOTPPasswordAsync(message, cancellationToken);
        }

        // File system structure verifier.
        public static Task<Garrimex.Asyncapi.Messages.CheckFileSystemStructureResult> CheckFileSystemStructureAsync(Garrimex.Asyncapi.Messages.FileSystemStructure message, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Uses the same call shape as the other requests: request topic
            // CheckFileSystemStructure, reply topic CheckFileSystemStructureResult, and the
            // FileSystemStructure message as payload.
            return SendMessageAsync<Garrimex.Asyncapi.Messages.CheckFileSystemStructureResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.CheckFileSystemStructure, Garrimex.Asyncapi.Messages.Topic.Types.Type.CheckFileSystemStructureResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), default(QueryId?), message, cancellationToken);
        }

        /// <summary>
        /// Both collections default to null, so a call with only rootPath hands null enumerables to
        /// the helper below rather than empty ones.
        /// </summary>
        public static async Task<Garrimex.Asyncapi.Messages.CheckFileSystemStructureResult> CheckFileSystemStructureAsync(string rootPath = default(string), IEnumerable<string> dirs = default(IEnumerable<string>), IEnumerable<Garrimex.Asyncapi.Messages.CheckLocalFile> files = default(IEnumerable<Garrimex.Asyncapi.Messages.CheckLocalFile>), CancellationToken cancellationToken = default(CancellationToken))
        {
	        var message = new Garrimex.Asyncapi.Messages.FileSystemStructure
            {
                RootPath = Helpers.ToProtobufString(rootPath),
            };
            // Repeated fields in generated protobuf classes have only a getter, so they cannot be
            // set in the object initializer and are filled here afterwards.
            Helpers.SafeAddRange(message.Dir, dirs);
            // Each entry is a CheckLocalFile message, the same type CheckLocalFileAsync sends
            // alone, so one structure check can carry many file checks with their own path, seed
            // and length.
            Helpers.SafeAddRange(message.File, files);

	        return await CheckFileSystemStructureAsync(message, cancellationToken);
        }

        // Local directory verifier.
        public static Task<Garrimex.Asyncapi.Messages.CheckLocalDirectoryResult> CheckLocalDirectoryAsync(Garrimex.Asyncapi.Messages.FSPath message, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Sends an FSPath payload, the same message type CreateLocalDirectoryAsync uses; only
            // the topic pair tells the receiver whether to check or to create the directory.
            return SendMessageAsync<Garrimex.Asyncapi.Messages.CheckLocalDirectoryResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.CheckLocalDirectory, Garrimex.Asyncapi.Messages.Topic.Types.Type.CheckLocalDirectoryResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), default(QueryId?), message, cancellationToken);
        }

        /// <summary>
        /// The path is the only field. Leaving it out sends an FSPath built from whatever
        /// ToProtobufString returns for null.
        /// </summary>
        public static async Task<Garrimex.Asyncapi.Messages.CheckLocalDirectoryResult> CheckLocalDirectoryAsync(string path = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
	        var message = new Garrimex.Asyncapi.Messages.FSPath
            {
                Path = Helpers.ToProtobufString(path),
            };

	        return await CheckLocalDirectoryAsync(message, cancellationToken);
        }

        // Local file verifier.
        public static Task<Garrimex.Asyncapi.Messages.CheckLocalFileResult> CheckLocalFileAsync(Garrimex.Asyncapi.Messages.CheckLocalFile message, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Sends a CheckLocalFile message under the CheckLocalFile topic and completes with the
            // CheckLocalFileResult delivered for the matching result topic.
            return SendMessageAsync<Garrimex.Asyncapi.Messages.CheckLocalFileResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.CheckLocalFile, Garrimex.Asyncapi.Messages.Topic.Types.Type.CheckLocalFileResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), default(QueryId?), message, cancellationToken);
        }

        /// <summary>
        /// Takes the same filePath, seed and length fields as CreateLocalFileAsync, so a file
        /// created with a given seed and length can be checked with the same three values. Both
        /// numbers default to 0.
        /// </summary>
        public static async Task<Garrimex.Asyncapi.Messages.CheckLocalFileResult> CheckLocalFileAsync(string filePath = default(string), uint seed = default(uint), uint length = default(uint), CancellationToken cancellationToken = default(CancellationToken))
        {
	        var message = new Garrimex.Asyncapi.Messages.CheckLocalFile
            {
                FilePath = Helpers.ToProtobufString(filePath),
                Seed = seed,
                Length = length,
            };

	        return await CheckLocalFileAsync(message, cancellationToken);
        }

        // Network status check.
        public static async Task CheckNetworkStatusAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            // Unlike the other requests, this one returns a plain Task. The EmptyResult is awaited
            // and then discarded, so callers see only completion, cancellation or a fault.
            await SendMessageAsync<Garrimex.Asyncapi.Messages.EmptyResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.CheckNetworkStatus, Garrimex.Asyncapi.Messages.Topic.Types.Type.CheckNetworkStatusResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), default(QueryId?), null, cancellationToken);  
        }

        // Complete NPS.
        public static Task<Garrimex.Asyncapi.Messages.CompleteNpsSurveyResult> CompleteNpsSurveyAsync(Garrimex.Asyncapi.Messages.CompleteNpsSurvey message, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Sends the survey message under the CompleteNpsSurvey topic and returns the untouched
            // task for CompleteNpsSurveyResult.
            return SendMessageAsync<Garrimex.Asyncapi.Messages.CompleteNpsSurveyResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.CompleteNpsSurvey, Garrimex.Asyncapi.Messages.Topic.Types.Type.CompleteNpsSurveyResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), default(QueryId?), message, cancellationToken);
        }

        /// <summary>
        /// The canceled flag and the score are independent fields. For example, canceled: true with
        /// no score sends Canceled = true, Score = 0 and a comment converted from null.
        /// </summary>
        public static async Task<Garrimex.Asyncapi.Messages.CompleteNpsSurveyResult> CompleteNpsSurveyAsync(bool canceled = default(bool), uint score = default(uint), string comment = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
	        // Only the comment string goes through ToProtobufString; the bool and uint are copied
	        // directly.
	        var message = new Garrimex.Asyncapi.Messages.CompleteNpsSurvey
            {
                Canceled = canceled,
                Score = score,
                Comment = Helpers.ToProtobufString(comment),
            };

	        return await CompleteNpsSurveyAsync(message, cancellationToken);
        }

        // Local directory creation.
        public static Task<Garrimex.Asyncapi.Messages.CreateLocalDirectoryResult> CreateLocalDirectoryAsync(Garrimex.Asyncapi.Messages.FSPath message, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Uses the FSPath payload shared with CheckLocalDirectoryAsync under the
            // CreateLocalDirectory topic pair.
            return SendMessageAsync<Garrimex.Asyncapi.Messages.CreateLocalDirectoryResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.CreateLocalDirectory, Garrimex.Asyncapi.Messages.Topic.Types.Type.CreateLocalDirectoryResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), default(QueryId?), message, cancellationToken);
        }

        public static async Task<Garrimex.Asyncapi.Messages.CreateLocalDirectoryResult> CreateLocalDirectoryAsync(string path = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
	        var message = new Garrimex.Asyncapi.Messages.FSPath
            {
                Path = Helpers.ToProtobufString(path),
            };

	        return await CreateLocalDirectoryAsync(message, cancellationToken);
        }

        // Local file creation.
        public static Task<Garrimex.Asyncapi.Messages.CreateLocalFileResult> CreateLocalFileAsync(Garrimex.Asyncapi.Messages.CreateLocalFile message, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The CreateLocalFile message differs from CheckLocalFile only by the
            // OverwriteIfExists flag built in the overload below.
            return SendMessageAsync<Garrimex.Asyncapi.Messages.CreateLocalFileResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.CreateLocalFile, Garrimex.Asyncapi.Messages.Topic.Types.Type.CreateLocalFileResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), default(QueryId?), message, cancellationToken);
        }

        /// <summary>
        /// overwriteIfExists defaults to false, so a call that leaves it out sends
        /// OverwriteIfExists = false together with the given path, seed and length.
        /// </summary>
        public static async Task<Garrimex.Asyncapi.Messages.CreateLocalFileResult> CreateLocalFileAsync(string filePath = default(string), uint seed = default(uint), uint length = default(uint), bool overwriteIfExists = default(bool), CancellationToken cancellationToken = default(CancellationToken))
        {
	        var message = new Garrimex.Asyncapi.Messages.CreateLocalFile
            {
                FilePath = Helpers.ToProtobufString(filePath),
                Seed = seed,
                Length = length,
                OverwriteIfExists = overwriteIfExists,
            };

	        return await CreateLocalFileAsync(message, cancellationToken);
        }

        // Local file creation from content.
        public static Task<Garrimex.Asyncapi.Messages.CreateLocalFileFromContentResult> CreateLocalFileFromContentAsync(Garrimex.Asyncapi.Messages.CreateLocalFileFromContent message, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Sends caller-supplied bytes rather than a seed and length, under its own
            // CreateLocalFileFromContent topic pair.
            return SendMessageAsync<Garrimex.Asyncapi.Messages.CreateLocalFileFromContentResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.CreateLocalFileFromContent, Garrimex.Asyncapi.Messages.Topic.Types.Type.CreateLocalFileFromContentResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), default(QueryId?), message, cancellationToken);
        }

        /// <summary>
        /// Content is a protobuf ByteString assigned as given and not passed through any helper,
        /// unlike filePath; overwriteIfExists again defaults to false.
        /// </summary>
        public static async Task<Garrimex.Asyncapi.Messages.CreateLocalFileFromContentResult> CreateLocalFileFromContentAsync(string filePath = default(string), ByteString content = default(ByteString), bool overwriteIfExists = default(bool), CancellationToken cancellationToken = default(CancellationToken))
        {
	        var message = new Garrimex.Asyncapi.Messages.CreateLocalFileFromContent
            {
                FilePath = Helpers.ToProtobufString(filePath),
                Content = content,
                OverwriteIfExists = overwriteIfExists,
            };

	        return await CreateLocalFileFromContentAsync(message, cancellationToken);
        }
        // Temporary direct event handler connections.
        public event CoreEventDelegate<Garrimex.Asyncapi.Messages.ActivityGroup> ActivityGroupAddedEvent
        {
            // Adding a handler here subscribes it on ActivityGroupAdded itself, and removing it
            // does the reverse. These events belong to the instance, while the request methods
            // above are static.
            add
            {
                ActivityGroupAdded += value;
            }
            remove
            {
                ActivityGroupAdded -= value;
            }
        }

        /// <summary>
        /// Every Removed event except RecentChangeRemovedEvent uses the non-generic
        /// CoreEventDelegate, so its handlers get no typed message payload.
        /// </summary>
        public event CoreEventDelegate ActivityGroupRemovedEvent
        {
            add
            {
                ActivityGroupRemoved += value;
            }
            remove
            {
                ActivityGroupRemoved -= value;
            }
        }

        /// <summary>
        /// State events carry the same payload type as the matching Added event, here
        /// ActivityGroup, so one handler shape can serve both.
        /// </summary>
        public event CoreEventDelegate<Garrimex.Asyncapi.Messages.ActivityGroup> ActivityGroupStateEvent
        {
            add
            {
                ActivityGroupState += value;
            }
            remove
            {
                ActivityGroupState -= value;
            }
        }

        /// <summary>
        /// Contact events follow the usual trio: Added and State carry ContactState, and Removed
        /// carries no payload.
        /// </summary>
        public event CoreEventDelegate<Garrimex.Asyncapi.Messages.ContactState> ContactAddedEvent
        {
            add
            {
                ContactAdded += value;
            }
            remove
            {
                ContactAdded -= value;
            }
        }

        public event CoreEventDelegate ContactRemovedEvent
        {
            add
            {
                ContactRemoved += value;
            }
            remove
            {
                ContactRemoved -= value;
            }
        }

        public event CoreEventDelegate<Garrimex.Asyncapi.Messages.ContactState> ContactStateEvent
        {
            add
            {
                ContactState += value;
            }
            remove
            {
                ContactState -= value;
            }
        }

        /// <summary>
        /// A change-only event with no Added or Removed partner; handlers get a
        /// DirectoryChildrenChange message.
        /// </summary>
        public event CoreEventDelegate<Garrimex.Asyncapi.Messages.DirectoryChildrenChange> DirectoryChildrenChangeEvent
        {
            add
            {
                DirectoryChildrenChange += value;
            }
            remove
            {
                DirectoryChildrenChange -= value;
            }
        }

        /// <summary>
        /// The DomainDevice, DomainGroup and DomainMember trios each use their own state message
        /// for Added and State.
        /// </summary>
        public event CoreEventDelegate<Garrimex.Asyncapi.Messages.DomainDeviceState> DomainDeviceAddedEvent
        {
            add
            {
                DomainDeviceAdded += value;
            }
            remove
            {
                DomainDeviceAdded -= value;
            }
        }

        public event CoreEventDelegate DomainDeviceRemovedEvent
        {
            add
            {
                DomainDeviceRemoved += value;
            }
            remove
            {
                DomainDeviceRemoved -= value;
            }
        }

        public event CoreEventDelegate<Garrimex.Asyncapi.Messages.DomainDeviceState> DomainDeviceStateEvent
        {
            add
            {
                DomainDeviceState += value;
            }
            remove
            {
                DomainDeviceState -= value;
            }
        }

        public event CoreEventDelegate<Garrimex.Asyncapi.Messages.DomainGroupState> DomainGroupAddedEvent
        {
            add
            {
                DomainGroupAdded += value;
            }
            remove
            {
                DomainGroupAdded -= value;
            }
        }

        public event CoreEventDelegate DomainGroupRemovedEvent
        {
            add
            {
                DomainGroupRemoved += value;
            }
            remove
            {
                DomainGroupRemoved -= value;
            }
        }

        public event CoreEventDelegate<Garrimex.Asyncapi.Messages.DomainGroupState> DomainGroupStateEvent
        {
            add
            {
                DomainGroupState += value;
            }
            remove
            {
                DomainGroupState -= value;
            }
        }

        public event CoreEventDelegate<Garrimex.Asyncapi.Messages.DomainMemberState> DomainMemberAddedEvent
        {
            add
            {
                DomainMemberAdded += value;
            }
            remove
            {
                DomainMemberAdded -= value;
            }
        }

        public event CoreEventDelegate DomainMemberRemovedEvent
        {
            add
            {
                DomainMemberRemoved += value;
            }
            remove
            {
                DomainMemberRemoved -= value;
            }
        }

        public event CoreEventDelegate<Garrimex.Asyncapi.Messages.DomainMemberState> DomainMemberStateEvent
        {
            add
            {
                DomainMemberState += value;
            }
            remove
            {
                DomainMemberState -= value;
            }
        }

        /// <summary>
        /// Like DirectoryChildrenChangeEvent, this stands alone and forwards to FileVersionsChange.
        /// </summary>
        public event CoreEventDelegate<Garrimex.Asyncapi.Messages.FileVersionsChange> FileVersionsChangeEvent
        {
            add
            {
                FileVersionsChange += value;
            }
            remove
            {
                FileVersionsChange -= value;
            }
        }

        /// <summary>
        /// The access log change and the LiveLink trio below forward to separate members, so a
        /// handler on one does not receive the other.
        /// </summary>
        public event CoreEventDelegate<Garrimex.Asyncapi.Messages.LiveLinkAccessLogChange> LiveLinkAccessLogChangeEvent
        {
            add
            {
                LiveLinkAccessLogChange += value;
            }
            remove
            {
                LiveLinkAccessLogChange -= value;
            }
        }

        public event CoreEventDelegate<Garrimex.Asyncapi.Messages.LiveLinkState> LiveLinkAddedEvent
        {
            add
            {
                LiveLinkAdded += value;
            }
            remove
            {
                LiveLinkAdded -= value;
            }
        }

        public event CoreEventDelegate LiveLinkRemovedEvent
        {
            add
            {
                LiveLinkRemoved += value;
            }
            remove
            {
                LiveLinkRemoved -= value;
            }
        }

        public event CoreEventDelegate<Garrimex.Asyncapi.Messages.LiveLinkState> LiveLinkStateEvent
        {
            add
            {
                LiveLinkState += value;
            }
            remove
            {
                LiveLinkState -= value;
            }
        }

        /// <summary>
        /// RecentActivity events carry ActivityGroup, the same payload as the ActivityGroup events,
        /// but forward to RecentActivity members, so subscribing to one set does not subscribe to
        /// the other.
        /// </summary>
        public event CoreEventDelegate<Garrimex.Asyncapi.Messages.ActivityGroup> RecentActivityAddedEvent
        {
            add
            {
                RecentActivityAdded += value;
            }
            remove
            {
                RecentActivityAdded -= value;
            }
        }

        public event CoreEventDelegate RecentActivityRemovedEvent
        {
            add
            {
                RecentActivityRemoved += value;
            }
            remove
            {
                RecentActivityRemoved -= value;
            }
        }

        public event CoreEventDelegate<Garrimex.Asyncapi.Messages.ActivityGroup> RecentActivityStateEvent
        {
            add
            {
                RecentActivityState += value;
            }
            remove
            {
                RecentActivityState -= value;
            }
        }

        public event CoreEventDelegate<Garrimex.Asyncapi.Messages.RecentChangeState> RecentChangeAddedEvent
        {
            add
            {
                RecentChangeAdded += value;
            }
            remove
            {
                RecentChangeAdded -= value;
            }
        }

        /// <summary>
        /// The only Removed event here with a typed payload: handlers receive a RecentChangeState.
        /// </summary>
        public event CoreEventDelegate<Garrimex.Asyncapi.Messages.RecentChangeState> RecentChangeRemovedEvent
        {
            add
            {
                RecentChangeRemoved += value;
            }
            remove
            {
                RecentChangeRemoved -= value;
            }
        }

        public event CoreEventDelegate<Garrimex.Asyncapi.Messages.RecentChangeState> RecentChangeStateEvent
        {
            add
            {
                RecentChangeState += value;
            }
            remove
            {
                RecentChangeState -= value;
            }
        }

        /// <summary>
        /// Forwards to SearchPathMatchesChange and carries a SearchPathMatchesChange message.
        /// </summary>
        public event CoreEventDelegate<Garrimex.Asyncapi.Messages.SearchPathMatchesChange> SearchPathMatchesChangeEvent
        {
            add
            {
                SearchPathMatchesChange += value;
            }
            remove
            {
                SearchPathMatchesChange -= value;
            }
        }

        /// <summary>
        /// Transfers and transfer groups have separate trios, TransferState and TransferGroupState,
        /// each forwarding to its own member.
        /// </summary>
        public event CoreEventDelegate<Garrimex.Asyncapi.Messages.TransferState> TransferAddedEvent
        {
            add
            {
                TransferAdded += value;
            }
            remove
            {
                TransferAdded -= value;
            }
        }

        public event CoreEventDelegate<Garrimex.Asyncapi.Messages.TransferGroupState> TransferGroupAddedEvent
        {
            add
            {
                TransferGroupAdded += value;
            }
            remove
            {
                TransferGroupAdded -= value;
            }
        }

        public event CoreEventDelegate TransferGroupRemovedEvent
        {
            add
            {
                TransferGroupRemoved += value;
            }
            remove
            {
                TransferGroupRemoved -= value;
            }
        }

        public event CoreEventDelegate<Garrimex.Asyncapi.Messages.TransferGroupState> TransferGroupStateEvent
        {
            add
            {
                TransferGroupState += value;
            }
            remove
            {
                TransferGroupState -= value;
            }
        }

        public event CoreEventDelegate TransferRemovedEvent
        {
            add
            {
                TransferRemoved += value;
            }
            remove
            {
                TransferRemoved -= value;
            }
        }

        public event CoreEventDelegate<Garrimex.Asyncapi.Messages.TransferState> TransferStateEvent
        {
            add
            {
                TransferState += value;
            }
            remove
            {
                TransferState -= value;
            }
        }

        /// <summary>
        /// The Tresor and TresorMember trios follow the same pattern, with TresorState and
        /// TresorMemberState as their payloads.
        /// </summary>
        public event CoreEventDelegate<Garrimex.Asyncapi.Messages.TresorState> TresorAddedEvent
        {
            add
            {
                TresorAdded += value;
            }
            remove
            {
                TresorAdded -= value;
            }
        }

        public event CoreEventDelegate<Garrimex.Asyncapi.Messages.TresorMemberState> TresorMemberAddedEvent
        {
            add
            {
                TresorMemberAdded += value;
            }
            remove
            {
                TresorMemberAdded -= value;
            }
        }

        public event CoreEventDelegate TresorMemberRemovedEvent
        {
            add
            {
                TresorMemberRemoved += value;
            }
            remove
            {
                TresorMemberRemoved -= value;
            }
        }

        public event CoreEventDelegate<Garrimex.Asyncapi.Messages.TresorMemberState> TresorMemberStateEvent
        {
            add
            {
                TresorMemberState += value;
            }
            remove
            {
                TresorMemberState -= value;
            }
        }

        public event CoreEventDelegate TresorRemovedEvent
        {
            add
            {
                TresorRemoved += value;
            }
            remove
            {
                TresorRemoved -= value;
            }
        }

        public event CoreEventDelegate<Garrimex.Asyncapi.Messages.TresorState> TresorStateEvent
        {
            add
            {
                TresorState += value;
            }
            remove
            {
                TresorState -= value;
            }
        }

        /// <summary>
        /// The Userspace trio is the last group, with UserspaceState for Added and State.
        /// </summary>
        public event CoreEventDelegate<Garrimex.Asyncapi.Messages.UserspaceState> UserspaceAddedEvent
        {
            add
            {
                UserspaceAdded += value;
            }
            remove
            {
                UserspaceAdded -= value;
            }
        }

        public event CoreEventDelegate UserspaceRemovedEvent
        {
            add
            {
                UserspaceRemoved += value;
            }
            remove
            {
                UserspaceRemoved -= value;
            }
        }

        public event CoreEventDelegate<Garrimex.Asyncapi.Messages.UserspaceState> UserspaceStateEvent
        {
            add
            {
                UserspaceState += value;
            }
            remove
            {
                UserspaceState -= value;
            }
        }
		
        /// <summary>
        /// Passes the caller's config to InitInternal as given. The argument overload below builds
        /// a ZenlavoConfig and comes back through here, so both initialization paths share this one
        /// call.
        /// </summary>
        public static void Init(Garrimex.Asyncapi.Messages.ZenlavoConfig config)
        {
            InitInternal(config);
        }

        /// <summary>
        /// Every argument is optional and maps to one field of ZenlavoConfig; unset values keep the
        /// proto3 default of their field. The enum argument is the exception and defaults to
        /// CertificateVerificationPolicy.Basic, not to its zero value.
        /// </summary>
        public static void Init(
			string clientVariant = default(string),
			Garrimex.Asyncapi.Messages.VersionNumber versionNumber = default(Garrimex.Asyncapi.Messages.VersionNumber),
			IEnumerable<Garrimex.Asyncapi.Messages.ZenlavoConfig.Types.Attribute> extraClientAttributes = default(IEnumerable<Garrimex.Asyncapi.Messages.ZenlavoConfig.Types.Attribute>),
			string workingDirectory = default(string),
			IEnumerable<Garrimex.Asyncapi.Messages.ZenlavoConfig.Types.HostNameEntry> hostNameOverrides = default(IEnumerable<Garrimex.Asyncapi.Messages.ZenlavoConfig.Types.HostNameEntry>),
			IEnumerable<Garrimex.Asyncapi.Messages.ZenlavoConfig.Types.IpAddressEntry> ipAddressOverrides = default(IEnumerable<Garrimex.Asyncapi.Messages.ZenlavoConfig.Types.IpAddressEntry>),
			Garrimex.Asyncapi.Messages.ZenlavoConfig.Types.CertificateVerificationPolicy zenlavoRootCaPolicy = Garrimex.Asyncapi.Messages.ZenlavoConfig.Types.CertificateVerificationPolicy.Basic,
			string zenlavoRootCertPem = default(string),
			string sslRootCertBundlePem = default(string),
			IEnumerable<string> supportedLanguageCodes = default(IEnumerable<string>),
			string osLanguageCode = default(string),
			bool isSecondaryCore = default(bool),
			bool isTresorLoadingDisabled = default(bool),
			bool useSecondaryWorkingDirectory = default(bool),
			string secondaryWorkingDirectory = default(string),
			bool disableUpdateCheck = default(bool),
			bool disableUpdateDownload = default(bool),
			bool disablePrefetch = default(bool),
			bool enableDomainManagement = default(bool),
			uint maximumRecentsGroupCount = default(uint),
			uint maximumRecentsActivityCount = default(uint),
			int maximumRecentsGroupingDelta = default(int),
			bool ignoreLocalDeletion = default(bool),
			bool onlyNewByDefault = default(bool),
			bool uploadDespiteSelectiveSync = default(bool),
			bool enableAutoMount = default(bool),
			string autoMountRootPath = default(string),
			bool excludeRootDirByDefault = default(bool),
			bool manualFileSystemWatcher = default(bool),
			string defaultTresorMountRootPath = default(string),
			bool minimizeNetworkUsageAtStart = default(bool),
			string appleKeychainAccessGroup = default(string),
			string appleKeychainServiceName = default(string),
			bool? sendDebugMessages = default(bool?),
			uint maximumFileCountPerUpload = default(uint),
			uint stripFspathPrefixIfShorterThan = default(uint),
			bool disableContactList = default(bool),
			uint defaultNetworkChunkSize = default(uint),
			uint networkChunkDownloadConcurrency = default(uint),
			uint maxUnprocessedDownloadNetworkChunk = default(uint),
			uint maxCachedDownloadTokens = default(uint),
			uint networkChunkUploadConcurrency = default(uint),
			bool disableNetworkQualityRestrictions = default(bool),
			bool disableNetworkQualityMetrics = default(bool),
			uint maxNumberOfRecentChanges = default(uint),
			bool disableDirectoryWatchChildrenRefresh = default(bool),
			bool useOtherUploads = default(bool),
			bool scryptWriter = default(bool),
			bool keepExpiredLiveLinks = default(bool),
			bool invalidCharacterWriter = default(bool),
			bool enableNetworkDebugging = default(bool),
			bool useInsecureRandom = default(bool),
			bool cleanupWorkingDirectories = default(bool))
		{
			// Scalar and string fields are set in the initializer, with strings passed through
			// ToProtobufString. Repeated fields cannot be set here and are filled after
			// construction.
			var config = new Garrimex.Asyncapi.Messages.ZenlavoConfig
			{
				ClientVariant = Helpers.ToProtobufString(clientVariant),
				VersionNumber = versionNumber,
				WorkingDirectory = Helpers.ToProtobufString(workingDirectory),
				ZenlavoRootCaPolicy = zenlavoRootCaPolicy,
				ZenlavoRootCertPem = Helpers.ToProtobufString(zenlavoRootCertPem),
				SslRootCertBundlePem = Helpers.ToProtobufString(sslRootCertBundlePem),
				OsLanguageCode = Helpers.ToProtobufString(osLanguageCode),
				IsSecondaryCore = isSecondaryCore,
				IsTresorLoadingDisabled = isTresorLoadingDisabled,
				UseSecondaryWorkingDirectory = useSecondaryWorkingDirectory,
				SecondaryWorkingDirectory = Helpers.ToProtobufString(secondaryWorkingDirectory),
				DisableUpdateCheck = disableUpdateCheck,
				DisableUpdateDownload = disableUpdateDownload,
				DisablePrefetch = disablePrefetch,
				EnableDomainManagement = enableDomainManagement,
				MaximumRecentsGroupCount = maximumRecentsGroupCount,
				MaximumRecentsActivityCount = maximumRecentsActivityCount,
				MaximumRecentsGroupingDelta = maximumRecentsGroupingDelta,
				IgnoreLocalDeletion = ignoreLocalDeletion,
				OnlyNewByDefault = onlyNewByDefault,
				UploadDespiteSelectiveSync = uploadDespiteSelectiveSync,
				EnableAutoMount = enableAutoMount,
				AutoMountRootPath = Helpers.ToProtobufString(autoMountRootPath),
				ExcludeRootDirByDefault = excludeRootDirByDefault,
				ManualFileSystemWatcher = manualFileSystemWatcher,
				DefaultTresorMountRootPath = Helpers.ToProtobufString(defaultTresorMountRootPath),
				MinimizeNetworkUsageAtStart = minimizeNetworkUsageAtStart,
				AppleKeychainAccessGroup = Helpers.ToProtobufString(appleKeychainAccessGroup),
				AppleKeychainServiceName = Helpers.ToProtobufString(appleKeychainServiceName),
				SendDebugMessages = Helpers.ToOptionalBool(sendDebugMessages),
				MaximumFileCountPerUpload = maximumFileCountPerUpload,
				StripFspathPrefixIfShorterThan = stripFspathPrefixIfShorterThan,
				DisableContactList = disableContactList,
				DefaultNetworkChunkSize = defaultNetworkChunkSize,
				NetworkChunkDownloadConcurrency = networkChunkDownloadConcurrency,
				MaxUnprocessedDownloadNetworkChunk = maxUnprocessedDownloadNetworkChunk,
				MaxCachedDownloadTokens = maxCachedDownloadTokens,
				NetworkChunkUploadConcurrency = networkChunkUploadConcurrency,
				DisableNetworkQualityRestrictions = disableNetworkQualityRestrictions,
				DisableNetworkQualityMetrics = disableNetworkQualityMetrics,
				MaxNumberOfRecentChanges = maxNumberOfRecentChanges,
				DisableDirectoryWatchChildrenRefresh = disableDirectoryWatchChildrenRefresh,
				UseOtherUploads = useOtherUploads,
				ScryptWriter = scryptWriter,
				KeepExpiredLiveLinks = keepExpiredLiveLinks,
				InvalidCharacterWriter = invalidCharacterWriter,
				EnableNetworkDebugging = enableNetworkDebugging,
				UseInsecureRandom = useInsecureRandom,
				CleanupWorkingDirectories = cleanupWorkingDirectories,
			};
		
			// Repeated fields in generated protobuf classes have only a getter, so these four
			// collections are added after construction. Each argument defaults to null when the
			// caller leaves it out.
			Helpers.SafeAddRange(config.ExtraClientAttribute, extraClientAttributes);
			Helpers.SafeAddRange(config.HostNameOverride, hostNameOverrides);
			Helpers.SafeAddRange(config.IpAddressOverride, ipAddressOverrides);
			// Language codes are plain strings added as given; osLanguageCode above is a single
			// string set in the initializer.
			Helpers.SafeAddRange(config.SupportedLanguageCode, supportedLanguageCodes);

            // Finishes by calling the config overload, so InitInternal sees exactly the message
            // built above.
            Init(config);
        }
    }
}
