/*
 * Single-member enum; TresorLimit is its only value, 0.
 */
using Zenlavo.AsyncCore.ManagedWrapper;
using WrapTresors;

namespace WinGuiV5.ViewModel
{
    public enum FeatureLimitType
    {
        TresorLimit
    }
}
