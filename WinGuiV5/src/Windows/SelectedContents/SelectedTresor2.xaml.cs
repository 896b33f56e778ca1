namespace WinGuiV5.Windows.SelectedContents
{
    using System.Windows;
    using System.Windows.Controls;
    using GalaSoft.MvvmLight.Ioc;
    using WinGuiV5.Model.ErrorHandlers;
    using WinGuiV5.View.ContextMenuFactory;
    using WinGuiV5.Utilities;

    /// <summary>
    /// Selected Tresor item panel
    /// </summary>
    public partial class SelectedTresor2 : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SelectedTresor2" /> class.
        /// </summary>
        public SelectedTresor2()
        {
            // Builds the shared context-menu hover button; no further setup is done here.
            this.InitializeComponent();
        }
    }
}
