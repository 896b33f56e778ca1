/*
 * Declares the steps a sharing flow host can open, each taking its own parameter object. These
 * steps are inviting members, sharing a folder, subfolder members or fake door, and creating,
 * preparing or modifying live links. Error and Cancel leave the flow.
 */
using WinGuiV5.ViewModel.Share.Refactor.Params;

namespace WinGuiV5.ViewModel.Share.Refactor
{
    public interface IShareHost
    {
        void InviteTresorMembers(InviteUsersViewModel.Types.ParamInviteUsersViewModel parameter);
        void ShareFolder(ShareFolderParameter parameter);
        void ShowSubfolderMembers(Subfolder.SubfolderMembersViewModel.Types.ParamSubfolderMembersViewModel parameter);
        void ShareInvitationLink(ShareInvitationLinkViewModel.Types.ParamShareInvitationLinkViewModel parameter);
        void CreateLiveLink(CreateLiveLinkParameter parameter);
        void PrepareLiveLink(PrepareLiveLinkParameter parameter);
        void ModifyLiveLink(ModifyLiveLinkParameter parameter);
        void Error(CustomErrorParams parameter);
        void Cancel();
        void ShowSubfolderFakeDoor(SubfolderFakeDoorParameter parameter);
    }
}
