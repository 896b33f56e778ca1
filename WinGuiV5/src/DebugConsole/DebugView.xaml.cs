/*
 * Runs a debug console window that lists messages from an IDebugViewModel, copies selected
 * messages to the clipboard, and shows one selected message's sidebar text with a case-insensitive
 * find-next/find-previous search. Search state (last keyword, match positions, total count and
 * current occurrence) is kept in fields shared by the button, key and selection handlers.
 * ExecuteSearch rebuilds that state only when the search text differs from the last keyword, so
 * selecting a new message clears it to force a fresh scan. Keyboard handlers reuse the click
 * handlers by calling them with null arguments.
 */
using System;
using System.Windows;
using System.ComponentModel;
using System.Windows.Input;
using System.Windows.Controls;
using WinGuiV5.Utilities;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Threading.Tasks;

namespace WinGuiV5.DebugConsole
{
	/// <summary>
	/// Interaction logic for DebugView.xaml
	/// </summary>
	public partial class DebugView : System.Windows.Window
	{
		#region members to bash

		/// <summary>
		/// list of last search location
		/// </summary>
		List<int> keywordIndexes;

		#endregion

		#region RO props

		/// <summary>
		/// index of occurrence in sidebar textbox
		/// </summary>
		int occuranceToFind = -1;

		/// <summary>
		/// last key word searched in grep box
		/// </summary>
		string lastkeyword = "";

		/// <summary>
		/// total occurance
		/// </summary>
		int totalCount = 0;		
		#endregion

		/// <summary>
		/// internal VM for debug view
		/// </summary>
		IDebugViewModel _debugVM;

		/// <summary>
		/// Constructor, set DataContect as debug VM.
		/// </summary>
		/// <param name="debugViewModel"></param>
		public DebugView(IDebugViewModel debugViewModel)
		{
			this.InitializeComponent();
			this.SendMessageBox.Focus();
			// Gives the view model a reference back to this window and makes it the binding source
			// for the XAML.
			_debugVM = debugViewModel;
			this.DataContext = _debugVM;
			_debugVM.View = this;
		}

		/// <summary>
		/// Scroll debugview to the and
		/// </summary>
		public void ScrollToEnd()
		{
			// BeginInvoke queues the scroll on this window's dispatcher, and the 100 ms delay
			// postpones reading Items before it scrolls to the last one, only while the
			// scroll-to-end box is checked.
			this.Dispatcher.BeginInvoke((Action)(async () =>
			{
				await Task.Delay(100);

				if (this.isScrollToEnd.IsChecked && this.DebugListBox.Items.Count > 0)
				{
					this.DebugListBox.ScrollIntoView(this.DebugListBox.Items[this.DebugListBox.Items.Count - 1]);
				}
			}));
		}

		private void DebugConsole_OnClosing(object sender, CancelEventArgs e)
		{
			_debugVM?.BeforeClosingCommand.Execute(this);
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

		private void DebugListBox_MouseRightButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			string selected = "";
			// Joins each selected message's CopyFormat, one per line, then clears the selection.
			foreach (DebugMessageViewModelBase item in this.DebugListBox.SelectedItems)
			{
				selected += item.CopyFormat + Environment.NewLine;
			}
			Clipboard.SetDataObject(selected);
			this.DebugListBox.UnselectAll();
		}

		private void DebugListBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
			{
				if (Keyboard.IsKeyDown(Key.C))
				{
					// Ctrl+C reuses the right-click copy handler, which ignores its arguments.
					DebugListBox_MouseRightButtonUp(null, null);
				}
			}
			else
				if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
				{

				}
				else
				{
					// Any key without Ctrl or Shift moves keyboard focus to grepText and scrolls
					// it to its end.
					grepText.Focus();
					Keyboard.Focus(grepText);
					grepText.ScrollToEnd();
				}
		}

		private void DebugListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (this.DebugListBox.SelectedItems.Count == 1)
			{
				DebugMessageViewModelBase item = (DebugMessageViewModelBase)this.DebugListBox.SelectedItem;
				this.SideBarTextBox.Text = item.DisplaySideBar;
				// Refreshes the match counter for the new sidebar text; the fields are cleared
				// afterwards so the next ExecuteSearch treats the keyword as new and rescans this
				// text.
				SearchBar_TextChanged(null, null);
				lastkeyword = "";
				occuranceToFind = -1;
				keywordIndexes = null;
				totalCount = 0;
			}
			else
			{
				this.SideBarTextBox.Text = "";
			}
		}

		private void MenuItem_Checked(object sender, RoutedEventArgs e)
		{
			DebugListBox_SelectionChanged(null, null);
		}

		private void _this_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			if (Keyboard.IsKeyDown(Key.Pause))
			{
				this.isWriteEnabled.IsChecked = !this.isWriteEnabled.IsChecked;
			}
			if (Keyboard.IsKeyDown(Key.F11))
			{
				this.isTopMost.IsChecked = !this.isTopMost.IsChecked;
			}
			if (Keyboard.IsKeyDown(Key.F5))
			{
				_debugVM.ForceRefreshTestUserCommand.Execute(this);
			}
		}
		
		private void PrevButton_MouseUp(object sender, System.Windows.RoutedEventArgs e)
		{
			occuranceToFind--;
			ExecuteSearch();
		}

		private void NextButton_MouseUp(object sender, System.Windows.RoutedEventArgs e)
		{
			occuranceToFind++;
			ExecuteSearch();
		}

		private void SearchBar_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			if (Keyboard.IsKeyDown(Key.Return))
			{
				NextButton_MouseUp(null, null);
			}
		}


		//return the list of all indexes of the value given in the "str" param
		public List<int> AllIndexesOf(string str, string value)
		{
			if (String.IsNullOrEmpty(value))
				throw new ArgumentException("the string to find may not be empty", "value");

			List<int> indexes = new List<int>();
			// Each scan resumes one keyword length past the last hit, so matches never overlap:
			// "abcabc" with "bc" gives 1 and 4, and "aaaa" with "aa" gives 0 and 2.
			for (int index = 0; ; index += value.Length)
			{
				index = str.IndexOf(value, index, StringComparison.CurrentCultureIgnoreCase);
				if (index == -1)
					return indexes;

				indexes.Add(index);
			}
		}

		private void HighlighText()
		{
			if (keywordIndexes.Count == 0)
			{
				return;
			}

			// Selects the keyword's length at the stored offset; the box is focused first because
			// WPF shows a selection highlight in the focused box.
			int indexInSidebar = keywordIndexes[occuranceToFind];
			if (indexInSidebar >= 0)
			{
				this.SideBarTextBox.Focus();
				this.SideBarTextBox.Select(indexInSidebar, this.SearchBar.Text.Length);
			}
		}

		private void ExecuteSearch()
		{
			if (this.SearchBar.Text == "")
				return;

			// Same keyword: only wrap the occurrence index. With totalCount 3, Next from 2 reaches
			// 3 and wraps to 0; Prev from 0 reaches -1 and wraps to 2.
			if (this.SearchBar.Text == lastkeyword)
			{
				if (occuranceToFind == totalCount)
				{
					occuranceToFind = 0;
				}
				if (occuranceToFind < 0)
				{
					occuranceToFind = totalCount - 1;
				}
				HighlighText();
				return;
			}

			lastkeyword = this.SearchBar.Text;

			// Counts matches of the escaped keyword, ignoring case, and restarts at the first
			// occurrence.
			totalCount = Regex.Matches(SideBarTextBox.Text, Regex.Escape(SearchBar.Text), RegexOptions.IgnoreCase).Count;
			occuranceToFind = 0;
			keywordIndexes = AllIndexesOf(SideBarTextBox.Text, SearchBar.Text);

			HighlighText();
		}

		private void SideBarTextBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			if (Keyboard.IsKeyDown(Key.Return))
			{
				// Return goes to the next match and Shift+Return to the previous one.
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
				if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
				{
					CommonUtils.ClipboardSetText(this.SideBarTextBox.SelectedText);
				}
			}
		}

		private void SearchBar_TextChanged(object sender, TextChangedEventArgs e)
		{
			// Calls the Return check with null arguments, so a text change while Return is held
			// also steps to the next match.
			SearchBar_KeyDown(null, null);

			try
			{
				if (this.SearchBar.Text != "")
				{
					// This counter passes the search text to Regex unescaped, so it counts regex
					// matches; invalid patterns throw and are caught below, leaving the previous
					// count shown.
					this.SearchResultCounter.Text =
						"Count: " +
						Regex.Matches(SideBarTextBox.Text, SearchBar.Text, RegexOptions.IgnoreCase).Count.ToString();
				}
				else
				{
					this.SearchResultCounter.Text = "Count: 0";
				}
			}
			catch { }
		}

		private void RootfolderMenuItemClicked_Click(object sender, RoutedEventArgs e)
		{
			// Hands a directory path from ContextEnvironment to Process.Start.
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

		private void _this_IsMouseCapturedChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			_debugVM.UpdateState();
		}
	}
}
