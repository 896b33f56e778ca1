/*
 * Extends the common handling for move and copy. Before the usual log and dialog, it closes the
 * last MoveCopyViewModel dialog with this view-model id, with a false result.
 */
using System;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Exceptions;
using WinGuiV5.Services;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Model.ErrorHandlers
{
    public class MoveCopyErrorHandler : CommonErrorHandler
    {
        private readonly uint _vmId;

        public MoveCopyErrorHandler(uint vmId)
        {
            _vmId = vmId;
        }

        public override void HandleError(Exception ex)
        {
            // Only a MoveCopyException with ShouldCloseFlow false keeps the dialog open; any other
            // exception closes it.
            if (!(ex is MoveCopyException mce) || mce.ShouldCloseFlow)
            {
                SimpleIoc.Default.GetInstance<IDialogService>().CloseLastDialog<MoveCopyViewModel>(dialogResult: false, vmId: _vmId);
            }

            base.HandleError(ex);
        }
    }
}
