/*
 * Declares a handler that acts on a feature identifier string.
 */
namespace WinGuiV5.Services
{
    public interface IFeatureLinkService
    {
        void HandleFeatureLink(string featureId);
    }
}
