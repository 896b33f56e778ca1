/*
 * Builds the sign-request list with fixed sample data so it can be laid out without a live
 * service. The constructor sets up grouping, sets the column widths to the shared constants and
 * sets a userspace state for an active domain where the user is not an admin. It then adds one
 * sample request.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using Google.Protobuf.WellKnownTypes;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.MarkupExtensions;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.Observables;
using WinGuiV5.ViewModel.SignRequest;
using Path = System.IO.Path;

namespace WinGuiV5.ViewModel.SignRequest
{
    public class SignRequestViewModelDesignTime : SignRequestViewModel
    {
        public SignRequestViewModelDesignTime()
        {
            // Grouping is set up before any item is added.
            SetupGroupDescriptions();

            ColumnWidthCloseDate = ConstSignRequest.ColumnWidthCloseDate;
            ColumnWidthSigner = ConstSignRequest.ColumnWidthSigner;
            ColumnWidthStatus = ConstSignRequest.ColumnWidthStatus;
            ColumnWidthType = ConstSignRequest.ColumnWidthType;
            ColumnWidthCreateDate = ConstSignRequest.ColumnWidthCreateDate;
            ColumnWidthName = ConstSignRequest.ColumnWidthName;
            // An active domain with DomainIsAdmin false, so the sample shows what a non-admin user
            // sees.
            UserspaceState = new UserspaceState { DomainIsAdmin = false, DomainStatus = UserspaceState.Types.DomainStatus.Active };

            List.Add(new SignRequestItemViewModelDesignTime(new LiveLinkState
            {
                FileName = "almafa.txt",
                EmailWhitelist = new LiveLinkState.Types.EmailWhitelist
                {
                    EmailOrDomain =
                    {
                        "alma@fa.example",
                        "korte@fa.example",
                        "me@me.example"
                    },
                },
                SignedByEmail =
                {
                    "alma@fa.example"
                }
            }, "me@me.example"));
        }
    }
}
