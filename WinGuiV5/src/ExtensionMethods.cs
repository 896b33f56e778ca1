/*
 * Collects the client's static extension helpers in one class. Some handle events: a one-shot CLR
 * subscription, null-tolerant raising of PropertyChanged, and filtered property listeners. Some
 * move SecureString contents to plain strings, BSTRs and byte arrays, and wipe the temporary
 * buffers. Others classify or convert protocol message values such as activity actions,
 * permissions, errors, transfer groups and languages. The remaining helpers format users, dates
 * and dictionaries. No state is shared between calls except one read-only list of invitation
 * states.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media.Effects;
using System.Linq.Expressions;
using Zenlavo.AsyncCore.ManagedWrapper;
using Communication;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Properties;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.PathUtilities;
using ICommand = System.Windows.Input.ICommand;
using WinGuiV5.ViewModel;
using System.Collections.ObjectModel;
using WinGuiV5.Windows;
using System.Security.Cryptography.X509Certificates;
using SmartFormat;
using static Zenlavo.AsyncApi.Messages.LiveLinkState.Types;
using Timer = System.Windows.Forms.Timer;

namespace WinGuiV5
{
    /// <summary>
    /// Stateless: each method depends only on its arguments, plus the read-only invitation list
    /// and, for one fallback, the application logger.
    /// </summary>
    internal static class ExtensionMethods
    {
        /// <summary>
        /// Subscribes handler to the CLR event eventName of obj and removes it again after its
        /// first call.
        /// </summary>
        public static void ListenOnce(this object obj, string eventName, EventHandler handler)
        {
            // GetEvent finds only public events, so eventName must name one whose delegate type
            // accepts an EventHandler; otherwise eventInfo is null and AddEventHandler throws.
            var eventInfo = obj.GetType().GetEvent(eventName);
            // Declared before it is assigned so the lambda can refer to itself and pass the same
            // delegate instance to RemoveEventHandler.
            EventHandler once = null;
            once = (sender, args) =>
            {
                // Unsubscribing before the handler runs means a handler that raises the event
                // again, or throws, still gets only this one call.
                eventInfo.RemoveEventHandler(obj, once);
                handler(sender, args);
            };
            eventInfo.AddEventHandler(obj, once);
        }

        public static void RaisePropertyChangedEvent(this PropertyChangedEventHandler notify, string propertyName, object sender)
        {
            // A null delegate means nobody subscribed, so raising becomes a no-op instead of a
            // NullReferenceException.
            if (notify != null)
            {
                notify(sender, new PropertyChangedEventArgs(propertyName));
            }
        }

        private static void OnPropertyChanged<T>(this T obj, string propName, Action action) where T : INotifyPropertyChanged
        {
            // The subscription is never removed, so action stays reachable for as long as obj is
            // and fires on every later change of that property.
            obj.PropertyChanged += (sender, args) =>
            {
                // An exact, case-sensitive match: a notification with a null or empty name, which
                // WPF treats as "all properties", does not trigger action.
                if (args.PropertyName == propName)
                {
                    action();
                }
            };
        }

        [Obsolete("Don't use this!")]
        public static void OnDangerousPropertyChanged<T>(this T obj,
            Expression<Func<T, object>> expression, Action action) where T : INotifyPropertyChanged
        {
            // The property name is derived from the lambda by ExpressionUtilities; the listener is
            // then attached through the private string-based overload.
            var propName = ExpressionUtilities.PropertyToString<T>(expression);
            obj.OnPropertyChanged(propName, action);
        }
        #region SecureString extensions

        public static string ToStringFromBytesDeprecated(this byte[] bytes)
        {
            // Each pair of bytes becomes one UTF-16 char in the machine's byte order, so four
            // bytes give two chars. An odd count leaves the destination one byte short, and
            // BlockCopy then throws.
            char[] chars = new char[bytes.Length / sizeof(char)];
            Buffer.BlockCopy(bytes, 0, chars, 0, bytes.Length);
            return new string(chars);
        }

        public static Password ToPasswordFromSecureString(this SecureString sstr)
        {
            // The whole secret goes through an ordinary managed string, which cannot be wiped. A
            // null sstr yields a null string here.
            return new Password { Password_ = sstr.ToStringFromSecureString() };
        }

        public static string ToStringFromSecureString(this SecureString sstr)
        {
            // Null passes through as null rather than throwing.
            if (sstr == null)
                return null;

            IntPtr ptr = IntPtr.Zero;
            try
            {
                // The secret is unmanaged and readable from here until the finally block zeroes
                // and frees the BSTR, which also happens if the copy throws.
                ptr = Marshal.SecureStringToBSTR(sstr);
                // The returned managed string holds the secret in clear text for as long as the
                // caller keeps it.
                return Marshal.PtrToStringBSTR(ptr);
            }
            finally
            {
                if (ptr != IntPtr.Zero)
                    Marshal.ZeroFreeBSTR(ptr);
            }
        }



        public static bool SecureStringEquals(this SecureString secureString1, SecureString secureString2)
        {
            // Both arguments are mandatory, unlike ToStringFromSecureString, which tolerates null.
            if (secureString1 == null)
            {
                throw new ArgumentNullException("secureString1");
            }
            if (secureString2 == null)
            {
                throw new ArgumentNullException("secureString2");
            }

            // Lengths are compared first in UTF-16 chars, so a mismatch returns false without ever
            // decrypting either secret.
            if (secureString1.Length != secureString2.Length)
            {
                return false;
            }

            IntPtr ss1Ptr = IntPtr.Zero;
            IntPtr ss2Ptr = IntPtr.Zero;
            char[] ss1 = null;
            byte[] ss1Chars = null;
            char[] ss2 = null;
            byte[] ss2Chars = null;
            try
            {
                ss1 = new char[secureString1.Length];
                ss1Ptr = Marshal.SecureStringToBSTR(secureString1);
                // Marshal.Copy reads exactly Length chars from the BSTR into a managed array that
                // the finally block can wipe.
                Marshal.Copy(ss1Ptr, ss1, 0, ss1.Length);
                ss1Chars = System.Text.Encoding.UTF8.GetBytes(ss1);
                // Sized from secureString1 because the earlier check guarantees both lengths are
                // equal.
                ss2 = new char[secureString1.Length];
                ss2Ptr = Marshal.SecureStringToBSTR(secureString2);
                Marshal.Copy(ss2Ptr, ss2, 0, ss2.Length);
                ss2Chars = System.Text.Encoding.UTF8.GetBytes(ss2);

                // The comparison runs on the UTF-8 encodings of the two char arrays, so equal char
                // sequences give equal bytes.
                return ss1Chars.SequenceEqual(ss2Chars);
            }
            finally
            {

                // Cleanup order for each secret: zero and free the unmanaged BSTR, then overwrite
                // the managed char copy and its UTF-8 bytes.
                if (ss1Ptr != IntPtr.Zero)
                    Marshal.ZeroFreeBSTR(ss1Ptr);
                ZeroOut(ss1);
                ZeroOut(ss1Chars);

                if (ss2Ptr != IntPtr.Zero)
                    Marshal.ZeroFreeBSTR(ss2Ptr);
                ZeroOut(ss2);
                ZeroOut(ss2Chars);
            }
        }

        public static string SyncPathNonUnc(this Zenlavo.AsyncApi.Messages.TresorState tresor)
        {
            // Converts the tresor's sync path with FsPathUtils.ToNonUncPath, which handles the
            // path rules.
            return FsPathUtils.ToNonUncPath(tresor.SyncPath);
        }

        /// <summary>
        /// Overwrites each element with default(T), 0 or '\0', so copied secrets do not linger in
        /// memory until garbage collection.
        /// </summary>
        private static void ZeroOut<T>(T[] array)
        {
            for (var i = 0; i < array.Length; i++)
            {
                array[i] = default(T);
            }
        }

        /// <summary>
        /// The caller owns the returned SecureString: it is not made read-only and should be
        /// disposed. A null str makes the foreach throw.
        /// </summary>
        public static SecureString ToSecureString(this string str)
        {
            // An empty input yields an empty SecureString of length 0.
            SecureString secureStr = new SecureString();
            foreach (Char c in str)
                secureStr.AppendChar(c);
            
            return secureStr;
        }                

        #endregion

        #region enum <-> string

        /// <summary>
        /// Maps tracking levels to the lower-case names used in metrics.
        /// </summary>
        public static string ToMetricString(this TrackingState stat)
        {
            switch (stat)
            {
                case TrackingState.Off:
                    return "off";
                case TrackingState.Minimal:
                    return "minimal";
                case TrackingState.Detailed:
                    return "detailed";
                case TrackingState.Verified:
                    return "verified";
                default:
                    // Any value without its own case falls back to its enum name lower-cased with
                    // the current culture, so a member named "Foo" gives "foo".
                    return stat.ToString().ToLower();
            }
        }

        #endregion

        #region SafeInvoke

        /// <summary>
        /// The SafeInvoke overloads call the delegate only if it is non-null; a null delegate does
        /// nothing.
        /// </summary>
        public static void SafeInvoke(this Action action)
        {
            if (action != null) action();
        }

        public static void SafeInvoke<T1>(this Action<T1> action, T1 param1)
        {
            if (action != null) action(param1);
        }

        public static void SafeInvoke<T1, T2>(this Action<T1, T2> action, T1 param1, T2 param2)
        {
            if (action != null) action(param1, param2);
        }

        #endregion

        #region Errors

        public static bool IsTrue(this ModalDialogResult res)
        {
            // Both the Yes and Ok dialog results count as acceptance.
            return res == ModalDialogResult.Yes || res == ModalDialogResult.Ok;
        }

        public static bool IsError(this Error.Types.ErrorCode error)
        {
            // Every code other than AsyncNoError counts as an error, including codes added later.
            return error != Error.Types.ErrorCode.AsyncNoError;
        }

        public static bool IsNoError(this Error.Types.ErrorCode error)
        {
            return error == Error.Types.ErrorCode.AsyncNoError;
        }

        public static bool IsError(this Error error)
        {
            // A missing Error object counts as success, so IsNotError(null) returns true.
            if (error == null) return false;
            return error.Code.IsError();
        }

        public static bool IsNotError(this Error error)
        {
            // Exactly the negation of IsError(Error), including its null handling.
            return !error.IsError();
        }

        #endregion

        #region object extensions

        public static bool IsActive(this ProtoWrapper<TransferGroupState> transferGroup)
        {
            // Returns false when the wrapper or its proto is null, rather than throwing.
            return transferGroup?.Proto?.State == TransferGroupState.Types.State.Active;
        }

        public static TransferGroupState.Types.Type GetTransferType(this ProtoWrapper<TransferGroupState> transferGroup)
        {
            // Falls back to Upload when the wrapper or its proto is null, so callers always get a
            // concrete type.
            return transferGroup?.Proto?.Type ?? TransferGroupState.Types.Type.Upload;
        }

        public static bool YourTresor(this ProtoWrapper<TresorState> tresor)
        {
            // True only for Owner; a null wrapper, a null proto or any lesser permission gives
            // false.
            return tresor?.Proto?.Permission == TresorMemberState.Types.Permission.Owner;
        }

        public static bool IsFileActivity(this ActivityGroup.Types.Action act)
        {
            // Undefined and the tresor-collection create, rename, move and delete actions are
            // grouped with the file actions.
            return act == ActivityGroup.Types.Action.Undefined ||
                   act == ActivityGroup.Types.Action.FileNew ||
                   act == ActivityGroup.Types.Action.FileOffline ||
                   act == ActivityGroup.Types.Action.FileUpdate ||
                   act == ActivityGroup.Types.Action.TresorCollectionDelete ||
                   act == ActivityGroup.Types.Action.FileRename ||
                   act == ActivityGroup.Types.Action.TresorCollectionCreate ||
                   act == ActivityGroup.Types.Action.TresorCollectionRename ||
                   act == ActivityGroup.Types.Action.TresorCollectionMove ||
                   act == ActivityGroup.Types.Action.FileMove ||
                   act == ActivityGroup.Types.Action.FileDelete ||
                   act == ActivityGroup.Types.Action.FileRevert;
        }
        /// <summary>
        /// The union of the encrypted, invitation and live-link groups below (5 + 4 + 4 = 13
        /// actions); file-request link actions are not included.
        /// </summary>
        public static bool IsLinkActivity(this ActivityGroup.Types.Action act)
        {
            return act == ActivityGroup.Types.Action.ShareLinkCreate ||
                   act == ActivityGroup.Types.Action.ShareLinkOpen ||
                   act == ActivityGroup.Types.Action.ShareLinkREAD ||
                   act == ActivityGroup.Types.Action.ShareLinkWRITE ||
                   act == ActivityGroup.Types.Action.ShareLinkFileUpload ||
                   act == ActivityGroup.Types.Action.ShareLinkCreateCollectionInviter ||
                   act == ActivityGroup.Types.Action.ShareLinkCreateUserInviter ||
                   act == ActivityGroup.Types.Action.ShareLinkCreateRegGuest ||
                   act == ActivityGroup.Types.Action.ShareLinkCreateGuest ||
                   act == ActivityGroup.Types.Action.LiveLinkCreate ||
                   act == ActivityGroup.Types.Action.LiveLinkListFiles ||
                   act == ActivityGroup.Types.Action.LiveLinkGetFile ||
                   act == ActivityGroup.Types.Action.LiveLinkGetSignedKey;
        }

        /// <summary>
        /// The five share-link actions that are neither invitation nor live-link actions.
        /// </summary>
        public static bool IsEncryptedLinkActivity(this ActivityGroup.Types.Action act)
        {
            return
                   act == ActivityGroup.Types.Action.ShareLinkCreate ||
                   act == ActivityGroup.Types.Action.ShareLinkOpen ||
                   act == ActivityGroup.Types.Action.ShareLinkREAD ||
                   act == ActivityGroup.Types.Action.ShareLinkWRITE ||
                   act == ActivityGroup.Types.Action.ShareLinkFileUpload;
        }

        public static bool IsInvitationLinkActivity(this ActivityGroup.Types.Action act)
        {
            // The four share-link creations that invite collection members, users, registered
            // guests or guests.
            return act == ActivityGroup.Types.Action.ShareLinkCreateCollectionInviter ||
                   act == ActivityGroup.Types.Action.ShareLinkCreateUserInviter ||
                   act == ActivityGroup.Types.Action.ShareLinkCreateRegGuest ||
                   act == ActivityGroup.Types.Action.ShareLinkCreateGuest;
        }

        public static bool IsLiveLinkActivity(this ActivityGroup.Types.Action act)
        {
            // The four live-link actions; every one is also accepted by IsLinkActivity.
            return act == ActivityGroup.Types.Action.LiveLinkCreate ||
                   act == ActivityGroup.Types.Action.LiveLinkListFiles ||
                   act == ActivityGroup.Types.Action.LiveLinkGetFile ||
                   act == ActivityGroup.Types.Action.LiveLinkGetSignedKey;
        }

        public static bool IsFileRequestLinkActivity(this ActivityGroup.Types.Action act)
        {
            // A separate group that none of the other link classifiers include.
            return act == ActivityGroup.Types.Action.FileRequestLinkCreate ||
                   act == ActivityGroup.Types.Action.FileRequestLinkUpload ||
                   act == ActivityGroup.Types.Action.FileRequestLinkUploadFinished;
        }

        public static bool IsPermissionActivity(this ActivityGroup.Types.Action act)
        {
            // Sharing, unsharing, invitation, team-removal and admin-role actions, which change
            // who can access something.
            return act == ActivityGroup.Types.Action.TresorCollectionUnshareFromUser ||
                   act == ActivityGroup.Types.Action.TresorCollectionUserRemovedFromTeam ||
                   act == ActivityGroup.Types.Action.TresorUserInviteDirect ||
                   act == ActivityGroup.Types.Action.TresorCollectionShareWithUser ||
                   act == ActivityGroup.Types.Action.TresorCollectionShareWithTeam ||
                   act == ActivityGroup.Types.Action.TresorCollectionInvite ||
                   act == ActivityGroup.Types.Action.TresorCollectionInvitationAccepted ||
                   act == ActivityGroup.Types.Action.TresorCollectionInvitationDeclined ||
                   act == ActivityGroup.Types.Action.AdminRoleChange ||
                   act == ActivityGroup.Types.Action.TresorCollectionShareWithCollection;
        }

        /// <summary>
        /// FirstOrDefault meghivas ha van Activity, ha nincs akkor null
        /// </summary>
        /// <param name="group"></param>
        /// <returns></returns>
        public static ActivityGroup.Types.Activity GetFirstEvent(this ActivityGroup group)
        {
            // Returns null both when the group has no activities and when the Activity collection
            // itself is null.
            return group.Activity?.FirstOrDefault();
        }

        public static bool HasOneEvent(this ActivityGroup group)
        {
            // A null collection compares as not equal to 1, so this returns false instead of
            // throwing.
            return group.Activity?.Count == 1;
        }

        public static bool HasMultipleEvents(this ActivityGroup group)
        {
            // Reads Activity.Count directly with no null check, unlike HasOneEvent.
            return group.Activity.Count > 1;
        }

        public static string GetName(this User user)
        {
            // The full name is used only when both first and last name are present. Otherwise the
            // email is returned, or an empty string if that is missing too; a user with FirstName
            // "Ann" and an empty LastName therefore shows their email.
            return (string.IsNullOrEmpty(user.FirstName) || string.IsNullOrEmpty(user.LastName))
                ? string.IsNullOrEmpty(user.Email) ? "" : user.Email
                : user.FirstName + " " + user.LastName;
        }
        public static string GetNameWithoutEmail(this User user)
        {
            // No emptiness checks, so a missing part leaves a stray space, for example "Ann ".
            return user.FirstName + " " + user.LastName;
        }
        public static bool HasName(this User user)
        {
            // Both parts are required, matching the condition GetName uses to choose the full
            // name.
            return user.FirstName.IsNotNullOrEmpty() && user.LastName.IsNotNullOrEmpty();
        }
        public static string GetNameWithEmail(this User user)
        {
            // Same fallback as GetName, but a full name is followed by the email in parentheses,
            // formatted with SmartFormat. If the email is empty, only the name is returned.
            return (string.IsNullOrEmpty(user.FirstName) || string.IsNullOrEmpty(user.LastName))
                ? string.IsNullOrEmpty(user.Email) ? "" : user.Email
                : user.FirstName + " " + user.LastName + (string.IsNullOrEmpty(user.Email) ? "" : " ({0})".FormatSmart(user.Email));
        }

        public static string ToYearMonthDayHourMinuteWithNumbers(this DateTime self)
        {
            // Both DateTime helpers only forward to DateTimeFormatter, which defines the formats.
            return DateTimeFormatter.ToYearMonthDayHourMinuteWithNumbers(self);
        }

        public static string ToTodayOrTomorrowTime(this DateTime self)
        {
            return DateTimeFormatter.ToTodayOrTomorrowTime(self);
        }

        public static bool IsResolved(this ActivityGroup.Types.Activity act)
        {
            // An activity counts as resolved once any one of these is present: an object path, an
            // object user's email, at least one invited user, or a title.
            return !act.ObjectPath.IsNullOrEmpty() || !string.IsNullOrEmpty(act.ObjectUser?.Email) ||
                   act.InvitationLinkInvitedUser?.Count > 0 || !act.Title.IsNullOrEmpty();
        }

        public static TresorMemberState.Types.Permission ToPermission(this Roles role)
        {
            // A one-to-one mapping between the five Roles and the five permission values; ToRoles
            // is its exact inverse.
            switch (role)
            {
                case Roles.Viewer:
                    return TresorMemberState.Types.Permission.Viewer;
                case Roles.Editor:
                    return TresorMemberState.Types.Permission.Editor;
                case Roles.Manager:
                    return TresorMemberState.Types.Permission.Manager;
                case Roles.Owner:
                    return TresorMemberState.Types.Permission.Owner;
                case Roles.Unknown:
                    return TresorMemberState.Types.Permission.Unknown;
            }

            // Any value without a case, such as an integer cast to Roles, raises
            // ArgumentOutOfRangeException carrying that value.
            throw new ArgumentOutOfRangeException(nameof(role), role, null);
        }

        public static Roles ToRoles(this TresorMemberState.Types.Permission permission)
        {
            switch (permission)
            {
                case TresorMemberState.Types.Permission.Unknown:
                    return Roles.Unknown;
                case TresorMemberState.Types.Permission.Viewer:
                    return Roles.Viewer;
                case TresorMemberState.Types.Permission.Editor:
                    return Roles.Editor;
                case TresorMemberState.Types.Permission.Manager:
                    return Roles.Manager;
                case TresorMemberState.Types.Permission.Owner:
                    return Roles.Owner;
            }

            // Same rule as ToPermission for unmatched permission values.
            throw new ArgumentOutOfRangeException(nameof(permission), permission, null);
        }

        public static bool IsTresorLink(this LiveLinkState link)
        {
            // A link counts as a tresor link when it points to a directory and names no file.
            return link.IsDirectory && string.IsNullOrEmpty(link.FileName);
        }

        public static ActivityGroup.Types.Action ToActivity(this GetFileVersionsResultInner.Types.FileVersion.Types.Action act)
        {
            switch (act)
            {
                case GetFileVersionsResultInner.Types.FileVersion.Types.Action.None: return ActivityGroup.Types.Action.Undefined;
                case GetFileVersionsResultInner.Types.FileVersion.Types.Action.Moved: return ActivityGroup.Types.Action.FileMove;
                case GetFileVersionsResultInner.Types.FileVersion.Types.Action.Removed: return ActivityGroup.Types.Action.FileDelete;
                case GetFileVersionsResultInner.Types.FileVersion.Types.Action.Create: return ActivityGroup.Types.Action.FileNew;
                case GetFileVersionsResultInner.Types.FileVersion.Types.Action.Update: return ActivityGroup.Types.Action.FileUpdate;
                // Rename and RenameAndMove both map to FileRename, so the move part of a combined
                // change is not kept.
                case GetFileVersionsResultInner.Types.FileVersion.Types.Action.Rename:
                case GetFileVersionsResultInner.Types.FileVersion.Types.Action.RenameAndMove: return ActivityGroup.Types.Action.FileRename;
                case GetFileVersionsResultInner.Types.FileVersion.Types.Action.Revert: return ActivityGroup.Types.Action.FileRevert;
            }

            // An unmatched version action is logged as an error and shown as FileNew, so
            // translation never throws.
            App.Current.Logger.LogErrorAsync("Unknown file version activity to translate");
            return ActivityGroup.Types.Action.FileNew;
        }

        public static SelectableLanguage ToSelectableLanguage(this GlobalState.Types.Language lang)
        {
            // Checks are case-sensitive prefix matches in a fixed order, so "en-US" maps to
            // English while "EN" and unlisted codes map to Missing. A null LanguageCode throws.
            if (lang.LanguageCode.StartsWith("en")) return SelectableLanguage.English;
            if (lang.LanguageCode.StartsWith("de")) return SelectableLanguage.German;
            if (lang.LanguageCode.StartsWith("hu")) return SelectableLanguage.Hungarian;
            if (lang.LanguageCode.StartsWith("fr")) return SelectableLanguage.French;
            if (lang.LanguageCode.StartsWith("es")) return SelectableLanguage.Spanish;
            return SelectableLanguage.Missing;
        }

        public static string ToFormattedString(this Dictionary<string, string> dict)
        {
            // Null and empty dictionaries both give "{}", so the trailing-comma removal below
            // always has a character to strip.
            if (dict == null || !dict.Any()) return "{}";
            // Builds "{key:value," for each pair in enumeration order without quoting or escaping;
            // {a=1, b=2} becomes "{a:1,b:2,".
            string tmp =
                dict.Aggregate("{", (current, kvp) => current + kvp.Key + ":" + kvp.Value + ",");
            // Replaces the final comma with a closing brace: "{a:1,b:2," becomes "{a:1,b:2}".
            return tmp.Remove(tmp.Length - 1, 1) + "}";
        }
        #endregion

        #region invitations

        /// <summary>
        /// Wrapped in a ReadOnlyCollection so the shared static list cannot be changed through the
        /// IList interface.
        /// </summary>
        private static readonly IList<TresorState.Types.State> InvitationStates =
            new ReadOnlyCollection<TresorState.Types.State>(
                    new List<TresorState.Types.State>
        {
            TresorState.Types.State.InvitationReceived,
            TresorState.Types.State.InvitationDeclined,
            TresorState.Types.State.InvitationReceivedAutoDecline,
            TresorState.Types.State.InvitationOpenedShareLink,
            TresorState.Types.State.InvitationReceivedInSync
        });

        public static bool IsInvitation(this TresorState state)
        {
            // A null state is treated as None, which is not in the list, so the result is false.
            return InvitationStates.Contains(state?.State ?? Zenlavo.AsyncApi.Messages.TresorState.Types.State.None);
        }
        #endregion

        public static int Count(this ICollectionView cv)
        {
            // Enumerates the view, so the count reflects its current filtering and walks every
            // item on each call.
            return cv.Cast<object>().Count();
        }
    }
}
