/*
 * Passes an optional sysadmin email into the two-factor setup model.
 */
using WinGuiV5.ZenlavoModel;

namespace WinGuiV5.Model
{
    class MustSetupTwoFactorModelInputParameters : EmptyModelInputParameters
    {
        public string SysadminEmail { get; set; }
    }
}
