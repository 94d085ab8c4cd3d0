/*
 * Draws and drives a custom list control on a UserControl: a header row of columns, rows of text
 * with checkboxes, group icons and a Delete button on the row under the pointer, all painted in
 * Paint from bitmaps read from embedded resources. Rows live in itemcollection, which gives each
 * ListViewItemPlus a back reference and its ItemIndex, and shifts the row-index lists for
 * selection, checks and highlights when rows are inserted or removed. Rows form groups: a row with
 * IndentCount 0 heads the IndentCount 1 rows after it, and a change to a file's CheckState
 * recomputes its header as checked (1), unchecked (2) or mixed (3). The mouse handlers turn pixels
 * into row numbers through ItemStartY, ItemHeight and TopIndex, which follows vScrollBar1, and
 * test checkboxes against the IndentFactor that Paint writes for indented rows, so those hit tests
 * rely on an earlier paint. Results reach the host through HeaderClicked, ItemChecked,
 * ItemButtonClicked, ItemRightClicked and ItemDoubleClicked.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace CustomControls
{
	public class ListViewPlus : System.Windows.Forms.UserControl
	{
        /// <summary>
		/// Constructor
		/// </summary>
		public ListViewPlus()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
            // Not a container of focus: a click on a row focuses the list itself, even after a
            // scroll bar was clicked.
            SetStyle(ControlStyles.ContainerControl, false);

            // Each bitmap comes from a manifest resource stream looked up by its full resource
            // name; GetManifestResourceStream returns null for a name that is not embedded, and
            // the Bitmap constructor then throws, so construction fails.
            System.IO.Stream myStream;
            myStream = this.GetType().Assembly.GetManifestResourceStream(
                "CustomControls.bin.Debug.header.bmp");
            header_image = new Bitmap(myStream);

            myStream = this.GetType().Assembly.GetManifestResourceStream(
                "CustomControls.bin.Debug.selectedheader.bmp");
            selected_header = new Bitmap(myStream);

            myStream = this.GetType().Assembly.GetManifestResourceStream(
                "CustomControls.bin.Debug.sizinggrip.bmp");
            sizing_grip = new Bitmap(myStream);

            myStream = this.GetType().Assembly.GetManifestResourceStream(
                "CustomControls.bin.Debug.bytebybyte.bmp");
            true_dup = new Bitmap(myStream);

            myStream = this.GetType().Assembly.GetManifestResourceStream(
                "CustomControls.bin.Debug.bytebybyteunknown.bmp");
            unknown_dup = new Bitmap(myStream);

            myStream = this.GetType().Assembly.GetManifestResourceStream(
                "CustomControls.bin.Debug.nobytebybyte.bmp");
            untrue_dup = new Bitmap(myStream);

            myStream = this.GetType().Assembly.GetManifestResourceStream(
                "CustomControls.bin.Debug.uparrow.bmp");
            up_arrow = new Bitmap(myStream);

            myStream = this.GetType().Assembly.GetManifestResourceStream(
                "CustomControls.bin.Debug.downarrow.bmp");
            down_arrow = new Bitmap(myStream); 


            // Items and the three index lists are created after InitializeComponent, so
            // vScrollBar1 already exists when itemcollection and the TopIndex setter use it;
            // TopIndex reads Items.Count, so nothing may set it before this line.
            Items = new itemcollection(this); //must be initialized
            // shade_color fills the row at SemiSelectedIndex; shade_color2 fills every column
            // marked Shaded, below the header.
            shade_color = new SolidBrush(shadecol);
            shade_color2 = new SolidBrush(shadecol2);

            lightlyHighlightedIndexes = new LightlyHighlightedIndexes(this);
            selectedIndexes = new SelectedIndexes(this);
            checkedIndexes = new CheckedIndexes(this);
        
		}

        /// <summary>
        /// Items.Count/2 is integer division before the double division, so with 10 items and
        /// position 2.5 the percent is 0.5 and the result is 18 - 9 = 9; with 0 or 1 items the
        /// divisor is zero and the double result is infinite or NaN, not an exception.
        /// </summary>
        private double AdjustScrollBarLine(double position)
        {
            double percent = position / (Items.Count/2);

            double change = 18.0;
            double percent_change = change - change * percent;

            return percent_change;
        }

        /// <summary>
        /// Scrolls only when the row is at or beyond the last fully shown slot, or at or above the
        /// top one. Example with 10 visible rows (visible_items 9), TopIndex 0 and index 12: Value
        /// becomes 12 - 9 + 1 = 4, so rows 4 to 13 show and row 12 sits in slot 8. A negative index
        /// sets no Value but still marks and repaints the bar.
        /// </summary>
        public void EnsureVisible(int index)
        {
            int visible_items = this.ReturnMaxVisibleItems() - 1;
            if (index >= this.TopIndex+visible_items ||
                index <= this.TopIndex)
            {
                if (index >= this.TopIndex+visible_items)
                    vScrollBar1.Value = index - visible_items + 1;
                if(index <= this.TopIndex && index >= 0)
                    vScrollBar1.Value = index;
                
                // Setting ValueSet and invalidating the bar follows every Value change in this
                // file; TopIndex itself moves only through vScrollBar1's ValueChanged handler.
                vScrollBar1.ValueSet = true;
                vScrollBar1.Invalidate();
            }

        }

        /// <summary>
        /// Maps a row to a pixel offset along the bar: with 200 items, index 50 and a 400-pixel
        /// bar, percent is 25 and the result 100. An empty list divides 100.0 by zero, giving an
        /// infinite percent.
        /// </summary>
        public double ConvertIndexToScrollBarPosition(int index)
        {
            double percent = 100.0 / Items.Count * index;
            double position = GetPercentOfScrollBar(percent);
            return position;
        }

        public double GetPercentOfScrollBar(double percent)
        {
            return vScrollBar1.Height * percent / 100.0;
        }
        
        /// <summary>
        /// Integer division drops a partial last page: 25 items with 10 visible rows give 2. A
        /// control too short for one row makes the divisor zero and throws DivideByZeroException.
        /// </summary>
        public int GetPageCount()
        {
            return this.Items.Count / this.ReturnMaxVisibleItems();
        }

        /// <summary>
        /// Zero-based page of a row: index 25 with 10 rows per page is page 2.
        /// </summary>
        public int MapIndexToPage(int index)
        {
            return index / ReturnMaxVisibleItems();
        }

        /// <summary>
        /// The header column drawn with selected_header instead of header_image; -1 means none, and
        /// MouseMove (below the header) and MouseLeave set it back to -1.
        /// </summary>
        private int MouseOverColumn = -1;

        public Point CurrentMouseCoords = new Point();

        /// <summary>
        /// Column whose width follows the pointer while ItemOnHeaderSizer is set, chosen by
        /// GetColumnEndIndex in MouseDown.
        /// </summary>
        public int MouseDownOnHeaderIndex;

        /// <summary>
        /// While true, itemcollection Add, AddRange, RemoveAt and Insert skip their Invalidate
        /// calls, so a bulk load repaints once when the caller invalidates afterwards.
        /// </summary>
        public bool DontRedraw = false;

        /// <summary>
        /// Set by MouseDown when the press lands exactly on a column's right edge in the header;
        /// MouseMove then resizes that column while the button is held.
        /// </summary>
        public bool ItemOnHeaderSizer = false;

        /// <summary>
        /// Add and AddRange append each new item's ItemIndex here; RemoveAt, Insert and Clear leave
        /// this list as it is.
        /// </summary>
        public SortDataCollection SortData = new SortDataCollection(); //the unsorted data
        public itemcollection Items;

        Image header_image;
        Image selected_header;
        Image sizing_grip;
        /// <summary>
        /// Drawn at the start of a bold row's first cell for group_comparison_result 1, 2 and 3
        /// respectively (true_dup, untrue_dup, unknown_dup); any other value draws no icon.
        /// </summary>
        Image true_dup;
        Image untrue_dup;
        Image unknown_dup;
        /// <summary>
        /// Drawn 15 pixels left of a Sorted column's right edge: up_arrow for SortOrder 1,
        /// down_arrow for 2.
        /// </summary>
        Bitmap up_arrow;
        Bitmap down_arrow;
        Color shadecol = Color.FromArgb(237,237,237);
        Color shadecol2 = Color.FromArgb(247,247,247);
        SolidBrush shade_color;
        SolidBrush shade_color2;

        /// <summary>
        /// Rows painted Lavender when they are not selected; a semi-selected row's grey is drawn
        /// over it.
        /// </summary>
        public LightlyHighlightedIndexes lightlyHighlightedIndexes;

        /// <summary>
        /// When true, MouseMove makes the row under the pointer SemiSelectedIndex so Paint shades
        /// it; when false it sets -1.
        /// </summary>
        public bool SemiSelect = false;

        /// <summary>
        /// Selected row indexes in the order added; a Shift click uses element [0] as the anchor of
        /// the range.
        /// </summary>
        public SelectedIndexes selectedIndexes;

        /// <summary>
        /// Holds exactly the rows whose CheckState is 1, kept by the CheckState setter; mixed rows
        /// (3) are not in it even though their Checked is true.
        /// </summary>
        public CheckedIndexes checkedIndexes;

        /// <summary>
        /// True between MouseDown and MouseUp; while set, MouseMove resizes a column instead of
        /// tracking the header cursor.
        /// </summary>
        private bool MouseIsDown = false;

        Point MousePositionWhenDown;

        /// <summary>
        /// Row whose checkbox lies under the pointer, drawn in its Hot state by Paint while
        /// MouseOverCheckBox is true; MouseMove sets -1 when no box is hit.
        /// </summary>
        public int MouseOverCheckIndex = 0;

        /// <summary>
        /// When false, Paint draws no boxes and draws the other columns' text 9 pixels further
        /// right, and MouseDown toggles nothing.
        /// </summary>
        public bool Checkboxes = true;

        /// <summary>
        /// Enables the per-row Delete button: Paint draws it only on ButtonDisplayIndex, and
        /// MouseUp raises ItemButtonClicked only while this is true.
        /// </summary>
        public bool Button = true;

        // A second row button's switch (show_link in DupliDelete's options); nothing draws it yet.
        public bool Button2 = false;

        /// <summary>
        /// Left edge of the 75-pixel button in unscrolled coordinates; it stays 10 until a list
        /// with at least three columns is moved over or resized, then equals the sum of the first
        /// three widths.
        /// </summary>
        private int ButtonX = 10;

        /// <summary>
        /// Row under the pointer as computed by MouseMove, without a range check; Paint draws the
        /// button only if the row loop reaches this value.
        /// </summary>
        private int ButtonDisplayIndex = -1;

        /// <summary>
        /// ButtonOn selects the Hot button look, ButtonDown the Pressed one; MouseUp and MouseLeave
        /// clear ButtonDown.
        /// </summary>
        private bool ButtonOn = false;

        private bool ButtonDown = false;

        /// <summary>
        /// When false, SelectedIndexes.Add clears the list first, so every Add leaves a single
        /// index.
        /// </summary>
        public bool MultiSelect = false;

        public int SemiSelectedIndex = -1;

        //animation stuff

        public bool MouseOverCheckBox = false; //mouse is over a checkbox

        public int AnimationFactorX=0;

        /// <summary>
        /// Paint moves each row's text and its clip rectangle down by AnimationFactorY pixels.
        /// </summary>
        public int AnimationFactorY=0;

        /// <summary>
        /// KeyDown sets and KeyUp clears these; a click with Shift selects a range from the anchor
        /// and a click with Ctrl adds one row.
        /// </summary>
        public bool ShiftIsDown = false;

        public bool CtrlIsDown = false;

        private int _topindex = 0;

        /// <summary>
        /// Pixels per indent level: an indented first cell starts 10 × IndentCount pixels right of
        /// the row start.
        /// </summary>
        private int IndentSpacing = 10;
        /// <summary>
        /// The setter keeps a value below Items.Count and stores 0 otherwise: with 5 items, 7
        /// becomes 0. Negative values are kept as given.
        /// </summary>
        public int TopIndex
        {
            get { return _topindex; }
            set
            {
                if (value < Items.Count)
                    _topindex = value;
                else
                    _topindex = 0;
            }
        }

		/// <summary>
		/// Header height and row height are both 21 pixels, so a pointer at y 70 falls in slot (70
		/// - 21) / 21 = 2, which is row TopIndex + 2.
		/// </summary>
		int ItemHeight = 21;

		int ItemStartY = 21;

		int ItemStartX = 25;

        private System.ComponentModel.IContainer components = null;

        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ListViewPlus));

        public ScrollBarPlus vScrollBar1;

        public System.Windows.Forms.HScrollBar hScrollBar1;

        /// <summary>
        /// 1 draws up_arrow on a Sorted column and 2 draws down_arrow; other values draw neither.
        /// </summary>
        public int SortOrder = 1; // asceding

		public ColumnCollection Columns = new ColumnCollection();

		/// <summary>
		/// Only wheel deltas of exactly -120 and 120 move the list, two rows per notch; scrolling
		/// down stops once Value reaches Items.Count - 10, for example at 40 with 50 items.
		/// </summary>
		private void ListViewPlus_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
		{
            if (e.Delta == -120)
            {
                if (vScrollBar1.Value < Items.Count - 10)
                {
                    vScrollBar1.Value += 2;
                }
                    
            }
            if (e.Delta == 120)
            {
                if (vScrollBar1.Value > 0)
                {
                    if (vScrollBar1.Value > 0)
                    {
                        vScrollBar1.Value -= 2;
                    }
                }
            }
            vScrollBar1.ValueSet = true;
            vScrollBar1.Invalidate();

		}
        /// <summary>
        /// Counts whole rows that fit between the header and the horizontal bar: the designer size
        /// 379 with a 17-pixel bar gives (379 - 21 - 17) / 21 = 16.2, truncated to 16.
        /// </summary>
        public int ReturnMaxVisibleItems()
        {
            double height = this.Height - ItemStartY - hScrollBar1.Height;
            double quantity = height / ItemHeight;

            return (int)quantity;
        }

        public void Animate()
        {
            AnimationFactorX = -10000;
            AnimationFactorY = -10000;

            for (int i = -100; i <= 0; i++)
            {
                AnimationFactorX = i;
                AnimationFactorY = i;
                this.Invalidate();
            }
        }

        /// <summary>
        /// MouseMove calls this after each width change during a header drag.
        /// </summary>
        protected virtual void ColumnResized(System.EventArgs e)
        {
            // The Delete button sits right after the first three columns, when there are three.
            if (Columns.Count > 2)
                this.ButtonX = Columns[0].ColumnWidth + Columns[1].ColumnWidth + Columns[2].ColumnWidth;
        }

        /// <summary>
        /// Paints the header first, then the rows from TopIndex, each row as its background, then
        /// per column its text clipped to the cell, and in the first column its icon and checkbox,
        /// and finally the Delete button on the hovered row.
        /// </summary>
        private void ListViewPlus_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			int y = ItemStartY;
			
            
            int q, i;
			int x;
			int col_width;
			// v - v - v is -v, so drawing starts scrolled left by hScrollBar1.Value: a Value of 30
			// puts the first column at x -30.
			int next_x = hScrollBar1.Value - hScrollBar1.Value - hScrollBar1.Value;
			// This font is disposed and recreated for every cell as its style changes, and
			// disposed again after the row loop.
			Font f3 = new Font("Courier", System.Convert.ToSingle(8));
            // The vertical bar's Maximum is recomputed on every paint from the rows that fit, so
            // its last Value (Maximum - 1) shows the last row at the bottom; with fewer items than
            // fit it goes to 0 or below; anything that sets Maximum elsewhere is overwritten at the
            // next repaint.
            this.vScrollBar1.Maximum = Items.Count - ReturnMaxVisibleItems() + 1;
            this.vScrollBar1.ItemsCount = Items.Count;
            e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
            e.Graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
            // Each header image is stretched to the column width plus 15 but clipped to the
            // column, and the sizing grip is drawn at the column's left edge.
            for (i = 0; i < Columns.Count; i++)
			{//draw header
                Region mr = new Region(new Rectangle(next_x, 0, this.Columns[i].ColumnWidth, 21));
                e.Graphics.Clip = mr;

                if (!(i == this.MouseOverColumn))
                    e.Graphics.DrawImage(header_image, next_x, 0, this.Columns[i].ColumnWidth + 15, 21);
                else
                    e.Graphics.DrawImage(selected_header, next_x, 0, this.Columns[i].ColumnWidth + 15, 21);

                e.Graphics.ResetClip();
                mr.Dispose();
                e.Graphics.DrawImage(sizing_grip, next_x, 0, sizing_grip.Width, 21);

                e.Graphics.DrawString(
					Columns[i].Text, 
					f3, 
					System.Drawing.Brushes.Black, 
					System.Convert.ToSingle (next_x+5), 
					System.Convert.ToSingle (5));
                
				// The shade covers the whole column height before any row is drawn, so row
				// backgrounds for selected, highlighted or semi-selected rows paint over it.
				if(Columns[i].Shaded)
				{
						e.Graphics.FillRectangle(
							shade_color2,
							next_x, 
							ItemStartY, 
							Columns[i].ColumnWidth, 
							this.Height-ItemStartY);
				}
				// Set before the last width is added, so the maximum is the last column's left
				// edge: widths 100, 150 and 200 with no scroll give 250.
				if(i==Columns.Count-1)
					hScrollBar1.Maximum = next_x;
				next_x += Columns[i].ColumnWidth;
                // next_x now points at the column's right edge, so the arrow sits inside the
                // column, 15 pixels from it and 8 down.
                if (Columns[i].Sorted)
                {
                    if (SortOrder == 1)
                    {
                            e.Graphics.DrawImage(up_arrow,next_x-15,8);
                    }
                    if (SortOrder == 2)
                    {
                            e.Graphics.DrawImage(down_arrow, next_x - 15, 8);
                    }
                }
			}

            // The header image is stretched across the rest of the width right of the last column,
            // then a grip marks the last column's right edge.
            Region mr2 = new Region(new Rectangle(next_x, 0, this.Width, 21));
            e.Graphics.Clip = mr2;
            e.Graphics.DrawImage(
            header_image,
            next_x,
            0,
            this.Width+35,
            21);
            e.Graphics.ResetClip();
            mr2.Dispose();

            Region mr3 = new Region(new Rectangle(next_x, 0, sizing_grip.Width, 21));

            e.Graphics.Clip = mr3;


            e.Graphics.DrawImage(
                sizing_grip,
                next_x,
                0,
                sizing_grip.Width,
                21);
            e.Graphics.ResetClip();
            mr3.Dispose();



			int vis_items = this.ReturnMaxVisibleItems();

            // Rows are drawn from TopIndex for as many slots as fit; a Hidden row adds one to
            // vis_items and does not advance y, so the next row takes its slot. The loop stops at
            // the end of the list or at a negative index.
            for (i = TopIndex; i < TopIndex + vis_items; i++)
			{
				
				// Row content starts at ItemStartX, shifted left by the horizontal scroll, the
				// same -v form as in the header.
				x=ItemStartX+(hScrollBar1.Value-hScrollBar1.Value-hScrollBar1.Value);
				if(i<Items.Count && i>-1)
				{
					if(!(Items[i].Hidden))
					{
						// Lavender for lightly highlighted rows goes down first and the
						// semi-selected grey over it; selected rows take the other branch and
						// ignore both.
						if(!(IsItemSelected(i)))
						{	
                            if (lightlyHighlightedIndexes.Contains(i))
                            {
                                e.Graphics.FillRectangle(
                                    System.Drawing.Brushes.Lavender,
                                    new Rectangle(0, y, this.Width, ItemHeight));
                            }

                            if (i == SemiSelectedIndex)
                            {	
                                e.Graphics.FillRectangle(
                                    shade_color,
                                    new Rectangle(0, y, this.Width, ItemHeight));
                            }
							int next_x3 = 0;
							x=ItemStartX+(hScrollBar1.Value-hScrollBar1.Value-hScrollBar1.Value);
							for(q=0;q<Columns.Count;q++)
							
							{
								
								if(i<Items.Count)
								{
									if (q==0)
										col_width = Columns[q].ColumnWidth - hScrollBar1.Value;
									else
										col_width = Columns[q].ColumnWidth;

										// An indented first cell starts 10 × IndentCount pixels
										// right of x and that position is stored in IndentFactor
										// for the mouse handlers. With no scroll and IndentCount
										// 1: next_x3 is 35, the checkbox goes at 18 and the text
										// at 55.
										if(q==0 && Items[i].IndentCount>0)
										{
											next_x3 = x+IndentSpacing*Items[i].IndentCount;
											Items[i].IndentFactor = next_x3;
										}
										else
										{
											next_x3 = x-IndentSpacing*Items[i].IndentCount;
										}
									
									// Only a bold row's first cell switches to the bold font and
									// gets the group icon, drawn at the row's top two pixels right
									// of next_x3.
									if(Items[i].Bold && q==0)
									{
									
										f3.Dispose();
										f3 = new Font("Courier", System.Convert.ToSingle(8), FontStyle.Bold);
										
										if(Items[i].group_comparison_result == 1)
											e.Graphics.DrawImage(true_dup, next_x3+2, y);
										if(Items[i].group_comparison_result == 2)
											e.Graphics.DrawImage(untrue_dup, next_x3+2, y);
										if(Items[i].group_comparison_result == 3)
											e.Graphics.DrawImage(unknown_dup, next_x3+2, y);
									}
									else
									{
										f3.Dispose();
										f3 = new Font("Courier", System.Convert.ToSingle(8), FontStyle.Regular);
	
									}
									
									string text;
									if(q==0)
										text = Items[i].Text;
									else
									{
										// Sub-item text is read only for a column the row has a
										// sub-item for; index 0 always holds the item's own Text, so
										// a row with fewer sub-items gets empty cells in the other
										// columns.
										if(Items[i].SubItems.Count > q)
											text = Items[i].SubItems[q].Text;
										else
											text = "";
									}
								
									// The first cell is clipped from next_x3 with width col_width
									// - next_x3, so longer text is cut at the column edge: a
									// 200-pixel column with next_x3 35 leaves 165 pixels. Other
									// columns start at their left edge, moved 9 pixels left with
									// checkboxes and left by the row's indent.
									Region m = new Region(new Rectangle(q==0? next_x3:x-(this.Checkboxes?9:0)-IndentSpacing*Items[i].IndentCount,y+3+AnimationFactorY,col_width-(q==0? next_x3:0),15));
									e.Graphics.Clip = m;
									e.Graphics.DrawString(
										text,
										f3, 
										Brushes.Black, 
										System.Convert.ToSingle (q==0? next_x3+20 : x-(this.Checkboxes?9:0)-IndentSpacing*Items[i].IndentCount), 
										System.Convert.ToSingle (y+3+AnimationFactorY));
									e.Graphics.ResetClip();
									m.Dispose();
									x+=Columns[q].ColumnWidth;

									// The box is drawn 17 pixels left of next_x3, and only while
									// the first column is wider than next_x3. CheckState 1, 2 and
									// 3 map to checked, unchecked and mixed, each in its Hot form
									// when the pointer is over this row's box; other values draw
									// nothing.
									if(Checkboxes && q==0 && Columns[q].ColumnWidth > next_x3)
									{
										if(Items[i].CheckState == 1)
										{
											if(!(MouseOverCheckBox && i==MouseOverCheckIndex))
												CheckBoxRenderer.DrawCheckBox(e.Graphics,new Point(next_x3-17,y+3),System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal);
											else
												if(i==MouseOverCheckIndex)
												CheckBoxRenderer.DrawCheckBox(e.Graphics,new Point(next_x3-17,y+3),System.Windows.Forms.VisualStyles.CheckBoxState.CheckedHot);
										}
										if(Items[i].CheckState == 2)
										{
											if(!(MouseOverCheckBox && i==MouseOverCheckIndex))
												CheckBoxRenderer.DrawCheckBox(e.Graphics,new Point(next_x3-17,y+3),System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal);
											else
												if(i==MouseOverCheckIndex)
												CheckBoxRenderer.DrawCheckBox(e.Graphics,new Point(next_x3-17,y+3),System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedHot);
										}
										if(Items[i].CheckState == 3)
										{
											if(!(MouseOverCheckBox && i==MouseOverCheckIndex))
												CheckBoxRenderer.DrawCheckBox(e.Graphics,new Point(next_x3-17,y+3),System.Windows.Forms.VisualStyles.CheckBoxState.MixedNormal);
											else
												if(i==MouseOverCheckIndex)
												CheckBoxRenderer.DrawCheckBox(e.Graphics,new Point(next_x3-17,y+3),System.Windows.Forms.VisualStyles.CheckBoxState.MixedHot);
										}
									}
								}
								else
									break;
							}
						}
						else
						{//its selected
							// A selected row gets a RoyalBlue band and white text; the layout,
							// icon and checkbox logic repeat the unselected branch.
							e.Graphics.FillRectangle(
                                System.Drawing.Brushes.RoyalBlue,
								new Rectangle(0, y , this.Width, ItemHeight));
							int next_x3 = 0;
							for(q=0;q<Columns.Count;q++)
							
							{
								
								if (q==0)
									col_width = Columns[q].ColumnWidth - hScrollBar1.Value;
								else
									col_width = Columns[q].ColumnWidth;
								if(q==0 && Items[i].IndentCount>0)
								{
									next_x3 = x+IndentSpacing*Items[i].IndentCount;
									Items[i].IndentFactor = next_x3;
								}
								else
								{
									next_x3 = x-IndentSpacing*Items[i].IndentCount;
								}
								if(Items[i].Bold && q==0)
								{
									f3.Dispose();
									f3 = new Font("Courier", System.Convert.ToSingle(8), FontStyle.Bold);
									if(Items[i].group_comparison_result == 1)
										e.Graphics.DrawImage(true_dup, next_x3+2, y);
									if(Items[i].group_comparison_result == 2)
										e.Graphics.DrawImage(untrue_dup, next_x3+2, y);
									if(Items[i].group_comparison_result == 3)
										e.Graphics.DrawImage(unknown_dup, next_x3+2 , y);

								}
								else
								{
									f3.Dispose();
									f3 = new Font("Courier", System.Convert.ToSingle(8), FontStyle.Regular);
								}
								
								string text;
								if(q==0)
									text = Items[i].Text;
								else
								{
									if(Items[i].SubItems.Count > q)
										text = Items[i].SubItems[q].Text;
									else
										text = "";
								}
							
								Region m = new Region(new Rectangle(q==0? next_x3:x-(this.Checkboxes?9:0)-IndentSpacing*Items[i].IndentCount,y+3+AnimationFactorY,col_width-(q==0? next_x3:0),15));
								e.Graphics.Clip = m;
								e.Graphics.DrawString(
									text, 
									f3, 
									Brushes.White, 
									System.Convert.ToSingle (q==0? next_x3+20 : x-(this.Checkboxes?9:0)-IndentSpacing*Items[i].IndentCount), 
									System.Convert.ToSingle (y+3+AnimationFactorY));
								e.Graphics.ResetClip();
								m.Dispose();
								x+=Columns[q].ColumnWidth;
                                if (Checkboxes && q == 0 && Columns[q].ColumnWidth > next_x3)
								{
									if(Items[i].CheckState == 1)
									{
										if(!(MouseOverCheckBox && i==MouseOverCheckIndex))
											CheckBoxRenderer.DrawCheckBox(e.Graphics,new Point(next_x3-17,y+3),System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal);
										else
											if(i==MouseOverCheckIndex)
											CheckBoxRenderer.DrawCheckBox(e.Graphics,new Point(next_x3-17,y+3),System.Windows.Forms.VisualStyles.CheckBoxState.CheckedHot);
									}
									if(Items[i].CheckState == 2)
									{
										if(!(MouseOverCheckBox && i==MouseOverCheckIndex))
											CheckBoxRenderer.DrawCheckBox(e.Graphics,new Point(next_x3-17,y+3),System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal);
										else
											if(i==MouseOverCheckIndex)
											CheckBoxRenderer.DrawCheckBox(e.Graphics,new Point(next_x3-17,y+3),System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedHot);
									}
									if(Items[i].CheckState == 3)
									{
										if(!(MouseOverCheckBox && i==MouseOverCheckIndex))
											CheckBoxRenderer.DrawCheckBox(e.Graphics,new Point(next_x3-17,y+3),System.Windows.Forms.VisualStyles.CheckBoxState.MixedNormal);
										else
											if(i==MouseOverCheckIndex)
											CheckBoxRenderer.DrawCheckBox(e.Graphics,new Point(next_x3-17,y+3),System.Windows.Forms.VisualStyles.CheckBoxState.MixedHot);
									}

								}
							}
							
						}

                        // The button is drawn only on the row the pointer is over, at ButtonX + 7
                        // minus the scroll, 75 pixels wide and one row high, in the bold
                        // message-box font; ButtonOn and ButtonDown pick Normal, Hot or Pressed.
                        if (i == ButtonDisplayIndex && this.Button == true)
                        {
                            f3.Dispose();
                            f3 = new Font(SystemFonts.MessageBoxFont, FontStyle.Bold);
                            if (!ButtonOn)
                            {
                                ButtonRenderer.DrawButton(e.Graphics, new Rectangle(this.ButtonX + 7 - this.hScrollBar1.Value, y, 75, ItemHeight), "Delete", f3, false, System.Windows.Forms.VisualStyles.PushButtonState.Normal);
                            }
                            else
                            {

                                if (!ButtonDown)
                                    ButtonRenderer.DrawButton(e.Graphics, new Rectangle(this.ButtonX + 7 - this.hScrollBar1.Value, y, 75, ItemHeight), "Delete", f3, false, System.Windows.Forms.VisualStyles.PushButtonState.Hot);
                                else
                                    ButtonRenderer.DrawButton(e.Graphics, new Rectangle(this.ButtonX + 7 - this.hScrollBar1.Value, y, 75, ItemHeight), "Delete", f3, false, System.Windows.Forms.VisualStyles.PushButtonState.Pressed);
                            }
                        }

                        // Only shown rows advance y.
                        y+=ItemHeight;
					}
					else
						vis_items++;
				}
				else
					break;
			}
			f3.Dispose();
		}

        //custom events
        public delegate void ItemButtonClickedDelegate(ItemButtonClickedArgs e);
        /// <summary>
        /// Raised by MouseUp with ButtonDisplayIndex when the release is over the button of a row
        /// below the header.
        /// </summary>
        public event ItemButtonClickedDelegate ItemButtonClicked;


        public delegate void ItemCheckedDelegate(ItemCheckedEventArgsPlus e);
        /// <summary>
        /// Raised by MouseDown after a checkbox toggle, with the toggled item and its row index.
        /// </summary>
        public event ItemCheckedDelegate ItemChecked;

        public class ItemButtonClickedArgs:EventArgs
        {
            public int ItemIndex;
            public ItemButtonClickedArgs(int index)
            {
                ItemIndex = index;
            }
        }

        public class ItemCheckedEventArgsPlus:EventArgs
        {
            public ListViewItemPlus Item;
            public int Index;
            public ItemCheckedEventArgsPlus(ListViewItemPlus item, int index)
            {
                Item = item;
                Index = index;
            }
        }

        /// <summary>
        /// The typed indexer casts each element, so an element added through the untyped ArrayList
        /// members that is not a ColumnInfo throws InvalidCastException when read.
        /// </summary>
        public class ColumnCollection: System.Collections.ArrayList
        {
            public new ColumnInfo this[int index]  
            {
                get 
                {
                    return( (ColumnInfo)base[index] ); 
                }
                set 
                {
                    base[index] = value; 
                }
            }
        
            public int Add(ColumnInfo value)  
            {
                return( base.Add( value ));
            }
        
            public void Insert(int index, ColumnInfo value)  
            {
                base.Insert( index, value );
            }
        }

        /// <summary>
        /// ColumnWidth drives every layout sum; Shaded makes Paint fill the column and Sorted makes
        /// it draw the sort arrow.
        /// </summary>
        public class ColumnInfo
        {
            public string Text;
            public int ColumnWidth;
            public bool Shaded = false;
            public bool Sorted = false;
            public bool GroupSort = false;
            public bool MouseOver = false;
        }

        /// <summary>
        /// Besides storing the rows, each change here keeps the item back references, ItemIndex
        /// values and the parent's index lists in step with row positions.
        /// </summary>
        public class itemcollection: System.Collections.ArrayList
        {
            private ListViewPlus Parent;
            public new ListViewItemPlus this[int index]  
            {
                get 
                {
                    return( (ListViewItemPlus)base[index] ); 
                }
                set 
                {
                    base[index] = value; 
                }
            }
        
            /// <summary>
            /// ItemIndex is the count before the add, which equals the position base.Add returns:
            /// with 3 items the new one gets 3.
            /// </summary>
            public int Add(ListViewItemPlus value)  
            {
                // ListView must be set before Selected is read below, since the Selected getter
                // reads ListView.selectedIndexes.
                value.ListView = Parent;
                value.ItemIndex = Parent.Items.Count;
                int return_var =base.Add( value );

                Parent.SortData.Add(value.ItemIndex);

                if (value.Selected == true)
                    Parent.selectedIndexes.Add(return_var);

                if (!Parent.DontRedraw)
                {
                    Parent.Invalidate();
                    Parent.vScrollBar1.Invalidate();
                }
                return return_var;
            }

            /// <summary>
            /// Unlike Add, this does not enter selected items in selectedIndexes.
            /// </summary>
            public override void AddRange(ICollection c)
            {
                // Each item gets its list, its position and its sort entry, as Add gives them.
                int index = Count;
                foreach (ListViewItemPlus value in c)
                {
                    value.ListView = Parent;
                    value.ItemIndex = index++;
                    Parent.SortData.Add(value.ItemIndex);
                }
                base.AddRange(c);
                if (!Parent.DontRedraw)
                {
                    Parent.Invalidate();
                    Parent.vScrollBar1.Invalidate();
                }
            }

            /// <summary>
            /// The item is read before removal because its IndentCount decides whether its group
            /// header must be recomputed. For a removed file, no checked files left sets the header
            /// to 2, some sets 3, and all sets Checked to true, which is 1.
            /// </summary>
            public override void RemoveAt(int index)
            {
                ListViewPlus.ListViewItemPlus item = this[index];
                base.RemoveAt(index);

                if (item.IndentCount == 1 && index > 0)
                {
                    // The row before the removed one is one of its group's files or its header
                    // (unless the header went first), so the group lookup begins there.
                    if (GetGroupCheckCount(index - 1) == 0)
                    {
                        this[GetGroupIndex(index - 1)].CheckState = 2;
                    }
                    if (GetGroupCheckCount(index - 1) < GetGroupCount(index - 1)
                        && GetGroupCheckCount(index - 1) > 0)
                    {
                        this[GetGroupIndex(index - 1)].CheckState = 3;
                    }
                    if (GetGroupCheckCount(index - 1) == GetGroupCount(index - 1))
                    {
                        this[GetGroupIndex(index - 1)].Checked = true;
                    }
                }

                // Each index list loses the removed row's first entry and every higher entry moves
                // down one: selected [2, 5, 7] with row 5 removed becomes [2, 6]. The scroll bar's
                // highlight list is shifted the same way.
                if (Parent.checkedIndexes.IndexOf(index) != -1)
                    Parent.checkedIndexes.RemoveAt(Parent.checkedIndexes.IndexOf(index));

                if (Parent.selectedIndexes.IndexOf(index) != -1)
                    Parent.selectedIndexes.RemoveAt(Parent.selectedIndexes.IndexOf(index));

                for (int i = 0; i < Parent.checkedIndexes.Count; i++)
                {
                    if (Parent.checkedIndexes[i] > index)
                        Parent.checkedIndexes[i]--;
                }

                for (int i = 0; i < Parent.selectedIndexes.Count; i++)
                {
                    if (Parent.selectedIndexes[i] > index)
                        Parent.selectedIndexes[i]--;
                }

                if (Parent.lightlyHighlightedIndexes.IndexOf(index) != -1)
                    Parent.lightlyHighlightedIndexes.RemoveAt(Parent.lightlyHighlightedIndexes.IndexOf(index));


                for (int i = 0; i < Parent.lightlyHighlightedIndexes.Count; i++)
                {
                    if (Parent.lightlyHighlightedIndexes[i] > index)
                    {
                        Parent.lightlyHighlightedIndexes[i] -= 1;
                    }
                }

                if (Parent.vScrollBar1.HighLightedIndexes.IndexOf(index) != -1)
                    Parent.vScrollBar1.HighLightedIndexes.RemoveAt(Parent.vScrollBar1.HighLightedIndexes.IndexOf(index));
                                     
                for(int i = 0; i < Parent.vScrollBar1.HighLightedIndexes.Count;i++)
                {
                    if (Parent.vScrollBar1.HighLightedIndexes[i] > index)
                    {
                        Parent.vScrollBar1.HighLightedIndexes[i]--;
                    }
                }
                // Later items move up one position, so their ItemIndex drops by one to match.
                for (int i = index; i < Count; i++)
                    this[i].ItemIndex--;

                // The scroll maximum is set to the item count here, while Paint overwrites it from
                // the rows that fit on the next redraw.
                Parent.vScrollBar1.Maximum = Count;

                if (!Parent.DontRedraw)
                {
                    Parent.Invalidate();
                    Parent.vScrollBar1.Invalidate();
                }
            }

            /// <summary>
            /// TopIndex can only be stored as 0 here, because Items.Count is already 0 when it is
            /// set.
            /// </summary>
            public override void Clear()
            {
                base.Clear();
                Parent.vScrollBar1.Maximum = Count;
                Parent.TopIndex = 0;
                Parent.vScrollBar1.HighLightedIndexes.Clear();
                Parent.lightlyHighlightedIndexes.Clear();
                Parent.selectedIndexes.Clear();
            }

            /// <summary>
            /// Later rows are renumbered and selected and checked entries at or above the insert
            /// point move up: selected [1, 4] with an insert at 4 becomes [1, 5].
            /// </summary>
            public void Insert(int index, System.Windows.Forms.ListViewItem value)  
            {
                base.Insert( index, value );

                // The new item gets its list and position; every later position moves up by one,
                // in the items and in the selected and checked lists, as RemoveAt moves them down.
                ((ListViewItemPlus)value).ListView = Parent;
                for (int i = index; i < Count; i++)
                    this[i].ItemIndex = i;
                for (int i = 0; i < Parent.selectedIndexes.Count; i++)
                {
                    if (Parent.selectedIndexes[i] >= index)
                        Parent.selectedIndexes[i]++;
                }
                for (int i = 0; i < Parent.checkedIndexes.Count; i++)
                {
                    if (Parent.checkedIndexes[i] >= index)
                        Parent.checkedIndexes[i]++;
                }

                if (value.Selected == true)
                    Parent.selectedIndexes.Add(index);
                if (!Parent.DontRedraw)
                {
                    Parent.Invalidate();
                    Parent.vScrollBar1.Invalidate();
                }
            }

            public itemcollection(ListViewPlus parent) 
            {
                Parent = parent;
            }

            /// <summary>
            /// Walks back from a row while rows have IndentCount 1, landing on the group header:
            /// with header, file, file, header, file at 0 to 4, row 2 gives 0 and a header gives
            /// itself.
            /// </summary>
            private int GetGroupIndex(int ItemIndex)
            {
                int thisgroup_index = ItemIndex;

                while (ItemIndex < Count && this[thisgroup_index].IndentCount == 1 && thisgroup_index > -1)
                    thisgroup_index--;
                return thisgroup_index;
            }

            /// <summary>
            /// Counts files after the header, up to the next row without IndentCount 1, whose
            /// Checked is true, which covers CheckState 1 and 3.
            /// </summary>
            private int GetGroupCheckCount(int ItemIndex)
            {
                int thisgroup_index = GetGroupIndex(ItemIndex) + 1;
                int checkcount = 0;

                while (thisgroup_index < this.Count && this[thisgroup_index].IndentCount == 1)
                {

                    if (this[thisgroup_index].Checked == true)
                        checkcount++;

                    thisgroup_index++;

                }
                return checkcount;
            }

            /// <summary>
            /// Counts the files after the group header up to the next row whose IndentCount is not
            /// 1.
            /// </summary>
            private int GetGroupCount(int ItemIndex)
            {
                int thisgroup_index = GetGroupIndex(ItemIndex) + 1;
                int newcount = 0;

                while (thisgroup_index < this.Count && this[thisgroup_index].IndentCount == 1)
                {
                    thisgroup_index++;
                    newcount++;
                }
                return newcount;
            }
        }

        /// <summary>
        /// Typed int view over an ArrayList; the indexer unboxes, so a stored non-int throws
        /// InvalidCastException when read.
        /// </summary>
        public class SortDataCollection: System.Collections.ArrayList  
        {
            public new int this[int index] 
            {
                get 
                {
                    return( (int)base[index] ); 
                }
                set 
                {
                    base[index] = value; 
                }
            }

            public int Add(int value)  
            {
                return( base.Add( value ));
            }
        }

        /// <summary>
        /// Position 0 mirrors the item's Text and Paint reads position q for column q, so column 1
        /// shows element 1.
        /// </summary>
        public class ListViewSubItemCollectionPlus: System.Collections.ArrayList
        {
            public new ListViewPlus.ListViewSubItemPlus this[int index]  
            {
                get 
                {
                    return( (ListViewPlus.ListViewSubItemPlus)base[index] ); 
                }
                set 
                {
                    base[index] = value; 
                }
            }
            public int Add(ListViewPlus.ListViewItemPlus value)  
            {
                int return_var = base.Add(value);
                return return_var;
            }

            /// <summary>
            /// Wraps the text in a new ListViewSubItemPlus and returns its position.
            /// </summary>
            public int Add(string text)
            {
                int return_var;
                ListViewPlus.ListViewSubItemPlus l = new ListViewPlus.ListViewSubItemPlus();
                l.Text = text;
                return_var = base.Add(l);
                return return_var;
            }
        }

        /// <summary>
        /// Its SubItems, Selected, Index, CheckState and Text hide the base ListViewItem members
        /// and keep their state in this list control instead.
        /// </summary>
        public class ListViewItemPlus: System.Windows.Forms.ListViewItem
        {
            /// <summary>
            /// 1, 2 and 3 pick the icon drawn on a bold row; 0 draws none.
            /// </summary>
            public int group_comparison_result = 0;

            /// <summary>
            /// This collection hides the base SubItems, and Paint reads this one.
            /// </summary>
            public ListViewSubItemCollectionPlus SubItems = new ListViewSubItemCollectionPlus();
            /// <summary>
            /// Bold rows show their first cell in bold with the group icon.
            /// </summary>
            public bool Bold=false;

            // this boolean says whether or not to
            // draw a checkmark for this item
            public bool Checkmark=false;

            /// <summary>
            /// Set by itemcollection Add, AddRange and Insert. Selected reads it without a null
            /// check, so it works only after the item is in a list; CheckState skips its list
            /// bookkeeping while it is null.
            /// </summary>
            public ListViewPlus ListView;

            /// <summary>
            /// 1 checked, 2 unchecked (the start value), 3 mixed.
            /// </summary>
            int _checkstate = 2;
            /// <summary>
            /// Paint skips a hidden row and gives its slot to the next row.
            /// </summary>
            public bool Hidden=false;

            /// <summary>
            /// The item's position in Items, kept by itemcollection; the selection and check lists
            /// store these values.
            /// </summary>
            public int ItemIndex;

            public override void Remove() 
            {
                base.Remove ();
            }

            /// <summary>
            /// Hides the base Index and returns the position kept by itemcollection.
            /// </summary>
            public int Index
            {
                get
                {
                    return ItemIndex;
                }
            }

            /// <summary>
            /// Setting true on a row already listed writes the same value back through the indexer,
            /// which only repaints; true on an unlisted row goes through SelectedIndexes.Add, which
            /// clears the list first when MultiSelect is false; false removes the first occurrence.
            /// </summary>
            public bool Selected
            {
                get
                {
                    if (ListView.selectedIndexes.Contains(ItemIndex))
                        return true;
                    return false;
                }
                set
                {
                    if (value == true && ListView.selectedIndexes.Contains(ItemIndex))
                        ListView.selectedIndexes[
                            ListView.selectedIndexes.IndexOf(ItemIndex)] = ItemIndex;
                    else
                    {
                        if (value == true)
                            ListView.selectedIndexes.Add(ItemIndex);
                        else
                        if(ListView.selectedIndexes.Contains(ItemIndex))
                            ListView.selectedIndexes.RemoveAt(ListView.selectedIndexes.IndexOf(ItemIndex));
                    }
                }
            }

            /// <summary>
            /// The value is stored before the bookkeeping, so the group counts below already see
            /// the new state.
            /// </summary>
            public int CheckState
			{
				
				get
				{
					return _checkstate;
				}
				
				set
				{
					_checkstate = value;
                    // checkedIndexes holds the row only for state 1, so moving to 2 or 3 removes
                    // it.
                    if (ListView != null)
                    {
                        if (value == 1)
                        {
                            if (!ListView.checkedIndexes.Contains(ItemIndex))
                                ListView.checkedIndexes.Add(ItemIndex);
                        }
                        else
                            if (ListView.checkedIndexes.Contains(ItemIndex))
                            ListView.checkedIndexes.RemoveAt(ListView.checkedIndexes.IndexOf(ItemIndex));

                        // A file's change recomputes its header: none checked gives 2, some give
                        // 3, all give Checked true. Example: three files with the second just
                        // checked is 1 of 3, so the header becomes 3. Setting the header does not
                        // recurse, since its IndentCount is 0.
                        if (IndentCount == 1)
                        {
                            if (GetGroupCheckCount(ItemIndex) == 0)
                            {
                                ListView.Items[GetGroupIndex(ItemIndex)].CheckState = 2;
                            }
                            if (GetGroupCheckCount(ItemIndex) < GetGroupCount(ItemIndex)
                                && GetGroupCheckCount(ItemIndex) > 0)
                            {
                                ListView.Items[GetGroupIndex(ItemIndex)].CheckState = 3;
                            }
                            if (GetGroupCheckCount(ItemIndex) == GetGroupCount(ItemIndex))
                            {
                                ListView.Items[GetGroupIndex(ItemIndex)].Checked = true;
                            }
                        }
                    }
				}
			}

            /// <summary>
            /// Same backward walk to the group header as in itemcollection, through ListView.Items.
            /// </summary>
            private int GetGroupIndex(int ItemIndex)
            {
                int thisgroup_index = ItemIndex;

                while (ListView.Items[thisgroup_index].IndentCount == 1 && thisgroup_index>-1)
                    thisgroup_index--;
                return thisgroup_index;
            }

            private int GetGroupCheckCount(int ItemIndex)
            {
                int thisgroup_index = GetGroupIndex(ItemIndex) + 1;
                int checkcount = 0;

                while (thisgroup_index < this.ListView.Items.Count 
                    && ListView.Items[thisgroup_index].IndentCount == 1)
                {

                    // The double negation counts a file whose Checked is true, that is CheckState
                    // 1 or 3.
                    if (!ListView.Items[thisgroup_index].Checked == false)
                        checkcount++;

                    thisgroup_index++;

                }
                return checkcount;
            }

            private int GetGroupCount(int ItemIndex)
            {
                int thisgroup_index = GetGroupIndex(ItemIndex) + 1;
                int newcount = 0;

                while (thisgroup_index < ListView.Items.Count && ListView.Items[thisgroup_index].IndentCount == 1)
                {
                    thisgroup_index++;
                    newcount++;
                }
                return newcount;
            }

			
			/// <summary>
			/// Only CheckState 2 reads as unchecked; 1, 3 and any other value read true. Setting
			/// true stores 1 and false stores 2.
			/// </summary>
			public bool Checked
			{
				get 
				{
					if (_checkstate == 2)
						return false;
					else 
                        return true;
				}
				set
				{
					if(!value)
						this.CheckState = 2;
					else
                        if(value)
						this.CheckState = 1;
				}
			}

			int _indentFactor;
			
			/// <summary>
			/// Written by Paint for indented rows as the x where the first cell starts; MouseMove,
			/// MouseDown and MouseClick use it to place the checkbox hit box, and a row not yet
			/// painted holds 0.
			/// </summary>
			public int IndentFactor
			{
				get
				{
					return _indentFactor;
				}
				set
				{
					_indentFactor = value;
				}
			}
            string _text="";
			
			/// <summary>
			/// Text is mirrored into SubItems[0], so it must be set before column sub-items are
			/// added: Text "a" then Add("b") puts "b" at index 1 and Paint shows it in column 1;
			/// adding "b" first makes it index 0, and setting Text then overwrites it.
			/// </summary>
			public string Text
			{
				get
				{
					return _text;
				}
				set
				{
					_text = value;
					if(this.SubItems.Count==0)
                        this.SubItems.Add(value);
                    else
						this.SubItems[0].Text = value;

				}
			}

			

		}

        /// <summary>
        /// The Text field hides the base property, and Paint reads this field.
        /// </summary>
        public class ListViewSubItemPlus: System.Windows.Forms.ListViewItem.ListViewSubItem
        {
            public string Text;
            public double SortValue = 0;
        }

        /// <summary>
        /// Writing through the indexer repaints the parent; Add, Clear and RemoveAt do not.
        /// </summary>
        public class SelectedIndexes: System.Collections.ArrayList
        { 
            private ListViewPlus Parent;
            public new int this[int index] 
            {
                get 
                {
                    return( (int)base[index] ); 
                }
                set 
                {
                    base[index] = value; 
                    Parent.Invalidate();
                }
            }

            /// <summary>
            /// With MultiSelect off the list is cleared before each add, keeping one index at most.
            /// </summary>
            public override int Add(object value)  
            {
                if(Parent.MultiSelect == false)
                    this.Clear ();

                int return_var =  base.Add(value);

                return return_var;
            }

            public SelectedIndexes(ListViewPlus parent) 
            {
                Parent = parent;
            }
        }

        /// <summary>
        /// Unlike SelectedIndexes, Add keeps earlier entries whatever MultiSelect is.
        /// </summary>
        public class LightlyHighlightedIndexes: System.Collections.ArrayList
        { 
            private ListViewPlus Parent;
            public new int this[int index] 
            {
                get 
                {
                    return( (int)base[index] ); 
                }
                set 
                {
                    base[index] = value; 
                    Parent.Invalidate();
                }
            }

            public override int Add(object value)  
            {
                int return_var =  base.Add(value);

                return return_var;
            }

            public LightlyHighlightedIndexes(ListViewPlus parent) 
            {
                Parent = parent;
            }
        }

        /// <summary>
        /// Only writes through the indexer repaint the parent; entries are added and removed by the
        /// CheckState setter and itemcollection.
        /// </summary>
        public class CheckedIndexes: System.Collections.ArrayList
        { 
            private ListViewPlus Parent;
            public new int this[int index] 
            {
                get 
                {
                    return( (int)base[index] ); 
                }
                set 
                {
                    base[index] = value; 
                    Parent.Invalidate();
                }
            }

            public CheckedIndexes(ListViewPlus parent) 
            {
                Parent = parent;
            }
        }

        public delegate void HeaderClickDelegate(HeaderClickArgs e);
        public class HeaderClickArgs:EventArgs
        {
            public int Header;
            public HeaderClickArgs(int header)
            {
                Header = header;
            }
        }

        /// <summary>
        /// True when the row index is anywhere in selectedIndexes.
        /// </summary>
        private bool IsItemSelected(int i)
        {
            if (selectedIndexes.IndexOf(i) == -1)
            return false;

            return true;
        }

		/// <summary>
		/// Places the vertical bar at the right edge below the 21-pixel header and sets its step to
		/// one page of rows.
		/// </summary>
		private void ListViewPlus_Load(object sender, System.EventArgs e)
		{
			int i = this.Parent.Controls.IndexOf(this);
            this.vScrollBar1.StepIncrementer = this.ReturnMaxVisibleItems();
            this.vScrollBar1.Location = new System.Drawing.Point(this.Width - this.vScrollBar1.Width, 21);
            this.vScrollBar1.Height = this.Height - 32 - 8;
		}

		/// <summary>
		/// A left click in the header maps the scrolled x to a column and raises HeaderClicked,
		/// with -1 off any column. A right click below the header selects the row with the same
		/// Shift and Ctrl rules as MouseDown, then raises ItemRightClicked.
		/// </summary>
		private void ListViewPlus_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
            int column;
			int itemnum;
			
			if(e.Button == System.Windows.Forms.MouseButtons.Left)
			{
                if (e.Y < ItemStartY)
                {
                    itemnum = -1;
                    column = GetColumnAtPosition(e.X + hScrollBar1.Value);
                    OnHeaderClick(new MouseHeaderArgs(column));       
                }

            }
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {

                itemnum = (e.Y - ItemStartY) / ItemHeight;
                // Below the last row there is no item to select or to raise the event for, as
                // MouseDown also finds.
                if (VisibleItemToRealItem(itemnum) >= Items.Count)
                    return;
                int tmp_itemstart;
                int tmp_itemfactor;
                tmp_itemstart = this.ItemStartY + this.ItemHeight*this.RealItemToVisibleItem(VisibleItemToRealItem(itemnum));
                if(this.Items[VisibleItemToRealItem(itemnum)].IndentCount == 0)
                    tmp_itemfactor = this.Items[VisibleItemToRealItem(itemnum)].IndentFactor;
                else
                    tmp_itemfactor = this.Items[VisibleItemToRealItem(itemnum)].IndentFactor - 17;
                // Selection is skipped when checkboxes and the button are both on and the pointer
                // is within 17 pixels right of the box start, or in the unscrolled span ButtonX to
                // ButtonX + 75; ItemRightClicked is raised either way.
                if (!(this.Checkboxes && e.X >= tmp_itemfactor && (e.X <= tmp_itemfactor + 17
                     || (e.X >= ButtonX && e.X <= ButtonX + 75)) && Button))
                {
                    if (VisibleItemToRealItem(itemnum) < Items.Count)
                    {
                        if (!CtrlIsDown)
                        {
                            if (!ShiftIsDown)
                                SetSelected(VisibleItemToRealItem(itemnum));
                            else
                            {
                                // Shift extends from the first selected row, or selects the
                                // clicked row alone when nothing is selected.
                                SetSelectedRange(selectedIndexes.Count == 0 ? VisibleItemToRealItem(itemnum) : selectedIndexes[0], VisibleItemToRealItem(itemnum));                                
                            }
                        }
                        else
                            SetSelectedAdd(VisibleItemToRealItem(itemnum));
                        this.Invalidate();
                    }
                }
                  
                // Raised only for a row inside the list, because clicks below the last row
                // returned earlier.
                if (ItemRightClicked != null)
                    ItemRightClicked(new ItemRightClickedEventArgs(VisibleItemToRealItem(itemnum)));
            }
        }

		/// <summary>
		/// Counts checked rows from the given row, which is included, up to the next header: a
		/// checked header with two checked files gives 3.
		/// </summary>
		private int CountCheckedItemsInGroup(int group_start_pos)
		{
			int checkcount = 0;
			int i=0;
			for(i=group_start_pos;i<Items.Count;i++)
			{
				if(this.Items[i].IndentCount == 0 && i > group_start_pos)
				{
					return checkcount;
				}
				if(this.Items[i].Checked == true)
				{
					checkcount++;
				}
			}
			return checkcount;
		}
		
		/// <summary>
		/// Walks back to the nearest IndentCount 0 row but never tests row 0: from 5 with a header
		/// at 3 it returns 3, and with no header between 1 and the start it returns 0.
		/// </summary>
		private int GetThisGroupIndex(int index)
		{
			int i=0;
			for(i= index;i>0;i--)
			{
				if(this.Items[i].IndentCount == 0)
				{
					return i;
				}
                
			}
            return i;
		}

		/// <summary>
		/// Walks back to the group header, then counts the header and every row up to the next
		/// header: header, file, file, header from row 2 gives 3.
		/// </summary>
		public int GetGroupItemQuantity(int start_index)
		{
			int i=0;
			int count=0;

			for(i=start_index;Items[i].IndentCount>0;i--) 
			{
				//nothing to do here
			}

			for(int j = i;j<this.Items.Count;j++)
			{
				if(this.Items[j].IndentCount == 0 && j > i)
				{
					return count;
				}
				else
				{
					count++;
				}
			}
			return count;
		}

        public delegate void ItemRightClickedDelegate(ItemRightClickedEventArgs e);
        public event ItemRightClickedDelegate ItemRightClicked;
         
        public delegate void ItemDoubleClickedDelegate(ItemDoubleClickedEventArgs e);
        public event ItemDoubleClickedDelegate ItemDoubleClicked;

        public class ItemRightClickedEventArgs:EventArgs
        {
            public int Index;
            public ItemRightClickedEventArgs(int index)
            {
                Index = index;
            }
        }

        public class ItemDoubleClickedEventArgs:EventArgs
        {
            public int Index;
            public ItemDoubleClickedEventArgs(int index)
            {
                Index = index;
            }
        }

        /// <summary>
        /// Slot v, counted from the first row under the header, is row TopIndex + v.
        /// </summary>
        private int VisibleItemToRealItem(int visible_item)
        {
            return this.TopIndex + visible_item;
        }

        /// <summary>
        /// Returns -1 outside TopIndex to TopIndex plus the page size, bounds included; otherwise
        /// the slot number.
        /// </summary>
        private int RealItemToVisibleItem(int real_item)
        {
            if (real_item < this.TopIndex || real_item > this.TopIndex + ReturnMaxVisibleItems())
            {
                return -1;
            }
            else
            {
                return real_item - this.TopIndex;
            }
        }

		/// <summary>
		/// Returns true for every key, so arrows and Tab reach KeyDown instead of moving focus.
		/// keyData carries modifier bits, so Shift+Down does not match Keys.Down. This runs before
		/// KeyDown for the same press.
		/// </summary>
		protected  override bool IsInputKey(System.Windows.Forms.Keys keyData)
		{
			// An empty list has no row to select.
			if(this.Items.Count == 0)
				return true;
			// Down selects row 0 when nothing is selected, or scrolls the first selected row into
			// view; Up scrolls to the row above it. The move itself happens in KeyDown.
			if(keyData == System.Windows.Forms.Keys.Down)
			{
				if(this.selectedIndexes.Count == 0)
				{
					this.SetSelected(0);
					this.EnsureVisible(0);
				}
				else
				{
					EnsureVisible(selectedIndexes[0]);
					this.SetSelected(selectedIndexes[0]);
				}
				return true;
			}
			else if(keyData == System.Windows.Forms.Keys.Up)
			{
				if(this.selectedIndexes.Count == 0)
				{
					this.SetSelected(0);
					this.EnsureVisible(0);
				}
				else
				{
					this.EnsureVisible(this.selectedIndexes[0]-1);
					this.SetSelected(selectedIndexes[0]);
				}
				return true;
			}
			return true;
		}

        /// <summary>
        /// Clearing first makes this a single selection; the Selected setter then finds the row
        /// listed and only rewrites it, which repaints. The index must be a valid row.
        /// </summary>
        private void SetSelected(int index)
        {
            this.selectedIndexes.Clear();
            this.selectedIndexes.Add(index);
            this.Items[index].Selected = true;



        }

        /// <summary>
        /// Adds rows from start toward end in either direction, so [0] stays the anchor: start 5
        /// and end 2 give [5, 4, 3, 2]. With MultiSelect off each Add clears the list, leaving only
        /// end.
        /// </summary>
        private void SetSelectedRange(int start, int end)
        {
            this.selectedIndexes.Clear();
            if (end >= start)
            {
                for (int i = start; i <= end; i++)
                {
                    this.selectedIndexes.Add(i);
                    this.Items[i].Selected = true;
                }
            }
            else
            {
                for (int i = start; i >= end; i--)
                {
                    this.selectedIndexes.Add(i);
                    this.Items[i].Selected = true;
                }

            }       
        }

        /// <summary>
        /// Ctrl-click adds the row; with MultiSelect off, Add replaces the selection instead.
        /// </summary>
        private void SetSelectedAdd(int index)
        {
            this.selectedIndexes.Add(index);
        }

		private void vScrollBar1_ValueChanged(object sender, System.EventArgs e)
		{
            TopIndex = this.vScrollBar1.Value;
            this.Invalidate();
		}

		/// <summary>
		/// Tracks the pointer: header cursor or column drag, the hovered row for the button and
		/// semi-select, and which checkbox is under it, then repaints the whole control on every
		/// move.
		/// </summary>
		private void ListViewPlus_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			int x = 0;
			int i = 0;
			if(Columns.Count > 0)
			{
            // ButtonX is recomputed from the first three columns when there are three, so a list
            // with fewer columns does not throw here.
            if (Columns.Count > 2)
                this.ButtonX = Columns[0].ColumnWidth + Columns[1].ColumnWidth + Columns[2].ColumnWidth;
				// The header loop walks columns in scrolled coordinates and stops at the first
				// column containing the pointer or whose left edge is within 5 pixels of it; only
				// the latter sets the VSplit cursor.
				if(!(this.MouseIsDown))
				{
					if(e.Y < ItemStartY)
					{
					x = 0;
					
					for(i=0;i<this.Columns.Count;i++)
					{
						if(e.X > x-hScrollBar1.Value && e.X < x+Columns[i].ColumnWidth-hScrollBar1.Value)
						{
							if(!(MouseIsDown) && e.X > x-hScrollBar1.Value && e.X < x-hScrollBar1.Value)
								this.Cursor = System.Windows.Forms.Cursors.Default;
							break;
						}
						else if(e.X >= x-5-hScrollBar1.Value && e.X <= x+5-hScrollBar1.Value)
						{
							this.Cursor = System.Windows.Forms.Cursors.VSplit;
							break;
							
						}
						else
							x+=Columns[i].ColumnWidth;
					}
					}
					if(e.Y > ItemStartY)
						MouseOverColumn = -1;
				}
				else
				{
					if(ItemOnHeaderSizer)
					{
						if(e.X > 2)
						{
							// The new width is the unscrolled pointer x minus the widths of the
							// columns before it: widths 100 and 150, dragging column 1 at x 320
							// with no scroll, gives 220. Positions at x 2 or less are ignored.
							Columns[MouseDownOnHeaderIndex].ColumnWidth = 
								GetColumnWidth(e.X + this.hScrollBar1.Value,MouseDownOnHeaderIndex);
							ColumnResized(new EventArgs());
						}
					}
				}
			}

			// Row under the pointer, stored as ButtonDisplayIndex without a range check; the
			// checks below run only for a real row.
			int tmp_index = (e.Y - ItemStartY)/ItemHeight + TopIndex;
            this.ButtonDisplayIndex = tmp_index;
			if(tmp_index<Items.Count && tmp_index>-1)
			{
                if (SemiSelect)
                    SemiSelectedIndex = ButtonDisplayIndex;
                else
                    SemiSelectedIndex = -1;
                if (e.X > ButtonX - hScrollBar1.Value && e.X <= ButtonX + 75 - hScrollBar1.Value && e.Y > ItemStartY)
                    ButtonOn = true;
                else
                    ButtonOn = false;
				// Checkbox hit position: a header row uses its IndentFactor directly, an indented row
				// its IndentFactor minus the 17-pixel checkbox width, where Paint draws the box.
				if(this.Items[tmp_index].IndentCount == 0)
					x = Items[tmp_index].IndentFactor;
				else
					x = Items[tmp_index].IndentFactor - 17; 
			
				// The checkbox hit area is 17 by 17 pixels from the row's top and from x;
				// MouseOverCheckIndex works out to the hovered row itself.
				int item_y = ItemStartY + ItemHeight*RealItemToVisibleItem(tmp_index);
				if(e.X >= x && e.X <= x+17 && e.Y >= item_y && e.Y <= item_y+17)
				{
					this.MouseOverCheckBox = true;
                    this.MouseOverCheckIndex = this.TopIndex+RealItemToVisibleItem(tmp_index);
				}
				else
				{
					this.MouseOverCheckBox = false;
                    this.MouseOverCheckIndex = -1;
				}
					
			}
            this.CurrentMouseCoords.X = e.X;
            this.CurrentMouseCoords.Y = e.Y;
            this.Invalidate();
		}

        /// <summary>
        /// Subtracts the widths of the columns before the given one from X.
        /// </summary>
        private int GetColumnWidth(int X, int column)
		{
			int width = X;
            for (int i = 0; i < column; i++)
			{
				width-= Columns[i].ColumnWidth;
			}
			return width;
		}
		/// <summary>
		/// Takes unscrolled X; a boundary pixel or a position past the last column gives -1: widths
		/// 100 and 150 put 120 in column 1 and 100 in none.
		/// </summary>
		private int GetColumnAtPosition(int X)
		{
            int x = 0;
			for(int i =0;i<this.Columns.Count;i++)
			{
				if(X > x && X < x + this.Columns[i].ColumnWidth)
				{
					return i;
				}
				x+=Columns[i].ColumnWidth;
			}
			return -1;
		}
		/// <summary>
		/// The two comparisons together mean equality: true only when X is exactly a column's right
		/// edge in scrolled coordinates, such as 100 or 250 for widths 100 and 150 with no scroll.
		/// </summary>
		private bool WasMouseOnEndOfHeader(int X)
		{
			int x_position = hScrollBar1.Value - hScrollBar1.Value - hScrollBar1.Value;
			for(int i=0;i<this.Columns.Count;i++)
			{
				if(x_position+Columns[i].ColumnWidth >= X 
					&& x_position + Columns[i].ColumnWidth <= X)
				{
					return true;
				}
				x_position+=Columns[i].ColumnWidth;
			}
			return false;
		}
		/// <summary>
		/// Same exact right-edge test, returning that column, and the last column when none
		/// matches.
		/// </summary>
		private int GetColumnEndIndex(int X)
		{
			int x_position = hScrollBar1.Value - hScrollBar1.Value - hScrollBar1.Value;
			for(int i=0;i<this.Columns.Count;i++)
			{
				if(x_position+Columns[i].ColumnWidth >= X 
					&& x_position + Columns[i].ColumnWidth <= X)
				{
					return i;
				}
				x_position+=Columns[i].ColumnWidth;
			}
			return this.Columns.Count-1;
		}

		private void hScrollBar1_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
		}

		private void hScrollBar1_ValueChanged(object sender, System.EventArgs e)
		{
			this.Invalidate();
		}

		/// <summary>
		/// Integer division: a 20-character string gives 2.
		/// </summary>
		private int ReturnStringWidth(string in_string)
		{
			return in_string.Length/8;
		}

		/// <summary>
		/// Characters that fit at 6 pixels each, capped at the string length: width 100 gives 16,
		/// and a 10-character string gives 10.
		/// </summary>
		private int ReturnVisibleStringQuantityForColumnWidth(int string_length, int width)
		{
			int quantity = (width / 6);
			if(quantity > string_length)
				return string_length;
			else
				return width / 6;
		}

		/// <summary>
		/// Focuses the list, starts a column drag when the press is on a header edge, and otherwise
		/// handles buttons, checkboxes and selection for a left press below the header.
		/// </summary>
		private void ListViewPlus_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.MouseIsDown = true;
			// The list takes the keyboard focus itself (vScrollBar1 is no tab stop), so its keys
			// reach KeyDown.
			this.Focus();
			MousePositionWhenDown = new Point(e.X, e.Y);
			// Both tests are needed: a right edge below the header is an ordinary row press.
			if(this.WasMouseOnEndOfHeader(e.X) && e.Y < this.ItemStartY)
			{
				this.MouseDownOnHeaderIndex = this.GetColumnEndIndex(e.X);
				this.ItemOnHeaderSizer = true;
			}
			else
			{
				this.ItemOnHeaderSizer = false;
                if (Button && e.X > ButtonX - hScrollBar1.Value && e.X < ButtonX + 75 - hScrollBar1.Value && ButtonDisplayIndex < Items.Count && e.Y > this.ItemStartY)
                    ButtonDown = true;
				// For a left press below the header, the button test near the end sets ButtonDown
				// again, comparing against ButtonX without subtracting the horizontal scroll.
				if(e.Button == System.Windows.Forms.MouseButtons.Left)
				{
					if(e.Y >= ItemStartY)
					{
						if(this.Checkboxes)
						{
							for(int i = this.TopIndex; 
								i < this.ReturnMaxVisibleItems() + TopIndex; 
								i++)
							{
								if (i < Items.Count)
								{
									int tmp_itemstart;
									int tmp_itemfactor;
									if(this.Items[i].IndentCount == 0)
										tmp_itemfactor = this.Items[i].IndentFactor;
									else
										tmp_itemfactor = this.Items[i].IndentFactor - 17;
									tmp_itemstart = this.ItemStartY + this.ItemHeight*this.RealItemToVisibleItem(i);

									if(e.X >= tmp_itemfactor && e.X <= tmp_itemfactor+17
										&& e.Y >= tmp_itemstart && e.Y <= tmp_itemstart+17)
									{
										// A checked or mixed box becomes unchecked and an
										// unchecked one becomes checked; ItemChecked is raised and
										// the scan stops at the first box hit.
										if(this.Items[i].CheckState == 1 || this.Items[i].CheckState == 3)
											Items[i].CheckState = 2;
										else
											this.Items[i].CheckState = 1;
										// A group header's new state goes to each of its files.
										int new_state = Items[i].CheckState;
										// The loop runs only when the toggled row is a header.
										// Example: an unchecked header with three files becomes 1,
										// then each file is set to 1, and each file's setter
										// recomputes the header, which ends at 1.
										for (int j = i + 1; Items[i].IndentCount == 0 && j < Items.Count && Items[j].IndentCount == 1; j++)
											Items[j].CheckState = new_state;
										
                                        this.Invalidate();
                                        if (this.ItemChecked != null)
                                            this.ItemChecked(new ItemCheckedEventArgsPlus(this.Items[i], i));
										break;
									}
								}
							}
						}
						
						int itemnum;
						itemnum = (e.Y - ItemStartY)/ItemHeight;
                        if (VisibleItemToRealItem(itemnum) < Items.Count)
                        {
						int tmp_itemstart;
						int tmp_itemfactor;
						tmp_itemstart = this.ItemStartY + this.ItemHeight*this.RealItemToVisibleItem(VisibleItemToRealItem(itemnum));
						if(this.Items[VisibleItemToRealItem(itemnum)].IndentCount == 0)
							tmp_itemfactor = this.Items[VisibleItemToRealItem(itemnum)].IndentFactor;
						else
							tmp_itemfactor = (this.Items[VisibleItemToRealItem(itemnum)].IndentFactor* this.Items[VisibleItemToRealItem(itemnum)].IndentCount) - 17;
						// A press on the row's checkbox area does not change the selection.
						if (CanItemBeSelected(e.X, Items[VisibleItemToRealItem(itemnum)].IndentFactor, Items[VisibleItemToRealItem(itemnum)].IndentCount))
						{
				            if(VisibleItemToRealItem(itemnum) < Items.Count)
				            {
					            if(!CtrlIsDown)
					            {
						            if(!ShiftIsDown)
							            SetSelected(VisibleItemToRealItem(itemnum));
						            else
						            {
                                        SetSelectedRange(selectedIndexes.Count == 0 ? VisibleItemToRealItem(itemnum) : selectedIndexes[0], VisibleItemToRealItem(itemnum));
						            }
					            }
					            else
						            SetSelectedAdd(VisibleItemToRealItem(itemnum));
					            this.Invalidate();
				            }
						}
                        }
                        // Uses the unscrolled span ButtonX to ButtonX + 75.
                        if (e.X > this.ButtonX && e.X < this.ButtonX + 75 && this.ButtonDisplayIndex < this.Items.Count && e.Y > this.ItemStartY)
                        {
                            this.ButtonDown = true;
                            this.Invalidate();
                        }
                        else
                        {
                            this.ButtonDown = false;
                        }
					}
				}
				this.Invalidate();
			}
		}

		/// <summary>
		/// Clicks on the checkbox area are not treated as row selection: for an indented row the 17
		/// pixels left of IndentFactor, for a header the 16 pixels right of it.
		/// </summary>
		private bool CanItemBeSelected(int X, int IndentFactor, int IndentCount)
		{
			if(this.Checkboxes && (IndentCount > 0 && X > IndentFactor - 17 && X < IndentFactor))
				return false;
			else if(this.Checkboxes && (IndentCount == 0 && X > IndentFactor && X < (IndentFactor + 16)))
				return false;
			return true;
		}

		/// <summary>
		/// Raises ItemButtonClicked when the release is inside the scrolled button span on a row
		/// index below Items.Count and below the header.
		/// </summary>
		private void ListViewPlus_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.MouseIsDown = false;
			if (Button && e.X > ButtonX - hScrollBar1.Value && e.X < ButtonX + 75 - hScrollBar1.Value && ButtonDisplayIndex < Items.Count&&e.Y > this.ItemStartY)
			{
				this.ButtonDown = false;
				if (this.ItemButtonClicked != null)
					this.ItemButtonClicked(new ItemButtonClickedArgs(this.ButtonDisplayIndex));
			}
			this.Cursor = System.Windows.Forms.Cursors.Default;
		}

		private void ListViewPlus_MouseLeave(object sender, System.EventArgs e)
		{
			this.Cursor = System.Windows.Forms.Cursors.Default;
			MouseOverColumn = -1;
			this.ButtonDown = false;
			this.Invalidate();
		}

		public event HeaderClickDelegate HeaderClicked;

		/// <summary>
		/// Passes on the column from MouseHeaderArgs, which is -1 when the click was off every
		/// column.
		/// </summary>
		protected virtual void OnHeaderClick(MouseHeaderArgs e) 
		{
			if (HeaderClicked != null)
				HeaderClicked(new HeaderClickArgs (e.column));
		}

		/// <summary>
		/// Arrow keys move a single selection through the indexer, which repaints, and then through
		/// SetSelected. EnsureVisible ran in IsInputKey before this, using the selection as it was
		/// before the move.
		/// </summary>
		private void ListViewPlus_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.ShiftKey)
                this.ShiftIsDown = true;
            if (e.KeyCode == System.Windows.Forms.Keys.ControlKey)
                this.CtrlIsDown = true;
            // Arrow keys move a single selection by one row and leave a multi-row selection
            // unchanged; with nothing selected, index 0 is added if the list has rows.
            if (e.KeyCode == System.Windows.Forms.Keys.Down)
            {
                if (this.selectedIndexes.Count == 0 && this.Items.Count > 0)
                    this.selectedIndexes.Add(0);
                else if (this.selectedIndexes.Count == 1)
                {
                    if (this.selectedIndexes[0] + 1 < this.Items.Count)
                    {
                        this.selectedIndexes[0] = selectedIndexes[0] + 1;
                        this.SetSelected(this.selectedIndexes[0]);
                    }
                }
            }
            if (e.KeyCode == System.Windows.Forms.Keys.Up)
            {
                if (this.selectedIndexes.Count == 0 && this.Items.Count > 0)
                    this.selectedIndexes.Add(0);
                else if (this.selectedIndexes.Count == 1)
                {
                    if (this.selectedIndexes[0] > 0)
                    {
                        this.selectedIndexes[0] = selectedIndexes[0] - 1;
                        this.SetSelected(this.selectedIndexes[0]);
                    }
                }
            }

		}

		/// <summary>
		/// Clears the modifier flags that MouseClick and MouseDown read for Shift and Ctrl
		/// selection.
		/// </summary>
		private void ListViewPlus_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == System.Windows.Forms.Keys.ShiftKey)
				this.ShiftIsDown = false;
			if(e.KeyCode == System.Windows.Forms.Keys.ControlKey)
				this.CtrlIsDown = false;
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			Animate();
		}

		private void hScrollBar1_SizeChanged(object sender, System.EventArgs e)
		{
		}

		private void ListViewPlus_SizeChanged(object sender, System.EventArgs e)
		{
		}

        /// <summary>
        /// Keeps the vertical bar's height and page step in line with the control's new height.
        /// </summary>
        private void ListViewPlus_Resize(object sender, EventArgs e)
        {
            this.vScrollBar1.Height = this.Height - 48;
            this.vScrollBar1.StepIncrementer = this.ReturnMaxVisibleItems();
            this.vScrollBar1.Invalidate();
        }

        private void hScrollBar1_ValueChanged_1(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        /// <summary>
        /// Raised outside the drawn button span ButtonX + 7 to ButtonX + 82, unscrolled; the index
        /// can be at or beyond Items.Count for a double click below the last row.
        /// </summary>
        private void ListViewPlus_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if ((e.X < this.ButtonX + 7 || e.X >= this.ButtonX + 7 + 75) && ItemDoubleClicked != null)
                ItemDoubleClicked(new ItemDoubleClickedEventArgs(VisibleItemToRealItem((e.Y - ItemStartY) / ItemHeight)));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The horizontal bar is anchored to the bottom, left and right; the vertical bar is not a
        /// tab stop, so the list keeps the keyboard focus; DoubleBuffered lets the full repaint on
        /// every mouse move draw off-screen first.
        /// </summary>
        private void InitializeComponent()
        {
            this.hScrollBar1 = new System.Windows.Forms.HScrollBar();
            this.vScrollBar1 = new CustomControls.ScrollBarPlus();
            this.SuspendLayout();
            // 
            // hScrollBar1
            // 
            this.hScrollBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.hScrollBar1.Location = new System.Drawing.Point(0, 362);
            this.hScrollBar1.Name = "hScrollBar1";
            this.hScrollBar1.Size = new System.Drawing.Size(572, 17);
            this.hScrollBar1.TabIndex = 0;
            this.hScrollBar1.ValueChanged += new System.EventHandler(this.hScrollBar1_ValueChanged_1);
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.vScrollBar1.Location = new System.Drawing.Point(571, 0);
            this.vScrollBar1.Maximum = 2;
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new System.Drawing.Size(17, 361);
            this.vScrollBar1.TabIndex = 1;
            this.vScrollBar1.TabStop = false;
            this.vScrollBar1.Value = 0;
            this.vScrollBar1.ValueChanged += new CustomControls.ScrollBarPlus.ScrollDelegate(this.vScrollBar1_ValueChanged);
            // 
            // ListViewPlus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.vScrollBar1);
            this.Controls.Add(this.hScrollBar1);
            this.DoubleBuffered = true;
            this.Name = "ListViewPlus";
            this.Size = new System.Drawing.Size(587, 379);
            this.Load += new System.EventHandler(this.ListViewPlus_Load);
            this.SizeChanged += new System.EventHandler(this.ListViewPlus_SizeChanged);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ListViewPlus_Paint);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ListViewPlus_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ListViewPlus_KeyUp);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ListViewPlus_MouseClick);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ListViewPlus_MouseDoubleClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ListViewPlus_MouseDown);
            this.MouseLeave += new System.EventHandler(this.ListViewPlus_MouseLeave);
            this.MouseHover += new System.EventHandler(this.ListViewPlus_MouseHover);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ListViewPlus_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ListViewPlus_MouseUp);
            this.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.ListViewPlus_MouseWheel);
            this.Resize += new System.EventHandler(this.ListViewPlus_Resize);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// TopIndex follows the bar's Value; a value at or past Items.Count becomes 0 in the
        /// TopIndex setter.
        /// </summary>
        private void vScrollBar1_ValueChanged(ScrollBarPlus.ScrollEventArgs e)
        {
            TopIndex = this.vScrollBar1.Value;
            this.Invalidate();
        }

        private void ListViewPlus_MouseHover(object sender, EventArgs e)
        {
            
        }

        public delegate void ColumnResizedEventHandler(object sender, System.EventArgs e);
        public delegate void MouseMoveEventHandler(object sender, MouseHeaderArgs e);

        /// <summary>
        /// column comes from GetColumnAtPosition and is -1 when the click is on no column.
        /// </summary>
        public class MouseHeaderArgs:EventArgs
        {
            public int column;
            public MouseHeaderArgs(int col)
            {
                column = col;
            }
        }

	}

}
