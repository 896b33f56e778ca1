/*
 * Declares a contract whose one member is a parameterless Initialize.
 */
namespace WinGuiV5.Services.Drive
{
    public interface ICbfsProgressService
    {
        void Initialize();
    }
}
