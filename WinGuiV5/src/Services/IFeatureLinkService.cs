/*
 * Declares handling a feature link by id, plus a settable onboarding-request flag.
 */
namespace WinGuiV5.Services
{
    public interface IFeatureLinkService
    {
        void HandleFeatureLink(string featureId);    

        bool HasUnhandledEmailEncryptionOnboardingRequest { get; set; }
    }
}
