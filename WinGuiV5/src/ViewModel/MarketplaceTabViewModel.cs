/*
 * Chooses which add-on cards the marketplace tab shows, and the count text above them, from the
 * subscription type and a feature-flag check on the cached userspace state. The choice is made
 * once, in the constructor. Cards go into the bindable slot properties in order from CardSlot1,
 * and slots beyond the chosen count stay null. Nothing runs the selection again, so a later change
 * to the cached subscription does not change the cards.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.ViewModel.Marketplace;
using AsyncApiExt = WinGuiV5.Utilities.AsyncApiExtensions;

namespace WinGuiV5.ViewModel
{
    public class MarketplaceTabViewModel : ViewModelBase
    {
        /// <summary>
        /// Source of the cached userspace state that IsBusiness and the constructor read.
        /// </summary>
        private readonly Services.ICoreService _coreService;

        /// <summary>
        /// The constructor fills the slots from CardSlot1 upward, so with three cards CardSlot4 and
        /// CardSlot5 remain null for bindings.
        /// </summary>
        private AddonCardViewModel _cardSlot1;
        private AddonCardViewModel _cardSlot2;
        private AddonCardViewModel _cardSlot3;
        private AddonCardViewModel _cardSlot4;
        private AddonCardViewModel _cardSlot5;
        private string _addonCounterText;

        public AddonCardViewModel CardSlot1
        {
            get => _cardSlot1;
            set
            {
                // Each slot setter skips the change notification when the same instance is
                // assigned again.
                if (Equals(_cardSlot1, value)) return;
                _cardSlot1 = value;
                NotifyPropertyChanged();
            }
        }

        public AddonCardViewModel CardSlot2
        {
            get => _cardSlot2;
            set
            {
                if (Equals(_cardSlot2, value)) return;
                _cardSlot2 = value;
                NotifyPropertyChanged();
            }
        }

        public AddonCardViewModel CardSlot3
        {
            get => _cardSlot3;
            set
            {
                if (Equals(_cardSlot3, value)) return;
                _cardSlot3 = value;
                NotifyPropertyChanged();
            }
        }

        public AddonCardViewModel CardSlot4
        {
            get => _cardSlot4;
            set
            {
                if (Equals(_cardSlot4, value)) return;
                _cardSlot4 = value;
                NotifyPropertyChanged();
            }
        }

        public AddonCardViewModel CardSlot5
        {
            get => _cardSlot5;
            set
            {
                if (Equals(_cardSlot5, value)) return;
                _cardSlot5 = value;
                NotifyPropertyChanged();
            }
        }

        public string AddonCounterText
        {
            get => _addonCounterText;
            set
            {
                if (string.Equals(_addonCounterText, value, System.StringComparison.Ordinal)) return;
                _addonCounterText = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// True for every subscription type other than Individual, Premium and Lite, including any
        /// value not named here. It reads the cache on each access, but only the constructor uses
        /// it.
        /// </summary>
        public bool IsBusiness => _coreService.Cache.UserspaceState.SubscriptionType != UserspaceState.Types.SubscriptionType.Individual
            && _coreService.Cache.UserspaceState.SubscriptionType != UserspaceState.Types.SubscriptionType.Premium
            && _coreService.Cache.UserspaceState.SubscriptionType != UserspaceState.Types.SubscriptionType.Lite;

        [PreferredConstructor]
        public MarketplaceTabViewModel(Services.ICoreService coreService)
        {
            _coreService = coreService;

            // Non-business plans get three cards: the Outlook add-in, Teams and Gmail, with no
            // EmailEncryption or Esign card.
            if (!IsBusiness)
            {
                AddonCounterText = SmartFormat.Smart.Format(Properties.Resources.Marketplace_AllAddons, "3");
                CardSlot1 = new OutlookAddinCardViewModel(CardContentType.OutlookAddin);
                CardSlot2 = new AddonCardViewModel(CardContentType.Teams);
                CardSlot3 = new AddonCardViewModel(CardContentType.Gmail);
            }
            else
            {
                // When this check is true, business plans get four cards and the Esign card is
                // left out; otherwise they get five, with Esign first. In each branch the number
                // passed to the counter format, as a string, equals the number of slots filled.
                if (AsyncApiExt.UserspaceStateExtensions.HasMarketplaceEsignHiddenFeatureFlag(_coreService.Cache.UserspaceState))
                {
                    AddonCounterText = SmartFormat.Smart.Format(Properties.Resources.Marketplace_AllAddons, "4");
                    CardSlot1 = new AddonCardViewModel(CardContentType.EmailEncryption);
                    // In every branch the Outlook card uses the OutlookAddinCardViewModel
                    // subclass, while the other cards use the base type with a content type.
                    CardSlot2 = new OutlookAddinCardViewModel(CardContentType.OutlookAddin);
                    CardSlot3 = new AddonCardViewModel(CardContentType.Teams);
                    CardSlot4 = new AddonCardViewModel(CardContentType.Gmail);
                }
                else
                {
                    AddonCounterText = SmartFormat.Smart.Format(Properties.Resources.Marketplace_AllAddons, "5");
                    CardSlot1 = new AddonCardViewModel(CardContentType.Esign);
                    CardSlot2 = new AddonCardViewModel(CardContentType.EmailEncryption);
                    CardSlot3 = new OutlookAddinCardViewModel(CardContentType.OutlookAddin);
                    CardSlot4 = new AddonCardViewModel(CardContentType.Teams);
                    CardSlot5 = new AddonCardViewModel(CardContentType.Gmail);
                }
            }
        }
    }
}
