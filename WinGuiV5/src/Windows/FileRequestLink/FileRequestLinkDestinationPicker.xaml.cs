/*
 * This part of the picker view's class only builds the view from its markup through
 * InitializeComponent, and adds no handlers or state of its own.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Controls;
using WinGuiV5.ViewModel;
using WinGuiV5.ViewModel.FileRequestLink;

namespace WinGuiV5.Windows.FileRequestLink
{
    public partial class FileRequestLinkDestinationPicker
    {
        public FileRequestLinkDestinationPicker()
        {
            InitializeComponent();
        }
    }
}
