/*
 * Payload classes sent through the MvvmLight messenger to announce events. Those that carry data
 * take it in the constructor and expose it through get-only properties. CancelFolderCreation
 * carries no data, so its type alone is the signal.
 */
using GalaSoft.MvvmLight.Messaging;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Enums;
using WinGuiV5.Services.Drive;

namespace WinGuiV5.MessengerMessages;

public class InvitationAccepted : MessageBase
{
    public TresorId TresorId { get; }

    public InvitationAccepted(TresorId tresorId)
    {
        TresorId = tresorId;
    }
}

public class TresorLeft
{
    public TresorId TresorId { get; }

    public string ContainerId { get; }

    public TresorLeft(TresorId tresorId, string containerId)
    {
        TresorId = tresorId;
        ContainerId = containerId;
    }
}

public class CancelFolderCreation : MessageBase
{ }

public class CbfsInstallOrUpdateFinished : MessageBase
{
    public CbfsInstallResult Result { get; }

    public CbfsInstallOrUpdateFinished(CbfsInstallResult result)
    {
        Result = result;
    }
}
