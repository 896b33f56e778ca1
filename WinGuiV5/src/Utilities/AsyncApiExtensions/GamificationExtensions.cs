/*
 * Maps gamification campaign steps, whose event arrives as a string, onto the GamificationEvent
 * enum and from there onto the header and description texts, section names, item numbers and
 * section counts a checklist row shows. Each Step overload converts through
 * ConvertToGamificationEvent and then defers to the enum overload, so a string that matches no
 * case becomes Undefined and lands in each switch's default branch. ToViewModel gathers these
 * values into one GamificationRowViewModel. Two static arrays sort events into groups: virtual
 * steps are left out of a campaign's total and finished counts, and a separate set is reported as
 * self-clickable.
 */
using System.Linq;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Properties;
using WinGuiV5.ViewModel.Gamification;

namespace WinGuiV5.Utilities.AsyncApiExtensions
{
    public static class GamificationExtensions
    {
        /// <summary>
        /// Steps whose event is in this array are excluded from TotalCount and FinishedCount; none
        /// of them has a case in GetSectionName, GetSectionCount, ConvertEventToItemNo or the text
        /// lookups, so those return their default values for them.
        /// </summary>
        private static readonly GamificationEvent[] VirtualGamificationSteps = {
            GamificationEvent.FileUploadUsed,
            GamificationEvent.ZenlavoScanUsed,
            GamificationEvent.ZenlavoPathUsed,
            GamificationEvent.FileRequestLinkCreated
        };

        /// <summary>
        /// Membership here is all that IsSelfClickable checks; the array does not overlap with
        /// VirtualGamificationSteps.
        /// </summary>
        private static readonly GamificationEvent[] SelfClickableGamificationSteps ={
            GamificationEvent.LoggedInFromWeb,
            GamificationEvent.MobileAppInstalled,
            GamificationEvent.TresorCreated,
            GamificationEvent.AdminCenterVisited,
            GamificationEvent.MyAccountVisited
        };

        public enum GamificationEvent
        {
            DesktopAppInstalled,
            MobileAppInstalled,
            TresorCreated,
            FileUploaded,
            TresorShared,
            EncryptedLinkCreated,
            MyAccountVisited,
            LoggedInFromWeb,
            AdminCenterVisited,
            UserAssigned,
            ZenlavoPathUsed,
            ZenlavoScanUsed,
            FileUploadUsed,
            FileRequestLinkCreated,
            /// <summary>
            /// Returned by ConvertToGamificationEvent for any event string it does not recognize,
            /// including null.
            /// </summary>
            Undefined
        }

        /// <summary>
        /// Produces the same text ConvertToGamificationEvent accepts, so each named event survives
        /// a round trip; Undefined maps to an empty string, which converts back to Undefined.
        /// </summary>
        public static string ConvertToString(this GamificationEvent self) {
            switch (self)
            {
                case GamificationEvent.DesktopAppInstalled:
                    return "DesktopAppInstalled";
                case GamificationEvent.MobileAppInstalled:
                    return "MobileAppInstalled";
                case GamificationEvent.TresorCreated:
                    return "TresorCreated";
                case GamificationEvent.FileUploaded:
                    return "FileUploaded";
                case GamificationEvent.TresorShared:
                    return "TresorShared";
                case GamificationEvent.EncryptedLinkCreated:
                    return "EncryptedLinkCreated";
                case GamificationEvent.MyAccountVisited:
                    return "MyAccountVisited";
                case GamificationEvent.LoggedInFromWeb:
                    return "LoggedInFromWeb";
                case GamificationEvent.AdminCenterVisited:
                    return "AdminCenterVisited";
                case GamificationEvent.UserAssigned:
                    return "UserAssigned";
                case GamificationEvent.ZenlavoPathUsed:
                    return "ZenlavoPathUsed";
                case GamificationEvent.ZenlavoScanUsed:
                    return "ZenlavoScanUsed";
                case GamificationEvent.FileUploadUsed:
                    return "FileUploadUsed";
                case GamificationEvent.FileRequestLinkCreated:
                    return "FileRequestLinkCreated";
                default:
                    return "";
            }
        }

        /// <summary>
        /// The step's string is converted first, so an unrecognized event becomes Undefined and is
        /// never virtual.
        /// </summary>
        public static bool IsVirtualGamificationEvent(this UserspaceState.Types.GamificationCampaign.Types.Step self)
        {
           return VirtualGamificationSteps.Contains(self.ConvertToGamificationEvent());
        }

        public static bool IsSelfClickable(this UserspaceState.Types.GamificationCampaign.Types.Step self)
        {
            return SelfClickableGamificationSteps.Contains(self.ConvertToGamificationEvent());
        }

        /// <summary>
        /// Each helper below re-converts the step's event string; the arguments are the event, the
        /// localized header, section name, item number, section count and the step's Done flag, in
        /// that order.
        /// </summary>
        public static GamificationRowViewModel ToViewModel(this UserspaceState.Types.GamificationCampaign.Types.Step @this)
        {
            return new GamificationRowViewModel(@this.ConvertToGamificationEvent(),
                                            @this.ConvertEventToNameString(),
                                            @this.GetSectionName(),
                                            @this.ConvertEventToItemNo(),
                                            @this.GetSectionCount(),
                                            @this.Done);
        }

        /// <summary>
        /// Events without a case, which are the virtual events and Undefined, share
        /// DesktopAppInstalled's empty section name.
        /// </summary>
        public static string GetSectionName(this GamificationEvent @this)
        {
            switch (@this)
            {
                case GamificationEvent.DesktopAppInstalled:
                    return "";
                case GamificationEvent.MobileAppInstalled:
                    return "mobile";
                case GamificationEvent.TresorCreated:
                    return "create folder";
                case GamificationEvent.FileUploaded:
                    return "upload file";
                case GamificationEvent.TresorShared:
                    return "share folder";
                case GamificationEvent.EncryptedLinkCreated:
                    return "send file";
                case GamificationEvent.MyAccountVisited:
                    return "profile";
                case GamificationEvent.LoggedInFromWeb:
                    return "web access";
                case GamificationEvent.AdminCenterVisited:
                    return "admin center";
                case GamificationEvent.UserAssigned:
                    return "admin invite";

                default:
                    return "";
            }
        }

        public static string GetSectionName(this UserspaceState.Types.GamificationCampaign.Types.Step @this)
        {
            return @this.ConvertToGamificationEvent().GetSectionName();
        }

        /// <summary>
        /// Counts are fixed per event; DesktopAppInstalled returns 0 on purpose through its own
        /// case, while the default also returns 0 but logs an error first.
        /// </summary>
        public static int GetSectionCount(this GamificationEvent @this)
        {
            switch (@this)
            {
                case GamificationEvent.DesktopAppInstalled:
                    return 0;
                case GamificationEvent.TresorCreated:
                    return 4;
                case GamificationEvent.FileUploaded:
                    return 6;
                case GamificationEvent.TresorShared:
                    return 6;
                case GamificationEvent.EncryptedLinkCreated:
                    return 4;
                case GamificationEvent.MyAccountVisited:
                    return 5;
                case GamificationEvent.MobileAppInstalled:
                    return 3;
                case GamificationEvent.LoggedInFromWeb:
                    return 5;
                case GamificationEvent.AdminCenterVisited:
                    return 8;
                case GamificationEvent.UserAssigned:
                    return 6;

                // Reached by Undefined and by the four virtual events, so calling this for a
                // virtual step logs an error.
                default:
                     App.Current.Logger.LogErrorAsync("Unknown gamification event!");
                     return 0;
            }
        }


        public static int GetSectionCount(this UserspaceState.Types.GamificationCampaign.Types.Step @this)
        {
            return @this.ConvertToGamificationEvent().GetSectionCount();
        }

        /// <summary>
        /// The switch compares exact, case-sensitive text. Example: "TresorCreated" maps to
        /// TresorCreated, while "tresorcreated" or a null Event reaches the default and yields
        /// Undefined.
        /// </summary>
        public static GamificationEvent ConvertToGamificationEvent(this UserspaceState.Types.GamificationCampaign.Types.Step self)
        {
            switch (self.Event)
            {
                case "DesktopAppInstalled":
                    return GamificationEvent.DesktopAppInstalled;
                case "MobileAppInstalled":
                    return GamificationEvent.MobileAppInstalled;
                case "TresorCreated":
                    return GamificationEvent.TresorCreated;
                case "FileUploaded":
                    return GamificationEvent.FileUploaded;
                case "TresorShared":
                    return GamificationEvent.TresorShared;
                case "EncryptedLinkCreated":
                    return GamificationEvent.EncryptedLinkCreated;
                case "MyAccountVisited":
                    return GamificationEvent.MyAccountVisited;
                case "LoggedInFromWeb":
                    return GamificationEvent.LoggedInFromWeb;
                case "AdminCenterVisited":
                    return GamificationEvent.AdminCenterVisited;
                case "UserAssigned":
                    return GamificationEvent.UserAssigned;
                case "ZenlavoPathUsed":
                    return GamificationEvent.ZenlavoPathUsed;
                case "ZenlavoScanUsed":
                    return GamificationEvent.ZenlavoScanUsed;
                case "FileUploadUsed":
                    return GamificationEvent.FileUploadUsed;
                case "FileRequestLinkCreated":
                    return GamificationEvent.FileRequestLinkCreated;
                default:
                    return GamificationEvent.Undefined;
            }
        }

        /// <summary>
        /// Item numbers follow checklist order, not enum order. Example: MobileAppInstalled is
        /// second in the enum but is item 7, after MyAccountVisited at 6.
        /// </summary>
        public static int ConvertEventToItemNo(this GamificationEvent @this)
        {
            switch (@this)
            {
                case GamificationEvent.DesktopAppInstalled:
                    return 1;
                case GamificationEvent.TresorCreated:
                    return 2;
                case GamificationEvent.FileUploaded:
                    return 3;
                case GamificationEvent.TresorShared:
                    return 4;
                case GamificationEvent.EncryptedLinkCreated:
                    return 5;
                case GamificationEvent.MyAccountVisited:
                    return 6;
                case GamificationEvent.MobileAppInstalled:
                    return 7;
                case GamificationEvent.LoggedInFromWeb:
                    return 8;
                case GamificationEvent.AdminCenterVisited:
                    return 9;
                case GamificationEvent.UserAssigned:
                    return 10;

                // 11 is one past the last known item, so unknown and virtual events get a number
                // after all real items; an error is logged as well.
                default:
                    App.Current.Logger.LogErrorAsync("Unknown gamification event!");
                    return 11;
            }
        }

        public static int ConvertEventToItemNo(this UserspaceState.Types.GamificationCampaign.Types.Step @this)
        {
            return @this.ConvertToGamificationEvent().ConvertEventToItemNo();
        }

        /// <summary>
        /// Returns the localized header text from Resources for each of the ten checklist events.
        /// </summary>
        public static string ConvertEventToNameString(this GamificationEvent @this)
        {
            switch (@this)
            {
                case GamificationEvent.DesktopAppInstalled:
                    return Resources.MasteringZenlavo_ItemHeader_Desktop;
                case GamificationEvent.MobileAppInstalled:
                    return Resources.MasteringZenlavo_ItemHeader_Mobile;
                case GamificationEvent.TresorCreated:
                    return Resources.MasteringZenlavo_ItemHeader_Create;
                case GamificationEvent.FileUploaded:
                    return Resources.MasteringZenlavo_ItemHeader_Upload;
                case GamificationEvent.TresorShared:
                    return Resources.MasteringZenlavo_ItemHeader_Share;
                case GamificationEvent.EncryptedLinkCreated:
                    return Resources.MasteringZenlavo_ItemHeader_Link;
                case GamificationEvent.MyAccountVisited:
                    return Resources.MasteringZenlavo_ItemHeader_Account;
                case GamificationEvent.LoggedInFromWeb:
                    return Resources.MasteringZenlavo_ItemHeader_Web;
                case GamificationEvent.AdminCenterVisited:
                    return Resources.MasteringZenlavo_ItemHeader_AdminCenter;
                case GamificationEvent.UserAssigned:
                    return Resources.MasteringZenlavo_ItemHeader_UserAdded;

                // This branch logs through LogAsync rather than LogErrorAsync, unlike the other
                // default branches in this class, and shows the generic unknown header.
                default:
                    App.Current.Logger.LogAsync("Unknown gamification event!");
                    return Resources.MasteringZenlavo_ItemHeader_Unknown;
            }
        }

        public static string ConvertEventToNameString(this UserspaceState.Types.GamificationCampaign.Types.Step @this)
        {
            return @this.ConvertToGamificationEvent().ConvertEventToNameString();
        }

        /// <summary>
        /// Has no enum overload; it converts the step itself and then picks the localized
        /// description.
        /// </summary>
        public static string ConvertEventToDescriptionString(this UserspaceState.Types.GamificationCampaign.Types.Step self)
        {
            switch (self.ConvertToGamificationEvent())
            {
                // DesktopAppInstalled shows the step-done text instead of an item description of
                // its own.
                case GamificationEvent.DesktopAppInstalled:
                    return Resources.MasteringZenlavo_StepDone;
                case GamificationEvent.MobileAppInstalled:
                    return Resources.MasteringZenlavo_ItemDescription_Mobile;
                case GamificationEvent.TresorCreated:
                    return Resources.MasteringZenlavo_ItemDescription_Created;
                case GamificationEvent.FileUploaded:
                    return Resources.MasteringZenlavo_ItemDescription_Uploaded;
                case GamificationEvent.TresorShared:
                    return Resources.MasteringZenlavo_ItemDescription_Shared;
                case GamificationEvent.EncryptedLinkCreated:
                    return Resources.MasteringZenlavo_ItemDescription_Link;
                case GamificationEvent.MyAccountVisited:
                    return Resources.MasteringZenlavo_ItemDescription_Account;
                case GamificationEvent.LoggedInFromWeb:
                    return Resources.MasteringZenlavo_ItemDescription_Web;
                case GamificationEvent.AdminCenterVisited:
                    return Resources.MasteringZenlavo_ItemDescription_AdminCenter;
                case GamificationEvent.UserAssigned:
                    return Resources.MasteringZenlavo_ItemDescription_UserAdded;

                // Undefined and virtual events log an error and fall back to the generic unknown
                // description.
                default:
                    App.Current.Logger.LogErrorAsync("Unknown gamification event!");
                    return Resources.MasteringZenlavo_ItemDescription_Unknown;
            }
        }

        /// <summary>
        /// A null campaign or null step list gives 0. Example: steps DesktopAppInstalled (done),
        /// TresorCreated (not done) and FileUploadUsed (done) give a total of 2, because
        /// FileUploadUsed is virtual.
        /// </summary>
        public static int TotalCount(this UserspaceState.Types.GamificationCampaign gc)
        {
            return gc?.Step?.Count(step => !step.IsVirtualGamificationEvent()) ?? 0;
        }

        /// <summary>
        /// Uses the same virtual-step filter as TotalCount, so the finished count can never exceed
        /// it; the example above gives 1.
        /// </summary>
        public static int FinishedCount(this UserspaceState.Types.GamificationCampaign gc)
        {
            return gc?.Step?.Count(step => !step.IsVirtualGamificationEvent() && step.Done) ?? 0;
        }
    }
}
