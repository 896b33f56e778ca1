/*
 * Declares a holder that receives a UserSpecificObjects instance through Initialize and exposes it
 * read-only. It also returns the pending tresors as an array of PendingTresorModel.
 */
using WinGuiV5.Model;
using WinGuiV5.ZenlavoModel;

namespace WinGuiV5.Services
{
    public interface IUserSpecificObjectsService
    {
        UserSpecificObjects UserSpecificObjects { get; }

        void Initialize(UserSpecificObjects userSpecificObjects);

        PendingTresorModel[] GetPendingTresorList();
    }
}
