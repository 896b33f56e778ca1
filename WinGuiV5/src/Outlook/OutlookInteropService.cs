using System;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Outlook;
using System.Reflection;
using Exception = System.Exception;
using System.Threading.Tasks;
using static Zenlavo.AsyncApi.Messages.Log.Types;
using WinGuiV5.Exceptions;
using WinGuiV5.Properties;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Outlook
{
    public class OutlookInteropService : IOutlookInteropService
    {
        public OutlookInteropService()
        {
        }

        /// <summary>
        /// Summary, opens new email in outlook with given parameters - attachments, recipient, subject, body.
        /// </summary>
        /// <param name="fsPath">  The fs path. </param>
        /// <param name="to">      to. </param>
        /// <param name="subject"> The subject. </param>
        /// <param name="body">    The body. </param>
        public async Task SendNewEmailWithAttachmentsAsync(string[] fsPath, string to, string subject, string body)
        {
            // Every failure, including a missing Outlook install, ends as a toast plus a log
            // entry, so callers never get an exception from this method.
            try
            {
                var outlookApplication = await GetOutlookApplicationObjectAsync();

                MailItem mail = outlookApplication.CreateItem(OlItemType.olMailItem);
                mail.To = to;
                mail.Subject = subject;
                mail.Body = body;

                // Paths are attached in array order; an empty array opens a mail without
                // attachments, a null array fails into the catch below.
                foreach (string attachment in fsPath)
                    mail.Attachments.Add(attachment);

                // Only shows the draft; sending is left to the user.
                mail.Display();
            }
            catch (Exception exception)
            { 
                ToastManager.Instance.ShowToastNotification(Resources.UnknownError + ": " + exception.Message, MessageBoxIconTypes.Error);
                await App.Current.Logger.LogErrorAsync("Failed to open new email in outlook", exception);
            }
        }

        /// <summary>
        /// Summary, gets the standard outlook application object with MAPI namespace initialized.
        /// It creates 'backgroud' process if not running and then it tries to connect to it multiple times
        /// since it can sometimes take some time before MAPI is ready.
        /// </summary>
        /// <returns>
        /// The outlook application object.
        /// </returns>
        public async Task<Application> GetOutlookApplicationObjectAsync()
        {
            if (!OutlookHelpers.IsOutlookInstalled())
                throw new OutlookNotInstalledException();

            Application outlookApplication = null;

            // A running instance is reused first; if attaching to it fails, the code falls through
            // and tries to create one.
            if (OutlookHelpers.IsOutlookRunning())
            {
                try
                {
                    outlookApplication = Marshal.GetActiveObject("Outlook.Application") as Application;
                    return outlookApplication;
                }
                catch (Exception e)
                {
                    await App.Current.Logger.LogAsync("Failed to get active outlook object", e, Severity.Error);
                }
            }

            // Up to five attempts, pausing 10 ms before each retry: at most four pauses, 40 ms in
            // total.
            for (int i = 0; i < 5; i++)
            {
                try
                {
                    if (i != 0)
                        await Task.Delay(10); // <--- Don't need to wait in first loop, only in the sequential ones

                    outlookApplication = new Application(); // Creates outlook background proces if not running
                    outlookApplication.GetNamespace("MAPI").Logon("","", Missing.Value, Missing.Value); // Initialize MAPI
                    break; // <--- OK, We've got application object
                }
                catch (Exception e)
                {
                    await App.Current.Logger.LogAsync("Failed to start outlook background process!", e, Severity.Error);
                }
            }

            // Null only when every constructor call failed; if only Logon kept failing, the object
            // from the last attempt is still returned.
            if(outlookApplication == null)
                throw new Exception("failed to get outlook application object");

            return outlookApplication;
        }
    }
}
