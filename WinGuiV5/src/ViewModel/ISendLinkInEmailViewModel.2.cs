/*
 * Declares what an email-sending view needs about a link: tresor name, relative path and URL, an
 * optional message and recipients, and a Func and an Action for upload status and completion. It
 * also has a metric call taking a provider name.
 */
using System;
using System.Collections.Generic;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.EmailHtml;
using WinGuiV5.Services.Communication;
using WinGuiV5.Model;
using WinGuiV5.Services.Share;

namespace WinGuiV5.ViewModel
{
    public interface ISendLinkInEmailViewModel
    {
        string TresorName { get; }

        string RelPath { get; }

        string LinkUrl { get; }

        string OptionalShareMessage { get; }

        List<string> OptionalRecipients { get; }

        Func<bool> IsUploading { get; }

        Action FinishedAction { get; }

        void SendMetricWithProvider(string provider);
    }
}
