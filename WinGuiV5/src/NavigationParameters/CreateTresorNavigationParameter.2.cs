/*
 * Carries options for opening tresor creation: whether it runs silently, whether it creates and
 * shares, and a folder path it must use.
 */
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;
using WinGuiV5.ViewModel.CloudItemViewModels;
using WinGuiV5.ViewModel.TresorViewModels;


namespace WinGuiV5.NavigationParameters
{
    public class CreateTresorNavigationParameter
    {
        public bool IsSilent { get; set; }
        public bool IsCreateAndShare { get; set; }
        public string MandatoryFolderPath { get; set; }

    }
}
