/*
 * Host actions on one shared-folder member: change their role, copy their invitation link, or
 * remove them.
 */
namespace WinGuiV5.ViewModel.Share.Refactor
{
    public interface IShareFolderHost
    {
        void ChangePermission(MemberViewModel memberViewModel, Roles targetPermission);

        void CopyInvitationLink(MemberViewModel memberViewModel);

        void Remove(MemberViewModel memberViewModel);
}
}
