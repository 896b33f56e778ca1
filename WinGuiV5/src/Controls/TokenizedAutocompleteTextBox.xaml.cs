/*
 * Implements a WPF recipient box that turns typed or autocompleted text into removable chips. The
 * AddedTexts collection drives everything: tokenizing text in the inner autocomplete box appends
 * strings to it, and its CollectionChanged handler builds or removes the matching chip Borders in
 * innerWrapper. Each chip is inserted ahead of the wrapper's last child, after an optional
 * fixed-width spacer Grid at index 0, and the index arithmetic in several methods depends on that
 * layout. Alongside the chips, UserList holds the remaining suggestions: users whose email is
 * added are taken out of it and put back from the usersOriginal snapshot when their chip is
 * removed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.Observables;
using WinGuiV5.ViewModel;
using Brushes = System.Windows.Media.Brushes;
using Point = System.Windows.Point;

namespace WinGuiV5.Controls
{
    public partial class TokenizedAutocompleteTextBox : INotifyPropertyChanged
    {
        /// <summary>
        /// Reset to false at the start of each tokenization; set to true when nothing parseable was
        /// found or CanAddText rejected at least one entry.
        /// </summary>
        private bool hasLastTokenizationFailed;
        /// <summary>
        /// True once AddBeginPadding has put the spacer Grid at index 0 of innerWrapper; the chip
        /// insertion index, the BackDeleted guard and the ClearAllInvitations range all shift by
        /// one when it is set.
        /// </summary>
        private bool hasBeginPadding;

        public bool HasLastTokenizationFailed
        {
            get => hasLastTokenizationFailed;
            set
            {
                if (hasLastTokenizationFailed == value)
                    return;
                hasLastTokenizationFailed = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Snapshot taken whenever UserList is replaced; RemoveString and ClearAllInvitations
        /// restore suggestions from it, so a user missing from it never returns to the suggestions.
        /// </summary>
        List<CompletingUserViewModel> usersOriginal = new List<CompletingUserViewModel>();
       
        #region InnerTextSource

        public static readonly DependencyProperty InnerTextSourceProperty = DependencyProperty.Register(
            nameof(InnerTextSource), typeof(string), typeof(TokenizedAutocompleteTextBox), new PropertyMetadata("",
                (o, args) =>
                {
                    if (!(o is TokenizedAutocompleteTextBox ac))
                    {
                        return;
                    }

                    // A null new value is ignored, so InnerTextChanged only ever receives a
                    // string.
                    if (!(args.NewValue is string newString))
                    {
                        return;
                    }

                    ac.InnerTextChanged?.Invoke(ac, newString);
                }));
        /// <summary>
        /// This is used as a proxy to get and set the text from wait-locking components!!!! USE THIS ONLY!
        /// </summary>
        public string InnerTextSource
        {
            get => (string)GetValue(InnerTextSourceProperty);
            // WPF bindings, styles and animations call SetValue directly, so the equality check
            // and OnPropertyChanged in this and the other wrappers run only when code assigns the
            // property.
            set
            {
                if (string.Equals(InnerTextSource, value, StringComparison.Ordinal))
                    return;
                SetValue(InnerTextSourceProperty, value);
                OnPropertyChanged();
            }
        }

        #endregion
        #region InnerTextChanged
        public event Action<object, string> InnerTextChanged;
        #endregion
        #region Validator

        /// <summary>
        /// Resolves to a pair: Item1 tells whether the string is valid and Item2 is the text shown
        /// on its chip, which may differ from the string itself.
        /// </summary>
        public delegate Task<Tuple<bool, string>> ValidatorDelegate(string str);

        public static readonly DependencyProperty ValidatorFuncProperty = DependencyProperty.Register(
            nameof(ValidatorFunc), typeof(ValidatorDelegate), typeof(TokenizedAutocompleteTextBox),
            new PropertyMetadata(null));

        /// <summary>
        /// Used to validate what you can add to block
        /// </summary>
        public ValidatorDelegate ValidatorFunc
        {
            get => (ValidatorDelegate)GetValue(ValidatorFuncProperty);
            set
            {
                if (Equals(ValidatorFunc, value))
                    return;
                SetValue(ValidatorFuncProperty, value);
                OnPropertyChanged();
            }
        }

        #endregion

        #region CanAdd

        /// <summary>
        /// Receives the parsed addresses and yields pairs; a null Value means the Key is added to
        /// AddedTexts, while any non-null Value marks the tokenization as failed.
        /// </summary>
        public delegate IEnumerable<KeyValuePair<string, string>> CanAddDelegate(IEnumerable<string> strList);

        public static readonly DependencyProperty CanAddTextProperty = DependencyProperty.Register(
            nameof(CanAddText), typeof(CanAddDelegate), typeof(TokenizedAutocompleteTextBox), new PropertyMetadata(null));
        /// <summary>
        /// Used to validate what you can add to block
        /// </summary>
        public CanAddDelegate CanAddText
        {
            get => (CanAddDelegate)GetValue(CanAddTextProperty);
            set
            {
                if (Equals(CanAddText, value))
                    return;
                SetValue(CanAddTextProperty, value);
                OnPropertyChanged();
            }
        }

        #endregion
        #region Placeholdertext

        public static readonly DependencyProperty HintTextProperty = DependencyProperty.Register(
            nameof(HintText), typeof(string), typeof(TokenizedAutocompleteTextBox), new PropertyMetadata(""));

        /// <summary>
        /// Hint text to be displayed in case of empty
        /// </summary>
        public string HintText
        {
            get => (string)GetValue(HintTextProperty);
            set
            {
                if (string.Equals(HintText, value, StringComparison.Ordinal))
                    return;
                SetValue(HintTextProperty, value);
                OnPropertyChanged();
            }
        }

        #endregion

        #region Begin Padding

        /// <summary>
        /// The value is used directly as the width of the spacer Grid in device-independent units;
        /// each change rebuilds the spacer.
        /// </summary>
        public static readonly DependencyProperty BeginFirstLinePaddingProperty = DependencyProperty.Register(
            nameof(BeginFirstLinePadding), typeof(int), typeof(TokenizedAutocompleteTextBox),
            new PropertyMetadata(40, (o, args) =>
            {
                if (o is TokenizedAutocompleteTextBox ta)
                    ta.AddBeginPadding();
            }));
        /// <summary>
        /// Reserves width for this much character on the first line (-expected width)
        /// </summary>
        public int BeginFirstLinePadding
        {
            get => (int)GetValue(BeginFirstLinePaddingProperty);
            set
            {
                if (BeginFirstLinePadding == value)
                    return;
                SetValue(BeginFirstLinePaddingProperty, value);
                OnPropertyChanged();
            }
        }

        #endregion

        #region AddedTexts

        public static readonly DependencyProperty AddedTextsProperty = DependencyProperty.Register(
            nameof(AddedTexts), typeof(ObservableCollection<string>), typeof(TokenizedAutocompleteTextBox), new PropertyMetadata(new ObservableCollection<string>(), (o, args) =>
            {
                if (!(o is TokenizedAutocompleteTextBox ta))
                    return;
                if (!(args.NewValue is ObservableCollection<string> newCollection))
                {
                    return;
                }

                // Chip creation awaits the validator, so the whole rebuild runs without being
                // awaited here.
                TaskUtilities.FireAndForgetQuietAsync(ta.OnNewAddedTextCollectionAsync(args.OldValue as ObservableCollection<string>, newCollection));
            }));

        private async Task OnNewAddedTextCollectionAsync(
            ObservableCollection<string> oldCollection, ObservableCollection<string> newCollection)
        {
            // Unhooking the old collection stops its later edits from adding or removing chips in
            // this control.
            if (oldCollection != null)
                oldCollection.CollectionChanged -= CollectionChanged;

            if (newCollection != null)
            {
                newCollection.CollectionChanged += CollectionChanged;
                // Items already present when the collection is assigned get chips here, since
                // CollectionChanged only reports later edits.
                foreach (var str in newCollection)
                    await AddStringAsync(str);
            }
        }
        public ObservableCollection<string> AddedTexts
        {
            get { return (ObservableCollection<string>)GetValue(AddedTextsProperty); }
            set
            {
                if (Equals(AddedTexts, value))
                    return;
                SetValue(AddedTextsProperty, value);
                OnPropertyChanged();
            }
        }

        #endregion

        private void HandleDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Removes chips, empties AddedTexts and restores the full suggestion list whenever the
            // DataContext changes.
            ClearAllInvitations();
        }

        public TokenizedAutocompleteTextBox()
        {
            InitializeComponent();
            autoCompleteTextBox.Filter = Filter;
            Loaded += OnLoaded;
            DataContextChanged += HandleDataContextChanged;
            // The metadata default is one collection instance; assigning a fresh collection gives
            // this control its own and makes the change callback subscribe to it.
            AddedTexts = new ObservableCollection<string>();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
      
            // With the default value of 40 the property callback never fires, so this call is what
            // inserts the spacer in the usual case.
            AddBeginPadding();
            autoCompleteTextBox.TokenizationHappened = OnTokenized;
        }

        private void CollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            // Runs the async handler without awaiting it; additions await the validator once per
            // chip.
            TaskUtilities.FireAndForgetQuietAsync(OnCollectionChangedAsync(args));
        }

        #region UserListProp

        public static readonly DependencyProperty UserListProperty = DependencyProperty.Register(
            nameof(UserList), typeof(ObservableCollectionFast<CompletingUserViewModel>),
            typeof(TokenizedAutocompleteTextBox), new PropertyMetadata(new ObservableCollectionFast<CompletingUserViewModel>(),
                NewUserListCollection));

        public ObservableCollectionFast<CompletingUserViewModel> UserList
        {
            get => (ObservableCollectionFast<CompletingUserViewModel>)GetValue(UserListProperty);
            set
            {
                if (Equals(UserList, value))
                    return;
                SetValue(UserListProperty, value);
                OnPropertyChanged();
            }
        }

        private static void NewUserListCollection(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is TokenizedAutocompleteTextBox ta))
                return;
            if (!(e.NewValue is ObservableCollection<CompletingUserViewModel> newCollection))
                return;
            ta.NewUserListCollection(newCollection);
        }

        private void NewUserListCollection(ObservableCollection<CompletingUserViewModel> newCollection)
        {
            // ToList copies the references into a new list, so later removals from UserList leave
            // this snapshot intact.
            usersOriginal = newCollection.ToList();
            // Users already added as chips are dropped from the new suggestions, matching email
            // ignoring case under the current culture.
            foreach (var addedText in AddedTexts)
            {
                var user = UserList.FirstOrDefault(a =>
                    a.Email.Equals(addedText, StringComparison.CurrentCultureIgnoreCase));
                user?.Let(a =>
                {
                    UserList.Remove(a);
                    OnPropertyChanged(nameof(UserList));
                });
            }
        }
        #endregion

        private async Task OnCollectionChangedAsync(NotifyCollectionChangedEventArgs args)
        {
            // NewItems and OldItems are null for a Reset such as Clear, so AddedTexts.Clear()
            // builds or removes no chips here; ClearAllInvitations removes them itself.
            if (args.NewItems != null)
            {
                foreach (string str in args.NewItems)
                {
                    // Each item is tried separately so one failing validator or chip does not stop
                    // the rest of the batch.
                    try
                    {
                        await AddStringAsync(str);
                    }
                    catch {}
                }
            }
            if (args.OldItems != null)
            {
                foreach (string str in args.OldItems)
                {
                    try
                    {
                        RemoveString(str);
                    }
                    catch
                    {
                    }
                }
            }
        }

        private void AddBeginPadding()
        {
            // Chips are Borders, so a Grid at index 0 can only be the old spacer; removing it
            // first keeps exactly one spacer. A value of zero or less leaves the children and
            // hasBeginPadding as they are.
            if (BeginFirstLinePadding > 0)
            {
                if (innerWrapper.Children.Count > 0 && innerWrapper.Children[0] is Grid)
                {
                    innerWrapper.Children.RemoveAt(0);
                }
                
                innerWrapper.Children.Insert(0, GetEmptyGrid(BeginFirstLinePadding));
                hasBeginPadding = true;
            }
        }
        // shows item if key word is a prefix of first name/last name/email/full name or if key is empty

        private bool Filter(object obj, string text)
        {
            var lowerText = text.ToLower();
            if (obj is CompletingUserViewModel)
            {
                var sc = obj as CompletingUserViewModel;
                // Entries whose email begins with "@" match only by email, with "@" put before the
                // query: typing "ex" tests "@ex" against "@example.org".
                if (sc.Email.StartsWith("@") && !lowerText.StartsWith("@"))
                    return sc.Email.ToLower().StartsWith("@"+lowerText);
                // Otherwise a prefix of first name, last name, email or full name is enough; both
                // sides are lowered with the current culture.
                return sc.FirstName.ToLower().StartsWith(lowerText) || sc.LastName.ToLower().StartsWith(lowerText) ||
                    sc.Email.ToLower().StartsWith(lowerText) || sc.FullName.ToLower().StartsWith(lowerText);
            }
            return false;
        }

        private void OnTokenized(object obj)
        {
            HasLastTokenizationFailed = false;
            // AutoCompleteTextBox could give UserViewModel or string on Tokenize() method but we need just email
            // string for Firstline comparsion, UserViewModel for other cases
            string obj_email;
            // Any object that is neither a user model nor a string gives a null email here.
            if (obj is CompletingUserViewModel model)
                obj_email = model.Email;
            else
                obj_email = obj as string;
            var adresses = MailUtilities.ParseAddressOrDomainList(obj_email);
            // empty string or other parseable non-address element if one async
            // validator fails other can't stay valid
            if (adresses.Count > 0)
            {
                // Only pairs with a null Value are added; a single rejected pair sets the failure
                // flag even when others were accepted.
                if (CanAddText != null)
                {
                    foreach (var a in CanAddText(adresses))
                    {
                        if (a.Value == null)
                            AddedTexts.Add(a.Key);
                        else if (!HasLastTokenizationFailed)
                            HasLastTokenizationFailed = true;
                    }
                }
                else
                {
                    foreach (var a in adresses)
                        AddedTexts.Add(a);
                }
                // Clearing is queued at ApplicationIdle priority, so the box is emptied only after
                // the dispatcher's pending higher-priority work.
                TaskUtilities.FireAndForgetQuietAsync(DispatcherExtensions.RunOnGuiAsync(() =>
                {
                    autoCompleteTextBox.Clear();
                }, DispatcherPriority.ApplicationIdle));

            }
            else
            {
                // Nothing parseable: the typed text stays and the autocomplete selection is reset.
                autoCompleteTextBox.ResetAutoselection();
                if (!HasLastTokenizationFailed)
                    HasLastTokenizationFailed = true;
            }
            // Raised again unconditionally so listeners hear the result even when the flag stayed
            // false and the setter raised nothing.
            OnPropertyChanged(nameof(HasLastTokenizationFailed));
        }

        //Only call it explicitly if you want specific object to add i.e.outside the app
        //If you are using the class in your WPF app, you should call the list "AddedTexts" instead
        public async Task AddStringAsync(string adding)
        {
            // The added user leaves the suggestions, matched by email ignoring case.
            var all_users = UserList.FirstOrDefault(a => a.Email.Equals(adding, StringComparison.CurrentCultureIgnoreCase));
            all_users?.Let(a =>
            {
                UserList.Remove(a);
                OnPropertyChanged(nameof(UserList));

            });
            // Example: spacer, two chips and the last child (4 children) give index 3, before the
            // last child; with only the spacer (1 child) Max gives 0 and the bump moves it to 1,
            // after the spacer.
            var index = Math.Max(innerWrapper.Children.Count - 1, 0);
            if (hasBeginPadding && index == 0)
            {
                index++;
            }
            // The chip's Tag keeps the string as given while its visible text comes from the
            // validator.
            innerWrapper.Children.Insert(index, await CreateGridElementAsync(adding));
            autoCompleteTextBox.Clear();
            // A second copy, counted ignoring case, is undone: Remove drops the first exactly
            // equal string, and its CollectionChanged runs RemoveString, which deletes the first
            // chip tagged with it and puts the user back into UserList; the lookup below takes
            // that user out again since one copy stays added.
            if (AddedTexts.Count(a => a.Equals(adding, StringComparison.CurrentCultureIgnoreCase)) > 1)
            {
                AddedTexts.Remove(adding);
                await Task.Delay(1);
                var one_user = UserList.FirstOrDefault(a => a.Email.Equals(adding, StringComparison.CurrentCultureIgnoreCase));
                one_user?.Let(a =>
                {
                    UserList.Remove(a);
                    OnPropertyChanged(nameof(UserList));
                });
            }
        }

        public void RemoveString(string removing)
        {
            // Restores the user from the snapshot only if it is not already suggested, so repeated
            // removals add no duplicates.
            var possible_user = usersOriginal.FirstOrDefault(a => a.Email.Equals(removing, StringComparison.CurrentCultureIgnoreCase));
            possible_user?.Let(a => {
                if (!UserList.Contains(a))
                {
                    UserList.Add(a);
                    OnPropertyChanged(nameof(UserList));
                }
            });
            // Only the first chip whose Tag equals the text exactly, case included, is removed.
            var element = GetBlockFromText(removing);
            innerWrapper.Children.Remove(element);
        }

        private void EditChild(Border child)
        {
            if (child == null)
                return;
            // Pending text is tokenized first so it is not overwritten when the chip's text moves
            // into the box.
            if (!string.IsNullOrEmpty(autoCompleteTextBox.Text))
                autoCompleteTextBox.ForceTokenize();
            var text = GetTextFromBlock(child);
            if (string.IsNullOrEmpty(text))
                return;
            autoCompleteTextBox.Text = text;
            // Removing the text lets the collection handler delete the chip and restore its
            // suggestion.
            AddedTexts.Remove(text);
            ReceiveThatFocus();
        }

        private void Control_BackDeleted()
        {
            // The element before the last child is the most recently placed chip; a chip exists
            // only with 3 children when the spacer is there or 2 without, so spacer plus last
            // child alone returns.
            if ((hasBeginPadding && innerWrapper.Children.Count < 3) || innerWrapper.Children.Count < 2)
                return;
            EditChild(innerWrapper.Children[innerWrapper.Children.Count-2] as Border);
        }

        private string GetTextFromBlock(UIElement element)
        {
            try
            {
                // Chips built here carry their raw text in Tag, which is preferred because the run
                // may hold the validator's display text instead.
                if ((element as Border)?.Tag is string tagged)
                    return tagged;
                UIElementCollection col = (((element as Border)?.Child as Grid))?.Children;
                if (col != null && col.Count > 0)
                    return (((col[0] as TextBlock)?.Inlines.First() as Run))?.Text;
                // Non-Border elements and any exception give an empty string.
                return "";
            }
            catch
            {
            }

            return "";
        }
        private UIElement GetBlockFromText(string text)
        {
            foreach (UIElement element in innerWrapper.Children)
            {
                try
                {
                    if ((element as Border)?.Tag is string tagged)
                    {
                        if (tagged == text)
                            return element;
                        continue;
                    }
                    UIElementCollection col = (((element as Border)?.Child as Grid))?.Children;
                    if (col != null && col.Count > 0)
                    {
                        if (((((col[0] as TextBlock)?.Inlines)?.FirstOrDefault() as Run))?.Text == text)
                            return element;
                    }
                }
                catch { }
            }    
            return null;
        }
        /// <summary>
        /// Returns all user's email
        /// </summary>
        /// <returns></returns>
        internal List<string> GetUsersList()
        {
            // Returns a copy, so callers cannot change the chips through it.
            return AddedTexts.ToList();
        }


    
        private async Task<Border> CreateGridElementAsync(string text)
        {
            var result = await InvokeValidatorAsync(text);
            var displayText = result.Item2;
            bool valid = result.Item1;
            // Invalid chips get a 1-unit red border and a white background; valid ones have no
            // border and a light blue fill.
            var border = new Border() { BorderThickness = new Thickness(valid ? 0 : 1), Margin = new Thickness(1), CornerRadius = new CornerRadius(0), BorderBrush = valid ? (Brush)Application.Current.Resources["ZenlavoDarkerLightGray"] : (Brush)Application.Current.Resources["ZenlavoRed"], Background = valid ? (Brush)Application.Current.Resources["ZenlavoLightBlue"] : Brushes.White };
            border.MouseLeftButtonDown += Border_OnMouseLeftButtonDown;
            border.Tag = text;
            var grid = new Grid() { Margin = new Thickness(0) };
            // A left margin of 3 plus the 1-unit border on invalid chips keeps the text at the
            // same offset as the 4 used on valid ones; the right margin of 15 leaves room for the
            // 7-wide close mark and its 3-unit margin.
            var textBlock = new TextBlock(new Run(displayText)) { Foreground = (Brush)Application.Current.Resources["ZenlavoDarkGray"], FontSize = 14, Margin = new Thickness(valid ? 4 : 3, 0, 15, 2), HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Center };
            // Two diagonals across the 7 by 7 canvas draw the close mark.
            var xmark_1 = new Path() { Data = new LineGeometry() { StartPoint = new Point(0, 0), EndPoint = new Point(7, 7) }, Stroke = (Brush)Application.Current.Resources["ZenlavoBlue"], StrokeThickness = 1 };
            var xmark_2 = new Path() { Data = new LineGeometry() { StartPoint = new Point(0, 7), EndPoint = new Point(7, 0) }, Stroke = (Brush)Application.Current.Resources["ZenlavoBlue"], StrokeThickness = 1 };
            // The transparent background makes the whole 7 by 7 square hit-testable, not just the
            // two strokes.
            var canvas = new Canvas() { HorizontalAlignment = HorizontalAlignment.Right, VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(3), Background = Brushes.Transparent, Width = 7, Height = 7 };
            canvas.Children.Add(xmark_1);
            canvas.Children.Add(xmark_2);
            canvas.PreviewMouseLeftButtonDown += canvas_PreviewMouseLeftButtonDown;
            grid.Children.Add(textBlock);
            grid.Children.Add(canvas);
            border.Child = grid;
            return border;
        }

        #region InvokeWithDelegates

        public async Task<Tuple<bool,string>> InvokeValidatorAsync(string validate)
        {
            var func = ValidatorFunc;
            // Without a validator every string is valid and shown unchanged.
            var result = func != null ? await func(validate) : new Tuple<bool, string>(true, validate);
            return new Tuple<bool, string>(result.Item1, result.Item2);
        }
        #endregion
        private void canvas_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (!(sender is Canvas canvas))
                return;
            if (!(canvas.Parent is Grid))
                return;
            // The Canvas sits in the chip's Grid, whose parent is the Border; removing its text
            // from AddedTexts lets the collection handler delete the chip.
            var border = (canvas.Parent as Grid).Parent;
            var text = GetTextFromBlock(border as Border);
            AddedTexts.Remove(text);
        } 
        public void ReceiveThatFocus()
        {
            autoCompleteTextBox.ReceiveThatFocus();
        }

        private Grid GetEmptyGrid(int width)
        {
            // Fixed width and a 12-unit height keep the spacer from growing or shrinking with the
            // panel.
            return new Grid() { Width = width, MinWidth = width, MaxWidth = width, Height = 12, MinHeight = 12, MaxHeight = 12, Margin = new Thickness(0) };
        }

        /// <summary>
        /// Gets the text from InternalTextBox
        /// </summary>
        /// <returns></returns>
        internal string GetText()
        {
            return autoCompleteTextBox.Text;
        }

        private void mainGrid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // A click anywhere in the main grid moves focus to the inner text box.
            ReceiveThatFocus();
        }

        public void ForceTokenize()
        {
            autoCompleteTextBox.ForceTokenize();
        }

        public void ForceTokenizeWithCommand(ICommand commandDone)
        {
            autoCompleteTextBox.ForceTokenize();
            // The command runs with a null parameter right after tokenization is requested.
            commandDone?.Execute(null);
        }

        public void Focus()
        {
            // Hides UIElement.Focus for calls made through this type and sends focus to the inner
            // autocomplete box.
            autoCompleteTextBox.Focus();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void Border_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only a double-click edits a chip; the event is marked handled before editing.
            if ((e.ClickCount != 2) || !(sender is Border))
                return;
            e.Handled = true;
            EditChild(sender as Border);
        }

        public void ClearAllInvitations()
        {
            // Example: spacer, three chips and the last child (5 children) give start 2 and
            // RemoveRange(1, 3), leaving spacer and last child; without a spacer and with 4
            // children, RemoveRange(0, 3) keeps only the last child.
            if ((!hasBeginPadding || innerWrapper.Children.Count >= 3) && innerWrapper.Children.Count >= 2)
            {
                int start_index = hasBeginPadding ? 2 : 1;
                if (innerWrapper.Children.Count - start_index > 0)
                    innerWrapper.Children.RemoveRange(start_index - 1, innerWrapper.Children.Count - start_index);
            }
            // Clear raises a Reset with no OldItems, which is why the chips were removed above
            // rather than by the handler.
            AddedTexts.Clear();
            autoCompleteTextBox.Clear();
            UserList.Clear();
            // The suggestion list is rebuilt from the snapshot, bringing back every user removed
            // for a chip.
            UserList.AddRange(usersOriginal);
        }
    }
}
