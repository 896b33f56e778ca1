/*
 * Popup view model for a "what's new" message. OnNavigatedToAsync copies a NavigationParameters
 * object into bindable properties and applies at most one visual, checked in this order: image
 * file, image resource, timed animation, Lottie animation. The button commands close the dialog
 * through IDialogService, open LearnMoreUrl, or both, and the OK and learn-more handlers record
 * the user's choice in _metricsAction. OnNavigatedFromAsync then logs a metric made of the
 * campaign and that action.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Collections.Generic;
using System.Windows.Media;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Model.Commands;
using WinGuiV5.MarkupExtensions;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Windows;
using static WinGuiV5.ViewModel.WhatsNew.GenericWhatsNewViewModel;

namespace WinGuiV5.ViewModel.WhatsNew
{
    public class GenericWhatsNewViewModel : ViewModelBase, IPopup
    {
        private readonly IDialogService _dialogService;
        private string _metricsCampaign;
        /// <summary>
        /// This default is what gets logged when the dialog closes any way other than OK or the
        /// closing learn-more link, because only those two handlers overwrite it.
        /// </summary>
        private string _metricsAction = "windowsclosed";
        /// <summary>
        /// Marks the absence of a Lottie animation. HasLottieAnimation compares the path against
        /// this string by value.
        /// </summary>
        private const string emptyAnimation = "pack://application:,,,/Animations/empty.json";


        private ImageSource image;
        public ImageSource Image
        {
            get => image;
            set
            {
                if (Equals(image, value))
                {
                    return;
                }
                image = value;
                // HasImage is derived from Image, so the setter raises both.
                NotifyPropertyChanged(nameof(HasImage));
                NotifyPropertyChanged(nameof(Image));
            }
        }

        private string animationPath;
        public string AnimationPath
        {
            get { return animationPath; }
            set
            {
                if (string.Equals(animationPath, value, StringComparison.Ordinal))
                {
                    return;
                }

                animationPath = value;
                // HasAnimation needs both a path and a positive length, so both setters raise it.
                NotifyPropertyChanged(nameof(HasAnimation));
                NotifyPropertyChanged(nameof(AnimationPath));
            }
        }

        private int animationLength;
        public int AnimationLength
        {
            get { return animationLength; }
            set
            {
                if (animationLength == value)
                {
                    return;
                }

                animationLength = value;
                NotifyPropertyChanged(nameof(HasAnimation));
                NotifyPropertyChanged(nameof(AnimationLength));
            }
        }

        private string title;
        public string Title
        {
            get { return title; }
            set
            {
                if (string.Equals(title, value, StringComparison.Ordinal))
                {
                    return;
                }

                title = value;
                NotifyPropertyChanged(nameof(Title));
            }
        }

        private string description;
        public string Description
        {
            get { return description; }
            set
            {
                if (string.Equals(description, value, StringComparison.Ordinal))
                {
                    return;
                }

                description = value;
                NotifyPropertyChanged(nameof(Description));
            }
        }

        private string okButtonText;
        public string OkButtonText
        {
            get { return okButtonText; }
            set
            {
                if (string.Equals(okButtonText, value, StringComparison.Ordinal))
                {
                    return;
                }

                okButtonText = value;
                NotifyPropertyChanged(nameof(OkButtonText));
            }
        }

        private string cancelButtonText;
        public string CancelButtonText
        {
            get { return cancelButtonText; }
            set
            {
                if (string.Equals(cancelButtonText, value, StringComparison.Ordinal))
                {
                    return;
                }

                cancelButtonText = value;
                NotifyPropertyChanged(nameof(CancelButtonText));
            }
        }

        private string learnMoreUrl;
        public string LearnMoreUrl
        {
            get { return learnMoreUrl; }
            set
            {
                if (string.Equals(learnMoreUrl, value, StringComparison.Ordinal))
                {
                    return;
                }

                learnMoreUrl = value;
                NotifyPropertyChanged(nameof(LearnMoreUrl));
            }
        }

        private bool isLearnMoreInline;
        public bool IsLearnMoreInline
        {
            get => isLearnMoreInline;
            set
            {
                if (isLearnMoreInline == value)
                {
                    return;
                }

                isLearnMoreInline = value;
                NotifyPropertyChanged(nameof(IsLearnMoreInline));
            }
        }

        private string lottieAnimationPath = emptyAnimation;
        public string LottieAnimationPath
        {
            get => lottieAnimationPath;
            set
            {
                if (string.Equals(lottieAnimationPath, value, StringComparison.Ordinal))
                {
                    return;
                }

                lottieAnimationPath = value;
                NotifyPropertyChanged(nameof(HasLottieAnimation));
                NotifyPropertyChanged(nameof(LottieAnimationPath));
            }
        }

        /// <summary>
        /// For example, a non-empty path with length 0 gives false; the same path with length 30
        /// gives true.
        /// </summary>
        public bool HasAnimation => !string.IsNullOrEmpty(AnimationPath) && AnimationLength > 0;

        public bool HasImage => Image != null;
        public bool HasLottieAnimation => LottieAnimationPath != emptyAnimation;

        public ICommand OkButtonCommand { get; }
        public ICommand LearnMoreCommand { get; }
        public ICommand CloseCommand { get; }
        public ICommand LearnMoreInlineCommand { get; }

        public GenericWhatsNewViewModel(IDialogService dialogService)
        {
            _dialogService = dialogService;

            OkButtonCommand = new DelegateCommand(OkButtonClicked, () => true);
            LearnMoreCommand = new DelegateCommand(LearnMoreClicked, () => true);
            LearnMoreInlineCommand = new DelegateCommand(LearnMoreInlineClicked, () => true);
            CloseCommand = new DelegateCommand(CloseClicked, () => true);
        }

        private void OkButtonClicked(object obj)
        {
            _metricsAction = "okpressed";
            // OK closes the last dialog of this type with true, while CloseClicked calls the same
            // method without an argument.
            _dialogService.CloseLastDialog<GenericWhatsNewViewModel>(true);
        }

        private void CloseClicked(object obj)
        {
            _dialogService.CloseLastDialog<GenericWhatsNewViewModel>();
        }

        private void LearnMoreClicked(object obj)
        {
            // With no URL, the command does nothing: the dialog stays open and no action is
            // recorded.
            if (string.IsNullOrEmpty(LearnMoreUrl))
            {
                return;
            }

            // The action is recorded before the browser opens and the dialog closes, so the metric
            // logged on navigation away reports the URL being opened.
            _metricsAction = "urlopened";

            CommonUtils.NavigateToWebsite(LearnMoreUrl, UTMsource.App);
            _dialogService.CloseLastDialog<GenericWhatsNewViewModel>();
        }

        /// <summary>
        /// Unlike LearnMoreClicked, this opens the URL but leaves the dialog open and does not
        /// change _metricsAction.
        /// </summary>
        private void LearnMoreInlineClicked(object obj)
        {
            if (string.IsNullOrEmpty(LearnMoreUrl))
            {
                return;
            }
            
            CommonUtils.NavigateToWebsite(LearnMoreUrl, UTMsource.App);
        }

        public override Task OnNavigatedToAsync(object parameter)
        {
            // Any other parameter leaves every property as it was, including the campaign, which
            // stays null on a new instance and is logged that way.
            if (!(parameter is NavigationParameters navigationParameters))
            {
                return CompletedTask;
            }

            // Only the first non-null visual field is applied. If both ImageName and
            // LottieAnimationPath are set, only the PNG image is used, and the other visual
            // properties keep their earlier values.
            if (navigationParameters.ImageName != null)
            {
                Image = new MultiDpiExtension("../../Images/WhatsNew/" + navigationParameters.ImageName + ".png").MyProvideValue();
            }
            else if (navigationParameters.ImageResourceName != null)
            {
                // A resource that is missing or is not a DrawingImage yields null here, so
                // HasImage ends up false.
                Image = App.Current.TryFindResource(navigationParameters.ImageResourceName) as DrawingImage;
            }
            else if(navigationParameters.AnimationPath != null)
            {
                AnimationPath = navigationParameters.AnimationPath;
                AnimationLength = navigationParameters.AnimationLength;
            }
            else if (navigationParameters.LottieAnimationPath != null)
            {
                LottieAnimationPath = navigationParameters.LottieAnimationPath;
            }

            // The text fields and the link are copied without checks, so a null in the parameters
            // clears the matching property.
            Title = navigationParameters.Title;
            Description = navigationParameters.Description;
            OkButtonText = navigationParameters.OkButtonText;
            CancelButtonText = navigationParameters.CancelButtonText;
            LearnMoreUrl = navigationParameters.LearnMoreUrl;
            IsLearnMoreInline = navigationParameters.IsLearnMoreInline;


            _metricsCampaign = navigationParameters.MetricsCampaign;

            return CompletedTask;
        }

        public override Task OnNavigatedFromAsync(object parameter)
        {
            var metricsParameters = new Dictionary<string, string>
            {
                {"campaign", _metricsCampaign},
                {"action", _metricsAction}
            };
            
            // The dictionary sends the campaign and the recorded action together, one entry each.
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.WhatsNewMetrics, metricsParameters, false);

            return CompletedTask;
        }

        /// <summary>
        /// Property bag read by OnNavigatedToAsync. AnimationLength is read only when AnimationPath
        /// is set and no image field is.
        /// </summary>
        public class NavigationParameters
        {
            public string ImageName { get; set; }
            public string ImageResourceName { get; set; }
            public string AnimationPath { get; set; }
            public int AnimationLength { get; set; }
            public string Title { get; set; }
            public string Description { get; set; }
            public string OkButtonText { get; set; }
            public string CancelButtonText { get; set; }
            public string MetricsCampaign { get; set; }
            public string LearnMoreUrl { get; set; }
            public bool IsLearnMoreInline { get; set; }
            public string LottieAnimationPath { get; set; }
        }
    }
}
