/*
 * Handles clicks on file names in an error popup. Each clicked text element carries an ErrorFile
 * as its DataContext. The code then searches upward for the enclosing ListBox, whose DataContext
 * is the FilesInErrorType group, and runs that group's ShowCommand with the file's name. Both
 * click handlers share GetParent for that upward search.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WinGuiV5.Controls;
using WinGuiV5.ViewModel;
using Stateless;
using System.Windows.Interop;


namespace WinGuiV5.Windows.Parts
{
    /// <summary>
    /// Interaction logic for TresorHoverPopup.xaml
    /// </summary>
    public partial class TresorHoverPopup : UserControl
    {
        private void HighlightTextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var fl = (sender as HighlightTextBlock)?.DataContext as ErrorFile;
            var type = GetParent(sender as HighlightTextBlock);
            if (fl != null)
            {
                type.ShowCommand.Execute(fl.Name);
            }
        }

        /// <summary>
        /// Walks up from the element until it reaches an element whose type is exactly ListBox, so
        /// subclasses of ListBox do not match. At each step it tries the logical Parent first, then
        /// TemplatedParent, then the non-public VisualParent property read by reflection. It
        /// returns null if it runs out of parents or any exception occurs.
        /// </summary>
        private FilesInErrorType GetParent(FrameworkElement dcer)
        {
            try
            {
                var contextObject = dcer.Parent as FrameworkElement;

                // The walk stops right away when the clicked element itself has no logical parent;
                // TemplatedParent is only consulted for ancestors.
                if (contextObject == null)
                    return null;
                while (contextObject.GetType() != typeof(ListBox))
                {
                    if (contextObject.Parent is FrameworkElement fe)
                        contextObject = fe;
                    else if (contextObject.TemplatedParent is FrameworkElement fe2)
                        contextObject = fe2;
                    else
                    {
                        // Elements generated from templates may have neither a logical nor a
                        // templated parent, so the non-public visual parent is read to keep
                        // climbing.
                        var prop = contextObject.GetType().GetProperty("VisualParent",
                            System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                        if (prop?.GetValue(contextObject) is FrameworkElement fe3)
                            contextObject = fe3;
                        else return null;
                    }
                }
                // Yields null if the ListBox's DataContext is not a FilesInErrorType.
                return contextObject.DataContext as FilesInErrorType;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Same lookup as the HighlightTextBlock handler, for plain TextBlock entries.
        /// </summary>
        private void TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var tb = (sender as TextBlock)?.DataContext as ErrorFile;
            var type = GetParent(sender as TextBlock);
            if (tb != null)
            {
                type.ShowCommand.Execute(tb.Name);
            }
        }

        public TresorHoverPopup()
        {
            InitializeComponent();
        }
    }
}
