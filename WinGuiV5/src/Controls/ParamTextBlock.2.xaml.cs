/*
 * Renders a small markup language as formatted text in a WPF TextBlock. Setting UnformattedText
 * runs a callback that asks ParamTextBlockHelpers.CreatePreRunsFromFullLine to cut the line into
 * plain pieces and whole tagged pieces. Each piece then becomes a Run through
 * GenerateRunFromString and is appended to mainTextBlock. The joined visible text is stored in
 * PlainText, whose setter also copies it, minus one trailing comma, into the control's ToolTip.
 * The other static helpers build this markup from format strings by wrapping their {n}
 * placeholders in bold or colour tags, and they return the input unchanged when the expected
 * braces are missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Documents;
using System.Globalization;
using System.Windows.Media;

namespace WinGuiV5.Controls
{
    /*
    
         fajta tagek:
         [c=#000000][/c] - szinezes
         [i=][/i] - italilc
         [s=][/s] - semibold
         [b=][/b] - bold
                  
         */
    public partial class ParamTextBlock : UserControl
    {
        /// <summary>
        /// The default is the empty string, and every change runs changedCallback, which rebuilds
        /// all inlines from scratch.
        /// </summary>
        public static readonly DependencyProperty UnformattedTextProperty =
            DependencyProperty.Register("UnformattedText", typeof(string), typeof(ParamTextBlock), new PropertyMetadata("", new PropertyChangedCallback(changedCallback)));

        /// <summary>
        /// Only the first matching ending is removed, so "a,," becomes "a," and "x, " becomes "x".
        /// </summary>
        private List<string> removeableEndings = new List<string> { ", ", "," };

        /// <summary>
        /// Holds the visible text exactly as rendered, including any trailing comma that the
        /// tooltip leaves out.
        /// </summary>
        private string plainText;
        public string PlainText { get { return plainText; }

            // Protected setter; in this file it is written only by changedCallback after each
            // rebuild.
            protected set {
                plainText = value;

                string endingFree = value;
         
                foreach (var ending in removeableEndings)
                {
                    if (endingFree.EndsWith(ending))
                    {
                        // Remove(startIndex) drops everything from there to the end, e.g. "Width,
                        // " (length 7) minus 2 gives "Width".
                        endingFree = endingFree.Remove(endingFree.Length - ending.Length);
                        break;
                    }
                }

                // The tooltip gets the untrimmed text, so it still shows everything when
                // TextTrimming shortens the visible line.
                ToolTip = endingFree;
            }
        }
        public string UnformattedText
        {
            get { return (string)GetValue(UnformattedTextProperty); }
            set { SetValue(UnformattedTextProperty, value); }
        }

        public ParamTextBlock()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Does nothing unless the owner is a ParamTextBlock, and reads the new value back through
        /// UnformattedText rather than from e.
        /// </summary>
        private static void changedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ParamTextBlock ptb = d as ParamTextBlock;

            if (ptb == null)
                return;

            string[] tempRuns = ParamTextBlockHelpers.CreatePreRunsFromFullLine(ptb.UnformattedText);
            TextBlock IJ = ptb.mainTextBlock;
            // Each change replaces the whole content, and without this clear the old runs would
            // stay in front of the new ones.
            IJ.Inlines.Clear();

            string plain = "";
            // Pieces are handled in source order, so plain and formatted text appear as they stood
            // in the markup; a null UnformattedText arrives as a single empty piece.
            foreach (string s in tempRuns)
            {
                Run runOne = ParamTextBlockHelpers.GenerateRunFromString(s);
                // Run.Text already has its tags stripped, so plain holds only visible characters;
                // a piece that failed to parse contributes its raw markup.
                plain += runOne.Text;
                IJ.Inlines.Add(runOne);
            }

            ptb.PlainText = plain;
        }

        /// <summary>
        /// Only forwards its value to mainTextBlock.TextTrimming; the default None means no
        /// trimming.
        /// </summary>
        public static readonly DependencyProperty TextTrimmingProperty =
           DependencyProperty.Register("TextTrimming", typeof(TextTrimming), typeof(ParamTextBlock), new PropertyMetadata(TextTrimming.None, new PropertyChangedCallback(trimmingChanged)));

        public TextTrimming TextTrimming 
        {
            get { return (TextTrimming)GetValue(TextTrimmingProperty); }
            set { SetValue(TextTrimmingProperty, value); }
        }

        private static void trimmingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ParamTextBlock ptb = d as ParamTextBlock;

            if (ptb == null)
                return;

            ptb.mainTextBlock.TextTrimming = ptb.TextTrimming;
        }
    }

    /// <summary>
    /// Stateless string helpers. The two parsing methods serve ParamTextBlock, and the Surround*
    /// methods produce the markup they parse.
    /// </summary>
    class ParamTextBlockHelpers
    {
        /// <summary>
        /// Peels tags from the outside in. Each pass reads the letter after '[', applies its
        /// formatting, then cuts the opening tag (3 characters, or up to ']' for colours) and a
        /// 4-character closing tag. For example, "[b][i]x[/i][/b]" (length 15) becomes "[i]x[/i]"
        /// (start 3, length 8), then "x", which gives a bold italic Run. An unknown letter adds no
        /// formatting, but its tags are still stripped.
        /// </summary>
        public static Run GenerateRunFromString(string line)
        {
            Run runWithCorrectFormat = new Run();

            string originalLine = line;

            try
            {
                while (line.StartsWith("["))
                {
                    char letter = line[1];
                    int charsToRemoveFront = 3;
                    int plusForEnding = 4;

                    switch (letter )
                    {
                        case 'b': runWithCorrectFormat.FontWeight = FontWeights.Bold; break;        //[b]fasza[/b]
                        case 's': runWithCorrectFormat.FontWeight = FontWeights.SemiBold; break;    //[s]fasza[/s]
                        case 'i': runWithCorrectFormat.FontStyle = FontStyles.Italic; break;        //[i]fasza[/i]

                        case 'c':                                                                   //[c=#123456]fasza[/c]
                        
                            // line[3] is the character after "[c="; a '#' selects a hex colour,
                            // and anything else is read as an application resource key.
                            if (line[3] == '#') //[c=#123456]fasza[/c]
                            {
                                // A ']' at index 10 means six hex digits after "[c=#" (opaque
                                // RGB), and at index 12 eight digits (ARGB); any other position
                                // strips the tag but keeps the default foreground.
                                int closingColor = line.IndexOf(']');
                                charsToRemoveFront = closingColor + 1;

                                //[c=#123456]
                                if (closingColor == 10)
                                { //RGB választék
                                    runWithCorrectFormat.Foreground = new SolidColorBrush(getColor(line.Substring(4, 6)));
                                }
                                //[c=#FF003422]
                                else if (closingColor == 12)
                                {//ARGB
                                    runWithCorrectFormat.Foreground = new SolidColorBrush(getColor(line.Substring(4, 8)));
                                }
                            }
                            else //[c=TextControl]fasza[/c]
                            {
                                int closingColor = line.IndexOf(']');
                                charsToRemoveFront = closingColor + 1;
                                // The key is everything between '=' and ']', so "[c=ZenlavoBlue]"
                                // looks up "ZenlavoBlue"; a resource that is not a SolidColorBrush
                                // gives null through the as cast.
                                string brush = line.Substring(3, closingColor - 3);
                                runWithCorrectFormat.Foreground = Application.Current.Resources[brush] as SolidColorBrush;
                            }
                            break;
                    }


                    // Assumes the piece ends with a 4-character closing tag such as "[/b]"; a
                    // piece too short for this makes Substring throw, which the catch below
                    // handles.
                    line = line.Substring(charsToRemoveFront, line.Length - plusForEnding - charsToRemoveFront);
                }
            }
            catch
            {
                // On any failure, such as a too-short piece or invalid hex digits, the original
                // markup is shown unstyled, so the text is not lost.
                return new Run { Text = originalLine };
            }

            runWithCorrectFormat.Text = line;

            return runWithCorrectFormat;
        }

        /// <summary>
        /// Splits a line into plain pieces and tagged pieces, each tagged piece running from '[' to
        /// the ']' of its closing tag. For "ab[b]cd[/b]ef": '[' is at 2 and "/b" at 8, so ending is
        /// 10 and the length is 9, giving "ab", "[b]cd[/b]", then "ef". Only the outer letter is
        /// searched, so "[b][i]x[/i][/b]" stays one piece for GenerateRunFromString to unwrap.
        /// </summary>
        public static string[] CreatePreRunsFromFullLine(string fullLine)
        {
            List<string> toReturnAtin = new List<string>();

            try
            {

                if (fullLine == null)
                {
                    // A null line yields one empty piece, so the caller still clears the inlines
                    // and sets an empty PlainText.
                    return new string[] { "" };
                }

                string temporalLine = fullLine;

                // A line without '[' is returned whole as its only piece.
                if (temporalLine.IndexOf('[') < 0)
                {
                    toReturnAtin.Add(temporalLine);
                }
                else
                {
                    bool errorHappened = false;

                    while (temporalLine.Contains("["))
                    {
                        int begining = temporalLine.IndexOf('[');

                        if (begining > 0)
                        {
                            toReturnAtin.Add(temporalLine.Substring(0, begining));
                        }
                        else if (begining == -1)
                        {
                            break;
                        }

                        char letter = temporalLine[begining + 1];
                        // Adding 2 to the index of "/x" points at the ']' of "[/x]"; with no
                        // closing tag, IndexOf gives -1 and ending becomes 1.
                        int ending = temporalLine.IndexOf("/" + letter) + 2;

                        int difference = ending - begining + 1;
                        // A negative or overlong length means the tags do not pair up, so the
                        // whole input is returned as one piece and the loop stops.
                        if (difference < 0 || begining + difference > temporalLine.Length)
                        {
                            toReturnAtin.Clear();
                            errorHappened = true;

                            toReturnAtin.Add(fullLine);
                            break;
                        }

                        toReturnAtin.Add(temporalLine.Substring(begining, difference));
                        // Continues after the closing ']'. The remainder, even when empty, is
                        // added as the last piece, so "[b]x[/b]" yields "[b]x[/b]" and "".
                        temporalLine = temporalLine.Substring(ending + 1);
                    }


                    // Skipped on error because the list then holds only fullLine.
                    if (!errorHappened)
                        toReturnAtin.Add(temporalLine);
                }

                return toReturnAtin.ToArray();
            }
            catch {
                // Any exception, e.g. an index past the end when '[' is the last character, also
                // returns the untouched line as one piece.
                toReturnAtin.Clear();
                toReturnAtin.Add(fullLine);
                return toReturnAtin.ToArray();
            }
        }

        /// <summary>
        /// Six hex digits give an opaque RGB colour, and eight give ARGB with alpha first, e.g.
        /// "80112233" gives A=0x80, R=0x11, G=0x22, B=0x33; other lengths give Gray. Non-hex digits
        /// make byte.Parse throw to the caller.
        /// </summary>
        static Color getColor(string hexa)
        {
            if (hexa.Length == 6 )
            {
                byte R = byte.Parse(hexa.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
                byte G = byte.Parse(hexa.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
                byte B = byte.Parse(hexa.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);

                return Color.FromRgb(R, G, B);
            }
            else if (hexa.Length == 8)
            {
                byte A = byte.Parse(hexa.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
                byte R = byte.Parse(hexa.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
                byte G = byte.Parse(hexa.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
                byte B = byte.Parse(hexa.Substring(6, 2), System.Globalization.NumberStyles.HexNumber);

                return Color.FromArgb(A, R, G, B);
            }
            else
            {
                return Colors.Gray;
            }
        }

        /// <summary>
        /// Wraps the span from the first '{' to the last '}' inclusive, so all placeholders and the
        /// text between them share one tag: "Set {0} to {1} now" becomes "Set [b]{0} to {1}[/b]
        /// now". Without a '{' or '}', Substring throws and the line comes back unchanged.
        /// </summary>
        public static string SurroundOnlyParameterWith(string line, string surroundingBegin, string surroundingEnd)
        {
            try
            {
                return line.Substring(0, line.IndexOf('{')) + surroundingBegin + line.Substring(line.IndexOf('{'), (line.LastIndexOf('}') - line.IndexOf('{')) + 1) + surroundingEnd + line.Substring(line.LastIndexOf('}') + 1);
            }
            catch (Exception)
            {
                return line;
            }

        }

        /// <summary>
        /// "[c=ZenlavoBlue]" is resolved by GenerateRunFromString as an application resource key,
        /// not as a hex colour.
        /// </summary>
        public static string SurroundIndexedParameterWithZenlavoBlue(string line, int index, bool extendWithOneWord = false)
        {
            return SurroundIndexedParameterWith(line, index, "[c=ZenlavoBlue]", "[/c]", extendWithOneWord);
        }
        /// <summary>
        /// Finds "{" + index. For one occurrence it wraps "{n}", so "Delete {1} files" becomes
        /// "Delete [b]{1}[/b] files", or, with extendWithOneWord, the placeholder plus the text up
        /// to the next space. For several occurrences it wraps from the first through the '}' of
        /// the last. If nothing is found, begin is -1, Substring throws and the line is returned
        /// unchanged.
        /// </summary>
        public static string SurroundIndexedParameterWith(string line, int index, string surroundingBegin, string surroundingEnd, bool extendWithOneWord = false)
        {
            try
            {


                int begin = line.IndexOf("{" + index);
                int end = line.LastIndexOf("{" + index);

                string resultLine = "";

                // Equal first and last positions mean exactly one occurrence, or none, which
                // throws below.
                if (begin == end)
                {
                    if (!extendWithOneWord)
                    {
                        resultLine = line.Substring(0, begin);
                        resultLine += surroundingBegin;
                        // The fixed length of 3 covers a single-digit placeholder such as "{0}".
                        resultLine += line.Substring(begin, 3);
                        resultLine += surroundingEnd;
                        resultLine += line.Substring(begin + 3);
                    }
                    else // itt csak kiterjesztem a szót...
                    {
                        try
                        {
                            resultLine = line.Substring(0, begin);
                            resultLine += surroundingBegin;

                            //az első pozíció utána van a begin + paraméter naming eddig tartozik.
                            int goesForward = line.Substring(begin + 4).IndexOf(' ');
                            int goForward = 0;

                            if (goesForward > 0)
                                goForward = goesForward + (begin + 4);
                            else
                                goForward = line.Length;

                            resultLine += line.Substring(begin, goForward - begin);
                            resultLine += surroundingEnd;
                            resultLine += line.Substring(goForward);
                        }
                        catch
                        {
                            // On any failure, the plain three-character wrap is tried instead.
                            return SurroundIndexedParameterWith(line, index, surroundingBegin, surroundingEnd, false);
                        }
                    }
                    return resultLine;
                }
                // ha nem egyeznek az eleje és a vége akkor magad a dolgod results when the index is reapeted, mind bold for now.
                else
                {
                    // end2 is the first '}' at or after the last occurrence, so "{0} and {0}"
                    // becomes "[b]{0} and {0}[/b]" with the text between them inside the tag.
                    int end2 = line.Substring(end).IndexOf('}') + end;

                    resultLine = line.Substring(0, begin);
                    resultLine += surroundingBegin;
                    resultLine += line.Substring(begin, (end2 - begin + 1));
                    resultLine += surroundingEnd;
                    resultLine += line.Substring(end2 + 1);
                    return resultLine;

                }

            }
            catch (Exception)
            {
                return line;
            }

        }

        public static string SurroundOnlyParameterWithZenlavoBlue(string line)
        {
            return SurroundOnlyParameterWith(line, "[c=ZenlavoBlue]", "[/c]");
        }

        public static string SurroundOnlyParameterWithBold(string line)
        {
            return SurroundOnlyParameterWith(line, "[b]", "[/b]");
        }

        public static string SurroundIndexedParameterWithBold(string line, int index, bool extendWithOneWord = false)
        {
            return SurroundIndexedParameterWith(line, index, "[b]", "[/b]", extendWithOneWord);
        }

        /// <summary>
        /// Wraps the whole line, so the entire run renders bold.
        /// </summary>
        public static string SurroundWithBold(string line)
        {
            return "[b]" + line + "[/b]";
        }
    }
}
