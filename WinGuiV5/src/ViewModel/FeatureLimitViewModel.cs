/*
 * Describes a feature-limit notice for binding: three text slots, an upgrade command, an optional
 * tooltip view model, the limit type and a business flag. The constructor sets the business flag,
 * builds the upgrade command, fills the upgrade link text and stores the type. MainText,
 * SecondaryText and FeatureLimitToolTip stay null until a caller assigns them. Each setter returns
 * early on an equal value, so notifications fire only on real changes. The tooltip setter also
 * notifies HasToolTip, because that flag is derived from it.
 */
using System;
using System.Windows.Input;
using WinGuiV5.Model.Commands;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel
{
    public class FeatureLimitViewModel : ViewModelBase
    {
        private string mainText;

        public string MainText
        {
            get => this.mainText;

            set
            {
                if (string.Equals(this.mainText, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.mainText = value;
                this.NotifyPropertyChanged();
            }
        }

        private string secondaryText;

        public string SecondaryText
        {
            get => this.secondaryText;

            set
            {
                if (string.Equals(this.secondaryText, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.secondaryText = value;
                this.NotifyPropertyChanged();
            }
        }

        private string upgradeLinkText;

        public string UpgradeLinkText
        {
            get => this.upgradeLinkText;

            set
            {
                if (string.Equals(this.upgradeLinkText, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.upgradeLinkText = value;
                this.NotifyPropertyChanged();
            }
        }

        private ICommand upgradeCommand;

        public ICommand UpgradeCommand
        {
            get => this.upgradeCommand;

            set
            {
                // object.Equals tolerates null on either side, so clearing a command that is
                // already null raises nothing.
                if (object.Equals(this.upgradeCommand, value))
                {
                    return;
                }

                this.upgradeCommand = value;
                this.NotifyPropertyChanged();
            }
        }

        private FeatureLimitToolTipViewModel featureLimitToolTip;

        public FeatureLimitToolTipViewModel FeatureLimitToolTip
        {
            get => this.featureLimitToolTip;

            set
            {
                if (object.Equals(this.featureLimitToolTip, value))
                {
                    return;
                }

                this.featureLimitToolTip = value;
                // HasToolTip has no backing field; without this notification the view would keep
                // showing or hiding the tooltip according to the previous value.
                this.NotifyPropertyChanged(nameof(this.HasToolTip));
                this.NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// False until a tooltip view model is assigned, since the constructor never sets one.
        /// </summary>
        public bool HasToolTip => this.FeatureLimitToolTip != null;

        private FeatureLimitType limitType;

        public FeatureLimitType LimitType
        {
            get => this.limitType;

            set
            {
                if (this.limitType == value)
                {
                    return;
                }

                this.limitType = value;
                this.NotifyPropertyChanged();
            }
        }

        private bool isBusiness;

        public bool IsBusiness
        {
            get => this.isBusiness;

            set
            {
                if (this.isBusiness == value)
                {
                    return;
                }

                this.isBusiness = value;
                this.NotifyPropertyChanged();
            }
        }

        public FeatureLimitViewModel(FeatureLimitType type, bool isBusiness)
        {
            this.IsBusiness = isBusiness;
            // The lambda ignores its argument and reads App.Current.Global only when the command
            // runs, not at construction. It always passes the TresorLimit metrics value, whatever
            // LimitType is set below.
            this.UpgradeCommand = new AsyncDelegateCommand(async (a) => await CommonUtils.NavigateToUpgradeSiteAsync(App.Current.Global, UpgradeMetricsType.UpgradeMetrics_TresorLimit));
            // ToUpper uses the current culture, so the link text is upper-cased by the rules of
            // the UI language.
            this.UpgradeLinkText = global::WinGuiV5.Properties.Resources.MessageBox_Upgrade.ToUpper();
            this.LimitType = type;
        }
    }
}
