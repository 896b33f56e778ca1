/*
 * Renders a small tag markup as formatted text. When UnformattedText changes,
 * CreatePreRunsFromFullLine splits it into plain and tagged pieces, and GenerateRunFromString
 * turns each piece into a styled Run. The runs fill mainTextBlock, and their joined text becomes
 * PlainText, which also sets the tooltip. Trimming, wrapping and alignment are copied to the inner
 * TextBlock when they change. The static helpers build the same markup by wrapping a whole string
 * or a "{...}" placeholder in bold or color tags. Parse errors fall back to showing the input
 * unformatted rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Controls
{
	/// <summary>
	/// Interaction logic for ParamTextBlock.xaml
	/// </summary>
	public partial class ParamTextBlock : UserControl
	{
		/// <summary>
		/// Text of all runs with the markup removed; the tooltip gets a trimmed form of it.
		/// </summary>
		private string plainText;

		public ParamTextBlock()
		{
			InitializeComponent();
		}

		public string PlainText
		{
			get => plainText;
			// Example: "3 files, " is stored unchanged but becomes the tooltip "3 files". At most
			// one matching ending is removed.
			protected set
			{
				// remove the superfluous comma+blank at the end of the tooltip text
				plainText = value;
				string valueText = value;
				foreach (string ending in removeableEndings)
				{
					if (valueText.EndsWith(ending))
					{
						valueText = valueText.Remove(valueText.Length - ending.Length);
						break;
					}
				}
				ToolTip = valueText;
			}
		}
		// encoding for UnformattedText is like: [b]text[/b]non-formatted text[c=ZenlavoBlue]another amout[/c]
		// b for bold, s for semibold, i for italic, c for color with either brush resource name or color in form #RRGGBB/#AARRGGBB
		public string UnformattedText
		{
			get { return (string)GetValue(UnformattedTextProperty); }
			set { SetValue(UnformattedTextProperty, value); }
		}

		public static readonly DependencyProperty UnformattedTextProperty =
			DependencyProperty.Register("UnformattedText", typeof(string), typeof(ParamTextBlock), new PropertyMetadata("", ChangedCallback));

		List<string> removeableEndings = new List<string>
		{
			", ",
			","
		};

		/// <summary>
		/// Rebuilds the inlines from scratch on every change, so no old runs remain. PlainText is
		/// assigned last, once all runs exist.
		/// </summary>
		private static void ChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			if (!(d is ParamTextBlock self)) { return; }
			var prerunStrings = ParamTextBlockHelpers.CreatePreRunsFromFullLine(self.UnformattedText);
			TextBlock main = self.mainTextBlock;
			main.Inlines.Clear();
			string plain = "";
			foreach (string preRun in prerunStrings)
			{
				Run run = ParamTextBlockHelpers.GenerateRunFromString(preRun);
				plain += run.Text;
				main.Inlines.Add(run);
			}
			self.PlainText = plain;
		}

		public TextTrimming TextTrimming
		{
			get { return (TextTrimming)GetValue(TextTrimmingProperty); }
			set { SetValue(TextTrimmingProperty, value); }
		}

		public static readonly DependencyProperty TextTrimmingProperty =
			DependencyProperty.Register("TextTrimming", typeof(TextTrimming), typeof(ParamTextBlock), new PropertyMetadata(TextTrimming.None, TrimmingChanged));

		private static void TrimmingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			if (!(d is ParamTextBlock self)) { return; }
			self.mainTextBlock.TextTrimming = self.TextTrimming;
		}

		public TextWrapping TextWrapping
		{
			get { return (TextWrapping)GetValue(TextWrappingProperty); }
			set { SetValue(TextWrappingProperty, value); }
		}
		public static readonly DependencyProperty TextWrappingProperty =
			DependencyProperty.Register("TextWrapping", typeof(TextWrapping), typeof(ParamTextBlock), new PropertyMetadata(TextWrapping.NoWrap, WrappingChanged));

		private static void WrappingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			if (!(d is ParamTextBlock self)) { return; }
			self.mainTextBlock.TextWrapping = self.TextWrapping;
		}

		public TextAlignment TextAlignment
		{
			get { return (TextAlignment)GetValue(TextAlignmentProperty); }
			set { SetValue(TextAlignmentProperty, value); }
		}
		public static readonly DependencyProperty TextAlignmentProperty =
			DependencyProperty.Register("TextAlignment", typeof(TextAlignment), typeof(ParamTextBlock), new PropertyMetadata(TextAlignment.Left, TextAlignmentChanged));

		private static void TextAlignmentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			if (!(d is ParamTextBlock self)) { return; }
			self.mainTextBlock.TextAlignment = self.TextAlignment;
		}
	}

	static class ParamTextBlockHelpers
    {
		/// <summary>
		/// Each loop pass strips one opening tag (3 characters, or up to the ']' for colors) and a
		/// 4-character closing tag at the end. Nested tags such as "[b][i]x[/i][/b]" therefore give
		/// a single bold italic run "x", but only if the piece ends with the closing tags of all
		/// its opening tags.
		/// </summary>
		public static Run GenerateRunFromString(string line)
        {
			Run result = new Run();
			string lineToChange = line;
			try
			{
				while (lineToChange.StartsWith("["))
				{
					char changeType = lineToChange[1];
					// The default cuts fit the one-letter tags "[b]", "[s]" and "[i]" and their
					// closing forms. An unknown letter is stripped the same way but adds no style.
					int substringCut1 = 3;
					int substringCut2 = 4;
					switch (changeType)
					{
						case 'b':
							result.FontWeight = FontWeights.Bold;
							break;
						case 's':
							result.FontWeight = FontWeights.SemiBold;
							break;
						case 'i':
							result.FontStyle = FontStyles.Italic;
							break;
						case 'c':
							// Example: in "[c=#RRGGBB]x[/c]" the ']' sits at index 10, so six hex
							// digits are read from index 4. A ']' at 12 means eight digits that
							// include alpha. At any other position the tag is stripped but the
							// color is left unchanged.
							if (lineToChange[3] == '#')
							{
								int closingindex = lineToChange.IndexOf(']');
								substringCut1 = closingindex+1;
								if (closingindex == 10)
								{
									result.Foreground = new SolidColorBrush(GetColor(lineToChange.Substring(4, 6)));
								}
								else
								{
									if (closingindex == 12)
									{
										result.Foreground = new SolidColorBrush(GetColor(lineToChange.Substring(4, 8)));
									}
								}
							}
							else
							{
								int closingindex = lineToChange.IndexOf(']');
								substringCut1 = closingindex+1;
								string colorName = lineToChange.Substring(3, closingindex - 3);
								// The cast yields null when the key is missing or the resource is
								// not a SolidColorBrush.
								result.Foreground = Application.Current.Resources[colorName] as SolidColorBrush;
							}
							break;
						default:
							break;
					}

					lineToChange = lineToChange.Substring(substringCut1, lineToChange.Length - substringCut2 - substringCut1);
				}
				result.Text = lineToChange;
			}
			catch
			{
				// Any parse error, such as a too-short tag or bad hex digits, turns the whole
				// piece into one plain run with its tags included.
				return new Run(){Text = line};
			}
			
            return result;
        }

		/// <summary>
		/// Example: "[b]5[/b] files left" splits into "[b]5[/b]" and " files left". Text without
		/// '[' comes back as one piece, and null as a single empty string.
		/// </summary>
		public static string[] CreatePreRunsFromFullLine(string fullLine)
        {
			List<string> ret = new List<string>();
			try
			{
				if (fullLine == null)
				{
					return new string[] { "" };
				}

				string lineToChange = fullLine;
				if (lineToChange.IndexOf('[') < 0)
				{
					ret.Add(lineToChange);
				}
				else
				{
					bool broken = false;  //bad tag format in the middle or at the end of the line
					// On a malformed tag, everything collected so far is discarded and the whole
					// original line becomes the only piece.
					void HandleBroken()
					{
						ret.Clear();
						broken = true;
						ret.Add(fullLine);
					}
					while (lineToChange.Contains('['))	//[c=ZenlavoBlue]szöveg[/c]más[b]más szöveg[/b]még több
					{
						int tagopen = lineToChange.IndexOf('[');
						if (tagopen> 0)
						{
							ret.Add(lineToChange.Substring(0, tagopen));	//if there is a normal text at the beginning then it is added as a whole
						}
						else
						{
							if (tagopen < 0)
							{
								break;
							}
						}
						char tagType = lineToChange[tagopen + 1];
						if (tagType != 'c')
						{
							// A non-color tag must be exactly one letter in brackets. Color tags
							// skip this check, and GenerateRunFromString handles them.
							if (!(lineToChange.Length > tagopen + 2 && lineToChange[tagopen + 2] == ']'))
							{
								HandleBroken();
								break;  //this doesnot begin with a tag
							}
						}

						// tagclose points at the ']' of the first closing tag with the same
						// letter, and the piece runs from the '[' through that ']'. A span that is
						// negative or runs past the end is treated as broken.
						int tagclose = lineToChange.IndexOf("[/" + tagType + "]") + 3;
						int tagcontentlength = tagclose - tagopen + 1;
						if (tagcontentlength < 0 || tagopen + tagcontentlength > lineToChange.Length)
						{
							HandleBroken();
							break;
						}
						ret.Add(lineToChange.Substring(tagopen, tagcontentlength));
						lineToChange = lineToChange.Substring(tagclose + 1); 
						//from the rest of the string the tags are removed as they arrive
					}

					if (!broken)
					{
						ret.Add(lineToChange); //the remaining plain text is added as typical string
					}
				}

				return ret.ToArray();
			}
			catch
			{
				// Any exception also falls back to the unsplit line.
				ret.Clear();
				ret.Add(fullLine);
				return ret.ToArray();
			}
		}

		/// <summary>
		/// Six digits give an opaque color, and eight are read as alpha, red, green and blue in
		/// that order. Any other length gives gray, and non-hex digits throw to the caller's catch.
		/// </summary>
		private static Color GetColor(string hexa)
		{
			if (hexa.Length == 6)
			{
				byte red = byte.Parse(hexa.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
				byte green = byte.Parse(hexa.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
				byte blue = byte.Parse(hexa.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
				return Color.FromRgb(red, green, blue);
			}
			else
			{
				if (hexa.Length == 8)
				{
					byte alpha = byte.Parse(hexa.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
					byte red = byte.Parse(hexa.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
					byte green = byte.Parse(hexa.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
					byte blue = byte.Parse(hexa.Substring(6, 2), System.Globalization.NumberStyles.HexNumber);
					return Color.FromArgb(alpha, red, green, blue);
				}
				else
				{
					return Colors.Gray;
				}
			}
		}
		
		/// <summary>
		/// Wraps the span from the first '{' through the last '}'. Example: "Copy {0} of {1}"
		/// becomes "Copy [b]{0} of {1}[/b]". A line with no '{' throws inside and is returned
		/// unchanged.
		/// </summary>
		public static String SurroundOnlyParameterWith(string line, string surroundingBegin, string surroundingEnd)
        {
			try
			{
				return line.Substring(0, line.IndexOf('{')) + surroundingBegin
					+ line.Substring(line.IndexOf('{'), line.LastIndexOf('}') - line.IndexOf('{') + 1) + surroundingEnd
					+ line.Substring(line.LastIndexOf('}') + 1);
			}
			catch(Exception)
			{
				return line;
			}
		}

		public static string SurroundIndexedParameterWithZenlavoBlue(this string line, int index, bool extendWithOneWord = false)
        {
			// Relies on a brush resource keyed "ZenlavoBlue" in application resources.
			return SurroundIndexedParameterWith(line, index, "[c=ZenlavoBlue]", "[/c]", extendWithOneWord);
		}

		public static String SurroundIndexedParameterWith(string line, int index, string surroundingBegin, string surroundingEnd, bool extendWithOneWord = false)
		{
			try
			{
				// A missing placeholder gives -1 for both indexes, which makes Substring throw, so
				// the line is returned unchanged.
				int startIndex = line.IndexOf("{" + index);
				int lastIndex = line.LastIndexOf("{" + index);
				string retStr = "";
				if (startIndex == lastIndex)    //the index is used only once in the line, other indexes may appear multiple times
				{
					if (extendWithOneWord)
					{
						//this variant could make the highlighted text after the resource placeholder not surrounded by tags, 
						//if the string in the resource files ends with the "{index}" resource placeholder or if the space is missing
						try
						{
							retStr = line.Substring(0, startIndex);
							retStr += surroundingBegin;
							// The word after the placeholder is included up to the next blank,
							// searching from four characters past the '{'. Example: "{0} files
							// left" becomes "[b]{0} files[/b] left". With no blank after that
							// point, the tags run to the end of the line.
							int spaceindex = line.Substring(startIndex + 4).IndexOf(' ');
							int endindex = 0;
							if (spaceindex > 0)
							{
								endindex = spaceindex + startIndex + 4;
							}
							else
							{
								endindex = line.Length;
							}
							retStr += line.Substring(startIndex, endindex - startIndex);
							retStr += surroundingEnd;
							retStr += line.Substring(endindex);
						}
						catch
                        {
							// If the extended cut throws, the plain three-character form is tried
							// instead.
							return SurroundIndexedParameterWith(line, index, surroundingBegin, surroundingEnd, false);
						}
					}
                    else
                    {
						retStr = line.Substring(0, startIndex);
						retStr += surroundingBegin;
						// Exactly three characters are wrapped, which covers a placeholder such as
						// "{0}" with a single-digit index.
						retStr += line.Substring(startIndex, 3);
						retStr += surroundingEnd;
						retStr += line.Substring(startIndex + 3);

					}
					return retStr;
				}
				// With repeated occurrences, the tags span from the first occurrence to the '}'
				// that closes the last one, enclosing any text between them.
				int firstclosingrelative = line.Substring(lastIndex).IndexOf('}');
				int firstclosing = firstclosingrelative + lastIndex;
				retStr = line.Substring(0, startIndex);
				retStr += surroundingBegin;
				retStr += line.Substring(startIndex, firstclosing- startIndex + 1);
				retStr += surroundingEnd;
				retStr += line.Substring(firstclosing + 1);
				return retStr;
			}
			catch (Exception)
			{
				return line;
			}
		}


		public static string SurroundOnlyParameterWithZenlavoBlue(this string line)
        {
			return SurroundOnlyParameterWith(line, "[c=ZenlavoBlue]", "[/c]");
		}

		public static string SurroundOnlyParameterWithBold(this string line)
		{
			return SurroundOnlyParameterWith(line,"[b]", "[/b]");
		}

		public static string SurroundIndexedParameterWithBold(string line, int index, bool extendWithOneWord=false)
		{
			return SurroundIndexedParameterWith(line, index, "[b]", "[/b]", extendWithOneWord);
		}

		/// <summary>
		/// These two wrap the whole string, regardless of any placeholders in it.
		/// </summary>
		public static String SurroundWithBold(string line)
        {
			return "[b]" + line + "[/b]";
		}

		public static String SurroundWithBlue(this string line)
		{
			return "[c=ZenlavoBlue]" + line + "[/c]";
		}
	}
}
