/*
 * Base view model for closable views, holding close and refresh visibility flags and the close,
 * key-down and refresh commands, each set through Set for change notification. Close and refresh
 * start as commands that do nothing until a subclass assigns real ones.
 */
using System.Windows.Input;
using WinGuiV5.Model.Commands;

namespace WinGuiV5.ViewModel
{
    public abstract class ClosableViewModel : ViewModelBase
    {
        #region View Management

        /// <summary>
        /// Close starts shown, refresh starts hidden.
        /// </summary>
        private bool isCloseVisible = true;

        public virtual bool IsCloseVisible
        {
            get => isCloseVisible;
            set => Set(ref isCloseVisible, value);
        }

        private bool isRefreshVisible;

        public virtual bool IsRefreshVisible
        {
            get => isRefreshVisible;
            set => Set(ref isRefreshVisible, value);
        }

        #endregion //View Management

        #region Commands

        ICommand closeCommand = new DelegateCommand(_ => { });

        public ICommand CloseCommand
        {
            get => closeCommand;
            set => Set(ref closeCommand, value);
        }

        ICommand keyDownCommand;

        public ICommand KeyDownCommand
        {
            get => keyDownCommand;
            set => Set(ref keyDownCommand, value);
        }

        ICommand refreshCommand = new DelegateCommand(_ => { });

        public ICommand RefreshCommand
        {
            get => refreshCommand;
            set => Set(ref refreshCommand, value);
        }

        #endregion //Commands

        protected ClosableViewModel()
        {
            // CloseCommand is read when the key arrives, not now, so a command assigned later, as
            // DialogViewModel's constructor does, is the one Escape runs.
            KeyDownCommand = new DelegateCommand(a => {
                // Arguments that are not KeyEventArgs, null included, are ignored.
                if (!(a is KeyEventArgs keyArgs))
                    return;

                if (keyArgs.Key == System.Windows.Input.Key.Escape)
                    CloseCommand.Execute(null);
            });
        }
    }
}
