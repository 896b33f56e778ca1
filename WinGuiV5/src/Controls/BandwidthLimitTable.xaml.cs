/*
 * Draws a clickable weekly grid of 7 columns by 24 rows on a canvas and keeps each cell's on/off
 * state in the int array T, which GetSettings hands out and LoadIntervals fills. Every edit path
 * writes 0 or 1 into T, then rebuilds all canvas children through PaintAsync and raises
 * SaveRequest. The edit paths are a cell click, a cell drag, a column or row label click, and a
 * label drag. When T matches one particular pattern after a paint, the control turns into a
 * falling-block game run by the nested rageHandler, which reuses T as its board, driven by a
 * DispatcherTimer and main-window key presses. While that game object exists, every mouse editing
 * handler returns early, and Loaded and Unloaded resume and stop it.
 */
#pragma warning disable 1998

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

using WinGuiV5.ViewModel;

using WinGuiV5.Utilities;
using System.Windows.Threading;
using System.IO;

namespace WinGuiV5.Controls
{
    /// <summary>
    /// Interaction logic for BandwidthLimitTable.xaml
    /// </summary>
    public partial class BandwidthLimitTable : UserControl
    {
        /// <summary>
        /// Number of grid columns; each header label at the top names one column.
        /// </summary>
        private const int Twid = 7;
        /// <summary>
        /// Number of side labels; T has one row fewer, so the last label only closes the bottom
        /// edge of the grid.
        /// </summary>
        private const int Thei = 25;

        /// <summary>
        /// Grid state indexed [column, row], 7 by 24. In edit mode 1 marks a set cell and 0 an
        /// unset one. In game mode 1 means empty and 0 means occupied.
        /// </summary>
        private int[,] T = new int[Twid,Thei-1];

        /// <summary>
        /// Cell size in pixels, 28 by 13 for editing; both become 18 once the game starts, and the
        /// next paint uses the new size.
        /// </summary>
        private int cellWidth = 28;
        private int cellHeight = 13;
        /// <summary>
        /// Gap between cells, replaced in init by DPI percent / 100, so at 150% the gap is 1.5
        /// pixels.
        /// </summary>
        private double borderWidth = 1;

        /// <summary>
        /// Left offset that leaves room for the side labels, and top offset that leaves room for
        /// the header labels.
        /// </summary>
        private int leftPad = 55;
        private int topPad = 20;

        /// <summary>
        /// Tag of the background rectangle, which lets hit-test handlers ignore clicks that land in
        /// the gaps between cells.
        /// </summary>
        private const string bgnd = "BGND";

        private string[] headers = DateTimeFormatter.GetWeekdays();
        /// <summary>
        /// One label per row boundary, 25 in all: index j and j+1 form the tooltip of row j.
        /// </summary>
        private string[] texts = new string[Thei];

        #region my interface

        /// <summary>
        /// Raised after every user edit of T from a click or drag; LoadIntervals and the game do
        /// not raise it.
        /// </summary>
        public event Action SaveRequest;

        #endregion


        #region my impls

        /// <summary>
        /// Value written to cells while dragging over them after a cell click; -1 means no cell
        /// drag is in progress.
        /// </summary>
        private int changeDirection = -1;
        /// <summary>
        /// Value written to whole rows or columns while dragging across labels after a label click;
        /// -1 means no label drag is in progress.
        /// </summary>
        private int headerPaintChangeDirection = -1;

        /// <summary>
        /// True while PaintAsync is rebuilding the canvas children, so canvas_MouseLeave can ignore
        /// that moment.
        /// </summary>
        private bool painting = false;


        /// <summary>
        /// Set as soon as the game pattern is first seen, before the 500 ms await, so overlapping
        /// paints cannot create a second rageHandler.
        /// </summary>
        private bool isRageMoode = false;
        private rageHandler rage;

        /// <summary>
        /// Row count the game uses, 24, the same as T's second dimension.
        /// </summary>
        private int thme = Thei - 1;

        public BandwidthLimitTable()
        {
            InitializeComponent();
            init();
            this.Loaded += BandwidthLimitTable_Loaded;
            this.Unloaded += BandwidthLimitTable_Unloaded;
        }

        /// <summary>
        /// Stops the game timer and key hook while the control is off screen; the game state itself
        /// is kept for resume.
        /// </summary>
        private void BandwidthLimitTable_Unloaded(object sender, RoutedEventArgs e)
        {
            rage?.clear();
        }

        /// <summary>
        /// Restarts a game left over from a previous load and redraws the grid.
        /// </summary>
        private void BandwidthLimitTable_Loaded(object sender, RoutedEventArgs e)
        {
            rage?.resume();
            PaintAsync().FireAndForgetQuietAsync();
        }

        private void init()
        {
            // Builds the hour labels for rows 0 to 23 from a fixed date, so only the hour part
            // matters; the 25th label is empty.
            for (int i = 0; i < Thei;i++)
            {
                if ( i!= Thei-1 )
                texts[i] = DateTimeFormatter.ToHourMinute(new DateTime(2004, 1, 1, i, 0, 0));
                else
                    texts[i] = "";
            }

            // Starts every cell at 0, unset.
            for ( int i = 0; i < Twid; i++)
            {
                for (int j = 0; j < Thei-1; j++)
                {
                    T[i, j] = 0;
                }
            }

            borderWidth = ContextEnvironment.GetDpiPercent() / 100.0;
        }

        /// <summary>
        /// Rebuilds the whole canvas from T on each call rather than updating single cells.
        /// Children are added in a fixed order: background, headers, game preview, side labels,
        /// cells. Later children draw on top, so the cells cover the background and it only shows
        /// in the gaps.
        /// </summary>
        async Task PaintAsync()
        {
            painting = true;
            // Detaches click handlers from the old labels before they are dropped, so the
            // discarded TextBlocks keep no subscriptions.
            foreach (var item in canvas.Children)
            {
                var tb = item as TextBlock;
                if (tb != null)
                {
                    if ((tb.Tag as string)?.StartsWith("s") ?? false)
                        tb.PreviewMouseLeftButtonDown -= Tb_SidePreviewMouseLeftButtonDown;
                    else if ((tb.Tag as string)?.StartsWith("t") ?? false)
                        tb.PreviewMouseLeftButtonDown -= Tb_TopPreviewMouseLeftButtonDown;
                }
            }
            canvas.Children.Clear();

            List<UIElement> elems = new List<UIElement>();
            // Background sized to the grid plus one border on every side. At 100% DPI that is
            // 28*7+7+1 = 204 wide and 13*24+24+1 = 337 high. Because cells are spaced by
            // borderWidth, this brush shows through as grid lines.
            elems.Add(new Rectangle() { Fill=Application.Current.Resources["ZenlavoEvenLighterGray"] as Brush,
                                                        Height = cellHeight * (Thei-1)+borderWidth* (Thei-1)+borderWidth,
                                                        Width = cellWidth * Twid + borderWidth * Twid + borderWidth,
                                                        Margin = new Thickness(leftPad - borderWidth,topPad - borderWidth,0,0),
                                                        Tag = bgnd});

            for (int i = 0; i < headers.Length;i++)
            {
                // Header i sits over column i; the Tag "t"+i is parsed back to a column index in
                // pressTop.
                var tb = new TextBlock() {  Text = headers[i],
                    Margin = new Thickness(leftPad + i * borderWidth + i * cellWidth + 2, 0, 0, 0),
                    Foreground = Application.Current.Resources["ZenlavoGray"] as Brush,
                    FontSize =11,
                    Tag = "t"+i.ToString(),
                    Cursor=Cursors.Hand};
                tb.PreviewMouseLeftButtonDown += Tb_TopPreviewMouseLeftButtonDown;
                elems.Add(tb);
            }

            // In game mode, draws the four cells of the next piece to the right of the grid. Each
            // preview cell is placed from its offset multiplied by cellWidth on both axes, with
            // the score labels below.
            if (isRageMoode && rage != null)
            {

                for (int i = 0; i < 4; ++i)
                {
                    int xx, yy;
                    rage.getofs(i, out xx, out yy);
                    elems.Add(new Rectangle()
                    {
                        Margin = new Thickness(leftPad + Twid * borderWidth + Twid * cellWidth + 40 + xx * cellWidth,
                        topPad + Thei * borderWidth + 0 * cellHeight + yy * cellWidth, 0, 0),
                        Tag = xx.ToString() + "," + yy.ToString(),
                        Width = cellWidth,
                        Height = cellHeight,
                        Fill = Application.Current.Resources["ZenlavoDarkerLighterLightBlue"] as Brush
                    });
                }
                elems.Add(new TextBlock()
                {
                    Margin = new Thickness(leftPad + Twid * borderWidth + Twid * cellWidth + 20, topPad + Thei * borderWidth + 0 * cellHeight + 120, 0, 0),
                    Text = "Top score: " + rage.gettopscore().ToString()
                });
                elems.Add(new TextBlock()
                {
                    Margin = new Thickness(leftPad + Twid * borderWidth + Twid * cellWidth + 20, topPad + Thei * borderWidth + 0 * cellHeight + 135, 0, 0),
                    Text = "    Current: " + rage.getscore().ToString()
                });
            }

            // Side label i is shifted up 7 pixels so its text centres on the top edge of row i.
            // Its Tag "s"+i is parsed back in pressSide.
            for (int i = 0; i < texts.Length;++i)
            {
                var tb = new TextBlock() {Text = texts[i], TextAlignment = TextAlignment.Right,
                    HorizontalAlignment = HorizontalAlignment.Left,
                    MinWidth = 40,
                    Margin = new Thickness(0, topPad + i * borderWidth + i * cellHeight - 7, 0, 0),
                    Foreground = (Application.Current.Resources["ZenlavoGray"] as Brush),
                    FontSize = 11,
                    Tag = "s" + i.ToString(),
                    Cursor = Cursors.Hand};
                tb.PreviewMouseLeftButtonDown += Tb_SidePreviewMouseLeftButtonDown;
                elems.Add(tb);
            }

            // Cell (i, j) is placed at leftPad + i*(borderWidth+cellWidth) and topPad +
            // j*(borderWidth+cellHeight); at 100% DPI column 2 starts at x = 55 + 2 + 56 = 113.
            // The Tag "i,j" is read back by getCoords, and a value above 0 picks the first brush.
            for (int i=0;i< Twid;++i)
            {
                for (int j=0;j< Thei-1;++j)
                {
                    elems.Add(new Rectangle()
                    {
                        Margin = new Thickness(leftPad + i * borderWidth + i * cellWidth, topPad + j * borderWidth + j * cellHeight, 0, 0),
                        Tag = i.ToString() + "," + j.ToString(),
                        ToolTip = $"{texts[j]} - {texts[j+1]}",
                        Width = cellWidth,
                        Height = cellHeight,
                        Fill = T[i,j]>0? Application.Current.Resources["ZenlavoLightBlue"] as Brush : Application.Current.Resources["ZenlavoDarkerLighterLightBlue"] as Brush
                    });
                }
            }

            foreach (var elem in elems)
            {
                canvas.Children.Add(elem);
            }

            painting = false;

            // The game check runs after the children are in place, so the final pattern is drawn
            // before the 500 ms pause and the switch to 18-pixel cells.
            if (isRageMode() && !isRageMoode)
            {
                isRageMoode = true;
                await Task.Delay(500);
                cellHeight = 18;
                cellWidth = 18;
                rage = new rageHandler(this);
            }
        }

        private void Tb_TopPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if ( rage != null )
            {
                return;
            }
            pressTop(sender as TextBlock);
        }

        /// <summary>
        /// Sets or clears a whole column. When the call comes from a click, the column is filled
        /// with 1 if any cell in it is 0, and cleared with 0 if all are 1. That choice is stored in
        /// headerPaintChangeDirection, so a drag across other headers repeats it instead of
        /// toggling each one.
        /// </summary>
        private void pressTop(TextBlock tb, bool fromMoveEvent = false)
        {
            // Cancels any cell drag so column and cell painting never run together.
            this.changeDirection = -1;

            var meg = tb.Tag as string;
            if (meg != null)
            {
                // Drops the leading "t" and parses the rest as the column index.
                meg = meg.Substring(1);
                int r = int.Parse(meg);

                int trip = 0;
                for (int i = 0; i < (Thei-1); ++i)
                {
                    if (T[r, i] == 0)
                    {
                        trip = 1;
                        break;
                    }
                }
                if (!fromMoveEvent)
                    headerPaintChangeDirection = trip;

                for (int i = 0; i < (Thei-1); ++i)
                {
                    T[r, i] = headerPaintChangeDirection;
                }
            }
            PaintAsync().FireAndForgetQuietAsync();
            SaveRequest?.Invoke();
        }

        private void Tb_SidePreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

            if (rage != null)
            {
                return;
            }
            pressSide(sender as TextBlock);

        }

        /// <summary>
        /// Same as pressTop for a row: row r is filled if any of its 7 cells is 0, otherwise
        /// cleared, and drags reuse the stored choice.
        /// </summary>
        private void pressSide(TextBlock tb, bool fromMoveEvent = false)
        {
            this.changeDirection = -1;

            var meg = tb.Tag as string;
            if (meg != null)
            {
                meg = meg.Substring(1);
                int r = int.Parse(meg);
                // The 25th, empty label has no row behind it, so a click there changes nothing,
                // repaints nothing and raises no SaveRequest.
                if (r >= Thei - 1)
                {
                    return;
                }

                int trip = 0;
                for (int i = 0; i < Twid; ++i)
                {
                    if (T[i, r] == 0)
                    {
                        trip = 1;
                        break;
                    }
                }
                if (!fromMoveEvent)
                    headerPaintChangeDirection = trip;

                for (int i = 0; i < Twid; ++i)
                {
                    T[i, r] = headerPaintChangeDirection;
                }
            }
            PaintAsync().FireAndForgetQuietAsync();
            SaveRequest?.Invoke();
        }

        /// <summary>
        /// Pads a one-character number with a leading zero: 5 gives "05" and 12 gives "12".
        /// </summary>
        private string zeroUp(int n)
        {
            string meg = n.ToString();
            if (meg.Length < 2)
                return "0" + meg;
            else
                return meg;
        }

        /// <summary>
        /// Handles dragging with the left button held. Over a label, it applies the stored label
        /// choice to that row or column while a label drag is active. Over a cell, it writes
        /// changeDirection into it while a cell drag is active. Each change repaints and raises
        /// SaveRequest.
        /// </summary>
        private void canvas_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton != MouseButtonState.Pressed)
                return;

            if ( rage != null )
            {
                return;
            }

            var pos = Mouse.GetPosition(canvas);
            var node = this.InputHitTest(pos);
            if (node is TextBlock && this.headerPaintChangeDirection > -1)
            {
                TextBlock tb = node as TextBlock;
                string tag = tb.Tag as string;
                // The game score labels carry no Tag, so they are skipped here.
                if (tag == null)
                    return;
                if (tag.StartsWith("s"))
                    pressSide(tb,true);
                if (tag.StartsWith("t"))
                    pressTop(tb,true);
                return;
            }
            if (changeDirection < 0)
                return;
            var rect = node as Rectangle;
            if (rect != null)
            {
                string s = rect.Tag as string;
                if (s == bgnd)
                    return;
                var posin = getCoords(s);
                T[posin.Item1, posin.Item2] = changeDirection;
                PaintAsync().FireAndForgetQuietAsync();
                SaveRequest?.Invoke();
            }
        }

        /// <summary>
        /// A click on a cell toggles it: a cell holding 1 becomes 0 and any other value becomes 1.
        /// The new value becomes changeDirection, so later drag moves paint the same value.
        /// </summary>
        private void canvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if ( rage != null )
            {
                return;
            }
            var pos = Mouse.GetPosition(canvas);
            var node = this.InputHitTest(pos);
            if (node is Rectangle)
            {
                string s = ((Rectangle)node).Tag as string;
                if (s == bgnd)
                    return;
                var posin = getCoords(s);
                changeDirection = T[posin.Item1,posin.Item2] == 1 ? 0 : 1;
                T[posin.Item1, posin.Item2] = changeDirection;
                PaintAsync().FireAndForgetQuietAsync();
                SaveRequest?.Invoke();
            }
        }

        /// <summary>
        /// Parses a cell Tag "i,j" into (i, j); returns null when the tag is not two
        /// comma-separated integers.
        /// </summary>
        private Tuple<int,int> getCoords(string tag)
        {
            Tuple<int, int> tup = null;
            try
            {
                var strs = tag.Split(new char[] {',' });
                int i = int.Parse(strs[0]);
                int j = int.Parse(strs[1]);
                tup = new Tuple<int,int>(i,j);
                return tup;
            }catch
            {
                return tup;
            }
        }

        /// <summary>
        /// Ends drags only when the pointer has really left the matching area. The check is skipped
        /// while the pointer is still over a rectangle or while a repaint is rebuilding the
        /// children. changeDirection resets outside the grid bounds, and headerPaintChangeDirection
        /// resets outside the label strips.
        /// </summary>
        private void canvas_MouseLeave(object sender, MouseEventArgs e)
        {
            var pos = Mouse.GetPosition(canvas);
            var node = this.InputHitTest(pos);
            if (node is Rectangle || painting)
                return;
            if (!inside(pos))
                changeDirection = -1;
            if ( !insideHeader(pos) )
                this.headerPaintChangeDirection = -1;
        }

        #region mouse pos

        /// <summary>
        /// Hit-tests the grid area, background borders included; at 100% DPI that is x between 54
        /// and 258 and y between 19 and 356, both strict.
        /// </summary>
        private bool inside(Point pos)
        {
            if ( pos.X > leftPad - borderWidth && pos.X < leftPad - borderWidth + cellWidth  * Twid + borderWidth *  Twid + borderWidth
                && pos.Y > topPad - borderWidth && pos.Y < topPad - borderWidth + cellHeight * (Thei-1) + borderWidth *  (Thei-1) + borderWidth)
            return true;
            return false;
        }

        /// <summary>
        /// True inside either label strip: the left strip (x below leftPad, height measured with
        /// Thei, so one row taller than the grid) or the top strip (y below topPad, as wide as the
        /// grid).
        /// </summary>
        private bool insideHeader(Point pos)
        {
            if ( pos.X > 0 && pos.X < leftPad &&
                pos.Y > 0 && pos.Y < topPad - borderWidth + cellHeight * Thei + borderWidth * Thei + borderWidth
                || pos.Y > 0 && pos.Y < topPad && pos.X > 0 && pos.X < leftPad - borderWidth + cellWidth * Twid + borderWidth * Twid + borderWidth)
                return true;
            return false;
        }

        #endregion

        #region user settings

        /// <summary>
        /// Returns the live array itself, so the caller sees later edits and also game-mode values.
        /// </summary>
        public int[,] GetSettings()
        {
            return T;
        }

        /// <summary>
        /// Loads the core's hourly intervals into the grid: the counterpart of the conversion in
        /// IntegratedSettingsModel (row = day number shifted back by the week-start offset).
        /// </summary>
        public void LoadIntervals(IEnumerable<Zenlavo.AsyncApi.Messages.BandwidthSettings.Types.LimitedInterval> intervals)
        {
            // With a Sunday-first week every day index shifts by 6 mod 7. For example, DayOfWeek 6
            // maps to (6 + 7 - 6) % 7 = 0, the first column. With offset 0 the index is unchanged
            // for 0 to 6.
            uint offset = DateTimeFormatter.IsSundayFirstWeek() ? 6u : 0u;
            foreach (var interval in intervals)
            {
                T[(interval.DayOfWeek + 7 - offset) % 7, interval.HourOfDay] = interval.IsLimited ? 1 : 0;
            }
            // Only repaints; loading intervals does not raise SaveRequest.
            PaintAsync().FireAndForgetQuietAsync();
        }

        #endregion

        /// <summary>
        /// True only when all four corner cells, (0,0), (0,23), (6,0) and (6,23), are 0 and every
        /// other cell is 1. Any other pattern returns false at the first mismatch.
        /// </summary>
        private bool isRageMode()
        {
            for (int i = 0; i < Twid; ++i)
            {
                for (int j = 0; j < thme; ++j)
                {
                    if (i == 0 && j == 0 || i == 0 && j == thme - 1 || i == 6 && j == 0 || i == 6 && j == thme - 1)
                    {
                        if (T[i, j] == 1)
                            return false;
                    }
                    else if (T[i, j] == 0)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Runs the falling-block game on the owner's T. A cell holding 1 is empty and 0 is
        /// occupied, and out-of-bounds indexes count as walls. The timer moves the current piece
        /// down one row per tick, and key presses move or rotate it. A landed piece stays painted,
        /// full rows are cleared and scored, and the next piece takes over.
        /// </summary>
        private class rageHandler
        {
            private BandwidthLimitTable bt;

            /// <summary>
            /// akti is the falling piece; next is the piece shown in the preview and used after
            /// akti lands.
            /// </summary>
            private elem akti;
            private elem next;

            DispatcherTimer timer;

            /// <summary>
            /// Last operation chosen from a key press.
            /// </summary>
            operation nextOp;

            /// <summary>
            /// ponts is the current score in cleared rows. kamuPonts counts rows toward the next
            /// speed-up and is reset at each level.
            /// </summary>
            private int ponts;

            private int kamuPonts;

            private enum elemType { L = 0, fL, T, K, I, S, fS}
            private enum operation { left = 0, right, rotRig, rotLef, drop, down}

            /// <summary>
            /// Thrown when a new piece's start position is blocked; timer_tick catches it and
            /// restarts the game.
            /// </summary>
            private class meghaltal : Exception { }
            private class pont {
                public int x, y;
                public static pont gen(int xx, int yy)
                {
                    return new pont() { x = xx, y= yy };
                }
            }

            /// <summary>
            /// A piece: a pivot (Px, Py) plus four offsets giving its cells relative to the pivot.
            /// </summary>
            private class elem
            {
                private elemType type;

                private int Px, Py;

                private pont[] offsets;

                internal elemType gettype()
                {
                    return type;
                }

                internal pont getofs(int ind)
                {
                    return offsets[ind];
                }

                /// <summary>
                /// New pieces start with the pivot at (3, 1). The 1000,1000 old position excludes
                /// no cells, so any occupied or out-of-range start cell throws meghaltal.
                /// </summary>
                public elem(int[,] starT, elemType typ)
                {
                    this.type = typ;
                    Px = 3;
                    Py = 1;
                    offsets = generate(type);
                    if (checkInRange(starT, Px, Py, 1000, 1000, this.offsets, this.offsets))
                    {
                        throw new meghaltal();
                    }
                }

                /// <summary>
                /// Re-checks the start position against the current board before a preview piece
                /// becomes the active one.
                /// </summary>
                public void checkHalal(int[,] starT)
                {
                    if (checkInRange(starT, Px, Py, 1000, 1000, this.offsets, this.offsets))
                    {
                        throw new meghaltal();
                    }
                }

                /// <summary>
                /// Writes the piece's four cells: isRemove true writes 1 (empty) and false writes 0
                /// (occupied).
                /// </summary>
                public void paintInto(int[,] T, bool isRemove)
                {
                    for (int i = 0; i < offsets.Length; ++i)
                    {
                        T[Px + offsets[i].x, Py + offsets[i].y] = isRemove ? 1 : 0;
                    }
                }

                /// <summary>
                /// Moves the pivot one row down unless that collides. Returns true when blocked,
                /// meaning the piece has landed, and false when it moved.
                /// </summary>
                public bool down(int[,] T)
                {
                    int tmpx = Px;
                    int tmpy = Py + 1;

                    if (checkInRange(T, tmpx, tmpy, Px, Py, this.offsets, this.offsets))
                    {
                        return true;
                    }

                    this.Px = tmpx;
                    this.Py = tmpy;
                    return false;
                }

                /// <summary>
                /// Returns true on collision. A collision is a new cell that is out of range,
                /// caught as IndexOutOfRangeException, or a new cell holding 0 that is not one of
                /// the piece's own old cells. Skipping the old cells lets a piece that is still
                /// painted into T move without hitting itself.
                /// </summary>
                private bool checkInRange(int[,] T, int nPx, int nPy, int oldPx, int oldPy, pont[] offsetOverride, pont[] oldOffsets)
                {
                    for (int i = 0; i < offsetOverride.Length; ++i)
                    {
                        try
                        {
                            int x = nPx + offsetOverride[i].x;
                            int y = nPy + offsetOverride[i].y;
                            if (T[x, y] == 0)
                            {
                                bool jo = false;
                                for (int j = 0; j < oldOffsets.Length; ++j)
                                {
                                    int xx = oldPx + oldOffsets[j].x;
                                    int yy = oldPy + oldOffsets[j].y;

                                    if (x == xx && y == yy)
                                    {
                                        jo = true;
                                        break;
                                    }
                                }
                                if (jo)
                                    continue;
                                else
                                    return true;
                            }
                        }
                        catch (IndexOutOfRangeException)
                        {
                            return true;
                        }
                    }
                    return false;
                }

                /// <summary>
                /// Works out the new pivot and offsets for op and applies them only when
                /// checkInRange finds no collision. On success it erases the old cells, stores the
                /// new position and paints the new cells, so T always holds the piece.
                /// </summary>
                public bool tryMove(int[,] T, operation op)
                {
                    int tmpx = Px;
                    int tmpy = Py;
                    pont[] tmpofs = this.offsets;
                    switch (op)
                    {
                        case operation.left:
                            tmpx = tmpx - 1;
                            break;
                        case operation.right:
                            tmpx = tmpx + 1;
                            break;
                        case operation.rotRig:
                            // The K shape is a 2 by 2 square, so rotation leaves it unchanged.
                            if (type == elemType.K)
                                break;
                            this.rrig(out tmpofs);
                            break;
                        case operation.rotLef:
                            if (type == elemType.K)
                                break;
                            this.rlef(out tmpofs);
                            break;
                        case operation.down:
                            tmpy++;
                            break;
                        case operation.drop:
                            // Steps down from the current row until the first colliding row, then
                            // backs up one, giving the lowest free row.
                            while(!checkInRange(T, tmpx,tmpy, Px,Py,this.offsets,this.offsets))
                            {
                                tmpy = tmpy + 1;
                            }
                            tmpy = tmpy - 1;
                            break;
                        default:
                            return false;
                    }
                    if (!checkInRange(T, tmpx, tmpy, Px, Py, tmpofs, this.offsets))
                    {
                        this.paintInto(T, true);
                        this.Px = tmpx;
                        this.Py = tmpy;
                        this.offsets = tmpofs;
                        this.paintInto(T, false);

                        return true;
                    }
                    else
                    {

                        return false;
                    }
                }


                /// <summary>
                /// Rotates each offset (x, y) to (-y, x); for example (1, 1) becomes (-1, 1).
                /// </summary>
                private void rrig(out pont[] newOfs)
                {
                    newOfs = new pont[offsets.Length];
                    for (int i = 0; i < offsets.Length; ++i)
                    {
                        newOfs[i] = pont.gen(-1 * offsets[i].y, offsets[i].x);
                    }
                }

                /// <summary>
                /// Rotates the other way, (x, y) to (y, -x); for example (1, 1) becomes (1, -1).
                /// </summary>
                private void rlef(out pont[] newOfs)
                {
                    newOfs = new pont[offsets.Length];
                    for (int i = 0; i < offsets.Length; ++i)
                    {
                        newOfs[i] = pont.gen( offsets[i].y, -1 * offsets[i].x);
                    }
                }

                /// <summary>
                /// Offsets of the seven shapes around the pivot. The y offsets range from -1 to 2,
                /// so at the start pivot (3, 1) a piece uses rows 0 to 3.
                /// </summary>
                private static pont[] generate(elemType type)
                {
                    switch (type)
                    {
                        case elemType.L:
                            return new pont[]{
                                pont.gen(0, -1),pont.gen(0, 0),pont.gen(0,1),pont.gen(1,1)
                            };
                        case elemType.fL:
                            return new pont[]{
                                pont.gen(0, -1),pont.gen(0, 0),pont.gen(0,1),pont.gen(-1,1)
                            };
                        case elemType.T:
                            return new pont[]{
                                pont.gen(0, -1),pont.gen(0, 0),pont.gen(-1,0),pont.gen(1,0)
                            };
                        case elemType.K:
                            return new pont[]{
                                pont.gen(0, 1),pont.gen(0, 0),pont.gen(1,0),pont.gen(1,1)
                            };
                        case elemType.I:
                            return new pont[]{
                                pont.gen(0,-1),pont.gen(0,0),pont.gen(0,1),pont.gen(0,2)
                            };
                        case elemType.S:
                            return new pont[]{
                                pont.gen(-1,0),pont.gen(0,0),pont.gen(0,1),pont.gen(1,1)
                            };
                        case elemType.fS:
                            return new pont[]{
                                pont.gen(1,0),pont.gen(0,0),pont.gen(0,1),pont.gen(-1,1)
                            };
                        default:
                            throw new ArgumentOutOfRangeException(nameof(type), type, null);
                    }
                }
            }

            /// <summary>
            /// Gives the preview offsets of the next piece for PaintAsync's four preview cells.
            /// </summary>
            internal void getofs(int ind, out int i, out int j) {
                pont p = next.getofs(ind);
                i = p.x;
                j = p.y;
            }

            /// <summary>
            /// Timer interval in milliseconds; shortened by speedup on each level, with a floor of
            /// 50.
            /// </summary>
            private int speed = 500;

            double speedup = 0.85;

            private int level = 1;



            /// <summary>
            /// This DispatcherTimer constructor starts the timer right away. The main window's
            /// PreviewKeyDown is hooked for controls, and the whole board is set to 1 (empty)
            /// before the first two pieces are created.
            /// </summary>
            public rageHandler(BandwidthLimitTable btab)
            {
                this.bt = btab;
                this.timer = new DispatcherTimer(TimeSpan.FromMilliseconds(speed),
                    DispatcherPriority.ApplicationIdle,
                    timer_tick,
                    bt.Dispatcher);
                if ( App.Current?.MainWindow != null)
                {
                    App.Current.MainWindow.PreviewKeyDown += Bt_KeyDown;
                }
                this.Tact(new Action<int, int>((x,y)=> { bt.T[x, y] = 1; }));
                akti = new elem(bt.T, (elemType)Dummies.R.Next(0, 7));
                next = new elem(bt.T, (elemType)Dummies.R.Next(0, 7));
            }
            /// <summary>
            /// Calls act once for every cell of the 7 by thme board, column by column.
            /// </summary>
            private void Tact(Action<int, int> act)
            {
                for (int i = 0; i < 7; ++i)
                {
                    for (int j = 0; j < bt.thme; ++j)
                    {
                        act.Invoke(i, j);
                    }
                }
            }

            /// <summary>
            /// Arrow keys and space pick an operation and try it at once. Other keys return, and
            /// e.Handled is never set, so the keys still reach the rest of the window. Repaints
            /// only when the move succeeded.
            /// </summary>
            private void Bt_KeyDown(object sender, KeyEventArgs e)
            {
                switch (e.Key)
                {
                    case Key.Left:
                        nextOp = operation.left;
                        break;
                    case Key.Right:
                        nextOp = operation.right;
                        break;
                    case Key.Up:
                        nextOp = operation.rotLef;
                        break;
                    case Key.Down:
                        nextOp = operation.down;
                        break;
                    case Key.Space:
                        nextOp = operation.drop;
                        break;
                    default:
                        return;
                }
                if (akti.tryMove(bt.T, nextOp))
                {
                    bt.PaintAsync().FireAndForgetQuietAsync();
                }

            }

            /// <summary>
            /// One game step: erase the piece, try to move it down, paint it back. If it landed,
            /// full rows are cleared, the preview piece becomes active and a new preview is
            /// created. A blocked start throws meghaltal, which saves the top score and restarts.
            /// </summary>
            private void timer_tick(object sender, EventArgs e)
            {
                akti.paintInto(bt.T, true);
                bool lerkezett = akti.down(bt.T);
                akti.paintInto(bt.T, false);
                if ( lerkezett )
                {
                    this.checkAndRemoveLines(bt.T);
                }
                if (lerkezett )
                {
                    try
                    {
                        akti = next;
                        akti.checkHalal(bt.T);
                        next = new elem(bt.T, (elemType)Dummies.R.Next(0, 7));
                    }
                    catch ( meghaltal )
                    {
                        if (this.ponts > this.gettopscore())
                            this.settopscore(this.ponts);
                        restart();
                    }
                }
                bt.PaintAsync().FireAndForgetQuietAsync();
            }

            private void restart()
            {
                // Clears the board and resets score, level and speed before creating two new
                // pieces on the empty board.
                this.akti = null;
                this.Tact(new Action<int, int>((x, y) => { bt.T[x, y] = 1; }));
                this.ponts = 0;
                this.kamuPonts = 0;
                this.speed = 500;
                this.level = 1;
                this.timer.Interval = TimeSpan.FromMilliseconds(this.speed);
                akti = new elem(bt.T, (elemType)Dummies.R.Next(0, 7));
                next = new elem(bt.T, (elemType)Dummies.R.Next(0, 7));

            }

            /// <summary>
            /// Scans rows from the bottom. A row with no cell holding 1 is full and is removed.
            /// ++jj makes the loop re-check the same index after the shift. For example, with full
            /// rows 22 and 23, row 23 is removed, the old row 22 moves to 23, is checked again and
            /// is removed too, giving olne = 2.
            /// </summary>
            private void checkAndRemoveLines(int[,] T)
            {

                int olne = 0;

                for (int jj = bt.thme - 1; jj >= 0; jj--)
                {
                    bool pocsek = true;
                    for (int ii = 0; ii < 7; ++ii)
                    {
                        if (T[ii, jj] == 1)
                        {
                            pocsek = false;
                            break;
                        }
                    }
                    if (pocsek)
                    {

                        ++olne;
                        // Every row above moves down by one; row 0 becomes empty.
                        for (int k = jj; k > 0; k--)
                        {
                            for (int kk = 0; kk < 7; ++kk)
                            {
                                T[kk, k] = T[kk, k - 1];
                            }
                        }
                        for (int kk = 0; kk < 7; ++kk)
                        {
                            T[kk, 0] = 1;
                        }
                        ++jj;

                    }
                }

                handlePonts(olne);


            }

            /// <summary>
            /// Adds cleared rows to the score and the saved top score. Once kamuPonts goes above
            /// 10, for example 9 + 2 = 11, speed is multiplied by 0.85 (500 to 425 to 361) with a
            /// floor of 50. The level goes up, kamuPonts is reset to 0 and any extra rows are not
            /// carried over.
            /// </summary>
            private void handlePonts(int gotPonts)
            {

                if (gotPonts == 0)
                    return;

                this.ponts += gotPonts;

                if ( this.ponts > this.gettopscore())
                {
                    this.settopscore(this.ponts);
                }

                this.kamuPonts += gotPonts;
                if ( this.kamuPonts > 10)
                {
                    int regi = this.speed;
                    this.speed = (int)(this.speed * this.speedup);
                    if ( this.speed < 50)
                    {
                        this.speed = 50;
                    }else if ( regi == this.speed)
                    {
                        this.speed--;
                    }
                    this.kamuPonts = 0;
                    ++this.level;
                    ToastManager.Instance.ShowToastNotification($"Level up! Current level: {this.level}", MessageBoxIconTypes.Error);
                }

                this.timer.Interval = TimeSpan.FromMilliseconds(this.speed);
            }

            /// <summary>
            /// Unhooks keys and stops the timer.
            /// </summary>
            internal void clear()
            {

                if (App.Current?.MainWindow != null)
                {
                    App.Current.MainWindow.PreviewKeyDown -= Bt_KeyDown;
                }
                // The started timer would keep ticking and repainting the unloaded control.
                this.timer.Stop();
            }

            /// <summary>
            /// Removes before adding, so repeated resume calls leave exactly one key handler
            /// attached.
            /// </summary>
            internal void resume()
            {
                if (App.Current?.MainWindow != null)
                {
                    App.Current.MainWindow.PreviewKeyDown -= Bt_KeyDown;
                    App.Current.MainWindow.PreviewKeyDown += Bt_KeyDown;
                }
                this.timer.Start();
            }

            public int getscore()
            {
                return this.ponts;
            }

            /// <summary>
            /// Reads the top score from the first line of "scores.txt", a path relative to the
            /// working directory; a missing file or any read or parse error gives 0.
            /// </summary>
            public int gettopscore()
            {
                try
                {
                    if (!File.Exists("scores.txt"))
                        return 0;
                    var lines = File.ReadAllLines("scores.txt");
                    return int.Parse(lines[0]);
                }catch
                {
                    return 0;
                }
            }

            /// <summary>
            /// Overwrites the score file with only the new top score.
            /// </summary>
            private void settopscore(int topscore)
            {
                File.WriteAllText("scores.txt", topscore.ToString());
            }
        }

        #endregion
    }
}
