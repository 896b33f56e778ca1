/*
 * Error handler for move and copy flows that may close the flow's dialog before the common
 * handling runs.
 */
using GalaSoft.MvvmLight.Ioc;
using System;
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
            // True for any exception that is not a MoveCopyException and for one whose
            // ShouldCloseFlow is true. Only an explicit false keeps the dialog open.
            if ((ex as MoveCopyException)?.ShouldCloseFlow != false) 
            {
                // Closes the last MoveCopyViewModel dialog that matches this handler's view-model
                // id.
                SimpleIoc.Default.GetInstance<IDialogService>().CloseLastDialog<MoveCopyViewModel>(false, _vmId);
            }

            base.HandleError(ex);
        }
    }
}
