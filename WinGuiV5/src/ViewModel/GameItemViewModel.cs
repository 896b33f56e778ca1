/*
 * Holds the display state of one numbered item tied to a gamification event: name, description,
 * done flag, self-click flag, item number, event and a popup width. Each setter returns early on
 * an equal value, so bound views are notified only of real changes. ItemNumberGui is derived from
 * ItemNumber, and IsSelfPopup from IsSelfClickable. The setters they depend on announce them
 * before announcing themselves. There is no constructor, so every value starts at its default
 * until a caller assigns it.
 */
using System;
using WinGuiV5.Utilities.AsyncApiExtensions;
using static WinGuiV5.Utilities.AsyncApiExtensions.GamificationExtensions;

namespace WinGuiV5.ViewModel
{
    public class GameItemViewModel : ViewModelBase
    {
        private string name;

        public string Name
        {
            get => this.name;

            set
            {
                if (string.Equals(this.name, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.name = value;
                this.NotifyPropertyChanged();
            }
        }

        private string description;

        public string Description
        {
            get => this.description;

            set
            {
                if (string.Equals(this.description, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.description = value;
                this.NotifyPropertyChanged();
            }
        }

        private bool isDone;

        public bool IsDone
        {
            get => this.isDone;

            set
            {
                if (this.isDone == value)
                {
                    return;
                }

                this.isDone = value;
                this.NotifyPropertyChanged();
            }
        }

        private bool isSelfClickable;

        public bool IsSelfClickable
        {
            get => this.isSelfClickable;

            set
            {
                if (this.isSelfClickable == value)
                {
                    return;
                }

                this.isSelfClickable = value;
                // IsSelfPopup just returns this flag, so it has to be announced here for bindings
                // on it to refresh.
                this.NotifyPropertyChanged(nameof(this.IsSelfPopup));
                this.NotifyPropertyChanged();
            }
        }

        private int itemNumber = 0;

        public int ItemNumber
        {
            get => this.itemNumber;

            set
            {
                if (this.itemNumber == value)
                {
                    return;
                }

                this.itemNumber = value;
                // ItemNumberGui appends a period, so 3 becomes "3."; with the default of 0 it
                // reads "0." until a number is assigned.
                this.NotifyPropertyChanged(nameof(this.ItemNumberGui));
                this.NotifyPropertyChanged();
            }
        }

        public string ItemNumberGui => $"{this.ItemNumber}.";

        private GamificationEvent gameEvent;

        public GamificationEvent Event
        {
            get => this.gameEvent;

            set
            {
                if (this.gameEvent == value)
                {
                    return;
                }

                this.gameEvent = value;
                this.NotifyPropertyChanged(nameof(this.IsSelfPopup));
                this.NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// The item flagged as self-clickable opens its own popup (GamificationEvent has no Self
        /// member).
        /// </summary>
        public bool IsSelfPopup => this.IsSelfClickable;

        private double popupActualWidth;

        public double PopupActualWidth
        {
            get => this.popupActualWidth;

            set
            {
                // The comparison is exact, so a width that differs only by rounding still counts
                // as a change. NaN never equals itself, so assigning NaN notifies every time.
                if (this.popupActualWidth == value)
                {
                    return;
                }

                this.popupActualWidth = value;
                this.NotifyPropertyChanged();
            }
        }
    }
}
