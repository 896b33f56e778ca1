/*
 * Splits a six-digit code across the TextBoxes in the Root panel and keeps them in step with the
 * two-way Code property in both directions. OnCodeChanged writes one character of Code into each
 * box, and UpdateCodeFromBoxes joins the boxes' text back into Code. Typing a digit fills the
 * current box and moves focus forward, Backspace clears the current box or moves back, and Ctrl+V
 * fills every box at once and runs CompletedCommand. The focus handlers keep the user on the first
 * empty box.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Automation;

namespace WinGuiV5.Controls
{
  /// <summary>
  /// Interaction logic for VerificationCodeInput.xaml
  /// </summary>
  public partial class VerificationCodeInput
  {
    public VerificationCodeInput()
    {
      this.InitializeComponent();
      PreviewKeyDown += OnPreviewKeyDown;
    }

    public static readonly DependencyProperty CodeProperty = DependencyProperty.Register("Code"
      , typeof (string)
      , typeof (VerificationCodeInput)
      , new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnCodeChanged));

    public string Code
    {
      set => SetValue(CodeProperty, value);
      get => (string) GetValue(CodeProperty);
    }

    public static readonly DependencyProperty CompletedCommandProperty = DependencyProperty.Register("CompletedCommand"
      , typeof (ICommand)
      , typeof (VerificationCodeInput));

    public ICommand CompletedCommand
    {
      set => SetValue(CompletedCommandProperty, value);
      get => (ICommand) GetValue(CompletedCommandProperty);
    }

    private static void OnCodeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      var ctrl = (VerificationCodeInput) d;
      // A null value is treated as empty; for example, "123" fills the first three boxes and
      // clears the rest.
      var newValue = (string) e.NewValue ?? "";
      var tbs = ctrl.Root.Children.OfType<TextBox>().ToList();
      for (var i = 0; i < tbs.Count; i++)
      {
        tbs[i].Text = i < newValue.Length ? newValue[i].ToString() : "";
      }
    }

    /// <summary>
    /// Event for digit input.
    /// </summary>
    private void OtpDigit(object sender, TextCompositionEventArgs e)
    {
      // Blocks any input that is not a single digit. Marking it handled also stops the TextBox
      // from inserting the text itself.
      if (e.Text.Length > 1 || !char.IsDigit(e.Text, 0))
      {
        e.Handled = true;
        return;
      }
      var textBox = (TextBox) sender;
      // Replaces the box's content instead of appending to it, so each box holds exactly one
      // character.
      textBox.Text = e.Text;
      textBox.CaretIndex = 1;
      e.Handled = true;
      UpdateCodeFromBoxes();
      MoveFocusToSibling(textBox, true);
    }

    /// <summary>
    /// Event for key-down.
    /// </summary>
    private void OtpKeyDown(object sender, KeyEventArgs e)
    {
      var textBox = (TextBox) sender;
      
      // Backspace in a box that is already empty moves focus back. MoveFocusToSibling then clears
      // that earlier box as well.
      if (e.Key == Key.Back && string.IsNullOrEmpty(textBox.Text))
      {
        MoveFocusToSibling(textBox, false);
        return;
      }

      if (e.Key == Key.Back)
      {
        textBox.Text = "";
        UpdateCodeFromBoxes();
      }
    }

    private void OnPreviewKeyDown(object sender, KeyEventArgs e)
    {
      // Handled in the preview phase at control level so that Ctrl+V is intercepted before a box's
      // own paste runs.
      if (e.Key == Key.V && (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
      {
        HandlePaste();
        e.Handled = true;
      }
    }

    private void HandlePaste()
    {
      if (!System.Windows.Clipboard.ContainsText()) return;

      var text = System.Windows.Clipboard.GetText().Trim();
      // Only exactly six digits after trimming are accepted; any other clipboard text is ignored
      // and the boxes keep their content.
      if (text.Length != 6 || !text.All(char.IsDigit)) return;
      var tbs = Root.Children.OfType<TextBox>().ToList();
      for (int i = 0; i < tbs.Count; i++)
      {
        tbs[i].Text = text[i].ToString();
      }

      Code = text;
      tbs.Last().Focus();
            
      // This paste path is the only place in this control that runs CompletedCommand, and only if
      // CanExecute returns true.
      if (CompletedCommand?.CanExecute(Code) ?? false)
      {
        CompletedCommand.Execute(Code);
      }
    }

    /// <summary>
    /// Focus to the requested box.
    /// </summary>
    private void MoveFocusToSibling(TextBox current, bool forward)
    {
      var parent = (Panel) current.Parent;
      var index = parent.Children.IndexOf(current);
      var nextIndex = forward ? index + 1 : index - 1;

      if (nextIndex >= 0 && nextIndex < parent.Children.Count)
      {
        var nextBox = (TextBox) parent.Children[nextIndex];
        // Clears the target box and every box after it up to index 5. Moving forward from box 2 to
        // box 3 empties boxes 3 to 5, and moving back from box 3 to box 2 empties boxes 2 to 5.
        for (int i = nextIndex; i < 6; i++)
        {
          var tb = Root.Children[i] as TextBox;
          tb.Text = "";
        }

        UpdateCodeFromBoxes();
        nextBox.Focus();
      }
    }

    private void UpdateCodeFromBoxes()
    {
      var code = string.Concat(Root.Children.OfType<TextBox>().Select(tb => tb.Text));
      Code = code;
    }

    protected override void OnPreviewGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
    {
      base.OnPreviewGotKeyboardFocus(e);
      InitializeAutomationProps();

      // Only focus that lands on the control itself is redirected. When Tab is held, the focus is
      // left alone so that tab navigation can continue.
      if (e.NewFocus != this)
        return;

      bool isFocusViaTabKey = Keyboard.IsKeyDown(Key.Tab);
      if (isFocusViaTabKey)
        return;

      FocusFirstBox();

      e.Handled = true;
    }

    private void InitializeAutomationProps()
    {
      for (int i = 0; i < Root.Children.Count; i++)
      {
        var otpBox = Root.Children[i] as TextBox;
        if (otpBox != null)
        {
          // Each box is given an accessible name from a resource format, numbered from 1.
          AutomationProperties.SetName(otpBox, SmartFormat.Smart.Format(Properties.Resources.TwoFactorWindow_CodeDigit, i + 1));
        }
      }
    }

    private void FocusFirstBox()
    {
      // Takes the first TextBox whatever its content, then selects its text so that the next digit
      // replaces it.
      var firstEmptyBox = Root.Children.OfType<TextBox>().FirstOrDefault();
      if (firstEmptyBox != null)
      {
        firstEmptyBox.Focus();
        firstEmptyBox.SelectAll();
      }
    }

    private void OtpGotFocus(object sender, System.Windows.RoutedEventArgs e)
    {
      var box = sender as TextBox;

      int index = Root.Children.IndexOf(box);
      var code = Code ?? "";
      // Because Code joins the boxes in order, an index equal to its length means this is the
      // first empty box. For example, with Code "12", clicking index 3 sends focus to index 2.
      // When Code has six or more characters, any box may keep the focus.
      if (index == code.Length)
        return; // Next empty box
      
      // Do not allow focus on an empty box if it is not the first one.
      if (code.Length < 6)
      {
        Root.Children[code.Length].Focus();
      }
    }
  }
}
