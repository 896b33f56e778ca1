/*
 * Defines one row of a gamification checklist. The row is an immutable record of event type,
 * title, section name, number, step count and done flag, and its equality and hash depend only on
 * the event type and done flag. A design-time subclass of GamificationViewModel fills Items with
 * four sample rows, using GamificationExtensions helpers to derive each row's title, section and
 * number from its event. It preselects one row through a SelectedRow property that raises change
 * notification only when the new row differs by that equality.
 */
using WinGuiV5.Utilities.AsyncApiExtensions;
using static WinGuiV5.Utilities.AsyncApiExtensions.GamificationExtensions;

namespace WinGuiV5.ViewModel.Gamification
{
    public class GamificationRowViewModel : ViewModelBase
    {
        public GamificationEvent Type { get; }
        public string NameOfSection { get; }
        public int CountOfSteps { get; }
        public bool IsDone { get; }
        public int Number { get; }
        public string Title { get; }

        /// <summary>
        /// Rows for DesktopAppInstalled report disabled whatever their IsDone value.
        /// </summary>
        public bool IsDisabled => Type == GamificationEvent.DesktopAppInstalled;
        
        public GamificationRowViewModel(GamificationEvent type, string title, string nameOfSection, int number, int countOfSteps, bool isDone)
        {
            NameOfSection = nameOfSection;
            CountOfSteps = countOfSteps;
            Title = title;
            Number = number;
            Type = type;
            IsDone = isDone;
        }

        /// <summary>
        /// Title, section name, number and step count are ignored, so two rows with the same type
        /// and done state compare equal even when their texts differ.
        /// </summary>
        protected bool Equals(GamificationRowViewModel other)
        {
            return Type == other.Type && IsDone == other.IsDone;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact same runtime type, so a subclass instance never equals a plain
            // row.
            if (obj.GetType() != GetType()) return false;
            return Equals((GamificationRowViewModel)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // unchecked lets the multiplication wrap instead of throwing; a bool hashes to 1
                // for true and 0 for false, so a type whose value is 2 on a done row gives 2 * 397
                // = 794, XOR 1, which is 795.
                return ((int)Type * 397) ^ IsDone.GetHashCode();
            }
        }
    }

    public class GamificationViewModelDesignTime : GamificationViewModel
    {
        public GamificationViewModelDesignTime()
        {
            Items.Add(new GamificationRowViewModel(GamificationEvent.DesktopAppInstalled, ConvertEventToNameString(GamificationEvent.DesktopAppInstalled), GetSectionName(GamificationEvent.DesktopAppInstalled), ConvertEventToItemNo(GamificationEvent.DesktopAppInstalled), 0, true));
            var firstItem = new GamificationRowViewModel(GamificationEvent.TresorCreated, ConvertEventToNameString(GamificationEvent.TresorCreated), GetSectionName(GamificationEvent.TresorCreated), ConvertEventToItemNo(GamificationEvent.TresorCreated), 0, false);
            Items.Add(firstItem);
            Items.Add(new GamificationRowViewModel(GamificationEvent.AdminCenterVisited, ConvertEventToNameString(GamificationEvent.AdminCenterVisited), GetSectionName(GamificationEvent.AdminCenterVisited), ConvertEventToItemNo(GamificationEvent.AdminCenterVisited), 0, false));
            Items.Add(new GamificationRowViewModel(GamificationEvent.EncryptedLinkCreated, "XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX", GetSectionName(GamificationEvent.AdminCenterVisited), ConvertEventToItemNo(GamificationEvent.AdminCenterVisited), 0, false));
            
            // Preselects the TresorCreated row, the second of the four added above.
            SelectedRow = firstItem;
        }

        private GamificationRowViewModel selectedRow;
        public GamificationRowViewModel SelectedRow
        {
            get => selectedRow;
            set
            {
                // Static object.Equals calls the overridden Equals, so assigning a different row
                // with the same type and done state counts as no change and raises no
                // notification.
                if (Equals(selectedRow, value))
                {
                    return;
                }
                selectedRow = value;
                NotifyPropertyChanged(nameof(SelectedRow));
            }
        }
    }
}
