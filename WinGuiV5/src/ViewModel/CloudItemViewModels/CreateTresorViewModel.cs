/*
 * Creates a tresor from Name: CreateAsync rejects re-entry, checks for an empty name, validates
 * it, asks the core to create the tresor, then shows a success toast and sends TresorCreated with
 * the new id, while any exception cancels the row and is rethrown to CreateTresorErrorHandler.
 */
using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using SmartFormat;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.MessengerMessages;
using WinGuiV5.Model.Commands;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.Services;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel.CloudItemViewModels
{
	public sealed class CreateTresorViewModel : CreateFolderViewModel
	{
		public CreateTresorViewModel(bool isV3, bool isListView)
			: base(default(TresorId), string.Empty, isV3, isListView)
		{
			// Replaces the base command so that failures go to CreateTresorErrorHandler.
			CreateCommand = new AsyncDelegateCommand(CreateAsync, null, new CreateTresorErrorHandler());
		}

		protected override async Task CreateAsync(object a)
		{
			// While one creation is pending, a repeated command invocation returns here without
			// doing anything.
			if (IsCreating)
				return;

			IsCreating = true;

			if (string.IsNullOrEmpty(Name))
			{
				CancelCreation();
				return;
			}

			try
			{
				var validatorService = SimpleIoc.Default.GetInstance<IValidatorService>();
				var errorMessage = validatorService.ValidateTresorName(Name);
				if (errorMessage != null)
				{
					// An invalid name only shows an error toast. The return still passes through
					// finally, so IsCreating goes back to false.
					ToastManager.Instance.ShowToastNotification(errorMessage, MessageBoxIconTypes.Error);
					return;
				}

				var result = await _coreService.Core.CreateTresorAsync(Name, null, IsV3, false);
				ToastManager.Instance.ShowToastNotification(Properties.Resources.Toast_TresorCreated.FormatSmart(Name), MessageBoxIconTypes.Success);
				// The core's result is cast to TresorId, so listeners receive the new tresor's id.
				MessengerInstance.Send(new TresorCreated((TresorId)result.Result));
			}
			catch
			{
                // Unlike folder creation, a failure cancels the row. The exception is then
                // rethrown to the command's error handler.
                MessengerInstance.Send(new CancelFolderCreation());
                throw;
            }
            finally
			{
				IsCreating = false;
			}
		}
	}
}
