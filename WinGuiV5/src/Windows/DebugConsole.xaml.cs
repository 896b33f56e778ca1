/*
 * Code-behind for a debug console window that lists debug messages, shows the single selected
 * message in a side text box, and searches that text with next/previous wrap-around. Four fields
 * hold the search state: the last keyword, the current match position, the match start indexes and
 * the match count. executeSearch builds that state the first time a keyword is used and then steps
 * through it. Selecting a message resets the state, so the next search starts again from the first
 * match. Other handlers copy selected messages to the clipboard, toggle writing with the Pause key
 * and open folders.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;
using Brushes = System.Windows.Media.Brushes;
namespace WinGuiV5.Windows
{
    public partial class DebugConsole : INotifyPropertyChanged
    {
        /// <summary>
        /// Last searched text; when it differs from the search bar, executeSearch rebuilds the
        /// match list instead of stepping through it.
        /// </summary>
        private string lastkeyword = "";
        /// <summary>
        /// Zero-based position in keywordIndexes; Next and Prev move it one step, and executeSearch
        /// wraps it into range.
        /// </summary>
        private int occuranceToFind = -1;
        /// <summary>
        /// Stays null until the first search after a selection, so highlighText must only run after
        /// executeSearch fills it.
        /// </summary>
        private List<int> keywordIndexes = null;
        /// <summary>
        /// Regex match count for lastkeyword; it sets the wrap bounds for occuranceToFind.
        /// </summary>
        private int totalCount = 0;

        public DebugConsole()
        {
            InitializeComponent();
            // Puts the keyboard cursor in the send box when the window opens.
            SendMessageBox.Focus();
        }
        public event PropertyChangedEventHandler PropertyChanged;

        public void ScrollToEnd()
        {
            // Queued on the dispatcher with a 100 ms wait, so the checkbox and item count are read
            // after that delay rather than at call time.
            this.Dispatcher.BeginInvoke(new System.Action(async () =>
            {
                await Task.Delay(100);
                if (isScrollToEnd.IsChecked)
                {
                    if (DebugListBox.Items.Count > 0)
                    {
                        DebugListBox.ScrollIntoView(DebugListBox.Items[DebugListBox.Items.Count - 1]);
                    }
                }
            }));
        }

        private void DebugConsole_OnClosing(object sender, CancelEventArgs e)
        {
            (DataContext as DebugViewModel)?.BeforeClosingCommand.Execute(this);
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {

        }

        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {

        }


        private void isWriteEnabled_Checked(object sender, RoutedEventArgs e)
        {

        }

        private void isWriteEnabled_Unchecked(object sender, RoutedEventArgs e)
        {

        }

        private void DebugListBox_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Joins the selected items' CopyFormat values, one per line, in SelectedItems order;
            // an empty selection puts an empty string on the clipboard.
            string copytext = "";
            foreach (DebugMessageViewModel x in DebugListBox.SelectedItems)
            {
                copytext += x.CopyFormat + Environment.NewLine;
            }
            Clipboard.SetDataObject(copytext);
            // Clears the selection so the next right-click copies only what is selected again.
            DebugListBox.UnselectAll();
        }

        private void DebugListBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+C copies through the right-click handler; any other Ctrl combination is
            // ignored.
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                if (Keyboard.IsKeyDown(Key.C))
                {
                    DebugListBox_MouseRightButtonUp(null, null);
                }
                return;
            }

            // Without Shift, typing moves focus to the grep box with the caret at its end; with
            // Shift held, focus stays in the list.
            if (!Keyboard.IsKeyDown(Key.LeftShift) & !Keyboard.IsKeyDown(Key.RightShift))
            {
                grepText.Focus();
                Keyboard.Focus(grepText);
                grepText.ScrollToEnd();
            }
        }

        private void TextBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
        }

        private void DebugListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The side bar shows text only when exactly one message is selected.
            if (DebugListBox.SelectedItems.Count == 1)
            {
                DebugMessageViewModel temp = (DebugMessageViewModel)DebugListBox.SelectedItem;
                SideBarTextBox.Text = temp.DisplaySideBar;
                // Refreshes the count for the new text; the search state is reset after that, and
                // the empty lastkeyword makes the next search rebuild its indexes.
                SearchBar_TextChanged(null, null);
                lastkeyword = "";
                occuranceToFind = -1;
                keywordIndexes = null;
                totalCount = 0;
            }
            else
            {
                SideBarTextBox.Text = "";
            }
        }

        private void MenuItem_Checked(object sender, RoutedEventArgs e)
        {
            // Rebuilds the side bar and search state for the current selection.
            DebugListBox_SelectionChanged(null, null);
        }

        private async void delay_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            var prevColor = btn.Background;
            btn.Background = Brushes.Red;
            // Task.Delay waits without blocking the UI thread, so the button stays red for 5
            // seconds while the window still responds.
            await Task.Delay(5000);
            btn.Background = prevColor;
        }

        private async void sleep_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            var prevColor = btn.Background;
            btn.Background = Brushes.Red;
            // The 5 second sleep blocks a thread-pool thread, not the UI thread.
            await Task.Run(() =>
            {
                System.Threading.Thread.Sleep(5000);
            });
            btn.Background = prevColor;
        }

        private void _this_KeyDown(object sender, KeyEventArgs e)
        {
            // Pause toggles whether writing is enabled.
            if (Keyboard.IsKeyDown(Key.Pause))
            {
                if (isWriteEnabled.IsChecked)
                {
                    isWriteEnabled.IsChecked = false;
                }
                else
                {
                    isWriteEnabled.IsChecked = true;
                }
            }
        }

        private void PrevButton_MouseUp(object sender, RoutedEventArgs e)
        {
            occuranceToFind--;
            executeSearch();
        }

        private void NextButton_MouseUp(object sender, RoutedEventArgs e)
        {
            occuranceToFind++;
            executeSearch();
        }

        private void SearchBar_KeyDown(object sender, KeyEventArgs e)
        {
            // Reads the live keyboard state rather than the event args, which is why callers can
            // pass null.
            if (Keyboard.IsKeyDown(Key.Return))
            {
                NextButton_MouseUp(null, null);
            }
        }

        public List<int> AllIndexesOf(string str, string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                throw new ArgumentException("the string to find may not be empty", "value");
            }
            List<int> indexes = new List<int>();
            // Matches don't overlap because the search resumes after each match, e.g. "aa" in
            // "aaaa" gives 0 and 2, not 0, 1 and 2.
            for (int index = 0; ; index += value.Length)
            {
                index = str.IndexOf(value, index, StringComparison.CurrentCultureIgnoreCase);
                if (index == -1)
                {
                    return indexes;
                }
                indexes.Add(index);
            }
        }

        private void highlighText()
        {
            // With no matches nothing is selected; otherwise the match at occuranceToFind is
            // selected, using the search text's length.
            if (keywordIndexes.Count != 0)
            {
                int indexOfKeyword = keywordIndexes[occuranceToFind];
                if (indexOfKeyword >= 0)
                {
                    // Focus goes to the side bar so the selection is visible.
                    SideBarTextBox.Focus();
                    SideBarTextBox.Select(indexOfKeyword, SearchBar.Text.Length);
                }
            }
        }

        private void executeSearch()
        {
            if (SearchBar.Text != "")
            {
                if (SearchBar.Text == lastkeyword)
                {
                    // Wraps both ways, e.g. with totalCount 3: Next from 2 gives 3, which becomes
                    // 0, and Prev from 0 gives -1, which becomes 2.
                    if (occuranceToFind == totalCount)
                    {
                        occuranceToFind = 0;
                    }
                    else if (occuranceToFind < 0)
                    {
                        occuranceToFind = totalCount - 1;
                    }
                    highlighText();
                }
                else
                {
                    lastkeyword = SearchBar.Text;
                    totalCount = Regex.Matches(SideBarTextBox.Text, Regex.Escape(SearchBar.Text),
                        RegexOptions.IgnoreCase).Count;
                    // A new keyword always starts at the first match, whether Next or Prev was
                    // pressed.
                    occuranceToFind = 0;
                    keywordIndexes = AllIndexesOf(SideBarTextBox.Text, SearchBar.Text);
                    highlighText();
                }
            }
        }

        private void SideBarTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (Keyboard.IsKeyDown(Key.Return))
            {
                // Enter goes to the next match and Shift+Enter to the previous one.
                if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                {
                    PrevButton_MouseUp(null, null);
                }
                else
                {
                    NextButton_MouseUp(null, null);
                }
            }
            if (Keyboard.IsKeyDown(Key.C))
            {
                if ((Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)))
                {
                    // Ctrl+C copies only the selected part of the side bar text.
                    Utilities.CommonUtils.ClipboardSetText(SideBarTextBox.SelectedText);
                }
            }
        }

        private void SearchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            // This call can run Next if Enter is held while the text changes.
            SearchBar_KeyDown(null, null);
            try
            {
                // Any error while counting is swallowed, and the count label keeps its previous
                // text.
                if (SearchBar.Text != "")
                { 
                    SearchResultCounter.Text = "Count: " + Regex.Matches(SideBarTextBox.Text, Regex.Escape(SearchBar.Text), RegexOptions.IgnoreCase).Count;
                }
                else
                {
                    SearchResultCounter.Text = "Count: 0";
                }
            }
            catch
            {
            }
        }

        private void RootfolderMenuItemClicked_Click(object sender, RoutedEventArgs e)
        {
            // Each of these menu handlers passes a folder path from ContextEnvironment to
            // Process.Start.
            Process.Start(ContextEnvironment.DefaultZenlavoDirectory);
        }

        private void CoreLogsMenuItem_Click(object sender, RoutedEventArgs e)
        {
            Process.Start(ContextEnvironment.LogsDirectory);
        }

        private void ProfilesMenuItem_Click(object sender, RoutedEventArgs e)
        {
            Process.Start(ContextEnvironment.ProfilesDirectory);
        }
        
        /// <summary>
        /// Raises the <see cref="E:PropertyChanged" /> event.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        public virtual void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot cause a null call.
            var handler = this.PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
