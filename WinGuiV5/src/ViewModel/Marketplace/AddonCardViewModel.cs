/*
 * Builds one marketplace card for a single add-on and the details dialog opened from it, picked by
 * a CardContentType value. The constructor resolves the core and metrics services from the
 * MvvmLight container. It then fills title, texts, label, badge and bullet points through a setup
 * method for that type, and wires the commands. Most content is read once, from string resources
 * and from the core service's cached userspace state. A few properties read that cache again on
 * every access: the learn-more link, the mail parts and the Esign feature check. Every command
 * logs a metric before or after it acts, sending a copy of MetricProperties that carries the card
 * name and the action taken.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using SmartFormat;
using WinGuiV5.Model.Commands;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using ExtendedMetricsType = WinGuiV5.Utilities.ExtendedMetricsType;
using StringResources = WinGuiV5.Properties.Resources;

namespace WinGuiV5.ViewModel.Marketplace
{
    /// <summary>
    /// View model behind one marketplace add-on card. It reuses itself as the content of the
    /// details dialog, so the card and the dialog bind to the same instance and state.
    /// </summary>
    public class AddonCardViewModel : DialogViewModel
    {
        /// <summary>
        /// Source of UserspaceState, which decides Email encryption and Esign availability, the
        /// admin and user names, the admin email and the Gmail learn-more link.
        /// </summary>
        private readonly ICoreService _coreService;
        private readonly IMetricsLogger _metricsLogger;

        private ICommand _learnMoreCommand;
        private ICommand _learnMoreInnerCommand;
        private ICommand _primaryButtonCommand;
        private ICommand _secondaryButtonCommand;
        private string _lastBulletPointItem;
        private string _title;
        private string _description;
        private string _detailedDescription;
        private string _primaryButtonText;
        private string _secondaryButtonText;
        private string _label;
        private System.Windows.Media.ImageSource _badge;
        private bool _isTeamsBadgeVisible;
        private bool _primaryButtonVisible;
        private bool _secondaryButtonVisible;
        private string _labelBackground;
        private string _labelForeground;
        private CardContentType _contentType;
        
        /// <summary>
        /// Without an argument the card shows the Gmail add-on.
        /// </summary>
        public AddonCardViewModel() : this(CardContentType.Gmail) { }

        /// <summary>
        /// Order matters: ContentType must be set before InitBadge and the switch, both of which
        /// branch on it. MetricProperties must also exist before any command runs, because every
        /// command copies it through AddTemporaryProperty.
        /// </summary>
        public AddonCardViewModel(CardContentType contentType)
        {
            _coreService = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<ICoreService>();
            _metricsLogger = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<IMetricsLogger>();
            MetricProperties = new Dictionary<string, string>();
            // Each card starts with these two base metric entries: is_admin, holding false as
            // converted by ToMetricsBool, and card, added by the switch below.
            MetricProperties.Add("is_admin", false.ToMetricsBool());
            ContentType = contentType;
            InitBadge();
            // Each case tags the metrics with a card name and calls the matching setup, which
            // fills texts, label, commands and bullet points. A value with no case adds neither
            // and calls no setup.
            switch (ContentType)
            {
                case CardContentType.Esign:
                    MetricProperties.Add("card", "esign");
                    SetupEsign();
                    break;
                case CardContentType.EmailEncryption:
                    MetricProperties.Add("card", "email_encryption");
                    SetupEmailEncryption();
                    break;
                case CardContentType.OutlookAddin:
                    MetricProperties.Add("card", "outlook_addin");
                    SetupOutlookAddin();
                    break;
                case CardContentType.Teams:
                    MetricProperties.Add("card", "teams_addin");
                    SetupTeams();
                    break;
                case CardContentType.Gmail:
                    MetricProperties.Add("card", "gmail_addin");
                    SetupGmail();
                    break;
                default:
                    break;
            }

            // Runs after setup so the list is filled. The last bullet is shown on its own, and
            // BulletPointsGUI leaves it out, so each bullet appears exactly once.
            LastBulletPointItem = BulletPoints.Last();

            // A button shows only when its text is non-empty. For example, Esign without the
            // feature and with the hidden feature flag gets an empty primary text, so its button
            // stays hidden, and Email encryption when available never sets a text. The Outlook
            // card skips this step, so both flags keep their default of false.
            if (!IsOutlookAddin)
            {
                PrimaryButtonVisible = !string.IsNullOrEmpty(PrimaryButtonText);
                SecondaryButtonVisible = !string.IsNullOrEmpty(SecondaryButtonText);
            }

            // Logs the learn-more metric, then opens this same instance as a borderless dialog
            // that shows the detailed description and bullets.
            LearnMoreCommand = new AsyncDelegateCommand(async _ =>
            {
                await _metricsLogger.LogMetricAsync(ExtendedMetricsType.ExtendedMetrics_MarketplaceCardLearnMore, MetricProperties);
                await GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<IDialogService>().ShowDialogAsync(this, new DialogParameters()
                {
                    IsBorderless = true
                });
            });

            // The link inside the dialog logs its own metric type, then opens LearnMoreURL, which
            // is evaluated at click time. For Gmail that means the admin check reads the current
            // cache.
            LearnMoreInnerCommand = new AsyncDelegateCommand(async _ =>
            {
                await _metricsLogger.LogMetricAsync(ExtendedMetricsType.ExtendedMetrics_MarketplaceCardDetailsLearnMore, MetricProperties);
                CommonUtils.NavigateToWebsite(LearnMoreURL, UTMsource.App);
            });
        }

        /// <summary>
        /// Gmail card: an install button with the orange theme and the available label. The Teams
        /// setup below has the same shape with its own texts and store link.
        /// </summary>
        private void SetupGmail()
        {
            Title = StringResources.Marketplace_Gmail_Title;
            Description = StringResources.Marketplace_Gmail_Description;
            PrimaryButtonText = StringResources.Marketplace_Button_Install;
            // The install command opens the website first and only then logs the metric. The
            // command parameter decides whether the metric counts as a card action or a details
            // action.
            PrimaryButtonCommand = new AsyncDelegateCommand(async param =>
            {
                CommonUtils.NavigateToWebsite("https://vendor.example/r/app-for-gmail", UTMsource.App);
                await _metricsLogger.LogMetricAsync(GetActionMetricType(param), AddTemporaryProperty("action", "install"));
            });
            SetLabelColors(LabelColorTheme.Orange);
            LabelText = StringResources.Marketplace_Label_Available;
            DetailedDescription = StringResources.Marketplace_Gmail_DetailedDescription;
            BulletPoints.Add(StringResources.Marketplace_Gmail_Bulletpoint1);
            BulletPoints.Add(StringResources.Marketplace_Gmail_Bulletpoint2);
            BulletPoints.Add(StringResources.Marketplace_Gmail_Bulletpoint3);
        }

        private void SetupTeams()
        {
            Title = StringResources.Marketplace_Teams_Title;
            Description = StringResources.Marketplace_Teams_Description;
            PrimaryButtonText = StringResources.Marketplace_Button_Install;
            PrimaryButtonCommand = new AsyncDelegateCommand(async param =>
            {
                CommonUtils.NavigateToWebsite("https://vendor.example/r/app-for-teams-store", UTMsource.App);
                await _metricsLogger.LogMetricAsync(GetActionMetricType(param), AddTemporaryProperty("action", "install"));
            });
            SetLabelColors(LabelColorTheme.Orange);
            LabelText = StringResources.Marketplace_Label_Available;
            DetailedDescription = StringResources.Marketplace_Teams_DetailedDescription;
            BulletPoints.Add(StringResources.Marketplace_Teams_Bulletpoint1);
            BulletPoints.Add(StringResources.Marketplace_Teams_Bulletpoint2);
            BulletPoints.Add(StringResources.Marketplace_Teams_Bulletpoint3);
        }

        /// <summary>
        /// Outlook card: no button text, no command and no label are set here, so the label colours
        /// and text stay null. Only texts and bullets are filled.
        /// </summary>
        private void SetupOutlookAddin()
        {
            Title = StringResources.Marketplace_OutlookAddin_Title;
            Description = StringResources.Marketplace_OutlookAddin_Description;
            
            DetailedDescription = StringResources.Marketplace_OutlookAddin_DetailedDescription;
            BulletPoints.Add(StringResources.Marketplace_OutlookAddin_Bulletpoint1);
            BulletPoints.Add(StringResources.Marketplace_OutlookAddin_Bulletpoint2);
            BulletPoints.Add(StringResources.Marketplace_OutlookAddin_Bulletpoint3);
        }

        /// <summary>
        /// Email encryption card: the label and button depend on the availability code cached in
        /// UserspaceState, and the bullets are added in either case.
        /// </summary>
        private void SetupEmailEncryption()
        {
            Title = StringResources.Marketplace_EmailEncryption_Title;
            Description = StringResources.Marketplace_EmailEncryption_Description;
            // Only the Success code counts as available. That case shows the green enabled label
            // and sets no primary text or command, so the constructor hides the button.
            if (_coreService.Cache.UserspaceState.IsEmailEncryptionAvailable == Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.Success)
            {
                SetLabelColors(LabelColorTheme.Green);
                LabelText = StringResources.Marketplace_Label_Enabled;
            }
            else
            {
                PrimaryButtonText = StringResources.Marketplace_Button_RequestAccess;
                SetLabelColors(LabelColorTheme.Grey);
                LabelText = StringResources.Marketplace_Label_PurchaseNeeded;
                // Any other code shows a request-access button. It logs first, then opens a mail
                // to the domain inviter with the subject and body for this card type.
                PrimaryButtonCommand = new AsyncDelegateCommand(async param =>
                {
                    await _metricsLogger.LogMetricAsync(GetActionMetricType(param), AddTemporaryProperty("action", "request_access"));
                    CommonUtils.MailtoEmailAddress(AdminAddress, EmailSubject, EmailBody, false, "https://vendor.example/contact");
                });
            }
            DetailedDescription = StringResources.Marketplace_EmailEncryption_DetailedDescription;
            BulletPoints.Add(StringResources.Marketplace_EmailEncryption_Bulletpoint1);
            BulletPoints.Add(StringResources.Marketplace_EmailEncryption_Bulletpoint2);
            BulletPoints.Add(StringResources.Marketplace_EmailEncryption_Bulletpoint3);
            BulletPoints.Add(StringResources.Marketplace_EmailEncryption_Bulletpoint4);
        }

        /// <summary>
        /// Esign card: availability comes from HasEsignFeature, which is true when the cache lists
        /// at least one available Esign type. The hidden feature flag only matters when the feature
        /// is missing.
        /// </summary>
        private void SetupEsign()
        {
            var isHiddenFeatureFlag = _coreService.Cache.UserspaceState.HasEsignRequestAccessHiddenFeatureFlag();
            
            Title = StringResources.Marketplace_Esign_Title;
            Description = StringResources.Marketplace_Esign_Description;
            if (!HasEsignFeature)
            {
                // Without the feature, the flag blanks the button text, which hides the button
                // through the constructor's check. Otherwise the button asks for access.
                PrimaryButtonText = isHiddenFeatureFlag ? string.Empty : StringResources.Marketplace_Button_RequestAccess;
                SetLabelColors(LabelColorTheme.Grey);
                LabelText = StringResources.Marketplace_Label_PurchaseNeeded;
            }
            else
            {
                PrimaryButtonText = StringResources.Marketplace_Button_RequestSignatures;
                SetLabelColors(LabelColorTheme.Green);
                LabelText = StringResources.Marketplace_Label_Enabled;
            }
            // The command is set in both branches. Its action name is worked out when it runs, so
            // the metric follows the cache at click time, while the button text and label were
            // fixed at construction.
            PrimaryButtonCommand = new AsyncDelegateCommand(async param =>
            {
                var esignAction = HasEsignFeature ? "request_signatures" : "request_access";
                await _metricsLogger.LogMetricAsync(GetActionMetricType(param), AddTemporaryProperty("action", esignAction));
                CommonUtils.MailtoEmailAddress(AdminAddress, EmailSubject, EmailBody, false, "https://vendor.example/contact");
            });
            DetailedDescription = StringResources.Marketplace_Esign_DetailedDescription;
            BulletPoints.Add(StringResources.Marketplace_Esign_Bulletpoint1);
            BulletPoints.Add(StringResources.Marketplace_Esign_Bulletpoint2);
            BulletPoints.Add(StringResources.Marketplace_Esign_Bulletpoint3);
            BulletPoints.Add(StringResources.Marketplace_Esign_Bulletpoint4);
            BulletPoints.Add(StringResources.Marketplace_Esign_Bulletpoint5);
        }

        /// <summary>
        /// Maps the content type to the key of a XAML image resource. Unknown types fall back to
        /// the Esign badge, and only Teams also turns on IsTeamsBadgeVisible.
        /// </summary>
        private void InitBadge()
        {
            string iconRessource = "";
            switch (ContentType)
            {
                case CardContentType.Esign:
                    iconRessource = "EsignBadge_xaml";
                    break;
                case CardContentType.EmailEncryption:
                    iconRessource = "EmailEncryptionBadge_xaml";
                    break;
                case CardContentType.OutlookAddin:
                    iconRessource = "OutlookBadge_xaml";
                    break;
                case CardContentType.Teams:
                    iconRessource = "TeamsBadge_xaml";
                    IsTeamsBadgeVisible = true;
                    break;
                case CardContentType.Gmail:
                    iconRessource = "GmailBadge_xaml";
                    break;
                default:
                    iconRessource = "EsignBadge_xaml";
                    break;
            }
            
            // TryFindResource returns null for a missing key. Because of the "as" cast, a resource
            // that is not an ImageSource also leaves Badge null, and any exception from the lookup
            // is swallowed, so the card is still built without a badge.
            try
            {
                var badgeIcon = App.Current.TryFindResource(iconRessource);
                Badge = badgeIcon as System.Windows.Media.ImageSource;
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Sets the label's background and foreground colour strings for the Grey, Orange or Green
        /// theme. Any other theme uses the Grey pair.
        /// </summary>
        internal void SetLabelColors(LabelColorTheme colorTheme) 
        {
            switch (colorTheme)
            {
                case LabelColorTheme.Grey:
                    LabelBackground = "#E5E5E5";
                    LabelForeground = "#999999";
                    break;
                case LabelColorTheme.Orange:
                    LabelBackground = "#FEF2DE";
                    LabelForeground = "#F5A623";
                    break;
                case LabelColorTheme.Green:
                    LabelBackground = "#D7F6E6";
                    LabelForeground = "#07CD5A";
                    break;
                default:
                    LabelBackground = "#E5E5E5";
                    LabelForeground = "#999999";
                    break;
            }
			// These notify a second time after the setters, which already raised the change by
			// name.
			NotifyPropertyChanged(() => LabelBackground);
            NotifyPropertyChanged(() => LabelForeground);
        }

        /// <summary>
        /// Picks the details-action metric when the command came from inside the dialog, and the
        /// card-action metric otherwise.
        /// </summary>
        private ExtendedMetricsType GetActionMetricType(object commandParameter)
        {
            return IsDetailsAction(commandParameter) ? ExtendedMetricsType.ExtendedMetrics_MarketplaceCardDetailsAction : ExtendedMetricsType.ExtendedMetrics_MarketplaceCardAction;
        }

        /// <summary>
        /// True only for a boxed bool true. Null, false, or a parameter of any other type all count
        /// as a plain card action.
        /// </summary>
        private bool IsDetailsAction(object commandParamter)
        {
            return commandParamter != null && (commandParamter is bool ? (bool)commandParamter : false);
        }

        public ICommand DesktopOutlookInstallCommand { get; }
        public ICommand DesktopOutlookUninstallCommand { get; }
        public string OutlookPluginInstallButtonToolTip { get; }
        public string OutlookPluginUninstallButtonToolTip { get; }
        public bool ShouldDisplayOutlookPluginInstallButton { get; }
        public bool CanInstallOutlookPlugin { get; }
        public bool CanUninstallOutlookPlugin { get; }
        public bool IsOutlookPluginInstalled { get; }
        public bool IsOutlookInstallInProgress { get; }

        /// <summary>
        /// The command and text setters below all follow one pattern: an unchanged value returns
        /// early without a notification, and a new value raises the change under the property's
        /// name.
        /// </summary>
        public ICommand LearnMoreCommand
        {
            get => _learnMoreCommand;
            set
            {
                if (Equals(_learnMoreCommand, value))
                    return;

                _learnMoreCommand = value;

                NotifyPropertyChanged("LearnMoreCommand");
            }
        }
        public ICommand LearnMoreInnerCommand
        {
            get => _learnMoreInnerCommand;
            set
            {
                if (Equals(_learnMoreInnerCommand, value))
                    return;

                _learnMoreInnerCommand = value;

                NotifyPropertyChanged("LearnMoreInnerCommand");
            }
        }
        public ICommand PrimaryButtonCommand
        {
            get => _primaryButtonCommand;
            set
            {
                if (Equals(_primaryButtonCommand, value))
                    return;

                _primaryButtonCommand = value;

                NotifyPropertyChanged("PrimaryButtonCommand");
            }
        }
        public ICommand SecondaryButtonCommand
        {
            get => _secondaryButtonCommand;
            set
            {
                if (Equals(_secondaryButtonCommand, value))
                    return;

                _secondaryButtonCommand = value;

                NotifyPropertyChanged("SecondaryButtonCommand");
            }
        }
        /// <summary>
        /// Builds a new collection on every read, holding all bullets but the last. For example,
        /// three bullets give the first two, one bullet gives an empty collection, and the third
        /// goes to LastBulletPointItem.
        /// </summary>
        public ObservableCollection<string> BulletPointsGUI
        {
            get
            {
                var items = new ObservableCollection<string>();

                for (int i = 0; i < BulletPoints.Count - 1; i++)
                {
                    items.Add(BulletPoints[i]);
                }

                return items;
            }
        }

        /// <summary>
        /// Holds the final bullet, which is bound apart from BulletPointsGUI. Its value is set
        /// once, in the constructor.
        /// </summary>
        public string LastBulletPointItem
        {
            get => _lastBulletPointItem;
            set
            {
                if (string.Equals(_lastBulletPointItem, value, StringComparison.Ordinal))
                {
                    return;
                }

                _lastBulletPointItem = value;

                NotifyPropertyChanged("LastBulletPointItem");
            }
        }

        public string Title
        {
            get => _title;
            set
            {
                if (string.Equals(_title, value, StringComparison.Ordinal))
                    return;

                _title = value;

                NotifyPropertyChanged("Title");
            }
        }
        
        public string Description
        {
            get => _description;
            set
            {
                if (string.Equals(_description, value, StringComparison.Ordinal))
                    return;

                _description = value;

                NotifyPropertyChanged("Description");
            }
        }

        public string DetailedDescription
        {
            get => _detailedDescription;
            set
            {
                if (string.Equals(_detailedDescription, value, StringComparison.Ordinal))
                    return;

                _detailedDescription = value;

                NotifyPropertyChanged("DetailedDescription");
            }
        }

        public string PrimaryButtonText
        {
            get => _primaryButtonText;
            set
            {
                if (string.Equals(_primaryButtonText, value, StringComparison.Ordinal))
                    return;

                _primaryButtonText = value;

                NotifyPropertyChanged("PrimaryButtonText");
            }
        }

        public string SecondaryButtonText
        {
            get => _secondaryButtonText;
            set
            {
                if (string.Equals(_secondaryButtonText, value, StringComparison.Ordinal))
                    return;

                _secondaryButtonText = value;

                NotifyPropertyChanged("SecondaryButtonText");
            }
        }

        /// <summary>
        /// The getter returns the stored text in upper case, using the current culture, and null
        /// stays null. The setter compares against the stored text, not the upper-cased one.
        /// </summary>
        public string LabelText
        {
            get => _label?.ToUpper();
            set
            {
                if (string.Equals(_label, value, StringComparison.Ordinal))
                    return;

                _label = value;

                NotifyPropertyChanged("LabelText");
                NotifyPropertyChanged(() => LabelText);
            }
        }
        
		public System.Windows.Media.ImageSource Badge
		{
			get => _badge;
			set
			{
				if (Equals(_badge, value))
					return;

				_badge = value;

				NotifyPropertyChanged("Badge");
			}
		}

        public bool IsTeamsBadgeVisible
        {
            get => _isTeamsBadgeVisible;
            set
            {
                if (_isTeamsBadgeVisible == value)
                    return;
                _isTeamsBadgeVisible = value;
                NotifyPropertyChanged("IsTeamsBadgeVisible");
            }
        }

        public bool PrimaryButtonVisible
        {
            get => _primaryButtonVisible;
            set
            {
                if (_primaryButtonVisible == value)
                    return;
                _primaryButtonVisible = value;
                NotifyPropertyChanged("PrimaryButtonVisible");
            }
        }
        
        public bool SecondaryButtonVisible
        {
            get => _secondaryButtonVisible;
            set
            {
                if (_secondaryButtonVisible == value)
                    return;
                _secondaryButtonVisible = value;
                NotifyPropertyChanged("SecondaryButtonVisible");
            }
        }
        /// <summary>
        /// Computed from ContentType, which notifies this name when the type changes.
        /// </summary>
        public bool IsOutlookAddin => ContentType == CardContentType.OutlookAddin;

        /// <summary>
        /// Starts true and is not changed by anything in this class.
        /// </summary>
        private bool _learnMoreVisible = true;
        public bool LearnMoreVisible
        {
            get => _learnMoreVisible;
            set
            {
                if (_learnMoreVisible == value)
                    return;
                _learnMoreVisible = value;
                NotifyPropertyChanged("LearnMoreVisible");
            }
        }

        public string LabelBackground
        {
            get => _labelBackground;
            set
            {
                if (string.Equals(_labelBackground, value, StringComparison.Ordinal))
                    return;

                _labelBackground = value;

                NotifyPropertyChanged("LabelBackground");
            }
        }
        
        public string LabelForeground
        {
            get => _labelForeground;
            set
            {
                if (string.Equals(_labelForeground, value, StringComparison.Ordinal))
                    return;

                _labelForeground = value;

                NotifyPropertyChanged("LabelForeground");
            }
        }

        /// <summary>
        /// Adding to this list raises no notification. Only replacing the whole list notifies
        /// BulletPoints and BulletPointsGUI, so the setup methods fill it before any binding reads
        /// it.
        /// </summary>
        private List<string> _bulletPoints = new List<string>();
        /// <summary>
        /// Last item will not display gui binding to BulletPointsGUI
        /// </summary>
        public List<string> BulletPoints
        {
            get => _bulletPoints;

            set
            {
                if (Equals(_bulletPoints, value))
                    return;

                _bulletPoints = value;
                NotifyPropertyChanged("BulletPointsGUI");
                NotifyPropertyChanged("BulletPoints");
            }
        }

        /// <summary>
        /// LearnMoreURL, EmailBody, EmailSubject and IsOutlookAddin are computed from the type, so
        /// a change notifies them as well.
        /// </summary>
        public CardContentType ContentType
        {
            get => _contentType;
            set
            {
                if (_contentType == value)
                    return;
                _contentType = value;
                NotifyPropertyChanged("IsOutlookAddin");
                NotifyPropertyChanged("LearnMoreURL");
                NotifyPropertyChanged("EmailBody");
                NotifyPropertyChanged("EmailSubject");
                NotifyPropertyChanged("ContentType");
            }
        }

        /// <summary>
        /// Chooses the external page opened by the inner learn-more link. Types with no case get
        /// the contact page.
        /// </summary>
        public string LearnMoreURL
        {
            get
            {
                switch (ContentType)
                {
                    case CardContentType.Esign:
                        return "https://vendor.example/r/esignature";
                    case CardContentType.EmailEncryption:
                        return "https://vendor.example/r/email-encryption-learn-more";
                    case CardContentType.OutlookAddin:
                        return "https://vendor.example/r/outlook-addon-windows";
                    case CardContentType.Teams:
                        return "https://vendor.example/r/microsoft-teams-addon";
                    case CardContentType.Gmail:
                        // For Gmail the page depends on whether the cached state marks the domain
                        // as admin.
                        return _coreService.Cache.UserspaceState.DomainIsAdmin ? "https://vendor.example/r/gmail-addon-admin" : "https://vendor.example/r/gmail-addon";
                    default:
                        // Error handling
                        return "https://vendor.example/contact";
                }
            }
        }

        /// <summary>
        /// Mail body for the request button, filled with SmartFormat using the admin name and then
        /// the user name as positional arguments. Types with no case return an empty body.
        /// </summary>
        public string EmailBody
        {
            get
            {
                switch (ContentType)
                {
                    case CardContentType.Esign:
                        // This is the same check as HasEsignFeature. Any available Esign type
                        // switches to the request-signatures template, and none uses the
                        // request-access one.
                        if (_coreService.Cache.UserspaceState.EsignState.AvailableEsignType.ToList().Count > 0)
                        {
                            return Smart.Format(StringResources.Marketplace_Esign_Email_Body_RequestSignatures, AdminName, UserName);
                        }
                        return Smart.Format(StringResources.Marketplace_Esign_Email_Body_RequestAccess, AdminName, UserName);
                    case CardContentType.EmailEncryption:
                        return Smart.Format(StringResources.Marketplace_EmailEncryption_Email_Body_RequestAccess, AdminName, UserName);
                    default:
                        // Error handling
                        return @"";
                }
            }
        }

        /// <summary>
        /// Subject that pairs with EmailBody. Its Esign branch uses the same feature check, so the
        /// subject and body always agree.
        /// </summary>
        public string EmailSubject
        {
            get
            {
                switch (ContentType)
                {
                    case CardContentType.Esign:
                        if (HasEsignFeature)
                            return StringResources.Marketplace_Esign_Email_Subject_RequestSignatures;
                        return StringResources.Marketplace_Esign_Email_Subject_RequestAccess;
                    case CardContentType.EmailEncryption:
                        return StringResources.Marketplace_EmailEncryption_Email_Subject_RequestAccess;
                    default:
                        // Error handling
                        return @"";
                }
            }
        }

        /// <summary>
        /// Materialises the available Esign types on each read and is true when there is at least
        /// one. No value is cached here.
        /// </summary>
        public bool HasEsignFeature => _coreService.Cache.UserspaceState.EsignState.AvailableEsignType.ToList().Count > 0;

        public string AdminAddress => _coreService.Cache.UserspaceState.DomainInviter.Email;
        /// <summary>
        /// Joined with one space. String concatenation treats a null part as empty, so a first name
        /// "A" with a null last name gives "A " with a trailing space.
        /// </summary>
        public string AdminName => _coreService.Cache.UserspaceState.DomainInviter.FirstName + " " + _coreService.Cache.UserspaceState.DomainInviter.LastName;
        public string UserName => _coreService.Cache.UserspaceState.FirstName + " " + _coreService.Cache.UserspaceState.LastName;

        private Dictionary<string, string> _metricProperties;

        public Dictionary<string, string> MetricProperties
        {
            get => _metricProperties;
            set
            {
                if (Equals(_metricProperties, value))
                    return;

                _metricProperties = value;

                NotifyPropertyChanged("MetricProperties");
            }
        }

        /// <summary>
        /// Returns a copy of MetricProperties plus one entry, so the base properties are never
        /// changed by a command. For example, is_admin and card plus action "install" gives a
        /// three-entry copy.
        /// </summary>
        public Dictionary<string, string> AddTemporaryProperty(string key, string value)
        {
            var properties = MetricProperties.ToDictionary(entry => entry.Key,
                                               entry => entry.Value);

            // If the key is already present, the existing value is kept and the new one is
            // dropped.
            if (!properties.Keys.Contains(key))
                properties.Add(key, value);

            return properties;
        }
    }
}
