/*
 * Adds a settable MainModel reference on top of whatever CurrentUserInputParameters already
 * carries.
 */
namespace WinGuiV5.Model
{
    class GamificationModelInputParameters : CurrentUserInputParameters
    {
        public MainModel MainModel { get; set; }
    }
}
