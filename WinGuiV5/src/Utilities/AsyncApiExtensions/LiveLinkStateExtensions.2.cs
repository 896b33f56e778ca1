/*
 * Turns live link messages into the category values and fixed lowercase strings sent with metrics.
 * These cover link type (file, folder, tresor), days to expiry, open limit, access-log and
 * consumption tracking levels, and allow-list kind and counts. The link category is decided in two
 * parallel places: GetLinkTargetType for the wrapped message and GetRelPathType for the bare one.
 * GetMetricsType chains GetRelPathType into ToMetricsType. The methods keep no state and can be
 * called in any order.
 */
using System;
using System.Linq;
using Google.Protobuf.Collections;
using Zenlavo.AsyncCore.ManagedWrapper;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Enums;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Utilities.AsyncApiExtensions
{
	public static class LiveLinkStateExtensions
	{
		/// <summary>
		/// A non-directory link with a non-empty file name is a file link; otherwise the
		/// tresor-link check decides, and anything left is a folder link. The order matters,
		/// because a file link is classified before IsTresorLink is ever asked. A null wrapper or a
		/// null Proto throws.
		/// </summary>
		public static LinkTypes GetLinkTargetType(this ProtoWrapper<LiveLinkState> linkState)
		{
			if (linkState?.Proto == null)
			{
				throw new ArgumentNullException(nameof(linkState.Proto));
			}

			LinkTypes targetType;

			if (!linkState.Proto.IsDirectory && !string.IsNullOrEmpty(linkState.Proto.FileName))
			{
				targetType = LinkTypes.FileLink;
			}
			else if (linkState.Proto.IsTresorLink())
			{
				targetType = LinkTypes.TresorLink;
			}
			else
			{
				targetType = LinkTypes.FolderLink;
			}

			return targetType;
		}

		/// <summary>
		/// Makes the same three-way decision as GetLinkTargetType, but on the bare message, and
		/// yields the RelPathType that ToMetricsType converts.
		/// </summary>
		public static RelPathType GetRelPathType(this LiveLinkState linkState)
		{
			if (linkState == null)
			{
				throw new ArgumentNullException(nameof(linkState));
			}

			RelPathType type;

			if (!linkState.IsDirectory && !string.IsNullOrEmpty(linkState.FileName))
			{
				type = RelPathType.File;
			}
			else if (linkState.IsTresorLink())
			{
				type = RelPathType.Tresor;
			}
			else
			{
				type = RelPathType.Directory;
			}

			return type;
		}

		public static string ToMetricsType(this RelPathType type)
		{
			switch (type)
			{
				case RelPathType.Tresor: return "tresor";
				case RelPathType.File: return "file";
				case RelPathType.Directory: return "folder";
				// Any enum value other than the three named ones throws instead of producing a
				// metrics string.
				default: throw new ArgumentOutOfRangeException(nameof(type), type, null);
			}
		}

		public static string GetMetricsType(this LiveLinkState liveLink)
		{
			return liveLink.GetRelPathType().ToMetricsType();
		}

		/// <summary>
		/// Unlike ToMetricsType, this does not throw: a value outside the three cases leaves the
		/// result null.
		/// </summary>
		public static string GetLinkFlowTypeForMetrics(this LinkTypes targetType)
		{
			string linkTargetType = null;
			switch (targetType)
			{
				case LinkTypes.TresorLink:
					linkTargetType = "tresor";
					break;
				case LinkTypes.FolderLink:
					linkTargetType = "folder";
					break;
				case LinkTypes.FileLink:
					linkTargetType = "file";
					break;
			}
			return linkTargetType;
		}

		/// <summary>
		/// Decides on RelPath rather than FileName or IsTresorLink. A non-empty relative path is a
		/// folder or file by IsDirectory, and an empty one counts as tresor, so the result can
		/// differ from GetMetricsType for the same link.
		/// </summary>
		public static string GetLinkTypeForMetrics(this LiveLinkState link)
		{
			if (!string.IsNullOrEmpty(link.RelPath))
			{
				return link.IsDirectory ? "folder" : "file";
			}
			else
			{
				return "tresor";
			}
		}

		public static int DaysToExpiration(this LiveLinkState liveLink)
		{
			var now = DateTime.Today;
			var creationTime = liveLink.CreationDate.ToDateTime();
			// Puts the creation time of day onto today's date, so the difference runs between
			// matching clock times. For example, a link created at 14:00 that expires three days
			// later at 14:00 gives 3.0. Math.Round rounds halves to even, so an expiry at 02:00
			// gives 2.5, which becomes 2.
			var today = new DateTime(now.Year, now.Month, now.Day, creationTime.Hour, creationTime.Minute, creationTime.Second);
			var expirationTime = liveLink.ExpirationDate.ToDateTime();

			return (int)Math.Round((expirationTime - today).TotalDays, 0);
		}

		public static string DaysToExpirationForMetrics(this LiveLinkState liveLink)
		{
			// Without an expiration date the reported value is "unlimited" rather than a day
			// count.
			if (!liveLink.IsExpirationDateSet)
				return "unlimited";

			return liveLink.DaysToExpiration().ToString();
		}

		public static string OpenLimitForMetrics(this LiveLinkState liveLink)
		{
			if (!liveLink.IsOpenLimitSet)
				return "unlimited";

			return liveLink.OpenLimit.ToString();
		}

		public static string AccessLogsForMetrics(this LiveLinkState liveLink)
		{
			switch (liveLink.TrackingState)
			{
				case LiveLinkState.Types.TrackingState.Off:
					return "off";
				case LiveLinkState.Types.TrackingState.Minimal:
					return "minimal";
				case LiveLinkState.Types.TrackingState.Detailed:
					return "detailed";
				case LiveLinkState.Types.TrackingState.Verified:
					return "verified";
			}
			// A tracking state not listed above throws rather than returning a string.
			throw new ArgumentOutOfRangeException();
		}

		public static string GetConsumptionTrackingStateForMetrics(this LiveLinkState liveLinkState)
		{
			switch (liveLinkState.ConsumptionTrackingState)
			{
				case LiveLinkState.Types.ConsumptionTrackingState.Off:
					return "off";
				case LiveLinkState.Types.ConsumptionTrackingState.Minimal:
					return "minimal";
				case LiveLinkState.Types.ConsumptionTrackingState.Detailed:
					return "detailed";
			}
			// Consumption tracking has no verified level here, so that value, or any other
			// unlisted one, throws.
			throw new ArgumentOutOfRangeException();
		}

		/// <summary>
		/// A null allow list means "anyone". Subscription access wins over any listed entries, and
		/// only a non-empty entry list gives "only_allowed".
		/// </summary>
		public static string AllowListTypeForMetrics(this LiveLinkState.Types.EmailWhitelist whitelist)
		{
			if (whitelist == null)
				return "anyone";
			if (whitelist.SubscriptionAccess)
				return "only_subscription";
			if (whitelist.EmailOrDomain != null && whitelist.EmailOrDomain.Count > 0)
				return "only_allowed";

			return "anyone";
		}

		public static string AllowListUsersCountForMetrics(this LiveLinkState.Types.EmailWhitelist whitelist)
		{
			var count = whitelist?.EmailOrDomain?.Where(x => !x.StartsWith("@"))?.ToList()?.Count;
			return count?.ToString() ?? "0";
		}

		public static string AllowListDomainsCountForMetrics(this LiveLinkState.Types.EmailWhitelist whitelist)
		{
			var count = whitelist?.EmailOrDomain?.Where(x => x.StartsWith("@"))?.ToList()?.Count;
			return count?.ToString() ?? "0";
		}
	}
}
