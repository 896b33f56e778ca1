/*
 * Extension helpers on core API messages. One resets watermark settings to fixed defaults, and the
 * other decides whether a live-link password is mandatory.
 */
using Zenlavo.AsyncApi.Messages;

namespace WinGuiV5.ViewModel
{
    static class Extension
    {
        /// <summary>
        /// Mutates the instance it is given and returns that same object, so the caller's original
        /// settings change too.
        /// </summary>
        public static LiveLinkState.Types.WatermarkSettings ToDefault(this LiveLinkState.Types.WatermarkSettings @this)
        {
            @this.FontColor = "#EF8E00";
            @this.FontSize = 50;
            @this.Opacity = 50;
            @this.Position = LiveLinkState.Types.WatermarkSettings.Types.WatermarkPosition.Center;
            return @this;
        }

        /// <summary>
        /// True only when the policy is in effect, the toggle is locked and the toggle defaults to
        /// on.
        /// </summary>
        public static bool IsLiveLinkPasswordMandatory(this UserspaceState @this) => @this.IsLiveLinkSharingSettingsPolicyInEffect && !@this.CanModifyPasswordProtectionToggle && @this.DefaultPasswordProtectionToggleState;
    }
}
