/*
 * Abstract view model for a member entry that holds its type, name, display name and two flags,
 * raising a change notification through the base class only when a stored value actually changes.
 * The type is fixed by the constructor because its setter is private, while subclasses supply
 * Clear and may override GuiName and IsPending.
 */
using System;
using WinGuiV5.Model;

namespace WinGuiV5.ViewModel
{
    public abstract class MemberBaseViewModel : ViewModelBase
    {
        private MemberType type;
        private string name;
        private string guiName;
        private bool isYou;
        private bool isPending;

        /// <summary>
        /// Each subclass decides what clearing means; no code here calls it.
        /// </summary>
        public abstract void Clear();
        public MemberType Type
        {
            get { return type; }
            private set
            {
                // Equal values are skipped, so a constructor given the enum's default value raises
                // no notification at all.
                if (type == value) return;
                type = value;
                NotifyPropertyChanged("Type");
            }
        }

        public string Name
        {
            get { return name; }
            set
            {
                // Ordinal comparison treats a name differing only in case, such as "Ann" versus
                // "ann", as a change and notifies.
                if (string.Equals(name, value, StringComparison.Ordinal)) return;
                name = value;
                NotifyPropertyChanged("Name");
            }
        }

        public virtual string GuiName
        {
            get { return guiName; }
            set
            {
                if (string.Equals(guiName, value, StringComparison.Ordinal)) return;
                guiName = value;
                NotifyPropertyChanged("GuiName");
            }
        }

        public bool IsYou
        {
            get { return isYou; }
            set
            {
                if (isYou == value) return;
                isYou = value;
                NotifyPropertyChanged("IsYou");
            }
        }

        public virtual bool IsPending
        {
            get { return isPending; }
            set
            {
                if (isPending == value) return;
                isPending = value;
                NotifyPropertyChanged("IsPending");
            }
        }

        protected MemberBaseViewModel(MemberType type)
        {
            Type = type;
        }
    }
}
