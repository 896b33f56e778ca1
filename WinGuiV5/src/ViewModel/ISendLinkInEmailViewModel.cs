/*
 * Data for sending a link by email: IsUploading is a Func evaluated each time it is called,
 * FinishedAction an Action the caller invokes, and SetMetricProvider takes a MailProviders value.
 */
using System;
using System.Collections.Generic;
using WinGuiV5.Model;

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
        void SetMetricProvider(Model.ShareModels.MailProviders provider);
    }

}
