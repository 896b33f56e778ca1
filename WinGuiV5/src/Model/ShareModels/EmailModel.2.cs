/*
 * Builds a share or notification email and opens it in a mail app, Outlook on the web or Gmail.
 * One constructor covers link sharing: a URL plus subject name, typed as file, folder, tresor,
 * invitation or file request. The other builds a manual notification from a list of items. GetBody
 * produces body and subject in two forms: raw text for the mailto path, and URL-encoded pieces for
 * the two web compose URLs. Each Send method joins recipients, subject and body into its target
 * format.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using SmartFormat;
using WinGuiV5.Properties;
using WinGuiV5.Utilities;

namespace WinGuiV5.Model.ShareModels
{
    public class EmailModel
    {
        /// <summary>
        /// Set only by the manual-notification constructor, and used only by that case in GetBody.
        /// </summary>
        private readonly List<ManualEmailNotificationHolder> lines;
        private readonly EmailableLinkType type;
        private readonly string optionalShareMessage;

        public List<string> Recipients { get; private set; }
        public string Url { get; private set; }
        public string SubjectName { get; private set; }
        public bool UseVariant { get; private set; }

        /// <summary>
        /// The mail-app form of the body, without URL encoding; the subject is discarded.
        /// </summary>
        public string InvitationLinkText => this.GetBody(true, out _);

        /// <summary>
        /// These static texts are read once, when the type initializes. The two invitation texts
        /// below are read for each instance.
        /// </summary>
        private static readonly string SubjectFolder = Resources.LL_MailSubject_Folder;
        private static readonly string SubjectFile = Resources.LL_MailSubject_File;
        private static readonly string SubjectTresor = Resources.LL_MailSubject_Tresor;

        private static readonly string BodyFile = Resources.LL_MailBody_File;
        private static readonly string BodyFolder = Resources.LL_MailBody_Folder;
        private static readonly string BodyTresor = Resources.LL_MailBody_Tresor;

        private readonly string inviteEmailBodyLocalized = Resources.Invitation_EmailText;
        private readonly string inviteEmailBodyLocalized_Variant = Resources.Invitation_EmailText_Variant;

        public EmailModel(List<string> recipients, string url, string optionalShareMessage, string subjectName, EmailableLinkType type, bool useVariant = false)
        {
            this.Recipients = recipients;
            this.Url = url;
            this.type = type;
            this.optionalShareMessage = optionalShareMessage;
            this.SubjectName = subjectName;
            this.UseVariant = useVariant;
        }

        /// <summary>
        /// Leaves Url, SubjectName and the share message unset, because the manual case reads only
        /// lines.
        /// </summary>
        public EmailModel(List<string> recipients, List<ManualEmailNotificationHolder> lines)
        {
            this.lines = lines;
            this.Recipients = recipients;
            this.type = EmailableLinkType.ManualEmailNotification;
        }

        private string GetBody(bool isOutlookApp, out string subject)
        {
            subject = null;

            string mailBody = string.Empty;
            // The invitation URL is left raw because its whole body is encoded later. For the web,
            // other link types encode only the URL. For example, "a&b" becomes "a%26b".
            string url = isOutlookApp || this.type == EmailableLinkType.InvitationLink ?
                this.Url :
                WebUtility.UrlEncode(this.Url);

            switch (this.type)
            {
                case EmailableLinkType.File:
                    subject = Smart.Format(SubjectFile, this.SubjectName);
                    mailBody = Smart.Format(BodyFile, this.SubjectName, url);
                    break;

                case EmailableLinkType.Folder:
                    mailBody = Smart.Format(BodyFolder, this.SubjectName, url);
                    subject = Smart.Format(SubjectFolder, this.SubjectName);
                    break;

                case EmailableLinkType.Tresor:
                    mailBody = Smart.Format(BodyTresor, this.SubjectName, url);
                    subject = Smart.Format(SubjectTresor, this.SubjectName);
                    break;

                case EmailableLinkType.InvitationLink:
                    string invitationBody = UseVariant ? inviteEmailBodyLocalized_Variant : inviteEmailBodyLocalized;
                    // The entire formatted invitation is encoded for web use, and kept raw for the
                    // app.
                    mailBody = isOutlookApp ?
                        Smart.Format(invitationBody, this.SubjectName, url) :
                        WebUtility.UrlEncode(Smart.Format(invitationBody, this.SubjectName, url));
                    subject = Smart.Format(SubjectTresor, this.SubjectName);

                    if (!string.IsNullOrEmpty(this.optionalShareMessage))
                    {
                        // The app form gets a blank line before the message. The web form gets one
                        // encoded newline.
                        string message = isOutlookApp ?
                            Environment.NewLine + Environment.NewLine + this.optionalShareMessage :
                            WebUtility.UrlEncode(Environment.NewLine + this.optionalShareMessage);

                        mailBody += message;
                    }

                    break;

                case EmailableLinkType.FileRequest:
                    // The name is wrapped in double quotes for the body only; for example, Docs
                    // appears as "Docs". The subject uses the bare name.
                    mailBody = Properties.Resources.FRL_Email_Body.FormatSmart(new { Name = @"""" + SubjectName + @"""", Url = url});
                    subject = Properties.Resources.FRL_Email_Subject.FormatSmart(SubjectName);
                    break;

                // The item URLs are appended as they are; for the web providers the whole body is
                // encoded at once, unlike the File, Folder and Tresor cases where only the URL
                // is.
                case EmailableLinkType.ManualEmailNotification:
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine(Resources.LL_MailBody_ManualEmailNotification_Welcome);

                    // The "more items" line appears only for two or more items. With two holders,
                    // the body is: welcome, more-items, a blank line, then four lines per item.
                    if (lines.Count > 1)
                    {
                        sb.AppendLine(Resources.LL_MailBody_ManualEmailNotification_MoreItems);
                    }

                    sb.AppendLine();

                    foreach (ManualEmailNotificationHolder l in lines)
                    {
                        string param1 = l.IsDirectory ? Resources.LL_MailBody1_ManualEmailNotification_Folder : Resources.LL_MailBody1_ManualEmailNotification_File;

                        sb.AppendLine(param1.FormatSmart(new { ItemName = l.Name, TresorName = l.TresorName }));
                        sb.AppendLine(Resources.LL_MailBody2_ManualEmailNotification);
                        sb.AppendLine(l.Url);
                        sb.AppendLine();
                    }

                    mailBody = isOutlookApp ? sb.ToString() : WebUtility.UrlEncode(sb.ToString());
                    subject = Resources.LL_MailSubject_ManualEmailNotification;
                    break;
            }

            // Outlook works without encoding & OWA url doesn't work with it
            if (!isOutlookApp)
            {
                // For a type not handled above, subject stays null and UrlEncode returns null, so
                // the web URLs leave out the subject parameter.
                subject = WebUtility.UrlEncode(subject);
            }

            return mailBody;
        }

        /// <summary>
        /// Null recipients give null. Otherwise addresses are joined with ";", so ["a","b"] becomes
        /// "a;b", or "a%3Bb" when encoded.
        /// </summary>
        private string RecipientsAsString(bool urlEncoded = true)
        {
            if (this.Recipients == null)
            {
                return null;
            }

            string recipients = string.Join(";", this.Recipients);
            return urlEncoded ? WebUtility.UrlEncode(recipients) : recipients;
        }

        public void SendInOutlookApp()
        {
            string body = this.GetBody(true, out string subject);
            // Recipients, subject and body go unencoded to the mailto helper.
            CommonUtils.MailtoEmailAddress(this.RecipientsAsString(false), subject, body, false, "https://zenlavo.com/contact");
        }

        public void SendInOwa()
        {
            string recipients = this.RecipientsAsString();
            // A null or empty recipient string leaves out the to parameter. The body parameter is
            // always added, even when empty.
            string recipientParams = string.IsNullOrEmpty(recipients) ? "" : "&to=" + recipients;

            string body = this.GetBody(false, out string subject);
            string subjectParams = string.IsNullOrEmpty(subject) ? "" : "&subject=" + subject;

            CommonUtils.ProcessStart("https://outlook.office.com/?path=/mail/action/compose" +
                                     recipientParams + subjectParams + "&body=" + body);
        }

        public void SendInGmail()
        {
            string recipients = this.RecipientsAsString();
            string recipientParams = string.IsNullOrEmpty(recipients) ? "" : "&to=" + recipients;

            string body = this.GetBody(false, out string subject);
            // Gmail takes the subject as su. The body comes first in this URL, and the optional
            // parameters follow it.
            string subjectParams = string.IsNullOrEmpty(subject) ? "" : "&su=" + subject;

            CommonUtils.ProcessStart("https://mail.google.com/mail/?view=cm&tf=1&fs=1&body="+
                                     body + subjectParams + recipientParams);
        }

        public void Send(MailProviders provider)
        {
            // A provider that is not listed does nothing.
            switch (provider)
            {
                case MailProviders.DefaultApp:
                    this.SendInOutlookApp();
                    break;
                case MailProviders.Gmail:
                    this.SendInGmail();
                    break;
                case MailProviders.OutlookWeb:
                    this.SendInOwa();
                    break;
            }
        }
    }

    /// <summary>
    /// Immutable description of one item in a manual notification. The constructor takes url, name,
    /// tresor name and directory flag, in that order.
    /// </summary>
    public class ManualEmailNotificationHolder
    {
        internal readonly string Url;
        internal readonly string TresorName;
        internal readonly string Name;
        internal readonly bool IsDirectory;

        public ManualEmailNotificationHolder(string url, string name, string tresorName, bool isDirectory)
        {
            this.Url = url;
            this.TresorName = tresorName;
            this.IsDirectory = isDirectory;
            this.Name = name;
        }
    }
}
