/*
 * Holds the details of one link activity and turns them into display text for the activity wall.
 * EncryptedLinkDescription picks a resource template from three things and fills it in with
 * SmartFormat: whether the current user acted (IsYou), whether a file name can be taken from
 * SubjectFilePath, and the action type. Setting SubjectFilePath raises change notices for both
 * description properties, because their text is derived from it. The version, download-limit and
 * expiration properties only store values and announce changes. UpdateGroup swaps in new group
 * data and a new id from a wrapper.
 */
namespace WinGuiV5.ViewModel
{
    using System;
    using System.Windows.Controls;

    using Zenlavo.AsyncCore.ManagedWrapper;

    using WinGuiV5.Utilities;
    using WinGuiV5.Properties;
    using Garrimex.Asyncapi.Messages;

    using SmartFormat;
    using WinGuiV5.Controls;
    using SmartFormat.Core.Extensions;

    public class DetailedEncryptedLinkActivityViewModel: ActivityOccurenceViewModel
    {
        /// <summary>
        /// Path whose file name, taken by MyPath.GetFileName, is the only part of it that appears
        /// in the description text.
        /// </summary>
        private string subjectFilePath;
        public string SubjectFilePath
        {
            get { return subjectFilePath; }
            set
            {
                // The comparison is ordinal, so a path that differs only in letter case counts as
                // a change and refreshes the descriptions.
                if (String.Equals(subjectFilePath, value, StringComparison.Ordinal))
                {
                    return;
                }
                subjectFilePath = value;
                // Both description properties are computed from SubjectFilePath, so bindings to
                // them must be told of the change; the raw property is announced last.
                NotifyPropertyChanged("EncryptedLinkDescription");
                NotifyPropertyChanged("EncryptedLinkDescription_GUI");
                NotifyPropertyChanged("SubjectFilePath");
            }
        }
        /// <summary>
        /// Stored and announced only; nothing in this class reads the version.
        /// </summary>
        private ulong subjectFileVersion;
        public ulong SubjectFileVersion
        {
            get { return subjectFileVersion; }
            set
            {
                if (subjectFileVersion == value)
                {
                    return;
                }
                subjectFileVersion = value;
                NotifyPropertyChanged("SubjectFileVersion");
            }
        }

        /// <summary>
        /// The From/To pairs for download limit and expiration time are stored as given, with no
        /// ordering enforced between From and To, and the description text does not use them.
        /// </summary>
        private long fromDownloadLimit;
        public long FromDownloadLimit
        {
            get { return fromDownloadLimit; }
            set
            {
                if (fromDownloadLimit == value)
                {
                    return;
                }
                fromDownloadLimit = value;
                NotifyPropertyChanged("FromDownloadLimit");
            }
        }

        private long toDownloadLimit;
        public long ToDownloadLimit
        {
            get { return toDownloadLimit; }
            set
            {
                if (toDownloadLimit == value)
                {
                    return;
                }
                toDownloadLimit = value;
                NotifyPropertyChanged("ToDownloadLimit");
            }
        }

        private DateTime fromExpirationTime;
        public DateTime FromExpirationTime
        {
            get { return fromExpirationTime; }
            set
            {
                // DateTime equality compares ticks only, so a new value with the same ticks but a
                // different Kind counts as unchanged and raises no notice.
                if (fromExpirationTime == value)
                {
                    return;
                }
                fromExpirationTime = value;
                NotifyPropertyChanged("FromExpirationTime");
            }
        }

        private DateTime toExpirationTime;
        public DateTime ToExpirationTime
        {
            get { return toExpirationTime; }
            set
            {
                if(toExpirationTime == value)
                {
                    return;
                }
                toExpirationTime = value;
                NotifyPropertyChanged("ToExpirationTime");
            }
        }

        /// <summary>
        /// Set once in the constructor and compared with ModifierUserEmail by IsYou.
        /// </summary>
        private readonly string currentUserEmail;

        /// <summary>
        /// Recomputed on every read, as are ModifierUserName_GUI and both description properties,
        /// so each read reflects the current base-class values.
        /// </summary>
        public bool IsYou
        {
            get 
            {
                var retVal = false;
                // Both addresses are lowercased before the comparison, so two addresses that
                // differ only in case make IsYou true. If either email is null, ToLower throws.
                if (this.currentUserEmail.ToLower().Equals(this.ModifierUserEmail.ToLower()))
                {
                    retVal = true;
                }

                return retVal; 
            }
        }

        public string ModifierUserName_GUI
        {
            get
            {
                // When the current user made the change, the localized word for "you" replaces the
                // name.
                if (IsYou)
                {
                    return Resources.Misc_You;
                }
                return this.ModifierUserName;
            }
        }


        /// <summary>
        /// The group data and id go to the base constructor, which also sets Timestamp from the
        /// group's EndDate; the email is kept for IsYou.
        /// </summary>
        public DetailedEncryptedLinkActivityViewModel(string currentuseremail, ActivityGroup group, Id groupId):
            base(group, groupId)
        {
            this.currentUserEmail = currentuseremail;
        }

        public string EncryptedLinkDescription_GUI
        {
            get
            {
                // Appends ", " to the description, so the empty result for an unlisted action
                // becomes just ", ".
                return this.EncryptedLinkDescription + ", ";
            }
        }
        public string EncryptedLinkDescription
        {
            get
            {
                var fileName = MyPath.GetFileName(this.SubjectFilePath, isFolder: false);
                // hasSubjectAvailable is true when the file name is null or empty. So the
                // !hasSubjectAvailable branches below are the ones that have a file name to show,
                // and the else branches use the _Unresolved templates.
                var hasSubjectAvailable = String.IsNullOrEmpty(fileName);
                // Four branches follow: someone else with a file name, someone else without one,
                // the current user with a file name, and the current user without one.
                if(!IsYou)
                {
                    if (!hasSubjectAvailable)
                    {
                        // Each encrypted-link action shares its template with its plain-link
                        // counterpart.
                        switch (this.ActivityActionType)
                        {
                            case ActivityGroup.Types.Action.EncryptedLinkCreated:
                            case ActivityGroup.Types.Action.PlainLinkCreated:
                                {
                                    // The arguments are the modifier name at index 0 and fileName
                                    // at index 1, and the helper is passed index 1, the position
                                    // of fileName. IsYou is false in this branch, so
                                    // ModifierUserName_GUI yields ModifierUserName.
                                    return Smart.Format(ParamTextBlockHelpers.SurroundIndexedParameterWithZenlavoBlue(
                                        Resources.ActivityWall_Link_Created,
                                        1), this.ModifierUserName_GUI, fileName);
                                }
                            case ActivityGroup.Types.Action.EncryptedLinkGetContent:
                            case ActivityGroup.Types.Action.PlainLinkGetContent:
                                {
                                    return Smart.Format(ParamTextBlockHelpers.SurroundIndexedParameterWithZenlavoBlue(
                                        Resources.ActivityWall_Link_Downloaded,
                                        1), this.ModifierUserName_GUI, fileName);
                                }
                            case ActivityGroup.Types.Action.EncryptedLinkModified:
                            case ActivityGroup.Types.Action.PlainLinkModified:
                                {
                                    return Smart.Format(ParamTextBlockHelpers.SurroundIndexedParameterWithZenlavoBlue(
                                        Resources.ActivityWall_Link_Modified,
                                        1), this.ModifierUserName_GUI, fileName);
                                }
                            case ActivityGroup.Types.Action.EncryptedLinkRevoked:
                            // An expired encrypted link is described with the same wording as a
                            // revoked one.
                            case ActivityGroup.Types.Action.EncryptedLinkExpired:
                            case ActivityGroup.Types.Action.PlainLinkRevoked:
                                {
                                    return Smart.Format(ParamTextBlockHelpers.SurroundIndexedParameterWithZenlavoBlue(
                                        Resources.ActivityWall_Link_Revoked,
                                        1), this.ModifierUserName_GUI, fileName);
                                }
                            // Any action not listed in the cases gives an empty string.
                            default:
                                return "";
                        }
                    }
                    else
                    {
                        // Same action grouping, but with the _Unresolved templates and no helper
                        // call; fileName is still passed at index 1, and here it is null or empty.
                        switch (this.ActivityActionType)
                        {
                            case ActivityGroup.Types.Action.EncryptedLinkCreated:
                            case ActivityGroup.Types.Action.PlainLinkCreated:
                                {
                                    return Smart.Format(Resources.ActivityWall_Link_Created_Unresolved, this.ModifierUserName_GUI, fileName);
                                }
                            case ActivityGroup.Types.Action.EncryptedLinkGetContent:
                            case ActivityGroup.Types.Action.PlainLinkGetContent:
                                {
                                    return Smart.Format(Resources.ActivityWall_Link_Downloaded_Unresolved, this.ModifierUserName_GUI, fileName); ;
                                }
                            case ActivityGroup.Types.Action.EncryptedLinkModified:
                            case ActivityGroup.Types.Action.PlainLinkModified:
                                {
                                    return Smart.Format(Resources.ActivityWall_Link_Modified_Unresolved, this.ModifierUserName_GUI, fileName);
                                }
                            case ActivityGroup.Types.Action.EncryptedLinkRevoked:
                            case ActivityGroup.Types.Action.EncryptedLinkExpired:
                            case ActivityGroup.Types.Action.PlainLinkRevoked:
                                {
                                    return Smart.Format(Resources.ActivityWall_Link_Revoked_Unresolved, this.ModifierUserName_GUI, fileName);
                                }
                            default:
                                return "";
                        }
                    }
                    
                }
                else
                {
                    // For the current user the templates take only fileName, so it sits at index 0
                    // and the helper is passed 0 instead of 1.
                    if (!hasSubjectAvailable)
                    {
                        switch (this.ActivityActionType)
                        {
                            case ActivityGroup.Types.Action.EncryptedLinkCreated:
                            case ActivityGroup.Types.Action.PlainLinkCreated:
                                {
                                    return Smart.Format(ParamTextBlockHelpers.SurroundIndexedParameterWithZenlavoBlue(
                                        Resources.ActivityWall_Link_Created_You,
                                        0), fileName);
                                }
                            case ActivityGroup.Types.Action.EncryptedLinkGetContent:
                            case ActivityGroup.Types.Action.PlainLinkGetContent:
                                {
                                    return Smart.Format(ParamTextBlockHelpers.SurroundIndexedParameterWithZenlavoBlue(
                                        Resources.ActivityWall_Link_Downloaded_You,
                                        0), fileName);
                                }
                            case ActivityGroup.Types.Action.EncryptedLinkModified:
                            case ActivityGroup.Types.Action.PlainLinkModified:
                                {
                                    return Smart.Format(ParamTextBlockHelpers.SurroundIndexedParameterWithZenlavoBlue(
                                        Resources.ActivityWall_Link_Modified_You,
                                        0), fileName);
                                }
                            case ActivityGroup.Types.Action.EncryptedLinkRevoked:
                            case ActivityGroup.Types.Action.EncryptedLinkExpired:
                            case ActivityGroup.Types.Action.PlainLinkRevoked:
                                {
                                    return Smart.Format(ParamTextBlockHelpers.SurroundIndexedParameterWithZenlavoBlue(
                                        Resources.ActivityWall_Link_Revoked_You,
                                        0), fileName);
                                }
                            default:
                                return "";
                        }
                    }
                    else
                    {
                        // Current user with no file name: the _Unresolved_You templates, again
                        // formatted with fileName alone.
                        switch (this.ActivityActionType)
                        {
                            case ActivityGroup.Types.Action.EncryptedLinkCreated:
                            case ActivityGroup.Types.Action.PlainLinkCreated:
                                {
                                    return Smart.Format(Resources.ActivityWall_Link_Created_Unresolved_You, fileName);
                                }
                            case ActivityGroup.Types.Action.EncryptedLinkGetContent:
                            case ActivityGroup.Types.Action.PlainLinkGetContent:
                                {
                                    return Smart.Format(Resources.ActivityWall_Link_Downloaded_Unresolved_You, fileName); ;
                                }
                            case ActivityGroup.Types.Action.EncryptedLinkModified:
                            case ActivityGroup.Types.Action.PlainLinkModified:
                                {
                                    return Smart.Format(Resources.ActivityWall_Link_Modified_Unresolved_You, fileName);
                                }
                            case ActivityGroup.Types.Action.EncryptedLinkRevoked:
                            case ActivityGroup.Types.Action.EncryptedLinkExpired:
                            case ActivityGroup.Types.Action.PlainLinkRevoked:
                                {
                                    return Smart.Format(Resources.ActivityWall_Link_Revoked_Unresolved_You, fileName);
                                }
                            default:
                                return "";
                        }
                    }
                    
                }
            }
        }





        /// <summary>
        /// Replaces the group data and id from a wrapper, setting both before the notice. Only
        /// GroupData is announced, and Timestamp is not re-read from the new group's EndDate.
        /// </summary>
        public override void UpdateGroup(ProtoWrapper<ActivityGroup> group)
        {
            this.GroupData = group.Proto;
            this.GroupId = group.Id;
            this.NotifyPropertyChanged(() => this.GroupData);
        }
    }
}
