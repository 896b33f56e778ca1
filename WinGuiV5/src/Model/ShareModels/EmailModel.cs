/*
 * Builds a mail subject and body from the link type and sends them through the default mail app,
 * Outlook on the web or Gmail. The two constructors select two modes. One shares a single link
 * with a name, a URL and an optional message. The other lists several items for a manual
 * notification. GetBody is the only place the text is produced; every send path calls it and joins
 * the recipients with semicolons before handing off.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using SmartFormat;
using WinGuiV5.Utilities;

namespace WinGuiV5.Model.ShareModels
{
    /// <summary>
    /// This class contructs all the email happenings. It maintains the state of recipients, url and the type of the item.
    /// You have can send an email by calling any of the Send methods.
    /// </summary>
    public class EmailModel
    {
        /// <summary>
        /// Set only by the manual-notification constructor and read only in that branch of GetBody;
        /// it is null in share-link mode.
        /// </summary>
        private readonly List<ManualEmailNotificationHolder> lines;

        /// <summary>
        /// Fixed at construction; it selects which template branch GetBody uses.
        /// </summary>
        private readonly EmailableLinkType type;
        private readonly string optionalShareMessage;
        public List<string> Recipients { get; private set; }
        public string Url { get; private set; }
        public string SubjectName { get; private set; }
        public bool UseVariant { get; private set; }
        /// <summary>
        /// Static readonly, so these templates are read once when the type initializes. The two
        /// invitation templates below are instance fields and are read again for each new instance.
        /// </summary>
        private static readonly string SubjectFolder = Properties.Resources.LL_MailSubject_Folder;
        private static readonly string SubjectFile = Properties.Resources.LL_MailSubject_File;
        private static readonly string SubjectTresor = Properties.Resources.LL_MailSubject_Tresor;

        private static readonly string BodyFile = Properties.Resources.LL_MailBody_File;
        private static readonly string BodyFolder = Properties.Resources.LL_MailBody_Folder;
        private static readonly string BodyTresor = Properties.Resources.LL_MailBody_Tresor;
        private readonly string inviteEmailBodyLocalized = Properties.Resources.Invitation_EmailText;
        private readonly string inviteEmailBodyLocalized_Variant = Properties.Resources.Invitation_EmailText_Variant;

        public EmailModel(List<string> recipients, string url, string optionalShareMessage, string subjectName, EmailableLinkType type, bool useVariant = false)
        {
            Recipients = recipients;
            Url = url;

            this.type = type;
            this.optionalShareMessage = optionalShareMessage;
            SubjectName = subjectName;
            UseVariant = useVariant;
        }

        /// <summary>
        /// In this mode Url, SubjectName and the share message stay null.
        /// </summary>
        public EmailModel(List<string> recipients, List<ManualEmailNotificationHolder> lines)
        {
            this.lines = lines;
            Recipients = recipients;
            type = EmailableLinkType.ManualEmailNotification;
        }

        public string InvitationLinkText
        {
            // Exposes only the body; the subject is discarded.
            get { string s; return GetBody(out s); }
        }

        /// <summary>
        /// Builds the subject and body based on the type of the item this email represents. 
        /// </summary>
        private string GetBody(out string subject)
        {
            // For a type that matches no case, the subject stays null and the body empty. The URL
            // builders then omit both fields.
            subject = null;
            string body = string.Empty;

            switch (type)
            {
                case EmailableLinkType.File:
                    subject = SubjectFile.FormatSmart(SubjectName);
                    body = BodyFile.FormatSmart(SubjectName, Url);
                    break;
                case EmailableLinkType.Folder:
                    body = BodyFolder.FormatSmart(SubjectName, Url);
                    subject = SubjectFolder.FormatSmart(SubjectName);
                    break;
                case EmailableLinkType.Tresor:
                    body = BodyTresor.FormatSmart(SubjectName, Url);
                    subject = SubjectTresor.FormatSmart(SubjectName);
                    break;
                case EmailableLinkType.InvitationLink:
                    // UseVariant picks the alternate invitation template. Both templates receive
                    // the name and URL positionally.
                    body = (UseVariant ? inviteEmailBodyLocalized_Variant : inviteEmailBodyLocalized).FormatSmart(SubjectName, Url);
                    subject = SubjectTresor.FormatSmart(SubjectName);
                    // The optional message follows the template on a new line, for example the
                    // template text, then a line break, then the message.
                    if (!string.IsNullOrEmpty(optionalShareMessage))
                    {
                        string message = Environment.NewLine + optionalShareMessage;
                        body += message;
                    }
                    break;

                case EmailableLinkType.FileRequest:
                    // This template uses named placeholders. The name is wrapped in quotes, so a
                    // SubjectName of Reports becomes "Reports".
                    body = Properties.Resources.FRL_Email_Body.FormatSmart(new { FileListName = $"\"{SubjectName}\"", url = Url });
                    subject = Properties.Resources.FRL_Email_Subject.FormatSmart(SubjectName);
                    break;

                case EmailableLinkType.ManualEmailNotification:
                    var sb = new System.Text.StringBuilder();
                    sb.AppendLine(Properties.Resources.LL_MailBody_ManualEmailNotification_Welcome);

                    // The more-items line is added only for more than one item. With three items
                    // the body is the welcome line, the more-items line and a blank line, followed
                    // by four lines per item: the name line, a fixed line, the URL and a blank
                    // line.
                    if (lines.Count > 1)
                        sb.AppendLine(Properties.Resources.LL_MailBody_ManualEmailNotification_MoreItems);

                    sb.AppendLine();

                    foreach (var line in lines)
                    {
                        // Folders and files use different templates, each filled with the item
                        // name and tresor name.
                        string lineTemplate = line.IsDirectory ? Properties.Resources.LL_MailBody1_ManualEmailNotification_Folder : Properties.Resources.LL_MailBody1_ManualEmailNotification_File;
                        sb.AppendLine(lineTemplate.FormatSmart(new { name = line.Name, tresorname = line.TresorName }));
                        sb.AppendLine(Properties.Resources.LL_MailBody2_ManualEmailNotification);
                        sb.AppendLine(line.Url);
                        sb.AppendLine();
                    }

                    body = sb.ToString();
                    subject = Properties.Resources.LL_MailSubject_ManualEmailNotification;

                    break;
            }
            return body;
        }

        private string RecipientsAsString()
        {
            // Null recipients yield null, which the link builders treat as absent and omit the
            // "to" field.
            if (Recipients == null)
                return null;

            // For example, two recipients become "first;second".
            return string.Join(";", Recipients);
        }


        public void SendInOutlookApp()
        {
            string subject;
            string body = GetBody(out subject);

            // Unlike the web paths, this hands the raw subject and body to the mailto helper
            // instead of building a URL here.
            CommonUtils.MailtoEmailAddress(RecipientsAsString(), subject, body, false, "https://zenlavo.com/contact");
        }

        public void SendInOwa()
        {
            string subject;
            string body = GetBody(out subject);

            CommonUtils.ProcessStart(BuildOwaLink(RecipientsAsString(), body, subject));
        }

        public void SendInGmail()
        {
            string subject;
            string body = GetBody(out subject);

            CommonUtils.ProcessStart(BuildGmailLink(RecipientsAsString(), body, subject));
        }

       

        public void Send(MailProviders provider)
        {
            // Any provider not listed here does nothing.
            switch (provider)
            {
                case MailProviders.DefaultApp:
                    SendInOutlookApp();
                    break;
                case MailProviders.Gmail:
                    SendInGmail();
                    break;
                case MailProviders.OutlookWeb:
                    SendInOwa();
                    break;
            }
        }

        /// <summary>
        /// Each present field is escaped with Uri.EscapeDataString, so semicolons, spaces and
        /// newlines survive; a subject "A B" becomes "subject=A%20B". Empty fields are dropped, and
        /// with none left the bare compose address is returned.
        /// </summary>
        private static string BuildOwaLink(string recipients, string body, string subject)
        {
            var parts = new List<string>();

            if (!string.IsNullOrEmpty(recipients)) parts.Add("to=" + Uri.EscapeDataString(recipients));
            if (!string.IsNullOrEmpty(subject)) parts.Add("subject=" + Uri.EscapeDataString(subject));
            if (!string.IsNullOrEmpty(body)) parts.Add("body=" + Uri.EscapeDataString(body));

            return parts.Count == 0
                ? "https://outlook.office.com/mail/deeplink/compose"
                : "https://outlook.office.com/mail/deeplink/compose?" + string.Join("&", parts);
        }

        /// <summary>
        /// Gmail names the subject parameter "su". Its base address already contains a query, so
        /// the parts are appended after "&amp;" instead of "?".
        /// </summary>
        private static string BuildGmailLink(string recipients, string body, string subject)
        {
            var parts = new List<string>();

            if (!string.IsNullOrEmpty(recipients)) parts.Add("to=" + Uri.EscapeDataString(recipients));
            if (!string.IsNullOrEmpty(subject)) parts.Add("su=" + Uri.EscapeDataString(subject));
            if (!string.IsNullOrEmpty(body)) parts.Add("body=" + Uri.EscapeDataString(body));

            return parts.Count == 0
                ? "https://mail.google.com/mail/?view=cm&tf=1&fs=1"
                : "https://mail.google.com/mail/?view=cm&tf=1&fs=1&" + string.Join("&", parts);
        }
    }
}
