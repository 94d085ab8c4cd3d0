using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms.VisualStyles;
using System.ComponentModel;
using System.Windows.Forms;

namespace CustomControls {

	/// <summary>
	/// Scroll bar painted with ScrollBarRenderer: 16-pixel arrow buttons at top and bottom, a track
	/// between them, and a thumb. Mouse handlers set state flags, and Paint draws from those flags.
	/// </summary>
	public class ScrollBarPlus : System.Windows.Forms.UserControl {
		/// <summary>
		/// Only Add and Clear repaint the owning bar. Changes made through the indexer or other
		/// ArrayList members show at the next paint. The owner must not be null, or Add and Clear
		/// throw.
		/// </summary>
		public class HighlightedIndexCollection:System.Collections.ArrayList
		{
			public ScrollBarPlus VertScrollBar;
			/// <summary>
			/// This hides ArrayList.Add, so a call through an ArrayList reference adds the item
			/// without repainting.
			/// </summary>
			public new int Add(int value)
			{
				int val =base.Add(value);
				this.VertScrollBar.Invalidate();
				return val;	
			}
			public override void Clear()
			{
				base.Clear ();
				this.VertScrollBar.Invalidate ();
			}
			public  int this[int index] 
			{
				get
				{
					return (int) base[index];
				}
				set
				{
					base[index] = value;
				}
			}
			public HighlightedIndexCollection (ScrollBarPlus scroll)
			{
				this.VertScrollBar = scroll;
			}
		}
		/// <summary>
		/// No purpose
		/// </summary>
		public class HighlightedLineCollection:System.Collections.ArrayList
		{
			public new int this[int index] 
			{
				get
				{
					return (int) base[index];
				}
				set
				{
					base[index] = value;
				}
			}
			/// <summary>
			/// Duplicates are dropped, and -1 is returned instead of an index.
			/// </summary>
			public new int Add(int value)
			{
				if(!this.Contains(value))
					return base.Add (value);
				return -1;
			}
		
		}
		private int ScrollDirection;//1 Up 2 Down
		private int _stepincrementer;

		/// <summary>
		/// Units Value moves per track click and per timer tick while the track is held. It
		/// defaults to 0, so track clicks do nothing until this is set.
		/// </summary>
		public int StepIncrementer
		{
			set{_stepincrementer = value;}
			get{return _stepincrementer;}
		}

		/// <summary>
		/// Negative values are ignored. No upper bound is applied here; Paint pulls Value back to
		/// Maximum - 1.
		/// </summary>
		public int Value 
		{
			get {return this._value; }
			set 
			{ 
				if(value >= 0) 
				{ 
					_value = value; 
					if(RedrawOnValueChange)
						this.Invalidate ();
				} 
			}
		}
		/// <summary>
		/// Raises ScrollEvent, which only this setter raises, with the current Value. It does not
		/// repaint. A value of 0 or less makes Paint draw the bar disabled.
		/// </summary>
		public int Maximum 
		{
			set {
				this.max  =  value;

				if(this.scrollEventHandler!=null)
					this.scrollEventHandler( new ScrollEventArgs(this.Value));

			}
			get{return this.max;}
		}
		private int max =2;
		int _value =0;
		/// <summary>
		/// 16 is the top of the track, just below the up arrow.
		/// </summary>
		double ThumbPosition = 16;
		/// <summary>
		/// Provides the mouse position when the user begins to mouse down.  Used for thumb and track scrolling
		/// animation.
		/// </summary>
		Point OnMouseDownCoordinates = new Point();
		/// <summary>
		/// Boolean value that represents whether or not the thumb was clicked on.
		/// </summary>
		public bool MouseDownOnThumb =false;
		/// <summary>
		/// Boolean value that represents whether or not the down arrow was clicked on.
		/// </summary>
		public bool MouseDownOnDownArrow =false;
		/// <summary>
		/// Boolean value that represents whether or not the up arrow was clicked on.
		/// </summary>
		public bool MouseDownOnUpArrow =false;
		/// <summary>
		/// Boolean value that represents whether or not the track was clicked on.
		/// </summary>
		public bool MouseDownOnTrack =false;
		/// <summary>
		/// Boolean value that represents whether or not we need to redraw on a value change.
		/// </summary>
		bool RedrawOnValueChange = true;
		/// <summary>
		/// Holds the old scroll value.  Used to determine when to fire the ValueChange event.
		/// </summary>
		int OldValue = 0;
		/// <summary>
		/// Holds the values of highlighted indexes
		/// </summary>
		public HighlightedIndexCollection HighLightedIndexes;
		
		
		/// <summary>
		/// True makes Paint place the thumb from Value. False makes it use ThumbPosition as
		/// dragged. Paint resets it to false.
		/// </summary>
		public bool ValueSet = false;

		/// <summary>
		/// Represents the number of items in the parent's list box.  This value helps determine where the seperator
		/// lines are drawned.
		/// </summary>
		public int ItemsCount;
		/// <summary>
		/// Stores the original y mouse click difference from the top of the thumb.  Used to adjust the position
		/// of the thumb when the user has clicked in the middle of the thumb.  Without this variable, when the user
		/// clicks in the middle of the thumb, the top of the thumb will snap to the mouse pointer.
		/// </summary>
		double YCorrection =0;

		private System.Windows.Forms.Timer AutoScrollTimer;
		private System.ComponentModel.IContainer components = null;


		/// <summary>
		/// Initializes a new instance of the <see cref="ScrollBarPlus"/> class.
		/// </summary>
		/// <example>
		/// You must set the <see cref="Maximum"/> property before using the <see cref="ScrollBarPlus"/> control
		/// as well as the <see cref="ItemsCount"/> property.
		/// <code>
		///ScrollBarPlus VertScrollBar = new ScrollBarPlus();
		/// VertScrollBar.Maximum = 10;
		/// VertScrollBar.ItemsCount = 10;
		/// VertScrollBar.Size = new Size(16,100);
		/// this.Controls.Add (VertScrollBar);
		/// VertScrollBar.Left = this.Width - VertScrollBar.Width;
		/// VertScrollBar.Top = 0;
		/// VertScrollBar.Height = this.Height;
		/// VertScrollBar.ScrollEvent +=new ScrollBarPlus.ScrollDelegate(VertScrollBar_ScrollEvent);
		///
		/// </code>
		/// </example>
		public ScrollBarPlus() 
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.HighLightedIndexes = new ScrollBarPlus.HighlightedIndexCollection(this);
			

		}
		/// <summary>
		/// Call this method to repaint the scroll bar.
		/// </summary>
		public void PaintScrollBar (int count)
		{
			// When markers exist, ItemsCount should be at least 1. Marker math divides by
			// ItemsCount/2.
			this.ItemsCount = count;
			this.Invalidate();
		}
		/// <summary>
		/// Draws the seperator lines.
		/// </summary>
		/// <param name="e">The current paint event arguments.</param>
		void DrawLineIndexes(PaintEventArgs e)
		{
			// Each marker is two one-pixel blue lines drawn on adjacent rows.
			for(int n =0;n<this.HighLightedIndexes.Count;n++)
			{
				double  width =ConvertIndexToScrollBarPosition((int) this.HighLightedIndexes[n]);
				e.Graphics.DrawLine( Pens.Blue,0,Convert.ToSingle(width+ AdjustScrollBarLine((int)HighLightedIndexes[n])),
					this.Width,Convert.ToSingle(width + AdjustScrollBarLine((int)HighLightedIndexes[n])));
				e.Graphics.DrawLine(Pens.Blue,0,Convert.ToSingle(width+1+ AdjustScrollBarLine((int)HighLightedIndexes[n])),
					this.Width,Convert.ToSingle(width +1 + AdjustScrollBarLine((int)HighLightedIndexes[n])));
			}
		}
		/// <summary>
		/// Offset runs from +18 at index 0, through 0 at half the count, to -18 at index
		/// ItemsCount. This keeps end markers off the 16-pixel arrows. Example: Height 200, 100
		/// items: index 0 lands at 18 and index 100 at 182.
		/// </summary>
		private double AdjustScrollBarLine(double position)
		{
			double dec = position /(this.ItemsCount/2.0);
			return 18-(18*dec);

		}
		/// <summary>
		/// Maps an index onto the full control height, arrows included. Example: 100 items, index
		/// 25, Height 200 gives 25%, which is 50.
		/// </summary>
		public double ConvertIndexToScrollBarPosition(int index)
		{
			double perc  = (100/(double)ItemsCount)* (index);
			double pos  =  GetPercentOfScrollBar(perc);
			return pos;
		}
		public double GetPercentOfScrollBar(double percent)
		{
			return (this.Height *  percent)/100;
		}
		/// <summary>
		/// Fires when the scroll bar paints.  The entire functionality of the scrollbar is here.  This
		/// method draws the up, down arrows, and the track and thumb depending on the current scrollbar state.
		/// </summary>
		private void ScrollBarPlus_Paint(object sender, System.Windows.Forms.PaintEventArgs e) 
		{
			// Stops Value assignments below from invalidating again from inside Paint.
			RedrawOnValueChange = false;
			// Clamps Value to Maximum - 1 and parks the thumb just above the down arrow.
			if(Value>=max)
			{
				Value = max -1;
				ThumbPosition = this.Height -16 -ComputeThumbHeight();
			}
			if (ThumbPosition<16)
			{
				ThumbPosition = 16;
				Value = 0;
			}


			// With Maximum of 0 or less, Paint draws disabled arrows and track only: no thumb, no
			// markers, no ValueChanged.
			if(Maximum>0)
			{

				ScrollBarRenderer.DrawArrowButton(e.Graphics, new Rectangle(0,0,16,16), 
					ScrollBarArrowButtonState.UpNormal);
				ScrollBarRenderer.DrawArrowButton(e.Graphics, new Rectangle(0,this.Height -16,16,16), 
					ScrollBarArrowButtonState.DownNormal);
			
				// Order matters: full track, then the pressed segment, then markers, then the
				// thumb drawn last on top.
				ScrollBarRenderer.DrawUpperVerticalTrack(e.Graphics, new Rectangle(0,16,17, this.Height-32),
					ScrollBarState.Normal);

				if(MouseDownOnTrack)
				{
					if(ScrollDirection== 1) //Direction Up
					{
						ScrollBarRenderer.DrawUpperVerticalTrack(e.Graphics, new Rectangle(0,16,17, 
							(int)this.ComputeThumbPosition(Value) - 16),
							ScrollBarState.Pressed);
					}
					if(ScrollDirection == 2)  //Direction Down
					{
						ScrollBarRenderer.DrawUpperVerticalTrack(e.Graphics, new Rectangle(0,(int)this.ComputeThumbPosition(Value),17, 
							this.Height -16 -(int) ComputeThumbPosition(Value)),
							ScrollBarState.Pressed);
					}
				}
				DrawLineIndexes(e);
			
				// While dragging, the thumb follows ThumbPosition pixel by pixel, not the
				// truncated Value.
				if(!ValueSet)
					ScrollBarRenderer.DrawVerticalThumb(e.Graphics, new Rectangle(0,(int)ThumbPosition, 16, (int)ComputeThumbHeight()),ScrollBarState.Normal);
				else
					ScrollBarRenderer.DrawVerticalThumb(e.Graphics, new Rectangle(0,(int)ComputeThumbPosition(this.Value), 16, (int)ComputeThumbHeight()),ScrollBarState.Normal);

				// ValueChanged fires here rather than in the setter. Several changes between
				// paints give one event with the last value, and none if Value returns to
				// OldValue.
				if(valueChangedHandler!=null)
					if(OldValue != Value)
						valueChangedHandler(new ScrollBarPlus.ScrollEventArgs(Value));
				OldValue = Value;

			}
			else
			{
				ScrollBarRenderer.DrawArrowButton(e.Graphics, new Rectangle(0,0,16,16), 
					ScrollBarArrowButtonState.UpDisabled);
				ScrollBarRenderer.DrawArrowButton(e.Graphics, new Rectangle(0,this.Height -16,16,16), 
					ScrollBarArrowButtonState.DownDisabled);
			
				ScrollBarRenderer.DrawUpperVerticalTrack(e.Graphics, new Rectangle(0,16,17, this.Height-32),
					ScrollBarState.Disabled);
			}

			ValueSet= false;

			this.RedrawOnValueChange = true;
		}
		/// <summary>
		/// Method used to convert a position on the track to an index.  This is used for
		/// the up and down arrows as well as when the user clicks the track.
		/// </summary>
		/// <param name="position">The y location to convert.</param>
		/// <returns>The value matching the position.</returns>
		private int ComputeValueFromPosition(double position)
		{
			// Maps the thumb's top y to a value across the free track space. Example: Height 216,
			// Maximum 100: thumb 99, space 85, y 58.5 gives 100/85*42.5 = 50. A y above 16 yields
			// a negative value, which the setter ignores.
			double space_of_scroll = this.Height -32-ComputeThumbHeight( );
			double newheight = position -16;
			double temp = 0;
			temp = max/ space_of_scroll * newheight;

			return (int)temp;
		}
		/// <summary>
		/// Also stores the result in ThumbPosition, which the mouse hit tests read. Example: Height
		/// 216, Maximum 100, index 25 gives 16+46 = 62. The result is clamped at Height-16-thumb
		/// height, 101 here.
		/// </summary>
		private double ComputeThumbPosition(int index)
		{
		
			int valuearrowwidth =16;
			double position;
			double thumbheight  =ComputeThumbHeight();
			int scrollmax =this.Height -16-(int)thumbheight;

			position =  valuearrowwidth + ((double)(this.Height-32)/max *index);
			if (position>scrollmax)
				position = scrollmax;
			ThumbPosition=position;
			return position;
		}
		/// <summary>
		/// Inverse of the thumb position mapping, ignoring thumb height. Example: Height 216,
		/// Maximum 100, y 108 gives 92*100/184 = 50.
		/// </summary>
		private double ComputeThumbIndex(double position)
		{
			int valuearrowwidth =16;
			double val  = (position - valuearrowwidth)*this.max / (this.Height -32d);
			
			return val;
		}
		/// <summary>
		/// The thumb loses one pixel per unit of Maximum, with a floor of 8. Example: Height 216
		/// gives 99 for Maximum 100 and 8 for Maximum 200. Below a Maximum of 16 it would fill
		/// the track, so it leaves one pixel per unit free there.
		/// </summary>
		private double ComputeThumbHeight()
		{
			
			int height  =this.Height - 32;
			double dec_height  = height - max+15;
			if(dec_height>=height) dec_height = height - max;
			if(dec_height<8) dec_height =8;
			return dec_height;
		}
		private int ValueToPosition(int value)
		{
		
			double height  =this.Height ;
			
			height /= max + 16;
			
			return (int)height;
		}
		public delegate void ScrollDelegate(ScrollEventArgs e);
		public class ScrollEventArgs:System.EventArgs
		{
			public int value =0;
			public ScrollEventArgs(int val)
			{
				this.value = val;
			}
		}
		private ScrollDelegate scrollEventHandler;

		private ScrollDelegate valueChangedHandler;

		public event ScrollDelegate ScrollEvent
		{
			add 
			{
				//  Add a delegate to the list

				scrollEventHandler = (ScrollDelegate)System.Delegate.Combine(scrollEventHandler, value);
			}
			remove 
			{
				//  Remove a delegate from the list

				scrollEventHandler = (ScrollDelegate)System.Delegate.Remove(scrollEventHandler, value);
			}
		}
		
		public event ScrollDelegate ValueChanged
		{
			add 
			{
				//  Add a delegate to the list

				valueChangedHandler = (ScrollDelegate)System.Delegate.Combine(valueChangedHandler, value);
			}
			remove 
			{
				//  Remove a delegate from the list

				valueChangedHandler = (ScrollDelegate)System.Delegate.Remove(valueChangedHandler, value);
			}
		}

		private void ScrollBarPlus_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			
		}

		/// <summary>
		/// Hit tests run in order: down arrow, up arrow, thumb, then track. An arrow press moves
		/// one unit at once and starts the repeat timer, which first ticks after 500 ms.
		/// </summary>
		private void ScrollBarPlus_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			double step = (double)(this.Height -32)/max;
			if (e.Y> this.Height-16 && Value<max) //Down ARROW on MouseDown
			{
				MouseDownOnDownArrow = true;
				this.ScrollDirection = 2;
				AutoScrollTimer.Enabled = true;
				AutoScrollTimer.Start();
				Value+=1;
				ValueSet = true;

			}
			else if(e.Y <=16) // UP ARROW on MouseDown
			{
			
				if(Value >0)
				{
					MouseDownOnUpArrow = true;
					ThumbPosition -= step;	
					this.ScrollDirection = 1;	
					AutoScrollTimer.Enabled = true;
					AutoScrollTimer.Start();
					Value-=1;
					ValueSet = true;

				}	
			}
			else if( e.Y>ThumbPosition && e.Y <ThumbPosition+ComputeThumbHeight())
			{
				//just adjusting the thumb position happens in the scroll_mousemove method
				MouseDownOnThumb =true;
				// Keeps the grab offset so the thumb does not jump to the pointer.
				YCorrection = e.Y - ThumbPosition;
			
			}
			else if(e.Y<this.Height -16 && !(e.Y >ThumbPosition && e.Y < ThumbPosition+this.ComputeThumbHeight()))
			{
				this.MouseDownOnTrack = true;
				// Remembers the pointer so the repeat stops when the thumb reaches it.
				if(e.Y > this.ThumbPosition)
				{
					this.Value += StepIncrementer;
					ScrollDirection = 2;
				}
				if(e.Y < ThumbPosition)
				{
					this.Value = Math.Max(this.Value - StepIncrementer, 0);
					ScrollDirection =1;
				}
				this.Invalidate();
				OnMouseDownCoordinates = new Point(e.X,e.Y);
				AutoScrollTimer.Enabled = true;
				AutoScrollTimer.Start();
			}
			this.Invalidate();
		}

		private void ScrollBarPlus_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			
			this.MouseDownOnThumb= false;
			this.MouseDownOnDownArrow = false;
			this.MouseDownOnUpArrow = false;
			this.MouseDownOnTrack = false;
			this.AutoScrollTimer.Stop();
			// Restores the initial 500 ms delay that Tick shortened.
			this.AutoScrollTimer.Interval = 500;
			this.AutoScrollTimer.Enabled = false;
			this.Invalidate();
		}

		private void ScrollBarPlus_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Direction follows pointer movement inside the track, except during a track or arrow
			// press, whose direction was fixed at MouseDown.
			if(e.Y < this.OnMouseDownCoordinates.Y && e.Y>16 && e.Y < this.Height-16 && !MouseDownOnTrack && !MouseDownOnDownArrow && !MouseDownOnUpArrow)
					this.ScrollDirection = 1;
			
			if(e.Y > this.OnMouseDownCoordinates.Y && e.Y>16 && e.Y < this.Height-16 && !MouseDownOnTrack && !MouseDownOnDownArrow && !MouseDownOnUpArrow)
				this.ScrollDirection = 2;

			if(MouseDownOnThumb)
			{
				// The value is derived from the dragged thumb, and ValueSet is cleared so Paint
				// keeps the exact pixel position.
				ThumbPosition = e.Y-YCorrection;
				OnMouseDownCoordinates = new Point(e.X,e.Y);
				Value = ComputeValueFromPosition (ThumbPosition);
				ValueSet = false;
				this.Invalidate();
			}
			// Recorded on every move so the next move compares against it.
			OnMouseDownCoordinates = new Point (e.X,e.Y);

		}

		private void AutoScrollTimer_Tick(object sender, System.EventArgs e)
		{
			// After the first tick, repeats come every 50 ms until MouseUp.
			AutoScrollTimer.Interval = 50; //Sets the speed at which the scroll triggers events
			/*
			 * Check if either the up or down arrows have been clicked.  We have to adjust the value
			 * so that the ComputeThmbPosition method can figure out according to the value where to place it
			 */
			if(MouseDownOnDownArrow || MouseDownOnUpArrow)
			{
				ValueSet = true;
				// Arrows step by one between 0 and Maximum; Paint then trims Maximum to Maximum -
				// 1.
				if(ScrollDirection==1)
					if(Value >0)
						Value -= 1;
				if(ScrollDirection==2)
					if(Value <this.max)
						Value +=1;
			}
			/*
			 * The if statement below checks if the track has been clicked. We adjust the value according to the scroll
			 * direction.
			 */
			if(MouseDownOnTrack)
			{
				// Track repeats stop once Value reaches the index under the pointer.
				ValueSet = true;
				if(ScrollDirection==1)
					if(Value >this.ComputeThumbIndex(this.OnMouseDownCoordinates.Y))
						Value  = Math.Max(Value - this.StepIncrementer, 0);
			
				if(ScrollDirection == 2)
					if(Value < this.ComputeThumbIndex(this.OnMouseDownCoordinates.Y))
						Value  +=this.StepIncrementer;	
			}

			this.Invalidate();
		}

		private void ScrollBarPlus_Load(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// components owns AutoScrollTimer, so disposing components stops and releases it.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.AutoScrollTimer = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// AutoScrollTimer
			// 
			this.AutoScrollTimer.Interval = 500;
			this.AutoScrollTimer.Tick += new System.EventHandler(this.AutoScrollTimer_Tick);
			// 
			// ScrollBarPlus
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.DoubleBuffered = true;
			this.Name = "ScrollBarPlus";
			this.Size = new System.Drawing.Size(17, 268);
			this.Load += new System.EventHandler(this.ScrollBarPlus_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.ScrollBarPlus_Paint);
			this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ScrollBarPlus_MouseClick);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ScrollBarPlus_MouseDown);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ScrollBarPlus_MouseMove);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ScrollBarPlus_MouseUp);
			this.ResumeLayout(false);

		}
		#endregion
	}

}
