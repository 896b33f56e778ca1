/*
 * Dialog base whose CloseCommand, whether executed directly or through Escape in the inherited key
 * handler, raises OnCloseDialogRequest for whatever hosts the dialog. Dispose clears every
 * subscriber, so later close requests reach no one.
 */
using System;
using WinGuiV5.Model.Commands;

namespace WinGuiV5.ViewModel
{
    public abstract class DialogViewModel : ClosableViewModel, IDisposable
    {
        #region Properties

        public event EventHandler OnCloseDialogRequest;

        #endregion

        protected void CloseDialog()
        {
            this.OnCloseDialogRequest?.Invoke(this, EventArgs.Empty);
        }


        public virtual void Dispose()
        {
            this.OnCloseDialogRequest = null;
        }


        protected DialogViewModel()
        {
            CloseCommand = new DelegateCommand(_ => CloseDialog());
        }


    }
}
