/*
 * Lets a text block be edited in place: entering edit mode lays a TextBox over the block on its
 * adorner layer, and leaving it removes the overlay and, unless the edit was cancelled, copies the
 * typed text back into Text. Editing starts from a middle-button click or ActivateEditMode and
 * ends on Enter, Escape or when the text box loses focus; every path goes through the IsInEditMode
 * property callback. The adorner is created once per block and reused, with Update reloading its
 * text. Its ArrangeOverride focuses the box and, on the first pass after each reload, selects the
 * name up to the last dot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using WinGuiV5.Utilities;

namespace WinGuiV5.Controls
{
    public class EditableTextBlock : TextBlock
    {
        /// <summary>
        /// The change callback reads the current IsInEditMode rather than the event arguments,
        /// which lets the class also call it directly with empty arguments.
        /// </summary>
        public static readonly DependencyProperty IsInEditModeProperty = DependencyProperty.Register("IsInEditMode",
            typeof(bool), typeof(EditableTextBlock), new UIPropertyMetadata(false, IsInEditModeUpdate));

        /// <summary>
        /// Default true: when editing starts, only the part before the last dot is selected. The
        /// value is read once when the adorner is built, so later changes do not reach an existing
        /// adorner.
        /// </summary>
        public static readonly DependencyProperty IsSelectionUntilDotProperty = DependencyProperty.Register("IsSelectionUntilDot",
            typeof(bool), typeof(EditableTextBlock), new UIPropertyMetadata(true, IsSelectionUntilDotUpdate));

        /// <summary>
        /// Like IsSelectionUntilDot, this is read only when the adorner is first created; its
        /// change callback does nothing.
        /// </summary>
        public static readonly DependencyProperty IsMultilineProperty = DependencyProperty.Register("IsMultiline",
            typeof(bool), typeof(EditableTextBlock), new PropertyMetadata(false, IsMultilineUpdate));

        /// <summary>
        /// Copied to the inner TextBox when the adorner is created; the default 0 means the TextBox
        /// imposes no length limit.
        /// </summary>
        public static readonly DependencyProperty MaxLengthProperty = DependencyProperty.Register("MaxLength", typeof(int),
            typeof(EditableTextBlock), new UIPropertyMetadata(0));

        /// <summary>
        /// Created on the first entry to edit mode and reused afterwards, so its key and focus
        /// handlers are subscribed exactly once.
        /// </summary>
        private EditableTextBlockAdorner _adorner;


        /// <summary>
        /// True when the last exit was a cancel through Escape; it tells the exit path not to copy
        /// the edited text back. Reset to false on each entry to edit mode.
        /// </summary>
        public bool IsEditExited;
        /// <summary>
        /// Snapshot of Text taken when editing starts, restored by Escape and then cleared.
        /// </summary>
        private string oldText = "";

        public bool IsInEditMode
        {
            get { return (bool)GetValue(IsInEditModeProperty); }
            set { SetValue(IsInEditModeProperty, value); }
        }

        public bool IsMultiline
        {
            get { return (bool)GetValue(IsMultilineProperty); }
            set { SetValue(IsMultilineProperty, value); }
        }

        public bool IsSelectionUntilDot
        {
            get { return (bool)GetValue(IsSelectionUntilDotProperty); }
            set { SetValue(IsSelectionUntilDotProperty, value); }
        }

        private static void IsMultilineUpdate(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
        }

        private static void IsSelectionUntilDotUpdate(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
        }

        private static void IsInEditModeUpdate(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var editableTextBlock = obj as EditableTextBlock;
            if (editableTextBlock != null)
            {
                // Any exception thrown while switching modes is caught and ignored.
                try
                {
                    // Without an adorner layer above the block nothing happens, and IsInEditMode
                    // is left at its new value.
                    var layer = AdornerLayer.GetAdornerLayer(editableTextBlock);
                    if (layer == null)
                    {
                        return;
                    }

                    if (editableTextBlock.IsInEditMode)
                    {
                        // Logged on every pass through the entry path, including the repeated
                        // direct calls.
                        UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v3_MoveCopyRename_Rename, false);
                        editableTextBlock.IsEditExited = false;

                        if (editableTextBlock._adorner == null)
                        {
                            editableTextBlock._adorner = new EditableTextBlockAdorner(editableTextBlock, editableTextBlock.IsMultiline);
                            editableTextBlock._adorner.TextPreviewKeyDown += editableTextBlock.TextPreviewKeyDown;
                            editableTextBlock._adorner.TextBoxLostFocus += editableTextBlock.TextBoxLostFocus;
                        }
                        else
                        {
                            // Reloading the text also re-arms the adorner so its next arrange
                            // selects the name again.
                            editableTextBlock._adorner.Update(editableTextBlock);
                        }
                        layer.Add(editableTextBlock._adorner);
                    }
                    else
                    {
                        if (layer == null)
                        {
                            return;
                        }

                        // Removes every EditableTextBlockAdorner attached to this block, not just
                        // the cached one.
                        var adorners = layer.GetAdorners(editableTextBlock);
                        if (adorners != null)
                        {
                            foreach (var adorner in adorners)
                            {
                                if (adorner is EditableTextBlockAdorner)
                                {
                                    layer.Remove(adorner);
                                }
                            }
                        }
                        // The edited text comes from the cached adorner; after it is written,
                        // UpdateTarget reloads Text from its binding source if Text is bound.
                        if (!editableTextBlock.IsEditExited)
                        {
                            editableTextBlock.Text = editableTextBlock._adorner.GetInnerText();
                            var expression = editableTextBlock.GetBindingExpression(TextProperty);
                            if (expression != null)
                            {
                                expression.UpdateTarget();
                            }
                        }

                        // Climbs the Parent chain until it reaches a CloudBrowserViewBase or an
                        // element whose parent is not a FrameworkElement, then gives that element
                        // logical focus in the block's focus scope, moving focus away from the
                        // removed text box.
                        var currentObj = editableTextBlock.Parent as FrameworkElement;

                        while (!(currentObj is WinGuiV5.View.CloudBrowserViewBase) && currentObj.Parent is FrameworkElement)
                        {
                            currentObj = currentObj.Parent as FrameworkElement;
                        }

                        FocusManager.SetFocusedElement(FocusManager.GetFocusScope(editableTextBlock), currentObj);
                    }
                }
                catch
                {
                }
            }
        }

        public int MaxLength
        {
            get { return (int)GetValue(MaxLengthProperty); }
            set { SetValue(MaxLengthProperty, value); }
        }

        /// <summary>
        /// Losing focus commits the edit, because IsEditExited is still false from entering edit
        /// mode.
        /// </summary>
        private void TextBoxLostFocus(object sender, RoutedEventArgs e)
        {
            IsInEditMode = false;
        }



        /// <summary>
        /// Runs after the adorner's own PreviewKeyDown handler, which was attached first; Handled
        /// is cleared so that keys other than Enter and Escape reach the text box.
        /// </summary>
        private void TextPreviewKeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = false;

            if (e.Key == Key.Return)
            {
                // Enter commits. The flags are set before IsInEditMode because the property
                // callback runs synchronously inside the setter, and Handled stops the key from
                // reaching the text box.
                IsEditExited = false;
                IsInEditMode = false;
                e.Handled = true;
            }
            else if (e.Key == Key.Escape)
            {
                // IsEditExited must be true before IsInEditMode becomes false, or the callback
                // would copy the typed text over the restored oldText.
                Text = oldText;
                oldText = "";
                IsEditExited = true;
                IsInEditMode = false;
                // Runs the callback again directly, because a dependency property callback fires
                // only when the value changes; this covers a block whose IsInEditMode was already
                // false.
                IsInEditModeUpdate(this, new DependencyPropertyChangedEventArgs());
                e.Handled = true;
            }
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            // Only the middle button starts editing, and oldText is saved first so Escape can
            // restore it.
            if (e.MiddleButton == MouseButtonState.Pressed)
            {
                oldText = Text;
                IsInEditMode = true;
                // The direct call runs the entry path even if IsInEditMode was already true and
                // the setter raised no change.
                IsInEditModeUpdate(this, new DependencyPropertyChangedEventArgs());
                e.Handled = true;
            }
        }

        /// <summary>
        /// Programmatic entry. Unlike the mouse path, it relies on the property change alone, so it
        /// has no effect while IsInEditMode is already true.
        /// </summary>
        public void ActivateEditMode()
        {
            oldText = Text;
            IsInEditMode = true;
        }
    }

    public class EditableTextBlockAdorner : Adorner
    {
        /// <summary>
        /// Holds the TextBox as the adorner's only visual child; GetVisualChild and
        /// VisualChildrenCount expose it so WPF measures, renders and hit-tests it.
        /// </summary>
        private readonly VisualCollection _collection;
        private readonly TextBox _textBox;
        private readonly TextBlock _textBlock;
        private bool IsMultiline;
        private bool IsSelectionUntilDot;
        /// <summary>
        /// True until the first arrange after construction or Update, which is when the initial
        /// selection is made.
        /// </summary>
        private bool first = true;

        /// <summary>
        /// Both events forward subscriptions straight to the inner TextBox, so handlers receive the
        /// TextBox as sender.
        /// </summary>
        public event RoutedEventHandler TextBoxLostFocus
        {
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
            add { _textBox.LostFocus += value; }
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
            remove { _textBox.LostFocus -= value; }
        }

        public event KeyEventHandler TextPreviewKeyDown
        {
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
            add { _textBox.PreviewKeyDown += value; }
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
            remove { _textBox.PreviewKeyDown -= value; }
        }

        public EditableTextBlockAdorner(EditableTextBlock adornedElement, bool isMultiline)
            : base(adornedElement)
        {

            _collection = new VisualCollection(this);
            _textBox = new TextBox();
            _textBlock = adornedElement;

            // Single-line input with a fixed font size of 12; MaxLength is taken from the block at
            // this moment only.
            _textBox.AcceptsReturn = false;
            _textBox.MaxLength = adornedElement.MaxLength;
            // Attached before any handler the block adds, so it runs first on each key.
            _textBox.PreviewKeyDown += _textBox_PKeyDown;
            _textBox.FontSize = 12;

            IsMultiline = isMultiline;

            if (IsMultiline)
            {
                _textBox.TextWrapping = TextWrapping.WrapWithOverflow;
                _textBox.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                _textBox.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
            }

            // Update needs the TextBox to exist, so it runs after the box is configured;
            // IsSelectionUntilDot is captured once here.
            Update(adornedElement);
            IsSelectionUntilDot = adornedElement.IsSelectionUntilDot;
            _collection.Add(_textBox);
        }

        private void _textBox_PKeyDown(object sender, KeyEventArgs e)
        {
            // On Enter, strips any CR LF pairs from the text and, if the inner box's Text is
            // bound, pushes the value to the source.
            if (e.Key == Key.Return)
            {
                _textBox.Text = _textBox.Text.Replace("\r\n", String.Empty);
                var expression = _textBox.GetBindingExpression(TextBox.TextProperty);
                if (expression != null)
                {
                    expression.UpdateSource();
                }
            }
        }

        /// <summary>
        /// Copies the text of the block captured at construction, not the argument, and re-arms the
        /// first-arrange selection.
        /// </summary>
        internal void Update(EditableTextBlock textBlock)
        {
            _textBox.Text = _textBlock.Text;
            first = true;
        }



        protected override Visual GetVisualChild(int index)
        {
            return _collection[index];
        }

        protected override int VisualChildrenCount
        {
            get { return _collection.Count; }
        }


        /// <summary>
        /// Multiline: left is the spare width up to MaxWidth, split evenly on both sides; for
        /// example, MaxWidth 200 and ActualWidth 120 give left 80, x -40 and width 200, with height
        /// MaxHeight plus 2. Single line: 3 units left and 1 up, 50 wider and 4 taller than the
        /// block, so 100 by 16 gives Rect(-3, -1, 150, 20).
        /// </summary>
        private Rect getAdornerSize()
        {
            Rect screen;
            if (IsMultiline)
            {
                double left = _textBlock.MaxWidth - _textBlock.ActualWidth;
                screen = new Rect(left / -2, -1, _textBlock.ActualWidth + left, _textBlock.MaxHeight + 2);
            }
            else
            {
                screen = new Rect(-3, -1, _textBlock.ActualWidth + 50, _textBlock.ActualHeight + 4);
            }
            return screen;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            _textBox.Arrange(getAdornerSize());

            // Focus is requested on every arrange pass, which keeps the caret in the box while the
            // overlay is shown.
            _textBox.Focus();

            if (first)
            {
                // Example: 'report.final.docx' has its last dot at index 12, so 'report.final' is
                // selected. With no dot, or with IsSelectionUntilDot false, all text is selected,
                // and a leading-dot name like '.profile' gets an empty selection at 0.
                var pointIndex = _textBox.Text.LastIndexOf('.');

                if (pointIndex != -1 && IsSelectionUntilDot)
                {
                    _textBox.Select(0, pointIndex);
                }
                else
                {
                    _textBox.Select(0, _textBox.Text.Length);
                }

                first = false;
            }

            return finalSize;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // Draws a rectangle with no fill and a transparent zero-width pen, so the adorner
            // itself paints nothing visible.
            drawingContext.DrawRectangle(null, new System.Windows.Media.Pen { Brush = Brushes.Transparent, Thickness = 0 }, getAdornerSize());
        }

        /// <summary>
        /// Returns the text as currently typed; the block reads it when edit mode ends.
        /// </summary>
        internal string GetInnerText()
        {
            return _textBox.Text;
        }
    }

}
