/*
 * Renders FullText into the highlightedTextBlock as a sequence of runs, with some sections
 * emphasised by weight, foreground and background. Section text comes from one of two list
 * properties: a plain string list, where odd-indexed entries are highlighted, or a list of
 * string/validity pairs, where entries that are not Ok are highlighted and get an error tooltip.
 * Either list changing, or the control loading, calls updateBlock, which clears and rebuilds every
 * inline. When nothing can be built, or any exception occurs, the block falls back to a single run
 * of FullText.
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
using Garrimex.Asyncapi.Messages;

namespace WinGuiV5.Controls
{
	/// <summary>
	/// Interaction logic for HighlightTextBlock.xaml
	/// </summary>
	public partial class HighlightTextBlock : UserControl
	{
		/// <summary>
		/// When both lists are filled, this one is used and the intelligent list is ignored.
		/// </summary>
		public static readonly DependencyProperty HighlightFullSectionsProperty =
		DependencyProperty.Register(
		"HighlightFullSections",
		typeof(List<String>),
		typeof(HighlightTextBlock),
		new PropertyMetadata(null, new PropertyChangedCallback(callback)));

		/// <summary>
		/// Read only when HighlightFullSections is null or empty.
		/// </summary>
		public static readonly DependencyProperty HighlightFullSectionsIntelligentProperty =
		DependencyProperty.Register(
		"HighlightFullSectionsIntelligent",
		typeof(List<Tuple<String, DetailedHighlightedString.Types.Validity>>),
		typeof(HighlightTextBlock),
		new PropertyMetadata(null, new PropertyChangedCallback(callback)));

		/// <summary>
		/// This property and those after it have no change callback, so changing them alone does
		/// not redraw until a section list changes or Loaded fires.
		/// </summary>
		public static readonly DependencyProperty RootItemNameProperty =
		DependencyProperty.Register(
		"RootItemName",
		typeof(String),
		typeof(HighlightTextBlock),
		new PropertyMetadata(""));

		/// <summary>
		/// True shows the sections as given after RootItemName; false matches them against the end
		/// of FullText instead.
		/// </summary>
		public static readonly DependencyProperty IsRelpathProperty =
		DependencyProperty.Register(
		"IsRelpath",
		typeof(bool),
		typeof(HighlightTextBlock),
		new PropertyMetadata(true));


		public static readonly DependencyProperty FullTextProperty =
		DependencyProperty.Register(
		"FullText",
		typeof(String),
		typeof(HighlightTextBlock),
		new PropertyMetadata(""));

		public static readonly DependencyProperty IsStrikethroughProperty =
		DependencyProperty.Register(
		"IsStrikethrough",
		typeof(bool),
		typeof(HighlightTextBlock),
		new PropertyMetadata(false));

		public static readonly DependencyProperty HighlightForegroundProperty =
		DependencyProperty.Register(
		"HighlightForeground",
		typeof(SolidColorBrush),
		typeof(HighlightTextBlock),
		new PropertyMetadata(Brushes.Black));

		public static readonly DependencyProperty HighlightBackgroundProperty =
		DependencyProperty.Register(
		"HighlightBackground",
		typeof(SolidColorBrush),
		typeof(HighlightTextBlock),
		new PropertyMetadata(Brushes.Transparent));

		public static readonly DependencyProperty HighlightFontWeightProperty =
		DependencyProperty.Register(
		"HighlightFontWeight",
		typeof(FontWeight),
		typeof(HighlightTextBlock),
		new PropertyMetadata(FontWeights.Bold));



		public HighlightTextBlock()
		{
			InitializeComponent();
			// Loaded rebuilds once more so that properties without callbacks, such as FullText,
			// are reflected when the control first shows.
			this.Loaded += new RoutedEventHandler(HighlightingTextBlock_Loaded);
		}

		void HighlightingTextBlock_Loaded(object sender, RoutedEventArgs e)
		{
			updateBlock();
		}

		public IList<string> HighlightFullSections
		{
			get { return (List<String>)GetValue(HighlightFullSectionsProperty); }
			set
			{
				// SetValue already fires callback when the value changes, so this setter can
				// rebuild twice with the same result.
				SetValue(HighlightFullSectionsProperty, value);
				updateBlock();
			}
		}

		public IList<Tuple<String, DetailedHighlightedString.Types.Validity>> HighlightFullSectionsIntelligent
		{
			get { return (List<Tuple<String, DetailedHighlightedString.Types.Validity>>)GetValue(HighlightFullSectionsIntelligentProperty); }
			set
			{
				SetValue(HighlightFullSectionsIntelligentProperty, value);
				updateBlock();
			}
		}

		private static void callback(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var block = d as HighlightTextBlock;
			if (block != null)
				block.updateBlock();
		}

		private void updateBlock()
		{
			// flag1 means the plain list is empty or null and flag2 the same for the intelligent
			// list.
			bool flag1 = (HighlightFullSections == null || HighlightFullSections.Count == 0), flag2 = (HighlightFullSectionsIntelligent == null || HighlightFullSectionsIntelligent.Count == 0);
			if(flag1 && flag2)
			{
				highlightedTextBlock.Inlines.Clear();
				highlightedTextBlock.Inlines.Add(getFullTextRun());
				return;
			}
			// Plain entries are wrapped with Ok validity so both sources feed one loop.
			List<Tuple<String, DetailedHighlightedString.Types.Validity>> sections = flag1 ? HighlightFullSectionsIntelligent.ToList() : HighlightFullSections.Select(x => new Tuple<string,DetailedHighlightedString.Types.Validity>(x, DetailedHighlightedString.Types.Validity.Ok)).ToList();

			try
			{
				highlightedTextBlock.Inlines.Clear();
				int HighlightState = 0;

				List<Tuple<String, DetailedHighlightedString.Types.Validity>> processedSections;
				if(IsRelpath)
				{
					// With an empty RootItemName this adds an empty run, which also keeps the
					// inline count above zero.
					highlightedTextBlock.Inlines.Add(getFullTextRun(RootItemName + (String.IsNullOrEmpty(RootItemName) ? "" : " › ")));
					processedSections = sections;
				}
				else
				{
					processedSections = new List<Tuple<string, DetailedHighlightedString.Types.Validity>>();

					// Sections are consumed from the last one backward, each peeled off the end of
					// the remaining text, so the text shown is the tail of FullText the sections
					// cover.
					String completeString = FullText.Normalize();
					int currentSection = sections.Count - 1;
					while(!String.IsNullOrEmpty(completeString))
					{
						var currSection = sections[currentSection];
						String sectionInString = currSection.Item1.Normalize();
						int len = sectionInString.Length;
						if(completeString.EndsWith(sectionInString))
						{
							// IsRelpath is false in this branch, so this reduces to a section with
							// neither slash nor backslash.
							if(!sectionInString.Contains('/') && (IsRelpath || !sectionInString.Contains('\\')))
							{
								processedSections.Add(new Tuple<string, DetailedHighlightedString.Types.Validity>(sectionInString, currSection.Item2));
								currentSection--;
							}
							else
							{
								// A section holding a separator contributes only the part after
								// its last '/', e.g. "dir/name" gives "name", and ends the walk;
								// with only a backslash pos is -1, becomes 0, and the whole
								// section is kept.
								var pos = sectionInString.LastIndexOf('/');
								if(IsRelpath && pos < 0)
									pos = sectionInString.LastIndexOf('\\');
								pos++;
								processedSections.Add(new Tuple<string, DetailedHighlightedString.Types.Validity>(sectionInString.Substring(pos), currSection.Item2));
								break;
							}
							completeString = completeString.Substring(0, completeString.Length - len);
						}
						else if(sectionInString.EndsWith(completeString))
						{
							// The remaining head is a suffix of this section, so the text left is
							// taken as the first shown section.
							processedSections.Add(new Tuple<string, DetailedHighlightedString.Types.Validity>(completeString, currSection.Item2));
							break;
						}
						else
							break;
					}
					// Restores left-to-right order after the backward walk.
					processedSections.Reverse();
					// Keeps index parity aligned with the source list: three sections yielding two
					// pieces get an empty first entry, so the second piece stays at odd index 1
					// and keeps its plain-list highlight.
					if(processedSections.Count % 2 != (flag1 ? HighlightFullSectionsIntelligent.Count : HighlightFullSections.Count) % 2)
						processedSections.Insert(0, new Tuple<string, DetailedHighlightedString.Types.Validity>("", DetailedHighlightedString.Types.Validity.Ok));
				}

				int i = -1;
				foreach(var x in processedSections)
				{
					var section = x.Item1;
					i++;
					// Output starts at the first section that FullText begins with, and every
					// later section follows; an empty section always qualifies.
					if(HighlightState > 0 || FullText.StartsWith(section))
					{
						HighlightState = 1;
						String text = section;
						var run = new Run(text);
						if(IsRelpath)
						{
							run.Text = run.Text.Replace("/", " › ");
							run.Text	= MyPath.BackFixPath(run.Text, false, false);
							run.Text = MyPath.FrontFixPath(run.Text, false);
						}

						// Intelligent mode highlights by validity; plain mode highlights every odd
						// index, alternating normal and highlighted.
						bool isSet = flag1 ? x.Item2 != DetailedHighlightedString.Types.Validity.Ok : i % 2 == 1;
						if(isSet)
						{
							run.FontWeight = HighlightFontWeight;
							run.Foreground = HighlightForeground;
							run.Background = HighlightBackground;
						}
						if(x.Item2 != DetailedHighlightedString.Types.Validity.Ok)
						{
							// Any non-Ok entry gets a tooltip in either mode, though plain-list
							// entries are always Ok.
							run.ToolTip = ResolveInvalidNamesViewModel.GetErrorTextFromValidity(x.Item2);
							ToolTipService.SetIsEnabled(run, true);
						}
						if(IsStrikethrough)
						{
							run.TextDecorations = TextDecorations.Strikethrough;
						}
						highlightedTextBlock.Inlines.Add(run);
					}
				}
			}
			catch
			{
				// Any failure, including an index moving past the first section during the
				// backward walk, discards partial runs and shows the plain text.
				highlightedTextBlock.Inlines.Clear();
				highlightedTextBlock.Inlines.Add(getFullTextRun());
				return;
			}
			// Reached when no section matched the start of FullText, which can happen only when
			// IsRelpath is false, since relpath mode always adds the root run.
			if(highlightedTextBlock.Inlines.Count <= 0)
			{
				highlightedTextBlock.Inlines.Clear();
				highlightedTextBlock.Inlines.Add(getFullTextRun());
				return;
			}
		}

		/// <summary>
		/// Both overloads produce an unhighlighted run that still honours IsStrikethrough; this one
		/// uses FullText.
		/// </summary>
		private Run getFullTextRun()
		{
			var run = new Run(FullText);
			if(IsStrikethrough)
			{
				run.TextDecorations = TextDecorations.Strikethrough;
			}
			return run;
		}
		private Run getFullTextRun(string text)
		{
			var run = new Run(text);
			if(IsStrikethrough)
			{
				run.TextDecorations = TextDecorations.Strikethrough;
			}
			return run;
		}


		public String RootItemName
		{
			get { return (String)GetValue(RootItemNameProperty); }
			set { SetValue(RootItemNameProperty, value); }
		} 

		public bool IsRelpath
		{
			get { return (bool)GetValue(IsRelpathProperty); }
			set { SetValue(IsRelpathProperty, value); }
		}

		public String FullText
		{
			get { return (String)GetValue(FullTextProperty); }
			set { SetValue(FullTextProperty, value); }
		}

		public bool IsStrikethrough
		{
			get { return (bool)GetValue(IsStrikethroughProperty); }
			set { SetValue(IsStrikethroughProperty, value); }
		}

		public SolidColorBrush HighlightForeground
		{
			get { return (SolidColorBrush)GetValue(HighlightForegroundProperty); }
			set { SetValue(HighlightForegroundProperty, value); }
		}
		public SolidColorBrush HighlightBackground
		{
			get { return (SolidColorBrush)GetValue(HighlightBackgroundProperty); }
			set { SetValue(HighlightBackgroundProperty, value); }
		}
		public FontWeight HighlightFontWeight
		{
			get { return (FontWeight)GetValue(HighlightFontWeightProperty); }
			set { SetValue(HighlightFontWeightProperty, value); }
		}


	}
}
