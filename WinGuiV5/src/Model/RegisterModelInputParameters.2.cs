/*
 * Optional email, first name and last name values that RegisterModel.Initialize copies into the
 * registration form.
 */
namespace WinGuiV5.Model
{
    class RegisterModelInputParameters : IModelInputParameters
    {
        public string EmailHint { get; set; }
        public string FirstNameHint { get; set; }
        public string LastNameHint { get; set; }
    }
}
