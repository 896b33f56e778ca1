/*
 * Carries the hint values for email, first and last name used to fill a registration form, plus
 * whether they came from the installer name.
 */
using WinGuiV5.ViewModel;

namespace WinGuiV5.Model
{
    internal class RegisterModelInputParameters: IModelInputParameters
    {
        public string EmailHint { get; set; }
        public string FirstNameHint { get; set; }
        public string LastNameHint { get; set; }
        public bool IsPrefilledFromInstallerName { get; set; }
    }
}
