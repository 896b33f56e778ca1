/*
 * Adds the administrator email to show for the two-factor contact command.
 */
namespace WinGuiV5.Model
{
    class MustSetupTwoFactorModelInputParameters : EmptyModelInputParameters
    {
        public string SysadminEmail { get; set; }
    }
}
