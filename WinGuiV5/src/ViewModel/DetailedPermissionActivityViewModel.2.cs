/*
 * Turns one membership or permission activity into localized display text. Settable inputs
 * (subject email and name, from and to permission, and the TresorCreated flag) go through setters
 * that ignore unchanged values and then announce every computed text that reads them, so bindings
 * refresh and the sentences are rebuilt on the next read. PermissionChangeType_GUI picks a
 * resource template from TresorCreated, from whether the current user made the change (IsYou),
 * from whether the current user is the subject (IsYouAreTheSubject), and from the inherited
 * ActivityActionType. The current user's email is fixed at construction and compared
 * case-insensitively with the modifier and subject emails.
 */
using System;
using System.Linq.Expressions;
using Garrimex.Asyncapi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Converters;
using WinGuiV5.Model;
using WinGuiV5.Properties;
using WinGuiV5.Controls;
using SmartFormat;

namespace WinGuiV5.ViewModel
{
    public class DetailedPermissionActivityViewModel : ActivityOccurenceViewModel
    {
        public string SubjectUserEmail
        {
            get { return _subjectUserEmail; }
            set
            {
                // Ordinal comparison means a value that differs only in case counts as a change
                // and re-raises notifications, even though IsYouAreTheSubject itself compares
                // case-insensitively.
                if (string.Equals(_subjectUserEmail, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                _subjectUserEmail = value;
                // IsYouAreTheSubject and both sentence properties read this email, so all of them
                // are announced; each getter recomputes on read, so the order of the notifications
                // does not change the values bindings see.
                NotifyPropertyChanged("IsYouAreTheSubject");
                NotifyPropertyChanged("PermissionChangeType_GUI");
                NotifyPropertyChanged("PermissionChangeType_GUI2");
                NotifyPropertyChanged("SubjectUserEmail");
            }
        }

        public string SubjectUserName
        {
            get { return _subjectUserName; }
            set
            {
                if (string.Equals(_subjectUserName, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                _subjectUserName = value;
                // The name only appears inside sentence text, so unlike the email setter this one
                // does not re-announce IsYouAreTheSubject.
                NotifyPropertyChanged("PermissionChangeType_GUI");
                NotifyPropertyChanged("PermissionChangeType_GUI2");
                NotifyPropertyChanged("SubjectUserName");
            }
        }


        public TresorMemberState.Types.Permission FromPermission
        {
            get { return _fromPermission; }
            set
            {
                if (_fromPermission == value)
                {
                    return;
                }

                _fromPermission = value;
                // Only FromPermission_GUI depends on this value; none of the sentence templates
                // uses the starting permission, so the sentence properties are not announced.
                NotifyPropertyChanged("FromPermission_GUI");
                NotifyPropertyChanged("FromPermission");
            }
        }

        public string FromPermission_GUI
        {
            // Maps the permission to a role with ShareModel.RoleFromPermission, then has a new
            // LocalizedEnumConverter convert it to a string-typed result in the current UI culture
            // and calls ToString on the result.
            get { return new LocalizedEnumConverter().Convert(ShareModel.RoleFromPermission(FromPermission), "".GetType(), null, System.Threading.Thread.CurrentThread.CurrentUICulture).ToString(); }
        }


        public TresorMemberState.Types.Permission ToPermission
        {
            get { return _toPermission; }
            set
            {
                if (_toPermission == value)
                {
                    return;
                }

                _toPermission = value;
                NotifyPropertyChanged("ToPermission_GUI");
                // ToPermission_GUI feeds the permission-changed sentences, so both sentence
                // properties are refreshed along with it.
                NotifyPropertyChanged("PermissionChangeType_GUI");
                NotifyPropertyChanged("PermissionChangeType_GUI2");
                NotifyPropertyChanged("ToPermission");
            }
        }

        public string ToPermission_GUI
        {
            get { return new LocalizedEnumConverter().Convert(ShareModel.RoleFromPermission(ToPermission), "".GetType(), null, System.Threading.Thread.CurrentThread.CurrentUICulture).ToString(); }
        }

        public bool TresorCreated
        {
            get { return _tresorCreated; }
            set
            {
                if (_tresorCreated == value)
                {
                    return;
                }

                _tresorCreated = value;
                // TresorCreated takes priority over every other case in PermissionChangeType_GUI,
                // so changing it changes both sentences.
                NotifyPropertyChanged("PermissionChangeType_GUI");
                NotifyPropertyChanged("PermissionChangeType_GUI2");
                NotifyPropertyChanged("TresorCreated");
            }
        }

        public bool IsYou
        {
            // Both emails are lowercased with the current culture before comparing, so addresses
            // that differ only in letter case match; both _currentUserEmail and ModifierUserEmail
            // must be non-null, since ToLower is called on each.
            get { return _currentUserEmail.ToLower().Equals(ModifierUserEmail.ToLower()); }
        }

        public bool IsYouAreTheSubject
        {
            // Same case-insensitive test against the subject; SubjectUserEmail must be set to a
            // non-null value before this is read, since ToLower is called on it.
            get { return _currentUserEmail.ToLower().Equals(SubjectUserEmail.ToLower()); }
        }

        public string ModifierUserName_GUI
        {
            // The user's name is not a format template, so only the resource goes through Smart.Format.
            get { return IsYou ? SmartFormat.Smart.Format(Resources.Misc_You) : ModifierUserName; }
        }

        public DetailedPermissionActivityViewModel(string currentUserMail, ActivityGroup group, Id groupId)
            : base(group, groupId)
        {
            // _tresorCreated already defaults to false, so this assignment reaches the setter's
            // early return and raises no notification.
            TresorCreated = false;
            // Assigned after the base constructor has run; IsYou and IsYouAreTheSubject rely on it
            // being non-null.
            _currentUserEmail = currentUserMail;
        }

        public string PermissionChangeType_GUI2
        {
            // If PermissionChangeType_GUI returns the text T, this returns T followed by a comma
            // and a space; when no case matches, the result is just the comma and the space.
            get { return PermissionChangeType_GUI + ", "; }
        }

        public string PermissionChangeType_GUI
        {
            get
            {
                // When the creation flag is set, the action type and the subject are ignored and
                // only the creator is mentioned.
                if (TresorCreated)
                {
                    if (!IsYou)
                        return Smart.Format(Resources.ActivityWall_Member_CreatedTheTresor, ModifierUserName_GUI);
                    else
                        return Smart.Format(Resources.ActivityWall_Member_CreatedTheTresor_You);
                }
                else
                {
                    if (!IsYou)
                    {
                        // Another user made the change: templates receive the modifier's display
                        // name, and the subject is either the current user (a _TargetYou template
                        // without a subject name) or someone else (named in the text).
                        switch (ActivityActionType)
                        {
                            case ActivityGroup.Types.Action.MemberInvited:
                                if (IsYouAreTheSubject)
                                {
                                    return Smart.Format(Resources.ActivityWall_Member_Invited_TargetYou, ModifierUserName_GUI);
                                }
                                else 
                                {
                                    // The helper is given index 1 because SubjectUserName is the
                                    // second format argument, after ModifierUserName_GUI; its
                                    // output then serves as the template.
                                    return Smart.Format(ParamTextBlockHelpers.SurroundIndexedParameterWithZenlavoBlue(Resources.ActivityWall_Member_Invited, 1), ModifierUserName_GUI, SubjectUserName);
                                }

                            case ActivityGroup.Types.Action.MemberJoined:
                                // Joined, declined and left describe the subject's own action, so
                                // only the subject's name is passed and no modifier appears.
                                return Smart.Format(Resources.ActivityWall_Member_Joined, SubjectUserName);
                            case ActivityGroup.Types.Action.MemberDeclined:
                                return Smart.Format(Resources.ActivityWall_Member_Declined, SubjectUserName);
                            case ActivityGroup.Types.Action.MemberLeft:
                                return Smart.Format(Resources.ActivityWall_Member_Left, SubjectUserName);
                            case ActivityGroup.Types.Action.MemberRemoved:
                                if (IsYouAreTheSubject)
                                {
                                    return Smart.Format(Resources.ActivityWall_Member_Removed_TargetYou, ModifierUserName_GUI);
                                }
                                else
                                {
                                    return Smart.Format(ParamTextBlockHelpers.SurroundIndexedParameterWithZenlavoBlue(Resources.ActivityWall_Member_Removed, 1), ModifierUserName_GUI, SubjectUserName);
                                }
                            case ActivityGroup.Types.Action.MemberPermissionChanged:
                                if (IsYouAreTheSubject)
                                {
                                    return Smart.Format(Resources.ActivityWall_Member_ChangedPermission_TargetYou, ModifierUserName_GUI, ToPermission_GUI);
                                }
                                else
                                {
                                    // Format arguments are the modifier name at index 0, the
                                    // subject name at index 1 (the index handed to the helper) and
                                    // the localized target permission at index 2.
                                    return Smart.Format(ParamTextBlockHelpers.SurroundIndexedParameterWithZenlavoBlue(Resources.ActivityWall_Member_ChangedPermission, 1), ModifierUserName_GUI, SubjectUserName, ToPermission_GUI);
                                }
                            // Actions not listed produce an empty string.
                            default: return "";
                        }
                    }
                    else
                    {
                        // The current user made the change, so templates carry no modifier name;
                        // the subject's name becomes argument 0, which is why the helper is called
                        // with index 0 below.
                        switch (ActivityActionType)
                        {
                            case ActivityGroup.Types.Action.MemberInvited:
                                return Smart.Format(ParamTextBlockHelpers.SurroundIndexedParameterWithZenlavoBlue(Resources.ActivityWall_Member_Invited_You, 0), SubjectUserName);
                            case ActivityGroup.Types.Action.MemberJoined:
                                return Smart.Format(Resources.ActivityWall_Member_Joined_You);
                            case ActivityGroup.Types.Action.MemberDeclined:
                                return Smart.Format(Resources.ActivityWall_Member_Declined_You);
                            case ActivityGroup.Types.Action.MemberLeft:
                                return Smart.Format(Resources.ActivityWall_Member_Left_You);
                            case ActivityGroup.Types.Action.MemberRemoved:
                                return Smart.Format(ParamTextBlockHelpers.SurroundIndexedParameterWithZenlavoBlue(Resources.ActivityWall_Member_Removed_You, 0), SubjectUserName);
                            case ActivityGroup.Types.Action.MemberPermissionChanged:
                                if (IsYouAreTheSubject)
                                {
                                    // The current user changed their own permission, so only the
                                    // new permission is inserted.
                                    return Smart.Format(Resources.ActivityWall_Member_PermissionChanged_You_TargetYou, ToPermission_GUI);
                                }
                                else
                                {
                                    return Smart.Format(ParamTextBlockHelpers.SurroundIndexedParameterWithZenlavoBlue(Resources.ActivityWall_Member_PermissionChanged_You, 0), SubjectUserName, ToPermission_GUI);
                                }
                            default: return "";
                        }
                    }  
                }
            }
        }

        public override void UpdateGroup(ProtoWrapper<ActivityGroup> group)
        {
            // Replaces the group payload and id with those from the wrapper; the change is
            // announced through the expression overload, which takes the property name from the
            // lambda.
            GroupData = group.Proto;
            GroupId = group.Id;

            NotifyPropertyChanged(()=> GroupData);
        }

        private string _subjectUserEmail;

        private string _subjectUserName;

        private TresorMemberState.Types.Permission _fromPermission;

        private TresorMemberState.Types.Permission _toPermission;

        private bool _tresorCreated;

        /// <summary>
        /// Set once in the constructor; the value that IsYou and IsYouAreTheSubject compare
        /// against.
        /// </summary>
        private readonly string _currentUserEmail;


    }
}
