/*
 * Holds the state of the lost-folder dialog. Navigation fills in the missing path and the tresor
 * name. The two check properties turn the user's choice into a PathLostResult in CommandResult,
 * which code in the same assembly reads. If neither option is checked, CommandResult stays
 * DoNothing.
 */
using System.Threading.Tasks;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Asks what to do with a tresor whose synced folder no longer exists: reconnect it to another
    /// folder or disconnect it. Without a choice the result stays DoNothing.
    /// </summary>
    public class PathLostViewModel : ViewModelBase
    {
        private string _nonExistentPath;
        public string NonExistentPath
        {
            get => _nonExistentPath;
            set
            {
                // A same-value assignment returns early, so bound views get no extra
                // PropertyChanged event.
                if (_nonExistentPath == value)
                {
                    return;
                }
                _nonExistentPath = value;
                NotifyPropertyChanged();
            }
        }

        private string _tresorName;
        public string TresorName
        {
            get => _tresorName;
            set
            {
                if (_tresorName == value)
                {
                    return;
                }
                _tresorName = value;
                NotifyPropertyChanged();
            }
        }

        private bool _isReconnectChecked;
        public bool IsReconnectChecked
        {
            get => _isReconnectChecked;
            set
            {
                if (_isReconnectChecked == value)
                {
                    return;
                }
                _isReconnectChecked = value;
                // Only a true value writes the result, and unchecking leaves it alone. So
                // CommandResult follows the option that was checked most recently, whatever order
                // the two setters run in when the options swap.
                if (value)
                {
                    CommandResult = PathLostResult.ReconnectTresor;
                }
                NotifyPropertyChanged();
            }
        }

        private bool _isDisconnectChecked;
        public bool IsDisconnectChecked
        {
            get => _isDisconnectChecked;
            set
            {
                if (_isDisconnectChecked == value)
                {
                    return;
                }
                _isDisconnectChecked = value;
                if (value)
                {
                    CommandResult = PathLostResult.DisconnectTresor;
                }
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// This changes only through the two check setters. The private setter keeps other classes
        /// from writing it directly.
        /// </summary>
        internal PathLostResult CommandResult { get; private set; } = PathLostResult.DoNothing;

        public override Task OnNavigatedToAsync(object parameter)
        {
            // Any other parameter, null included, leaves the path and the tresor name as they were
            // (null at first).
            if (!(parameter is PathLostViewModelNavigationParameter navigationParameter))
            {
                return CompletedTask;
            }

            NonExistentPath = navigationParameter.NonExistentPath;
            TresorName = navigationParameter.TresorName;
            return CompletedTask;
        }
    }
}
