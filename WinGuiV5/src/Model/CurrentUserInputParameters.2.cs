/*
 * Model input parameters carrying one UserSpecificObjects value for the current user.
 */
using WinGuiV5.ZenlavoModel;

namespace WinGuiV5.Model
{
    class CurrentUserInputParameters : IModelInputParameters
    {
        public UserSpecificObjects CurrentUser { get; set; }
    }
}
