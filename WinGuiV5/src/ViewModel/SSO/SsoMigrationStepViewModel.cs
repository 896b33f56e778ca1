/*
 * Bindable model of one dialog step: a title, a message, up to two button captions with their
 * commands, and a flag for the X mark. Each setter raises change notification only when the value
 * really differs, comparing strings ordinally and commands with Equals. The main dialog builds
 * instances for its fixed steps and for each error, then swaps them into view.
 */
using System;
using System.Windows.Input;
using WinGuiV5.Model.Commands;


namespace WinGuiV5.ViewModel.SSO
{
    internal class SsoMigrationStepViewModel : ViewModelBase
    {
        private string title;

        public string Title 
        {
            get => title;
            set
            {
                // An ordinal comparison is exact and independent of culture. "A" and "a" count as
                // different, while two nulls count as equal and raise nothing.
                if (string.Equals(title, value, StringComparison.Ordinal))
                    return;
                
                title = value;
                NotifyPropertyChanged();
            }
        }

        private string message;

        public string Message 
        {
            get => message;
            set
            {
                if (string.Equals(message, value, StringComparison.Ordinal))
                    return;
                
                message = value;
                NotifyPropertyChanged();
            }
        }

        private string buttonPositiveText;

        public string ButtonPositiveText 
        {
            get => buttonPositiveText;
            set
            {
                if (string.Equals(buttonPositiveText, value, StringComparison.Ordinal))
                    return;
                
                buttonPositiveText = value;
                NotifyPropertyChanged();
            }
        }

        private string buttonNegativeText;

        public string ButtonNegativeText 
        {
            get => buttonNegativeText;
            set
            {
                if (string.Equals(buttonNegativeText, value, StringComparison.Ordinal))
                    return;
                
                buttonNegativeText = value;
                NotifyPropertyChanged();
            }
        }

        private bool isXMarkVisible;

        /// <summary>
        /// In the shown code, only error steps set this to true.
        /// </summary>
        public bool IsXMarkVisible
        {
            get => isXMarkVisible;
            set
            {
                if (isXMarkVisible == value)
                    return;

                isXMarkVisible = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// The default is a no-op command, so a button whose command was never assigned does
        /// nothing when clicked. The start step, for example, sets no positive command.
        /// </summary>
        private ICommand commandButtonPositive = new DelegateCommand(a => { });

        public ICommand CommandButtonPositive
        {
            get => commandButtonPositive;
            set
            {
                if (Equals(commandButtonPositive, value))
                    return;

                commandButtonPositive = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// The negative button gets the same no-op default. Every step built in the shown code
        /// replaces it.
        /// </summary>
        private ICommand commandButtonNegative = new DelegateCommand(a => { });

        public ICommand CommandButtonNegative
        {
            get => commandButtonNegative;
            set
            {
                if (Equals(commandButtonNegative, value))
                    return;

                commandButtonNegative = value;
                NotifyPropertyChanged();
            }
        }
    }
}
