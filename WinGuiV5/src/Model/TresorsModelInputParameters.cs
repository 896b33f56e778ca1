/*
 * Carries the current user and the hosting MainModel as the inputs an IModelInputParameters
 * consumer reads.
 */
namespace WinGuiV5.Model
{
    using ZenlavoModel;

    #region TresorsModel M. Dep.

    internal class TresorsModelInputParameters : IModelInputParameters
    {
        #region IModelInputParameters Members

        public UserSpecificObjects CurrentUser { get; set; }

        public MainModel Host { get; set; }

        #endregion
    }

    #endregion
}
