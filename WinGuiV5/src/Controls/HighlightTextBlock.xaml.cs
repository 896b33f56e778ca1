/*
 * Renders a string into an inner WPF TextBlock as a series of Runs, emphasizing some sections and
 * optionally showing the text as a "›"-separated relative path under a root name. Sections arrive
 * either as a plain string list, where sections at odd positions are emphasized, or as
 * string/Validity pairs, where sections whose Validity is not Valid are emphasized and get an
 * error tooltip. UpdateBlock rebuilds the runs on Loaded, when either section list changes, or
 * when a highlight brush changes. FullText, IsRelpath, RootItemName and the other flags only take
 * effect at the next rebuild. When both lists are empty, parsing throws, or nothing is produced,
 * the control shows one plain run of FullText.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;
using static Zenlavo.AsyncApi.Messages.DetailedHighlightedString.Types;

namespace WinGuiV5.Controls {
    public partial class HighlightTextBlock : UserControl {
        /// <summary>
        /// Both section lists share Callback, so changing either one rebuilds the runs. If the
        /// plain list has entries, it takes precedence over the Validity list.
        /// </summary>
        public static readonly DependencyProperty HighlightFullSectionsProperty = DependencyProperty.Register("HighlightFullSections", typeof(List<string>), typeof(HighlightTextBlock), new PropertyMetadata(null, Callback));
        public static readonly DependencyProperty HighlightFullSectionsIntelligentProperty = DependencyProperty.Register("HighlightFullSectionsIntelligent", typeof(List<Tuple<string, Validity>>), typeof(HighlightTextBlock), new PropertyMetadata(null, Callback));
        /// <summary>
        /// IsTresor, IsRelpath, FullText, RootItemName, IsStrikethrough and HighlightFontWeight
        /// have no change callback. Setting them does not redraw the runs by itself, so they should
        /// be in place before a section list or highlight brush changes, or before Loaded.
        /// </summary>
        public static readonly DependencyProperty IsTresorProperty = DependencyProperty.Register("IsTresor", typeof(bool), typeof(HighlightTextBlock), new PropertyMetadata(false));
        /// <summary>
        /// IsUnderline only toggles the underline on the whole inner text block and never rebuilds
        /// the runs.
        /// </summary>
        public static readonly DependencyProperty IsUnderlineProperty = DependencyProperty.Register("IsUnderline", typeof(bool), typeof(HighlightTextBlock), new PropertyMetadata(false, UnderlineChanged));
        public static readonly DependencyProperty RootItemNameProperty = DependencyProperty.Register("RootItemName", typeof(string), typeof(HighlightTextBlock), new PropertyMetadata(""));
        public static readonly DependencyProperty IsRelpathProperty = DependencyProperty.Register("IsRelpath", typeof(bool), typeof(HighlightTextBlock), new PropertyMetadata(true));
        public static readonly DependencyProperty FullTextProperty = DependencyProperty.Register("FullText", typeof(string), typeof(HighlightTextBlock), new PropertyMetadata(""));
        public static readonly DependencyProperty IsStrikethroughProperty = DependencyProperty.Register("IsStrikethrough", typeof(bool), typeof(HighlightTextBlock), new PropertyMetadata(false));
        public static readonly DependencyProperty HighlightForegroundProperty = DependencyProperty.Register("HighlightForeground", typeof(SolidColorBrush), typeof(HighlightTextBlock), new PropertyMetadata(Brushes.Black, (DependencyObject o, DependencyPropertyChangedEventArgs args) => (o as HighlightTextBlock)?.UpdateBlock()));
        public static readonly DependencyProperty HighlightBackgroundProperty = DependencyProperty.Register("HighlightBackground", typeof(SolidColorBrush), typeof(HighlightTextBlock), new PropertyMetadata(Brushes.Transparent, (DependencyObject o, DependencyPropertyChangedEventArgs args) => (o as HighlightTextBlock)?.UpdateBlock()));
        public static readonly DependencyProperty HighlightFontWeightProperty = DependencyProperty.Register("HighlightFontWeight", typeof(FontWeight), typeof(HighlightTextBlock), new PropertyMetadata(FontWeights.Bold));

        public HighlightTextBlock() {
            InitializeComponent();
            // A rebuild on Loaded ensures that values without callbacks, such as FullText, are
            // shown at least once.
            Loaded += HighlightingTextBlock_Loaded;
        }

        private void HighlightingTextBlock_Loaded(object sender, RoutedEventArgs e) {
            UpdateBlock();
        }

        public IList<string> HighlightFullSections {
            set {
                // Bindings write the dependency property directly and skip this setter, which is
                // why Callback also rebuilds. Setting a changed value through this setter
                // therefore builds the runs twice.
                SetValue(HighlightFullSectionsProperty, value);
                UpdateBlock();
            }
            get {
                return (List<string>)GetValue(HighlightFullSectionsProperty);
            }
        }

        public IList<Tuple<string, Validity>> HighlightFullSectionsIntelligent {
            set {
                SetValue(HighlightFullSectionsIntelligentProperty, value);
                UpdateBlock();
            }
            get {
                return (List<Tuple<string, Validity>>)GetValue(HighlightFullSectionsIntelligentProperty);
            }
        }

        /// <summary>
        /// Shared change handler for both section lists; it ignores any object that is not a
        /// HighlightTextBlock.
        /// </summary>
        private static void Callback(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            HighlightTextBlock b = d as HighlightTextBlock;
            if (b != null) {
                b.UpdateBlock();
            }
        }

        public bool IsTresor {
            set {
                SetValue(IsTresorProperty, value);
            }
            get {
                return (bool)GetValue(IsTresorProperty);
            }
        }

        public bool IsUnderline {
            set {
                SetValue(IsUnderlineProperty, value);
            }
            get {
                return (bool)GetValue(IsUnderlineProperty);
            }
        }

        private static void UnderlineChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            HighlightTextBlock b = d as HighlightTextBlock;
            if (b != null) {
                b.highlightedTextBlock.TextDecorations = b.IsUnderline ? System.Windows.TextDecorations.Underline : null;
            }
        }

        /// <summary>
        /// Builds the inlines from FullText and the chosen section list. Sections are either taken
        /// as-is in relative-path mode or matched against the end of FullText. Runs are then
        /// emitted from the first section that FullText starts with.
        /// </summary>
        private void UpdateBlock() {
            // Each flag is true when its list is null or has no entries.
            bool useFullSections = HighlightFullSections == null || HighlightFullSections.Count == 0;
            bool useIntelligentFullSections = HighlightFullSectionsIntelligent == null || HighlightFullSectionsIntelligent.Count == 0;

            if (useFullSections && useIntelligentFullSections) {
                highlightedTextBlock.Inlines.Clear();
                highlightedTextBlock.Inlines.Add(GetFullTextRun());
                return;
            }

            // When the plain list is empty, the Validity pairs are copied; otherwise each plain
            // string is paired with Validity.Valid.
            var hlSections = useFullSections
                ? new List<Tuple<string, Validity>>(HighlightFullSectionsIntelligent)
                : new List<Tuple<string, Validity>>(HighlightFullSections.Select(x => new Tuple<string, Validity>(x, Validity.Valid)));
            try {
                highlightedTextBlock.Inlines.Clear();
                // hlStart latches at the first section that FullText starts with. Every section
                // before it is skipped, and every section after it is emitted.
                bool hlStart = false;
                List<Tuple<string, Validity>> elements;
                Tuple<string, Validity>[] hlSectionsArray;
                if (IsRelpath) {
                    // the "Root" in "Root › folder1 › folder2…"
                    highlightedTextBlock.Inlines.Add(GetFullTextRun(RootItemName + (string.IsNullOrEmpty(RootItemName) ? "" : " › ")));
                    elements = hlSections;
                    hlSectionsArray = elements.ToArray();

                    // When FullText contains no '/', only the file-name part of the leading
                    // section is shown. For example, ["", "docs/a.txt"] becomes ["", "a.txt"], and
                    // ["docs/a.txt", "b"] becomes ["a.txt", "b"].
                    if (!IsTresor && elements.Count >= 1 && !FullText.Contains('/')) {
                        if (elements.Count > 1 && hlSectionsArray[0].Item1 == "" && hlSectionsArray[1].Item1.Contains('/')) {
                            hlSectionsArray[1] = GetFileNameTuple(hlSectionsArray[1]);
                        } else if (hlSectionsArray[0].Item1.Contains('/')) {
                            hlSectionsArray[0] = GetFileNameTuple(hlSectionsArray[0]);
                        }
                    }
                } else {
                    // FullText can end with a file name (with extension)
                    elements = new List<Tuple<string, Validity>>();
                    // FullText should not contain "\" with no tresor or "/" with tresor or "/" and "\" with tresor
                    string input = FullText.Normalize();
                    // Walks the sections from the last one backwards, peeling each one off the end
                    // of FullText. If sections run out while input remains, index -1 throws and
                    // the catch block falls back to the full text.
                    int elementsReverseIndex = hlSections.Count - 1;
                    while (!string.IsNullOrEmpty(input)) {
                        string hlSectionTuple = hlSections[elementsReverseIndex].Item1.Normalize();
                        int hlSectionTupleLength = hlSectionTuple.Length;
                        if (input.EndsWith(hlSectionTuple)) { // if highlightedSection is found in FullText from the end of it
                                                              // path part border is '/', but in case of relative path it can be '/' or '\\' also
                            if (!hlSectionTuple.Contains('/') &&
                                    (IsRelpath || !hlSectionTuple.Contains('\\'))) { // there is no path part -> cut hlSectionTuple Element one from the end
                                elements.Add(new Tuple<string, Validity>(hlSectionTuple, hlSections[elementsReverseIndex].Item2));
                                elementsReverseIndex--;
                            } else { // there is a path part -> add from hlSectionTuple the file name
                                // A section holding a separator is cut to the text after its last
                                // separator, and the walk stops there. For example, FullText
                                // "x/dir/b.txt" with last section "dir/b.txt" yields only "b.txt".
                                int pathBorder = hlSectionTuple.LastIndexOf('/');
                                if (IsRelpath && pathBorder < 0) { // what if ReplacePath removed every '/'
                                    pathBorder = hlSectionTuple.LastIndexOf('\\');
                                }
                                // With no separator, -1 becomes 0 and the whole section is kept.
                                pathBorder += 1;
                                elements.Add(new Tuple<string, Validity>(hlSectionTuple.Substring(pathBorder), hlSections[elementsReverseIndex].Item2));
                                break;
                            }
                            // The matched suffix is removed so the next-earlier section is
                            // compared against what remains. For example, "abc" minus "c" leaves
                            // "ab".
                            input = input.Substring(0, input.Length - hlSectionTupleLength);
                        } else if (hlSectionTuple.EndsWith(input)) {
                            // The remaining input is only the tail of this section, as when
                            // "le.txt" remains and the section is "file.txt". The visible tail is
                            // kept and matching ends.
                            elements.Add(new Tuple<string, Validity>(input, hlSections[elementsReverseIndex].Item2));
                            break;
                        } else {
                            // A section with no overlap ends matching with what has been collected
                            // so far.
                            break;
                        }
                    }
                    // Matches were collected last-first, so reversing them restores reading order.
                    elements.Reverse();
                    // Padding keeps each match at the same odd/even position it had in the
                    // original list, measured from the end. For example, sections ["a/","b","c"]
                    // with FullText "bc" match ["b","c"]. Their count of 2 differs in parity from
                    // 3, so "" is prepended and "b" stays at odd index 1.
                    if (elements.Count % 2 != (useFullSections ? HighlightFullSectionsIntelligent.Count : HighlightFullSections.Count) % 2) {
                        elements.Insert(0, new Tuple<string, Validity>("", Validity.Valid));
                    }
                    hlSectionsArray = elements.ToArray();
                }

                // count is the position in the array, including skipped sections, so the odd/even
                // alternation follows the list rather than the emitted runs.
                int count = -1;
                foreach (Tuple<string, Validity> hlSectionTuple in hlSectionsArray) {
                    string hlSection = hlSectionTuple.Item1;
                    count++;
                    // An empty first section matches StartsWith, so emission begins immediately in
                    // that case.
                    if (hlStart || FullText.StartsWith(hlSection)) { // start highlightning from the first match and till the end of string
                        hlStart = true;
                        Run run = new Run(hlSection);
                        // For relative paths outside Tresor, '/' is shown as the same " › "
                        // separator used after the root, and the text then passes through the
                        // MyPath helpers.
                        if (IsRelpath && !IsTresor) {
                            run.Text = run.Text.Replace("/", " › ");
                            run.Text = MyPath.BackFixPath(run.Text, false, false);
                            run.Text = MyPath.FrontFixPath(run.Text, false);
                        }
                        // In Validity mode a section is emphasized when it is not Valid; in plain
                        // mode it is emphasized at an odd position. For example, plain
                        // ["a","b","c"] emphasizes only "b".
                        if (useFullSections ? hlSectionTuple.Item2 != Validity.Valid : count % 2 == 1) {

                            run.FontWeight = HighlightFontWeight;
                            run.Foreground = HighlightForeground;
                            run.Background = HighlightBackground;
                        }
                        // The tooltip is independent of the emphasis rule. Plain-list sections are
                        // always Valid, so they never get one.
                        if (hlSectionTuple.Item2 != Validity.Valid) {
                            run.ToolTip = ResolveInvalidNamesViewModel.GetErrorTextFromValidity(hlSectionTuple.Item2);
                            ToolTipService.SetIsEnabled(run, true);
                        }
                        if (IsStrikethrough) {
                            run.TextDecorations = System.Windows.TextDecorations.Strikethrough;
                        }
                        highlightedTextBlock.Inlines.Add(run);
                    }
                }
            } catch {
                // Any exception during building discards the partial inlines and shows FullText
                // unformatted.
                highlightedTextBlock.Inlines.Clear();
                highlightedTextBlock.Inlines.Add(GetFullTextRun());
                return;
            }

            // A lone empty run occurs, for example, when RootItemName is empty and no section
            // matched the start of FullText. It is replaced by the full text so the control never
            // appears blank while FullText has content.
            if (highlightedTextBlock.Inlines.Count == 0 ||
                (highlightedTextBlock.Inlines.Count == 1 && string.IsNullOrEmpty((highlightedTextBlock.Inlines.FirstInline as Run).Text))) {
                highlightedTextBlock.Inlines.Clear();
                highlightedTextBlock.Inlines.Add(GetFullTextRun());
                return;
            }
        }

        internal static Tuple<string, Validity> GetFileNameTuple(Tuple<string, Validity> input) {
            // Keeps the text after the last '/', or the whole string when there is none; the
            // Validity is carried over unchanged. For example, "dir/sub/file.txt" becomes
            // "file.txt".
            return new Tuple<string, Validity>(input.Item1.Substring(input.Item1.LastIndexOf('/') + 1), input.Item2);
        }

        /// <summary>
        /// Fallback run holding FullText, struck through when IsStrikethrough is set.
        /// </summary>
        private Run GetFullTextRun() {
            Run rn = new Run(FullText);
            if (IsStrikethrough) {
                rn.TextDecorations = System.Windows.TextDecorations.Strikethrough;
            }
            return rn;
        }

        /// <summary>
        /// Same as the parameterless overload but for given text, used for the root prefix.
        /// </summary>
        private Run GetFullTextRun(string text) {
            Run rn = new Run(text);
            if (IsStrikethrough) {
                rn.TextDecorations = System.Windows.TextDecorations.Strikethrough;
            }
            return rn;
        }

        public string RootItemName {
            set {
                SetValue(RootItemNameProperty, value);
            }
            get {
                return (string)GetValue(RootItemNameProperty);
            }
        }

        public bool IsRelpath {
            set {
                SetValue(IsRelpathProperty, value);
            }
            get {
                return (bool)GetValue(IsRelpathProperty);
            }
        }

        public string FullText {
            set {
                SetValue(FullTextProperty, value);
            }
            get {
                return (string)GetValue(FullTextProperty);
            }
        }

        public bool IsStrikethrough {
            set {
                SetValue(IsStrikethroughProperty, value);
            }
            get {
                return (bool)GetValue(IsStrikethroughProperty);
            }
        }

        public SolidColorBrush HighlightForeground {
            set {
                SetValue(HighlightForegroundProperty, value);
            }
            get {
                return (SolidColorBrush)GetValue(HighlightForegroundProperty);
            }
        }

        public SolidColorBrush HighlightBackground {
            set {
                SetValue(HighlightBackgroundProperty, value);
            }
            get {
                return (SolidColorBrush)GetValue(HighlightBackgroundProperty);
            }
        }

        public FontWeight HighlightFontWeight {
            set {
                SetValue(HighlightFontWeightProperty, value);
            }
            get {
                return (FontWeight)GetValue(HighlightFontWeightProperty);
            }
        }
    }
}
