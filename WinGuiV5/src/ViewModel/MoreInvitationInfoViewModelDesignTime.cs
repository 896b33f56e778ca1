/*
 * Design-time subclass of the invitation view model that hides selected properties with fixed
 * sample values, including long padded strings and the uae flag icon, so the dialog can be laid
 * out without services or navigation.
 */
using System.Windows.Media;
using GalaSoft.MvvmLight.CommandWpf;
using SmartFormat;
using WinGuiV5.MarkupExtensions;
using WinGuiV5.Properties;

namespace WinGuiV5.ViewModel
{
    public class MoreInvitationInfoViewModelDesignTime : MoreInvitationInfoViewModel
    {
        public new ImageSource IconDataLocation => new MultiDpiExtension("../Images/flags/dro-uae.png").MyProvideValue();
        public new string Name => "Name ################################################";

        public new string InviterName => "Inviter Name ###########################";
        public new string InviterEmail => "inviter@email.com ###########################";
        /// <summary>
        /// Unlike the runtime InviterInfo, formats a different resource template with both name and
        /// email, passed as an anonymous object.
        /// </summary>
        public new string InviterInfo => Resources.InvitationDetails_InvitedByInfo.FormatSmart(new { InviterName, InviterEmail });
        public new string OptionalShareMessage => "Optional share message";

        public new bool IsDataLocationVisible => true;

        public new bool IsDataroom => true;
    }
}
