/*
 * Shows a list of users for a sign-request step and offers two commands, both calling the host.
 * Continue goes to the host's summary-or-error step, passing true, and back returns to annotation.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using WinGuiV5.Model.Commands;
using WinGuiV5.Windows.PdfAnnotation;
using Linq = System.Linq.Enumerable;

namespace WinGuiV5.ViewModel.SignRequest
{
    public class SignRequestNoFieldViewModel : ViewModelBase
    {
        public ObservableCollection<User> Users { get; } = new ObservableCollection<User>();

        public ICommand CommandContinue { get; }
        public ICommand CommandBack { get; }

        public SignRequestNoFieldViewModel(ISignRequestCreateHost host)
        {
            CommandContinue = new DelegateCommand(_ => host.ShowSummaryOrError(true));
            CommandBack = new DelegateCommand(_ => host.ShowAnnotation());
        }

        /// <summary>
        /// Clears and refills the same collection rather than replacing it, so bindings keep their
        /// reference. A null list throws at ForEach.
        /// </summary>
        public void Init(List<User> users)
        {
            Users.Clear();
            users.ForEach(user => Users.Add(user));
        }
    }

    public class SignRequestNoFieldViewModelDesignTime : SignRequestNoFieldViewModel
    {
        public SignRequestNoFieldViewModelDesignTime() : base(null)
        {
            // Fills the list with seven sample users through Init, converting the array with the
            // aliased Enumerable.ToList.
            var users = new[]
            {
                new User("invisible@woman.com ##################################################################", 1),
                new User("ghost@rider.com", 1),
                new User("iron@man.com", 1),
                new User("spider@man.com", 1),
                new User("hell@cow.com", 1),
                new User("lady@sif.com", 1),
                new User("captain@marvel.com", 1),
            };
            Init(Linq.ToList(users));
        }
    }
}
