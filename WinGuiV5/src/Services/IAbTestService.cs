/*
 * Declares a service whose only member is a parameterless Initialize call.
 */
namespace WinGuiV5.Services
{
    public interface IAbTestService
    {
        void Initialize();
    }
}
