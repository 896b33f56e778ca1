/*
 * Adds merge logic for RootTresorForSubtresor, which holds one 64-bit tresor id and a repeated
 * list of 64-bit subtresor ids, and declares the enums nested in UserspaceState.Types. Both
 * MergeFrom overloads here write into TresorId, subtresorId_ and _unknownFields. Each enum gives
 * several C# names to the same number. The OriginalName attributes tell the protobuf runtime which
 * name to use when it turns a value into text. Because aliases share a number, code cannot tell
 * them apart once a value is stored.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

// ReSharper disable once CheckNamespace

namespace Zenlavo.AsyncApi.Messages
{
	public sealed partial class UserspaceState : IMessage<UserspaceState>
	{
		public static partial class Types
		{
			#region Nested types
			public sealed partial class RootTresorForSubtresor : pb::IMessage<RootTresorForSubtresor> {
				/// <summary>
				/// A shared parser: each parse starts from a new empty instance made by the lambda.
				/// </summary>
				private static readonly pb::MessageParser<RootTresorForSubtresor> _parser
					= new pb::MessageParser<RootTresorForSubtresor>(() => new RootTresorForSubtresor());
				/// <summary>
				/// Tag 18 is field 2 with the length-delimited wire type, (2 &lt;&lt; 3) | 2, which
				/// is the packed form of the repeated uint64 field.
				/// </summary>
				private static readonly pb::FieldCodec<ulong> _repeated_subtresorId_codec
					= pb::FieldCodec.ForUInt64(18);

				[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
				public void MergeFrom(RootTresorForSubtresor other) {
					if (other == null) {
						return;
					}
					// A TresorId of 0 counts as unset and never overwrites. The id list is added
					// to instead of replaced, so merging [1, 2] into [3] gives [3, 1, 2].
					if (other.TresorId != 0UL) {
						TresorId = other.TresorId;
					}
					subtresorId_.Add(other.subtresorId_);
					_unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
				}

				[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
				public void MergeFrom(pb::CodedInputStream input) {
					uint tag;
					// ReadTag returns 0 at the end of the input, which ends the loop. Tags with no
					// case below are kept in _unknownFields.
					while ((tag = input.ReadTag()) != 0) {
						switch(tag) {
							default:
								_unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
								break;
							case 8: {
								TresorId = input.ReadUInt64();
								break;
							}
							// Field 2 can arrive packed (tag 18: one length-delimited block of
							// varints) or unpacked (tag 16: one varint per entry). Both go to
							// AddEntriesFrom, which reads either form and adds the values in
							// order.
							case 18:
							case 16: {
								subtresorId_.AddEntriesFrom(input, _repeated_subtresorId_codec);
								break;
							}
						}
					}
				}
			}
			#endregion
			/// <summary>
			/// As with any proto3 enum, an unset field reads as 0. Names share numbers: 0 is
			/// NoRestriction, Disabled, SpPermitted and NotBlocked; 1 is DomainOnly,
			/// AllZenlavoUsers and WhitelistToMembersOnly; 2 is NoShare, Enforced and TeamOnly; 3
			/// is AllowedUsersOnly, Default, Verified and WhitelistRequired. C# treats such names
			/// as equal constants, so a switch cannot have separate case labels for two of them,
			/// and ToString may return any one of them.
			/// </summary>
			public enum SharingPolicy {
				[pbr::OriginalName("NoRestriction")] NoRestriction = 0,
				/// <summary>
				/// The text name here differs from the C# name. Because PreferredAlias is false,
				/// the JSON formatter writes the preferred name "NoRestriction" for 0 instead.
				/// </summary>
				[pbr::OriginalName("SharingPolicy__Disabled", PreferredAlias = false)] Disabled = 0,
				[pbr::OriginalName("SpPermitted", PreferredAlias = false)] SpPermitted = 0,
				[pbr::OriginalName("DomainOnly")] DomainOnly = 1,
				[pbr::OriginalName("NoShare")] NoShare = 2,
				[pbr::OriginalName("AllowedUsersOnly")] AllowedUsersOnly = 3,
				[pbr::OriginalName("AllZenlavoUsers", PreferredAlias = false)] AllZenlavoUsers = 1,
				[pbr::OriginalName("Blocked")] Blocked = 22,
				[pbr::OriginalName("SharingPolicy_Default", PreferredAlias = false)] Default = 3,
				[pbr::OriginalName("DomainWhitelist")] DomainWhitelist = 9,
				[pbr::OriginalName("Domainlimited")] Domainlimited = 24,
				[pbr::OriginalName("EmailOnly")] EmailOnly = 10,
				[pbr::OriginalName("Enforced", PreferredAlias = false)] Enforced = 2,
				[pbr::OriginalName("NotBlocked", PreferredAlias = false)] NotBlocked = 0,
				[pbr::OriginalName("Plan")] Plan = 14,
				[pbr::OriginalName("ReferrerOrEmail")] ReferrerOrEmail = 15,
				[pbr::OriginalName("TeamOnly", PreferredAlias = false)] TeamOnly = 2,
				[pbr::OriginalName("Unlimited")] Unlimited = 26,
				[pbr::OriginalName("Verified", PreferredAlias = false)] Verified = 3,
				[pbr::OriginalName("Whitelist")] Whitelist = 25,
				[pbr::OriginalName("WhitelistRequired", PreferredAlias = false)] WhitelistRequired = 3,
				[pbr::OriginalName("WhitelistToMembersOnly", PreferredAlias = false)] WhitelistToMembersOnly = 1,
			}

			/// <summary>
			/// A proto3 enum that is open: a number with no member here is still kept as that
			/// integer. Aliases: 0 (Free) is also BillingLegacy, TypeUnknown and Basic; 1 (Pro) is
			/// also ProPlan; 2 (Business) is also BusinessPlan, ProBusiness and ZenlavoBusiness.
			/// </summary>
			public enum SubscriptionType {
				[pbr::OriginalName("Free")] Free = 0,
				[pbr::OriginalName("BillingLegacy", PreferredAlias = false)] BillingLegacy = 0,
				[pbr::OriginalName("TypeUnknown", PreferredAlias = false)] TypeUnknown = 0,
				[pbr::OriginalName("Pro")] Pro = 1,
				[pbr::OriginalName("Business")] Business = 2,
				[pbr::OriginalName("Enterprise")] Enterprise = 3,
				[pbr::OriginalName("StandaloneEsignIndividual")] StandaloneEsignIndividual = 4,
				[pbr::OriginalName("StandaloneEsignBusiness")] StandaloneEsignBusiness = 5,
				[pbr::OriginalName("StandaloneEsignEnterprise")] StandaloneEsignEnterprise = 6,
				[pbr::OriginalName("Admin")] Admin = 7,
				[pbr::OriginalName("Basic", PreferredAlias = false)] Basic = 0,
				[pbr::OriginalName("BusinessPlan", PreferredAlias = false)] BusinessPlan = 2,
				[pbr::OriginalName("Individual")] Individual = 8,
				[pbr::OriginalName("Lite")] Lite = 9,
				[pbr::OriginalName("Personal")] Personal = 10,
				[pbr::OriginalName("Premium")] Premium = 14,
				[pbr::OriginalName("ProBusiness", PreferredAlias = false)] ProBusiness = 2,
				[pbr::OriginalName("ProPlan", PreferredAlias = false)] ProPlan = 1,
				[pbr::OriginalName("Standard")] Standard = 12,
				[pbr::OriginalName("ZenlavoBusiness", PreferredAlias = false)] ZenlavoBusiness = 2,
			}

			/// <summary>
			/// Each of the three numbers has two aliases. For example, Forced,
			/// DesktopOutlookPluginInstallModeEnforced and Forceinstall are all 1, and only Forced
			/// is the preferred text name.
			/// </summary>
			public enum DesktopOutlookPluginInstallMode {
				[pbr::OriginalName("Automatic")] Automatic = 0,
				[pbr::OriginalName("Unapproved", PreferredAlias = false)] Unapproved = 0,
				[pbr::OriginalName("Forced")] Forced = 1,
				[pbr::OriginalName("DesktopOutlookPluginInstallModeEnforced", PreferredAlias = false)] DesktopOutlookPluginInstallModeEnforced = 1,
				[pbr::OriginalName("Forceinstall", PreferredAlias = false)] Forceinstall = 1,
				[pbr::OriginalName("Disabled")] Disabled = 2,
				[pbr::OriginalName("DesktopOutlookPluginInstallModeDisabled", PreferredAlias = false)] DesktopOutlookPluginInstallModeDisabled = 2,
				[pbr::OriginalName("Explicitdisable", PreferredAlias = false)] Explicitdisable = 2,
			}

			/// <summary>
			/// 0 is NotLoggedIn, Error, UninitializedState, Identity and ResetPassword, so an unset
			/// State, which reads as 0, cannot be told apart from any of them. 2 is also Login, 3
			/// is also VerificationNeeded, and 4 is LoggedIn, Loggedin, Running and UserspaceReady.
			/// </summary>
			public enum State {
				[pbr::OriginalName("NotLoggedIn")] NotLoggedIn = 0,
				[pbr::OriginalName("Error", PreferredAlias = false)] Error = 0,
				[pbr::OriginalName("UninitializedState", PreferredAlias = false)] UninitializedState = 0,
				[pbr::OriginalName("AuthenticatingWithSso")] AuthenticatingWithSso = 1,
				[pbr::OriginalName("LoggingIn")] LoggingIn = 2,
				[pbr::OriginalName("WaitingForEmailVerification")] WaitingForEmailVerification = 3,
				[pbr::OriginalName("LoggedIn")] LoggedIn = 4,
				[pbr::OriginalName("Loggedin", PreferredAlias = false)] Loggedin = 4,
				[pbr::OriginalName("LoggingOut")] LoggingOut = 5,
				[pbr::OriginalName("Identity", PreferredAlias = false)] Identity = 0,
				[pbr::OriginalName("Login", PreferredAlias = false)] Login = 2,
				[pbr::OriginalName("ResetPassword", PreferredAlias = false)] ResetPassword = 0,
				[pbr::OriginalName("Running", PreferredAlias = false)] Running = 4,
				[pbr::OriginalName("UserspaceReady", PreferredAlias = false)] UserspaceReady = 4,
				[pbr::OriginalName("VerificationNeeded", PreferredAlias = false)] VerificationNeeded = 3,
			}

			/// <summary>
			/// 0 is Normal, None, RsOk and Active; 7 is MustSetupTwoFactor, MustsetupTwofactor and
			/// MustGenerateTwoFactorBackupCodes; 12 is DatabaseCorrupt and JcsDbStorageIsCorrupt.
			/// Only the names with PreferredAlias left at its default are used when a value is
			/// turned into text.
			/// </summary>
			public enum RestrictionState {
				[pbr::OriginalName("Normal")] Normal = 0,
				[pbr::OriginalName("None", PreferredAlias = false)] None = 0,
				[pbr::OriginalName("RsOk", PreferredAlias = false)] RsOk = 0,
				[pbr::OriginalName("ClientIpAddressIsBlocked")] ClientIpAddressIsBlocked = 1,
				[pbr::OriginalName("ClientLocationIsBlocked")] ClientLocationIsBlocked = 2,
				[pbr::OriginalName("ClientPlatformIsForbidden")] ClientPlatformIsForbidden = 3,
				[pbr::OriginalName("ClientPlatformIsUnsupported")] ClientPlatformIsUnsupported = 4,
				[pbr::OriginalName("UserIsDisabled")] UserIsDisabled = 5,
				[pbr::OriginalName("ReloginWithPasswordIsRequired")] ReloginWithPasswordIsRequired = 6,
				[pbr::OriginalName("MustSetupTwoFactor")] MustSetupTwoFactor = 7,
				[pbr::OriginalName("MustsetupTwofactor", PreferredAlias = false)] MustsetupTwofactor = 7,
				[pbr::OriginalName("ServiceIsUnavailable")] ServiceIsUnavailable = 8,
				[pbr::OriginalName("DeviceExpired")] DeviceExpired = 9,
				[pbr::OriginalName("DeviceUnlinked")] DeviceUnlinked = 10,
				[pbr::OriginalName("DeviceUnlinkedWithRemoteWipe")] DeviceUnlinkedWithRemoteWipe = 11,
				[pbr::OriginalName("DatabaseCorrupt")] DatabaseCorrupt = 12,
				[pbr::OriginalName("UserIsBlocked")] UserIsBlocked = 13,
				/// <summary>
				/// The C# name is Active but the text name is RestrictionState_Active. As a
				/// non-preferred alias of 0, it is written out as "Normal". It is a different
				/// constant from DomainStatus.Active, which is 12.
				/// </summary>
				[pbr::OriginalName("RestrictionState_Active", PreferredAlias = false)] Active = 0,
				[pbr::OriginalName("AdminAccountUserspaceLockRestrictedI")] AdminAccountUserspaceLockRestrictedI = 15,
				[pbr::OriginalName("AdminAccountUserspaceLockRestrictedII")] AdminAccountUserspaceLockRestrictedII = 16,
				[pbr::OriginalName("CurrentVersionTooOld")] CurrentVersionTooOld = 18,
				[pbr::OriginalName("JcsDbStorageIsCorrupt", PreferredAlias = false)] JcsDbStorageIsCorrupt = 12,
				[pbr::OriginalName("MustGenerateTwoFactorBackupCodes", PreferredAlias = false)] MustGenerateTwoFactorBackupCodes = 7,
			}

			/// <summary>
			/// 0 is No, Ok and DsOk, and 1 is Accepted and Assigned, so Ok compares equal to No in
			/// code.
			/// </summary>
			public enum DomainStatus {
				[pbr::OriginalName("No")] No = 0,
				[pbr::OriginalName("Ok", PreferredAlias = false)] Ok = 0,
				[pbr::OriginalName("DsOk", PreferredAlias = false)] DsOk = 0,
				[pbr::OriginalName("Accepted")] Accepted = 1,
				[pbr::OriginalName("Removed")] Removed = 2,
				[pbr::OriginalName("Canceled")] Canceled = 3,
				[pbr::OriginalName("Rejected")] Rejected = 4,
				[pbr::OriginalName("Expired")] Expired = 5,
				[pbr::OriginalName("Pending")] Pending = 6,
				[pbr::OriginalName("Deleted")] Deleted = 7,
				[pbr::OriginalName("Active")] Active = 12,
				[pbr::OriginalName("Assigned", PreferredAlias = false)] Assigned = 1,
				/// <summary>
				/// This is the preferred name for 9, so the formatter writes
				/// "DomainStatus_Business" and not the C# member name Business.
				/// </summary>
				[pbr::OriginalName("DomainStatus_Business")] Business = 9,
				[pbr::OriginalName("Valid")] Valid = 11,
			}

			/// <summary>
			/// Default and None are aliases of NoAction, all 0, so an unset SsoAction reads as
			/// NoAction.
			/// </summary>
			public enum SsoAction {
				[pbr::OriginalName("NoAction")] NoAction = 0,
				[pbr::OriginalName("Default", PreferredAlias = false)] Default = 0,
				[pbr::OriginalName("SsoAction__None", PreferredAlias = false)] None = 0,
				[pbr::OriginalName("Activate")] Activate = 1,
				[pbr::OriginalName("Deactivate")] Deactivate = 2,
			}

		}
	}
}
