/*
 * A weekly 7-by-24 grid editor drawn on a WPF canvas, where each cell of T holds 0 or 1 for one
 * weekday and hour. Cells change by clicking or dragging over them, or by clicking or dragging
 * across the column and row headers. After each change, paint rebuilds every canvas child from T
 * and SaveRequest is raised so the host can read the array through GetSettings. The mouse handlers
 * share changeDirection and headerPaintChangeDirection: a press sets the value to write, moves
 * repeat it, and leaving the drawn areas resets it to -1. When T matches a set pattern, paint
 * starts rageHandler, a timer-driven falling-block game that plays on the same T array and
 * repaints through paint.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Media;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;
using Canvas = System.Windows.Controls.Canvas;
using Point = System.Windows.Point;
using Rectangle = System.Windows.Shapes.Rectangle;
using UserControl = System.Windows.Controls.UserControl;

namespace WinGuiV5.Controls
{
	/// <summary>
	/// Interaction logic for BandwidthLimitTable.xaml
	/// </summary>
	public partial class BandwidthLimitTable : UserControl
	{
		/// <summary>
		/// Raised after each edit made by cell clicks, cell drags and header presses; game moves
		/// and ticks only repaint and do not raise it.
		/// </summary>
		public event Action SaveRequest;

		/// <summary>
		/// Stops the game timer and removes its key handler when the control is unloaded; rage
		/// stays null unless the game has started.
		/// </summary>
		private void BandwidthLimitTable_Unloaded(object sender, System.Windows.RoutedEventArgs e) {
			rage?.clear();
		}

		/// <summary>
		/// Grid state indexed [weekday column, hour row]; paint colours a cell light blue when its
		/// value is greater than 0. During the game the same array is the board.
		/// </summary>
		private int[,] T = new int[7,24];
		/// <summary>
		/// Cell size in pixels; both become 18 once the game starts, which changes the layout from
		/// the next paint on.
		/// </summary>
		private int cellWidth = 28;
		private int cellHeight = 13;
		/// <summary>
		/// Gap between cells, scaled from the display DPI percentage in init, e.g. 150 percent
		/// gives 1.5 pixels.
		/// </summary>
		private double borderWidth = 1;

		private int leftPad = 55;
		private int topPad = 20;

		private string[] headers = DateTimeFormatter.GetWeekdays(4);
		/// <summary>
		/// 25 hour labels: the 24 hour starts plus an empty one, so texts[j + 1] exists for the
		/// tooltip of the last row.
		/// </summary>
		private string[] texts = new string[25];

		private const int Twid = 7;
		private const int Thei = 25;
		private const string bgnd = "BGND";

		/// <summary>
		/// Value written by cell dragging: 0 or 1 while a cell drag is active, -1 when none is.
		/// </summary>
		private int changeDirection = -1;
		/// <summary>
		/// Value written by header dragging, with the same convention; it is set only by a real
		/// header press and reused as the drag crosses other headers.
		/// </summary>
		private int headerPaintChangeDirection = -1;

		/// <summary>
		/// Number of rows that isRageMode and the game use.
		/// </summary>
		private int thme = 24;
		/// <summary>
		/// canvas_MouseLeave returns early while this is set.
		/// </summary>
		private bool painting;
		/// <summary>
		/// Set once the game has started, so later paints do not create a second handler.
		/// </summary>
		private bool isRageMoode;
		private rageHandler rage;
		public BandwidthLimitTable() {
			InitializeComponent();
			init();
			this.Loaded += BandwidthLimitTable_Loaded;
            this.Unloaded += BandwidthLimitTable_Unloaded;
		}

		private void BandwidthLimitTable_Loaded(object sender, System.Windows.RoutedEventArgs e) {
			paint();
		}

		void init() {
			for(int i = 0; i < Thei; ++i) {
				// The fixed date only supplies hour i to the formatter; index 24 stays empty.
				texts[i] = i != 24 ? DateTimeFormatter.ToHourMinute( new DateTime(2004, 01, 01, i, 0, 0)) : "";
			}

			for(int i = 0; i < Twid; ++i) {
				for(int j = 0; j < 24; ++j) {
					T[i, j] = 0;
				}
			}

			borderWidth = ContextEnvironment.GetDpiPercent() / 100d;
		}

		/// <summary>
		/// Rebuilds the whole canvas from T: background, column headers, row headers, then the 168
		/// cells. Each element is positioned by a margin of leftPad/topPad plus index times (cell
		/// size + borderWidth). Example: column 2, row 3 with 28x13 cells and a 1-pixel border sits
		/// at left 55+2+56=113, top 20+3+39=62.
		/// </summary>
		private async void paint() {
			painting = true;

			var childs = canvas.Children;
			// Handlers are detached from the old header TextBlocks before Clear, so the discarded
			// elements keep no subscriptions to this control.
			foreach(var child in childs) {
				var tb = child as System.Windows.Controls.TextBlock;
				if(tb != null) {
					if((tb.Tag as string)?.StartsWith("s") ?? false) {
						tb.PreviewMouseLeftButtonDown -= Tb_SidePreviewMouseLeftButtonDown;
					} else if((tb.Tag as string)?.StartsWith("t") ?? false) {
						tb.PreviewMouseLeftButtonDown -= Tb_TopPreviewMouseLeftButtonDown;
					}
				}
			}

			canvas.Children.Clear();

			// Elements are collected first and added in one pass; the background goes first so
			// everything added after it lies on top.
			List<System.Windows.UIElement> list = new List<System.Windows.UIElement>();

			//enemu szinu hatter. ez azert kell, mert peldaul a napok nevei kozti sorkoz nem szinezheto. igy amugy sem latszik.
			list.Add(new Rectangle {
				Fill = System.Windows.Application.Current.Resources["ZenlavoEvenLighterGray"] as Brush,
				Height = cellHeight*24 + borderWidth*24 + borderWidth,
				Width = cellWidth*7 + borderWidth*7 + borderWidth,

				Margin = new System.Windows.Thickness(leftPad - borderWidth, topPad - borderWidth, 0, 0),
				Tag = bgnd,
			});

			//Oszlopok fejlece
			for(int i = 0; i < headers.Length; ++i) {
				var tb = new System.Windows.Controls.TextBlock() {
					Text = headers[i],
					Margin = new System.Windows.Thickness(leftPad + i*borderWidth + i*cellWidth + 2, 0, 0, 0),
					Foreground = System.Windows.Application.Current.Resources["ZenlavoGray"] as Brush,
					FontSize = 11,
					Tag = "t" + i,
					Cursor = Cursors.Hand
				};
				tb.PreviewMouseLeftButtonDown += Tb_TopPreviewMouseLeftButtonDown;
				list.Add(tb);
			}

			//Sorok fejlece
			for(int i = 0; i < texts.Length; ++i) {
				var tb = new System.Windows.Controls.TextBlock() {
					Text = texts[i],
					TextAlignment = System.Windows.TextAlignment.Right,
					HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
					MinWidth = 40,
					Margin = new System.Windows.Thickness(0, topPad + i*borderWidth + i*cellHeight - 7, 0, 0),
					Foreground = System.Windows.Application.Current.Resources["ZenlavoGray"] as Brush,
					FontSize = 11,
					Tag = "s" + i,
					Cursor = Cursors.Hand,
				};
				tb.PreviewMouseLeftButtonDown += Tb_SidePreviewMouseLeftButtonDown;
				list.Add(tb);
			}

			for(int i = 0; i < 7; ++i) {
				for(int j = 0; j < 24; ++j) {
					list.Add(new Rectangle {
						Margin = new System.Windows.Thickness(leftPad + i*borderWidth + i*cellWidth, topPad + j*borderWidth + j*cellHeight, 0, 0),
						Tag = i + "," + j,
						ToolTip = texts[j] + " - " + texts[j + 1],

						Width = cellWidth,
						Height = cellHeight,
						Fill = T[i, j] > 0 ? System.Windows.Application.Current.Resources["ZenlavoLightBlue"] as Brush : System.Windows.Application.Current.Resources["ZenlavoDarkerLighterLightBlue"] as Brush,
					});
				}
			}

			foreach(var l in list)
				canvas.Children.Add(l);

			painting = false;

			// The pattern check runs after every repaint, but the game starts only on the first
			// match.
			if(isRageMode()) {
				if(!isRageMoode) {
					isRageMoode = true;

					// The grid stays drawn in its triggering state for half a second before the
					// cell sizes shrink and the handler takes over the board.
					await Task.Delay(500);
					cellHeight = 18;
					cellWidth = 18;
					rage = new rageHandler(this);
				}
			}
		}

		private void Tb_TopPreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
			pressTop(sender as System.Windows.Controls.TextBlock);
		}

		private void pressTop(System.Windows.Controls.TextBlock tb, bool fromMoveEvent = false) {
			// A header press cancels any active cell drag.
			changeDirection = -1;

			// Tag "t3" gives column 3.
			int num = int.Parse((tb.Tag as string).Substring(1));
			// act becomes 1 if any hour in the column is 0, so a partly filled column is filled
			// with 1 and only an all-1 column is cleared to 0.
			int act = 0;
			for(int i = 0; i < 24; ++i) {
				if(T[num, i] == 0) {
					act = 1;
					break;
				}
			}

			// During a drag across headers the direction from the first press is reused, so every
			// column crossed gets the same value.
			if(!fromMoveEvent)
				headerPaintChangeDirection = act;

			for(int i = 0; i < 24; ++i) {
				T[num, i] = headerPaintChangeDirection;
			}

			paint();
			SaveRequest?.Invoke();
		}

		private void Tb_SidePreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
			pressSide(sender as System.Windows.Controls.TextBlock);
		}

		private void pressSide(System.Windows.Controls.TextBlock tb, bool fromMoveEvent = false) {
			changeDirection = -1;
			int num = int.Parse((tb.Tag as string).Substring(1));

			// Row header 24 is the empty bottom label and has no row in T.
			if(num >= 24)
				return;

			int act = 0;
			for(int i = 0; i < 7; ++i) {
				if(T[i, num] == 0) {
					act = 1;
					break;
				}
			}

			if(!fromMoveEvent)
				headerPaintChangeDirection = act;

			for(int i = 0; i < 7; ++i) {
				T[i, num] = headerPaintChangeDirection;
			}

			paint();
			SaveRequest?.Invoke();
		}

		/// <summary>
		/// Pads to two digits, e.g. 7 gives "07" and 12 stays "12".
		/// </summary>
		string zeroUp(int n) {
			var str = n.ToString();
			return str.Length >= 2 ? str : "0" + n;
		}

		private void canvas_MouseMove(object sender, MouseEventArgs e) {
			if(e.LeftButton != MouseButtonState.Pressed)
				return;
			var r = this.InputHitTest(Mouse.GetPosition(canvas));

			// A header drag takes priority over a cell drag; it needs an earlier header press,
			// i.e. headerPaintChangeDirection not -1.
			if(r is System.Windows.Controls.TextBlock && headerPaintChangeDirection > -1) {
				var tb = (r as System.Windows.Controls.TextBlock);
				var tag = tb.Tag as string;
				if(tag == null)
					return;

				if(tag.StartsWith("s"))
					pressSide(tb, true);

				if(tag.StartsWith("t"))
					pressTop(tb, true);

				return;
			}

			// Only drags begun by a cell press in canvas_MouseLeftButtonDown paint cells.
			if(changeDirection < 0)
				return;

			var rectangle = r as Rectangle;
			if(rectangle != null) {
				var t = rectangle.Tag as string;
				if(t == bgnd)
					return;

				var pos = getCoords(t);
				// Writes the drag value instead of toggling, so passing over a cell twice does not
				// flip it back.
				T[pos.Item1, pos.Item2] = changeDirection;
				paint();
				SaveRequest?.Invoke();
			}
		}

		/// <summary>
		/// A press on a cell flips it and records the new value as changeDirection, which
		/// canvas_MouseMove then copies onto every cell the drag reaches.
		/// </summary>
		private void canvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
			var r = this.InputHitTest(Mouse.GetPosition(canvas));
			if(r is Rectangle) {
				var tbTag = (r as Rectangle).Tag as string;
				if(tbTag == bgnd)
					return;

				var pos = getCoords(tbTag);
				changeDirection = T[pos.Item1, pos.Item2] == 1 ? 0 : 1;
				T[pos.Item1, pos.Item2] = changeDirection;
				paint();
				SaveRequest?.Invoke();
			}
		}

		/// <summary>
		/// Parses a cell tag such as "4,17" into (4, 17); a tag that fails to parse yields null.
		/// </summary>
		private Tuple<int, int> getCoords(string tag) {
			Tuple<int, int> ret = null;
			try {
				var split = tag.Split(',');
				var x = Int32.Parse(split[0]);
				var y = Int32.Parse(split[1]);

				ret = new Tuple<int, int>(x, y);
				return ret;
			} catch {
				return ret;
			}
		}

		/// <summary>
		/// Clears each drag state when the pointer is outside its area; nothing is reset while the
		/// pointer is over a rectangle or while paint runs.
		/// </summary>
		private void canvas_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e) {
			var p = Mouse.GetPosition(canvas);
			var inp = this.InputHitTest(p);
			if(inp is Rectangle || painting)
				return;
			if(!inside(p)) {
				changeDirection = -1;
			}

			if(!insideHeader(p)) {
				headerPaintChangeDirection = -1;
			}
		}

		/// <summary>
		/// True inside the grid's background rectangle, e.g. with the initial sizes X between 54
		/// and 258 and Y between 19 and 356, both exclusive.
		/// </summary>
		bool inside(Point pos) {
			if(pos.X > leftPad - borderWidth
			   && pos.X < (leftPad - borderWidth + cellWidth*7 + borderWidth*7 + borderWidth)
			   && pos.Y > topPad - borderWidth
			   && pos.Y < (topPad - borderWidth + cellHeight*24 + borderWidth*24 + borderWidth)) {
				return true;
			}

			return false;
		}

		/// <summary>
		/// True in the left strip of row labels, which spans Thei = 25 rows, or in the top strip of
		/// column labels.
		/// </summary>
		bool insideHeader(Point pos) {
			if((pos.X > 0 && pos.X < leftPad && pos.Y > 0 && pos.Y < (topPad - borderWidth + cellHeight*Thei + borderWidth*Thei + borderWidth)) ||
			   (pos.Y > 0 && pos.Y < topPad && pos.X > 0 && pos.X < (leftPad - borderWidth + cellWidth*7 + borderWidth*7 + borderWidth))) {
				return true;
			}

			return false;
		}

		/// <summary>
		/// Returns the live array, so later edits show through the same reference.
		/// </summary>
		public int[,] GetSettings() => T;

		/// <summary>
		/// Matches when the corner cells of the first and last column at hour 0 and hour thme - 1
		/// are 0, and every other cell in the first thme rows is nonzero.
		/// </summary>
		bool isRageMode() {
			for(int i = 0; i < 7; ++i) {
				for(int j = 0; j < thme; ++j) {
					if(i == 0 && j == 0 ||
					   (i == 0 && j == (thme - 1)) ||
					   (i == 6 && j == 0) ||
					   (i == 6 && j == (thme - 1))) {
						if(T[i, j] == 1)
							return false;
						continue;
					}

					if(T[i, j] == 0) {
						return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// A falling-block game on bt.T, where 0 marks a filled square and 1 an empty one; a timer
		/// moves the active piece down, keys move, rotate or drop it, and full rows are removed and
		/// scored.
		/// </summary>
		class rageHandler {

			enum operation {
				left,
				right,
				rotRig,
				rotLef,
				drop,
				down,
			}

			enum elemType {
				L,
				fL,
				T,
				K,
				I,
				S,
				fS
			}

			/// <summary>
			/// A piece is an anchor (Px, Py) plus four offsets; its squares are the anchor plus
			/// each offset, with x as the column and y as the row of T.
			/// </summary>
			class elem {
				private elemType type;

				private int Px;
				private int Py;
				private pont[] offsets;

				/// <summary>
				/// Pieces spawn at column 3, row 0. If any square is off the board or already 0,
				/// the constructor throws meghaltal, which timer_tick turns into a restart; the
				/// 1000,1000 old position matches none of the piece's own squares.
				/// </summary>
				public elem(int[,] starT, elemType typ) {
					this.type = typ;

					this.Px = 3;
					this.Py = 0;
					this.offsets = generate(type);
					
					if(checkInRange(starT, Px, Py, 1000, 1000, offsets)) {
						throw new meghaltal();
					}
				}

				/// <summary>
				/// isRemove writes 1 (empty); otherwise 0 (filled) is written over every square.
				/// </summary>
				public void paintInto(int[,] T, bool isRemove) {
					for(int i = 0; i < offsets.Length; ++i) {
						T[Px + offsets[i].x, Py + offsets[i].y] = isRemove ? 1 : 0;
					}
				}

				/// <summary>
				/// Returns true when the piece cannot move one row down; otherwise it moves the
				/// anchor. The caller erases and repaints the piece around this call.
				/// </summary>
				public bool down(int[,] T) {
					int nPx = Px;
					int nPy = Py + 1;
					if(checkInRange(T, nPx, nPy, Px, Py, offsets)) {
						return true;
					} else {
						Px = nPx;
						Py = nPy;
						return false;
					}
				}

				/// <summary>
				/// Returns true on a collision: a target square outside the array (the caught
				/// IndexOutOfRangeException) or one holding 0 that is not the piece's own square at
				/// the old anchor. Own squares are skipped because the piece is still painted into
				/// T while it is tested.
				/// </summary>
				private bool checkInRange(int[,] T, int nPx, int nPy, int oldPx, int oldPy, pont[] offsetOverride) {
					for(int i = 0; i < offsetOverride.Length; ++i) {
						try {
							var fPx = nPx + offsetOverride[i].x;
							var fPy = nPy + offsetOverride[i].y;
							if(T[fPx, fPy] == 0) {
								bool cont = false;
								for(int j = 0; j < offsets.Length; ++j) {
									int jfPx = oldPx + offsets[j].x;
									int jfPy = oldPy + offsets[j].y;

									if(fPx == jfPx && fPy == jfPy) {
										cont = true;
										break;
									}
								}
								if(cont)
									continue;
								return true;
							}
						} catch(IndexOutOfRangeException) {
							return true;
						}
					}
					return false;
				}

				/// <summary>
				/// Computes the new anchor and offsets for op and applies them only if checkInRange
				/// finds no collision; the piece is then erased, moved and painted back into T.
				/// Returns whether it moved.
				/// </summary>
				public bool tryMove(int[,] T, operation op) {
					int nPx = Px;
					int nPy = Py;
					pont[] offs = offsets;

					switch(op) {
						case operation.left:
							nPx -= 1;
							break;
						case operation.right:
							nPx += 1;
							break;
						case operation.rotRig:
							rrig(out offs);
							break;
						case operation.rotLef:
							rlef(out offs);
							break;
						case operation.down: {
							nPy += 1;
							break;
						}
						case operation.drop:
							// Steps down until a collision, then backs up one row to the last free
							// position.
							while(!checkInRange(T, nPx, nPy, Px, Py, offsets)) {
								++nPy;
							}
							--nPy;
							break;
						default:
							return false;
					}

					if(!checkInRange(T, nPx, nPy, Px, Py, offs)) {
						this.paintInto(T, true);

						this.Px = nPx;
						this.Py = nPy;
						this.offsets = offs;
						this.paintInto(T, false);
						return true;
					}
					return false;
				}

				/// <summary>
				/// Rotates each offset about the anchor: (x, y) becomes (-y, x), e.g. (1, 2) gives
				/// (-2, 1).
				/// </summary>
				void rrig(out pont[] newOfs) {
					newOfs = new pont[this.offsets.Length];
					for(int i = 0; i < offsets.Length; ++i) {
						newOfs[i] = pont.gen(((-1)*offsets[i].y), offsets[i].x);
					}
				}

				/// <summary>
				/// Opposite rotation: (x, y) becomes (y, -x), e.g. (1, 2) gives (2, -1).
				/// </summary>
				void rlef(out pont[] newOfs) {
					newOfs = new pont[this.offsets.Length];
					for(int i = 0; i < offsets.Length; ++i) {
						newOfs[i] = pont.gen(offsets[i].y, ( (-1) * offsets[i].x ));
					}
				}

				/// <summary>
				/// Four squares per type, each relative to the anchor square (0, 0).
				/// </summary>
				private static pont[] generate(elemType type) {
					switch(type) {
						case elemType.L:
							return new[] {
								pont.gen(0, 0),
								pont.gen(0, 1),
								pont.gen(0, 2),
								pont.gen(1, 2)
							};

						case elemType.fL:
							return new[] {
								pont.gen(0, 0),
								pont.gen(0, 1),
								pont.gen(0, 2),
								pont.gen(-1, 2),
							};

						case elemType.T:
							return new[] {
								pont.gen(0, 0),
								pont.gen(0, 1),
								pont.gen(-1, 1),
								pont.gen(1, 1)
							};

						case elemType.K:
							return new[] {
								pont.gen(0, 0),
								pont.gen(0, 1),
								pont.gen(1, 1),
								pont.gen(1, 0),
							};

						case elemType.I:
							return new[] {
								pont.gen(0, 0),
								pont.gen(0, 1),
								pont.gen(0, 2),
								pont.gen(0, 3)
							};

						case elemType.S:
							return new[] {
								pont.gen(0, 0),
								pont.gen(1, 0),
								pont.gen(1, 1),
								pont.gen(2, 1)
							};

						case elemType.fS:
							return new[] {
								pont.gen(0, 0),
								pont.gen(-1, 0),
								pont.gen(-1, 1),
								pont.gen(-2, 1)
							};

						default:
							throw new ArgumentOutOfRangeException(nameof(type), type, null);
					}
				}
			}

			private class pont {
				public int x;
				public int y;

				public static pont gen(int xx, int yy) => new pont { x = xx, y = yy };
			}

			private class meghaltal : Exception {

			}

			private BandwidthLimitTable bt;
			private elem aktiv;
			private System.Windows.Threading.DispatcherTimer timer;
			/// <summary>
			/// Tick interval in milliseconds, scaled by speedup at each level-up.
			/// </summary>
			private int speed = 500;
			private double speedup = 0.85;
			private operation nextOp;
			private int level = 1;
			private int ponts = 0;
			/// <summary>
			/// Lines counted toward the next level; reset after each level-up, while ponts keeps
			/// the running total.
			/// </summary>
			private int kamuPonts = 0;

			/// <summary>
			/// Empties the board by setting every cell to 1, then spawns the first piece. Key input
			/// comes from the main window's PreviewKeyDown.
			/// </summary>
			public rageHandler(BandwidthLimitTable btab) {
				this.bt = btab;

				timer = new System.Windows.Threading.DispatcherTimer(TimeSpan.FromMilliseconds(speed), System.Windows.Threading.DispatcherPriority.ApplicationIdle, timer_tick, bt.Dispatcher);
				App.Current.MainWindow.PreviewKeyDown += Bt_KeyDown;
				bt.Loaded += Bt_Loaded;

				Tact(((x, y) => {
					bt.T[x, y] = 1;
				}));

				this.aktiv = new elem(bt.T, (elemType) Dummies.R.Next(0, 7));
			}

			/// <summary>
			/// Runs act for every cell of the 7 columns and thme rows.
			/// </summary>
			private void Tact(Action<int, int> act) {
				for(int i = 0; i < 7; ++i) {
					for(int j = 0; j < bt.thme; ++j) {
						act.Invoke(i, j);
					}
				}
			}

			/// <summary>
			/// Each handled key sets nextOp and tries it at once; Up rotates with rotLef, and other
			/// keys are ignored.
			/// </summary>
			private void Bt_KeyDown(object sender, KeyEventArgs e) {
				switch(e.Key) {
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
				if (aktiv.tryMove(bt.T, nextOp))
					bt.paint();
			}

			/// <summary>
			/// Each tick lifts the piece out of T, moves it down if it can, and paints it back.
			/// When it has landed, full rows are cleared and a new piece is spawned; a spawn that
			/// collides restarts the game.
			/// </summary>
			private void timer_tick(object sender, EventArgs e) {
				aktiv.paintInto(bt.T, true);
				bool endTrial = aktiv.down(bt.T);
				aktiv.paintInto(bt.T, false);

				if(endTrial)
					checkAndRemoveLines(bt.T);
				if(endTrial) {
					try {
						aktiv = new elem(bt.T, (elemType) Dummies.R.Next(0, 7));
					} catch(meghaltal) {
						restart();
					}
				}
				bt.paint();
			}

			/// <summary>
			/// Returns to level 1: empties the board, zeroes both scores and restores the 500 ms
			/// interval.
			/// </summary>
			private void restart() {
				aktiv = null;

				Tact(((x, y) => {
					bt.T[x, y] = 1;
				}));

				ponts = 0;
				kamuPonts = 0;
				speed = 500;
				level = 1;
				timer.Interval = TimeSpan.FromMilliseconds(speed);

				this.aktiv = new elem(bt.T, (elemType) Dummies.R.Next(0, 7));
			}

			/// <summary>
			/// Scans rows bottom up; a row with no 1 is full, so every row above it shifts down
			/// one, row 0 is refilled with 1, and ++j rechecks the same row index with its new
			/// contents. E.g. if rows 22 and 23 are full, row 23 is removed, the old row 22 drops
			/// into 23 and is removed on the recheck, scoring 2.
			/// </summary>
			private void checkAndRemoveLines(int[,] T) {
				int gotPonts = 0;
				for(int j = (bt.thme - 1); j >= 0; --j) {
					bool full = true;
					for(int i = 0; i < 7; ++i) {
						if(T[i, j] == 1) {
							full = false;
							break;
						}
					}

					if(full) {
						++gotPonts;
						for(int arow = j; arow > 0; --arow) {
							for(int i = 0; i < 7; ++i) {
								// Row 0 is not moved by this shift; it is emptied below.
								T[i, arow] = T[i, arow - 1];
							}
						}
						for(int i = 0; i < 7; ++i) {
							T[i, 0] = 1;
						}
						++j;
					}
				}

				handlePonts(gotPonts);
			}

			/// <summary>
			/// Adds the lines to the score. Once more than 10 lines have been counted since the
			/// last level-up, the interval shrinks by speedup (e.g. 500 to 425 ms, never below 50)
			/// and the level rises.
			/// </summary>
			void handlePonts(int gotPonts) {
				if(gotPonts == 0)
					return;

				ponts += gotPonts;
				kamuPonts += gotPonts;
				ToastManager.Instance.ShowToastNotification("You have " + ponts + " points!", MessageBoxIconTypes.Success);

				if(kamuPonts > 10) {
					int tempor = speed;
					speed = (int) (speed*speedup);
					if(speed < 50)
						speed = 50;
					else if(tempor == speed)
						--speed;
					kamuPonts = 0;
					++level;
					ToastManager.Instance.ShowToastNotification("Level up! Current level: " + level, MessageBoxIconTypes.Error);
				}
				timer.Interval = TimeSpan.FromMilliseconds(speed);
			}

			/// <summary>
			/// Called from Unloaded; stops ticking and key input until Bt_Loaded restores them.
			/// </summary>
			internal void clear() {
				App.Current.MainWindow.PreviewKeyDown -= Bt_KeyDown;
				timer.Stop();
			}

			/// <summary>
			/// Removing before adding keeps a single key subscription when the control is loaded
			/// again; the timer stopped by clear starts again here.
			/// </summary>
			private void Bt_Loaded(object sender, System.Windows.RoutedEventArgs e) {
				App.Current.MainWindow.PreviewKeyDown -= Bt_KeyDown;
				App.Current.MainWindow.PreviewKeyDown += Bt_KeyDown;
				timer.Start();
			}
		}
	}
}
