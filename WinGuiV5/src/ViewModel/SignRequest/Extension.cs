/*
 * Maps a sign-request wizard view model to the wizard State it stands for, using a switch on its
 * runtime type.
 */
namespace WinGuiV5.ViewModel.SignRequest
{
    public static class Extension
    {
        public static State StateFrom(this ViewModelBase @this)
        {
            switch (@this)
            {
                case SignRequestCreateWelcomeViewModel _: return State.InitSelector;
                case SignRequestCreateSettingsViewModel _: return State.SignRequestSettings;
                case Windows.PdfAnnotation.SignRequestAnnotationViewModel _: return State.SignRequestFieldSetup;
                case SignRequestCreateSummaryViewModel _: return State.SignRequestSummary;
                case SignRequestSendLinkInEmailViewModel _: return State.SignRequestCopyLink;
                case SignRequestSignNowViewModel _: return State.SignRequestSignNow;
                case SignRequestDestinationPickerViewModel _: return State.DestinationSelector;
                case SignRequestSourcePickerViewModel _: return State.SourceSelectorFromCloud;
                case SignRequestNoFieldViewModel _: return State.SignRequestNoSignatureWarning;
                // Any other view model falls through to Unknown, and so does null, because type
                // patterns never match null.
                default: return State.Unknown;
            }
        }
    }
}
