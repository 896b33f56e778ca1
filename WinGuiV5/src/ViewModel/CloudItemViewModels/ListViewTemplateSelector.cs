/*
 * Chooses the WPF data template for each cloud browser row from the runtime type of its view
 * model. Types are tested in a fixed order. Each branch falls back to DefaultTemplate when its
 * specific template property was left unset.
 */
using System.Windows;
using System.Windows.Controls;
using WinGuiV5.ViewModel.CloudItemViewModels;
using WinGuiV5.ViewModel.Search.ViewModel;

namespace WinGuiV5.ViewModel.CloudItemViewModels
{
    public class ListViewTemplateSelector : DataTemplateSelector
    {
        public DataTemplate CreateFolderTemplate { get; set; }
        public DataTemplate TresorTemplate { get; set; }
        public DataTemplate SubfolderParentTemplate { get; set; }
        public DataTemplate FileTemplate { get; set; }
        public DataTemplate DirectoryTemplate { get; set; }
        public DataTemplate LoadingTemplate { get; set; }
        public DataTemplate DefaultTemplate { get; set; }
        public DataTemplate PlaceHolderTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // The first matching type test wins, so a view model deriving from an earlier-checked
            // type gets that earlier template.
            if (item is PlaceHolderCloudBrowserItemViewModel)
            {
                return PlaceHolderTemplate ?? DefaultTemplate;
            }
            if (item is CreateFolderViewModel)
            {
                return CreateFolderTemplate ?? DefaultTemplate;
            }
            if (item is TresorViewModel2)
            {
                return TresorTemplate ?? DefaultTemplate;
            }
            if (item is SubfolderRootFolderViewModel)
            {
                return SubfolderParentTemplate ?? DefaultTemplate;
            }
            if (item is FsFileViewModel)
            {
                return FileTemplate ?? DefaultTemplate;
            }
            if (item is FsDirectoryViewModel)
            {
                return DirectoryTemplate ?? DefaultTemplate;
            }
            if (item is LoadingViewModel)
            {
                return LoadingTemplate ?? DefaultTemplate;
            }
            // A null item or any unlisted type ends here.
            return DefaultTemplate;
        }
    }
}
