/*
 * Carries an email address and a login-versus-other flag into a model.
 */
namespace WinGuiV5.Model
{
    class LoginBaseModelInputParameters : IModelInputParameters
    {
        public string Email { get; set; }
        public bool IsLogin { get; set; }
    }
}
