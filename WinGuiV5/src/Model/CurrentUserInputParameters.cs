/*
 * Model input parameters that carry only the current user's objects.
 */
using WinGuiV5.ZenlavoModel;

namespace WinGuiV5.Model
{
    public class CurrentUserInputParameters : IModelInputParameters
    {
        public UserSpecificObjects CurrentUser { get; set; }
    }
}
