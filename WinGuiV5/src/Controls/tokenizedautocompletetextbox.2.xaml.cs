/*
 * Builds a row of removable tokens in innerWrapper from what the autocomplete box actb produces,
 * and keeps UserList free of users already picked. Control_Tokenized validates the text and builds
 * a token Border. It inserts the Border before the wrapper's last child and adds the text to
 * addedTexts. AddedTexts_CollectionChanged then removes or restores the matching user from the
 * snapshot taken at Loaded. The close cross, a double-click and backspace all lead back to
 * addedTexts and the wrapper, so the visuals and the list must always change together. An optional
 * fixed-width spacer grid can hold index 0 to indent the first line.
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
using WinGuiV5.ViewModel;

namespace WinGuiV5.Controls
{
    /// <summary>
    ///     Interaction logic for TokenizedAutocompleteTextBox.xaml
    /// </summary>
    public partial class TokenizedAutocompleteTextBox : UserControl, INotifyPropertyChanged
    {
        public static readonly DependencyProperty BeginFirstLinePaddingProperty = DependencyProperty.Register("BeginFirstLinePadding", typeof(int), typeof(TokenizedAutocompleteTextBox), new PropertyMetadata(40, beginpaddingChanged));
        /// <summary>
        /// A single collection instance is the default for every instance of the control unless
        /// UserList is assigned.
        /// </summary>
        public static readonly DependencyProperty UserListProperty = DependencyProperty.Register("UserList", typeof(ObservableCollection<CompletingUserViewModel>), typeof(TokenizedAutocompleteTextBox), new PropertyMetadata(new ObservableCollection<CompletingUserViewModel>()));
        private List<CompletingUserViewModel> originalUsers = new List<CompletingUserViewModel>();
        private ObservableCollection<string> addedTexts = new ObservableCollection<string>();
        private bool usesBeginPadding = false;

        public delegate Task<Tuple<bool, string>> ValidatorDelegate<in T, U, out V>(string email);

        public TokenizedAutocompleteTextBox()
        {
            InitializeComponent();
            actb.Filter = Filter;
            Loaded += TokenizedAutocompleteTextBox_Loaded;
        }


        /// <summary>
        /// Snapshots UserList once. A list assigned later is still filtered against this earlier
        /// snapshot.
        /// </summary>
        private void TokenizedAutocompleteTextBox_Loaded(object sender, RoutedEventArgs e)
        {
            addBeginPadding();
            addedTexts.CollectionChanged += AddedTexts_CollectionChanged;
            originalUsers = UserList.ToList();
        }

        private void AddedTexts_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Tokens are matched to users by email, ignoring case. First throws when nothing
            // matches, and the empty catch then lets free-typed text pass without touching
            // UserList.
            if (e.NewItems != null)
            {
                foreach (var added in e.NewItems)
                {
                    try
                    {
                        UserList.Remove(originalUsers.First(x => x.Email.ToLower().Equals(((string) added).ToLower())));
                        OnPropertyChanged(nameof(UserList));
                    }
                    catch { }
                }
            }

            if (e.OldItems != null)
            {
                foreach (var removed in e.OldItems)
                {
                    try
                    {
                        var theIt = originalUsers.First(x => x.Email.ToLower().Equals(((string)removed).ToLower()));
                        // A user is only added back when no user with the same email is already
                        // listed, so repeated removals cannot duplicate it. It is appended at the
                        // end rather than at its old position.
                        if (!UserList.Any(x => x.Email.ToLower().Equals(theIt.Email.ToLower())))
                        {
                            UserList.Add(theIt);
                            OnPropertyChanged(nameof(UserList));
                        }
                    }
                    catch { }
                }
            }
        }

        private void addBeginPadding()
        {
            if (BeginFirstLinePadding > 0)
            {
                // Token borders are Borders, so a Grid at index 0 can only be an earlier spacer.
                // Replacing it keeps repeated calls from stacking indents.
                if (innerWrapper.Children.Count > 0 && innerWrapper.Children[0] is Grid)
                {
                    innerWrapper.Children.RemoveAt(0);
                }
                innerWrapper.Children.Insert(0, getEmptyGrid(BeginFirstLinePadding));
                usesBeginPadding = true;
            }
        }

        /// <summary>
        /// Matches when the typed text is a case-insensitive prefix of the first name, last name,
        /// email or full name. Any other item type never matches.
        /// </summary>
        private bool Filter(object obj, string text)
        {

            if (obj is CompletingUserViewModel)
            {
                var user = obj as CompletingUserViewModel;

                return user.FirstName.ToLower().StartsWith(text.ToLower()) ||
                       user.LastName.ToLower().StartsWith(text.ToLower()) || user.Email.ToLower().StartsWith(text.ToLower()) || user.FullName.ToLower().StartsWith(text.ToLower());
            }
            return false;
        }

        private void Control_Tokenized(object obj)
        {
            var user = obj as CompletingUserViewModel;

            // Inserts before the last child. With the spacer present and only one child, the index
            // moves from 0 to 1 so the spacer stays first. Example: spacer plus one more child
            // gives Count 2, so the token goes at 1.
            var index = Math.Max(innerWrapper.Children.Count - 1, 0);

            if (usesBeginPadding && index == 0)
            {
                index++;
            }

            // A user contributes its email, a string contributes itself, and anything else gives
            // null, which is still passed to CanAddText.
            string text = null;
            if (user != null)
            {
                text = user.Email;
            } else
            {
                var str = obj as string;  
                text = str;             
            }

            text = text?.Trim();
            if (canAddText(text))
            {
                var newGrid = getGrid(text);
                // The Tag keeps the trimmed input even when the validator returns different
                // display text, so later removals find the same entry in addedTexts.
                newGrid.Tag = text;
                innerWrapper.Children.Insert(index, newGrid);

                // Adding to addedTexts after the insert triggers the UserList update for this
                // email.
                addedTexts.Add(text);
                actb.Clear();
            } else
            {
                // A rejected text stays in the input, and only the autoselection is reset.
                actb.ResetAutoselection();
            }
        }

        private bool canAddText(string adding)
        {
            return CanAddText?.Invoke(adding) ?? true;
        }

        private void editChild(Border child)
        {
            if (child == null) return;
            // Pending typed text is tokenized first so that loading the edited token into the
            // input does not overwrite it.
            if (!string.IsNullOrEmpty(actb.Text))
            {
                actb.ForceTokenize();
            }
            // Falls back to reading the first Run of the token's TextBlock. An empty result leaves
            // the token in place.
            var text = child.Tag as string ?? getTextFromBlock(child);
            if (string.IsNullOrEmpty(text)) return;
            actb.Text = text;
            innerWrapper.Children.Remove(child);
            addedTexts.Remove(text);
            ReceiveThatFocus();
        }

        private void Control_BackDeleted()
        {
            // Parsed as (padding and fewer than 3) or fewer than 2, so it returns when there is no
            // token before the last child. Example: spacer, token and one more child gives Count
            // 3, so Children[1] is edited.
            if (usesBeginPadding && innerWrapper.Children.Count < 3 || innerWrapper.Children.Count < 2) return;
            editChild(innerWrapper.Children[innerWrapper.Children.Count - 2] as Border);
        }


        /// <summary>
        /// Walks Border, Grid, TextBlock and Run. Any mismatch in that shape ends in the catch and
        /// returns an empty string.
        /// </summary>
        private string getTextFromBlock(UIElement toRemove)
        {
            try
            {
                return (((((toRemove as Border).Child as Grid).Children[0] as TextBlock).Inlines.First() as Run)).Text;
            }
            catch { return ""; }
        }

        internal List<string> GetUsersList()
        {
            // Returns a copy, so callers cannot change the tracked tokens through it.
            return addedTexts.ToList();
        }

        private Border getGrid(string text)
        {
            // Runs the validator on the thread pool and blocks until it finishes, so continuations
            // inside it don't need the blocked UI thread.
            var isValid = Task.Run(() => invokeValidator(text)).Result;
            var newText = isValid.Item2;
            var valid = isValid.Item1;

            // An invalid token gets a 1 px red border and a white background, and a valid one gets
            // no border and a light blue background.
            var newBorder = new Border
            {
                BorderThickness = new Thickness(valid ? 0 : 1),
                Margin = new Thickness(1),
                CornerRadius = new CornerRadius(0),
                BorderBrush = valid ? (Brush)Application.Current.Resources["ZenlavoDarkerLightGray"] : (Brush)Application.Current.Resources["ZenlavoRed"],
                Background = valid ? (Brush)Application.Current.Resources["ZenlavoLightBlue"] :  Brushes.White
            };
            newBorder.MouseLeftButtonDown += Border_OnMouseLeftButtonDown;
            var newGrid = new Grid
            {
                Margin = new Thickness(0),
            };

            var newText2 = new TextBlock(new Run(newText))
            {
                Foreground = (Brush)Application.Current.Resources["ZenlavoDarkGray"],
                FontSize = 14,
                Margin = new Thickness(valid? 4 : 3, 0, 15, 2),
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Center
            };

            // The two lines cross as an X in a 7 by 7 box and form the remove button.
            var wrongLineOne = new Path
            {
                Data = new LineGeometry { StartPoint = new Point(0, 0), EndPoint = new Point(7, 7) },
                Stroke = (Brush)Application.Current.Resources["ZenlavoBlue"],
                StrokeThickness = 1
            };

            var wrongLineTwo = new Path
            {
                Data = new LineGeometry { StartPoint = new Point(0, 7), EndPoint = new Point(7, 0) },
                Stroke = (Brush)Application.Current.Resources["ZenlavoBlue"],
                StrokeThickness = 1
            };

            var wrongCanvas = new Canvas
            {
                HorizontalAlignment = HorizontalAlignment.Right,
                VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(3),
                Background = Brushes.Transparent,
                Width = 7,
                Height = 7
            };
            wrongCanvas.Children.Add(wrongLineOne);
            wrongCanvas.Children.Add(wrongLineTwo);
            wrongCanvas.PreviewMouseLeftButtonDown += canvas_PreviewMouseLeftButtonDown;

            newGrid.Children.Add(newText2);
            newGrid.Children.Add(wrongCanvas);
            newBorder.Child = newGrid;
            return newBorder;
        }

        public event Action<object> TokenRemoved;

        private ValidatorDelegate<string, string, bool> nds;
        public ValidatorDelegate<string, string, bool> ValidatorFunc
        {
            get => nds;
            set
            {
                if (Equals(nds, value)) return;
                nds = value;
                OnPropertyChanged(nameof(ValidatorFunc));
            }
        }

        private Func<string, bool> ndt;
        public Func<string, bool> CanAddText
        {
            get => ndt;
            set
            {
                if (Equals(ndt, value)) return;
                ndt = value;
                OnPropertyChanged(nameof(CanAddText));
            }
        }
        /// <summary>
        /// Without a validator, every text is accepted and shown unchanged.
        /// </summary>
        public async Task<Tuple<bool, string>> invokeValidator(string validate)
        {
            var task = ValidatorFunc;
            if (task != null) {
                var res = await task(validate);
                return new Tuple<bool, string>(res.Item1 ,res.Item2);
            }
            return new Tuple<bool, string>(true, validate);
        }

        private void canvas_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var canvas = sender as Canvas;
            if (canvas == null) return;
            // Climbs from the canvas to its Grid and then to the token Border built by getGrid.
            if (!(canvas.Parent is Grid)) return;
            var parent = (canvas.Parent as Grid).Parent;
            var toRemoveText = (parent as Border)?.Tag as string ?? getTextFromBlock(parent as Border);
            // Removing from addedTexts first restores the matching user before the visual goes.
            addedTexts.Remove(toRemoveText);
            innerWrapper.Children.Remove(parent as Border);
            // Passes the canvas's DataContext, which it inherits through the tree because the
            // token sets none.
            TokenRemoved?.Invoke(canvas.DataContext);
        }

        public void ReceiveThatFocus()
        {
            actb.ReceiveThatFocus();
        }

        private Grid getEmptyGrid(int width)
        {
            return new Grid
            {
                Width = width,
                MinWidth= width,
                MaxWidth = width,
                Height = 12,
                MinHeight = 12,
                MaxHeight = 12,
                Margin = new Thickness(0)
            };
        }

        public int BeginFirstLinePadding
        {
            get => (int)GetValue(BeginFirstLinePaddingProperty);
            set
            {
                // Setting the dependency property runs beginpaddingChanged, which rebuilds the
                // spacer with the new width.
                if (BeginFirstLinePadding == value) return;
                SetValue(BeginFirstLinePaddingProperty, value);
                OnPropertyChanged(nameof(BeginFirstLinePadding));
            }
        }

        private static void beginpaddingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var tokenizedActb = d as TokenizedAutocompleteTextBox;
            if (tokenizedActb != null)
            {
                tokenizedActb.addBeginPadding();
            }
        }

        public ObservableCollection<CompletingUserViewModel> UserList
        {
            get => (ObservableCollection<CompletingUserViewModel>)GetValue(UserListProperty);
            set
            {
                if (Equals(UserList, value)) return;
                SetValue(UserListProperty, value);
                OnPropertyChanged(nameof(UserList));
            }
        }

        internal string GetText()
        {
            return actb.Text;
        }

        private void mainGrid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ReceiveThatFocus();
        }

        internal void ForceTokenize()
        {
            actb.ForceTokenize();
        }

        /// <summary>
        /// Hides UIElement.Focus, so only calls made through this type reach actb. Calls through a
        /// base reference use the base method.
        /// </summary>
        public new void Focus()
        {
            actb.Focus();
        }

        public event Action<object, string> InnerTextChanged;
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private string innerTextSource;

        public string InnerTextSource
        {
            get => innerTextSource;
            set
            {
                // Compares ordinally, so a change in case alone still counts as a change and
                // raises InnerTextChanged before PropertyChanged.
                if (string.Equals(innerTextSource, value, StringComparison.Ordinal))
                {
                    return;
                }
                innerTextSource = value;
                InnerTextChanged?.Invoke(this, value);
                OnPropertyChanged(nameof(InnerTextSource));
            }
        }

        private void Border_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only a double-click on a token turns it back into editable text. Marking it handled
            // keeps the press from going on to mainGrid_MouseDown.
            if (e.ClickCount != 2 || !(sender is Border)) return;
            e.Handled = true;
            editChild(sender as Border);
        }
    }
}
