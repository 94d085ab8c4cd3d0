using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace DupliDelete
{
	/// <summary>
	/// Vertical scrollbar that can mark highlighted indexes.
	/// </summary>
	public class ScrollBarPlus : System.Windows.Forms.UserControl
	{

		/// <summary>
		/// 1 means up and 2 means down. It is set by arrow and track presses and by mouse movement,
		/// and read by the timer and the pressed-track painting.
		/// </summary>
		private int ScrollDirection;

		
		private int _stepincrementer;

		private System.Windows.Forms.Timer AutoScrollTimer;
		private System.ComponentModel.IContainer components = null;

		public int StepIncrementer
		{
			get
			{
				return _stepincrementer;
			}
			set
			{
				_stepincrementer=value;
			}
		}


		//value for the scrollbar..
		//to be changed based on max and the position of the thumb
		private int _value=0;

		//Public Accessors from scrollbars
		public int Value
		{
			get
			{
				return _value;
			}
			// Negative values are ignored rather than clamped to zero. Values above Maximum are
			// accepted here and clamped on the next paint.
			set
			{
				if(value<0)
					return;
				_value=value;
				if(this.RedrawOnValueChange==true)
					this.Invalidate();
			}
		}



		private int max=2;

		//max of scroll
		public int Maximum
		{
			get
			{
				return max;
			}
			set
			{
				// ScrollEvent fires on every assignment, even when the maximum is unchanged, and
				// carries the current Value.
				max=value;
				if(ScrollEvent!=null)
					ScrollEvent(new ScrollEventArgs(this.Value));
			}
		}

		public int ItemsCount=0;

		//Position of the thumb
		private double ThumbPosition=16;

		//X Y coordinates to calculate the drag of mouse
		private System.Drawing.Point OnMouseDownCoordinates=new System.Drawing.Point();

		//to allow moving the thumb
		public bool MouseDownOnThumb=false;

		//to allow moving arrows
		public bool MouseDownOnDownArrow=false;
		public bool MouseDownOnUpArrow=false;

		//to allow moving scroll track (mouse down)
		public bool MouseDownOnTrack=false;


		//offset between the mouse and the top of the thumb while dragging
		private double YCorrection=0;

		//allow or not to redraw on value change
		private bool RedrawOnValueChange=true;

		//old value before redrawing
		private int OldValue=0;

		//value is set from outside not from mouse
		public bool ValueSet=false;


		//lines of index that needs to be highlighted. 
		//adding or clearing an index redraws the scrollbar.
		public class HighlightedIndexCollection : System.Collections.ArrayList
		{
			public ScrollBarPlus VertScrollBar;

			/// <summary>
			/// Only this int overload and Clear repaint the bar. Changes made through other
			/// ArrayList members show on the next repaint.
			/// </summary>
			public int Add(int value)
			{
				int index =  base.Add(value);

				//after the fact, call the base collection (arrayList) add to
				//add the index value to its list
				//after that, you are recalculating the bar.
				VertScrollBar.Invalidate();
				return index;

			}

			public override void Clear()
			{
				base.Clear();
				VertScrollBar.Invalidate();
			}

			public int this[int index]
			{
				get {return (int) base[index];}
				set {base[index]=value;}
			}

			public HighlightedIndexCollection(ScrollBarPlus scroll)
			{
				VertScrollBar=scroll;
			}

		}

		//lines of index that needs to be highlighted.
		public class HighlightedLineCollection : System.Collections.ArrayList
		{
			public int this[int index]
			{
				get {return (int)base[index];}
				set {base[index]=value;}
			}

			/// <summary>
			/// Returns -1 for a line already present, so each line is stored once; Contains is a
			/// linear scan.
			/// </summary>
			public int Add(int value)
			{
				if(base.Contains(value)==true)
					return -1;
				else
					return base.Add(value);
			}

			public HighlightedLineCollection()
			{
			}
		}

		public class ScrollEventArgs : System.EventArgs
		{
			public int value;

			public ScrollEventArgs(int val)
			{
				value=val;
			}
		}
		
		public HighlightedIndexCollection HighLightedIndexes;


		//instantiate the highlighted index collection
		public ScrollBarPlus()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			HighLightedIndexes=new HighlightedIndexCollection(this);
		}

		private bool MouseOnUp=false;
		private bool MouseOnDown=false;
		private bool MouseOnThumb=false;

		//repaint the scrollbar arrows, track and thumb in centralized places.
		public void PaintScrollBar(int count)
		{
			ItemsCount=count;
			this.Invalidate();
		}

		//############draw the line indexes
		private void DrawLineIndexes(PaintEventArgs e)
		{
			// Each highlighted index is drawn as a two-pixel blue line across the full width.
			for(int x=0; x<this.HighLightedIndexes.Count;x++)
			{
				//Convert the index into draggable position
				double pos=ConvertIndexToScrollBarPosition(HighLightedIndexes[x]);



				e.Graphics.DrawLine(System.Drawing.Pens.Blue,0,Convert.ToSingle(pos+AdjustScrollBarLine(HighLightedIndexes[x])),this.Width,Convert.ToSingle(pos+AdjustScrollBarLine(HighLightedIndexes[x])));
				e.Graphics.DrawLine(System.Drawing.Pens.Blue,0,Convert.ToSingle(pos+1+AdjustScrollBarLine(HighLightedIndexes[x])),this.Width,Convert.ToSingle(pos+1+AdjustScrollBarLine(HighLightedIndexes[x])));
			}
		}

		/// <summary>
		/// Shifts a marker by +18 px at index 0, 0 at half of ItemsCount and -18 at ItemsCount.
		/// With ItemsCount 200: index 0 gives +18, 100 gives 0 and 200 gives -18.
		/// </summary>
		private double AdjustScrollBarLine(double position)
		{
			double percent=position/(ItemsCount/2.0);
			return 18-(18*percent);
		}

		//convert the index into scroll bar position
		public double ConvertIndexToScrollBarPosition(int index)
		{
			// Maps an index onto the full control height, arrows included. ItemsCount 200, index
			// 50 and Height 268 give 25%, which is 67 px.
			double percent=((100.00/ItemsCount)*(index));
			double pos=GetPercentOfScrollBar((percent));
			return pos;
		}

		//get the percent of height or width of a scroll bar
		public double GetPercentOfScrollBar(double percent)
		{
			return (this.Height*percent)/100;
		}


		private void ScrollBarPlus_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Cleared here and restored at the end, so that clamping Value below does not queue
			// another paint from inside Paint.
			this.RedrawOnValueChange=false;
			//Check if the value is past the maximum
			if(this.Value >=this.max)
			{
				// A Value at or past the maximum is pulled to max-1, with the thumb parked at the
				// bottom of the track.
				this.Value=max-1;
				this.ThumbPosition=this.Height-16-ComputeThumbHeight();
			}

			// A thumb above the top arrow snaps back to the top and resets Value to 0.
			if(this.ThumbPosition<16)
			{
				this.ThumbPosition=16;
				this.Value=0;
			}

			// With a Maximum of zero or less, everything is drawn disabled and no ValueChanged is
			// raised.
			if(this.Maximum>0)
			{
		
				// Renderer exceptions are swallowed, so a failed draw leaves the frame partly
				// drawn instead of failing the paint.
				try
				{
					//draw up arrow
					if((MouseOnUp==false && MouseDownOnUpArrow==false))
						System.Windows.Forms.ScrollBarRenderer.DrawArrowButton(e.Graphics,new System.Drawing.Rectangle(0,0,16,16),System.Windows.Forms.VisualStyles.ScrollBarArrowButtonState.UpNormal);
					else if (MouseOnUp==true && MouseDownOnUpArrow==false)
						System.Windows.Forms.ScrollBarRenderer.DrawArrowButton(e.Graphics,new System.Drawing.Rectangle(0,0,16,16),System.Windows.Forms.VisualStyles.ScrollBarArrowButtonState.UpHot);
					else if(MouseOnUp==true && MouseDownOnUpArrow==true)
						System.Windows.Forms.ScrollBarRenderer.DrawArrowButton(e.Graphics,new System.Drawing.Rectangle(0,0,16,16),System.Windows.Forms.VisualStyles.ScrollBarArrowButtonState.UpPressed);

					//draw down arrow
					if((MouseOnDown==false && MouseDownOnDownArrow==false))
						System.Windows.Forms.ScrollBarRenderer.DrawArrowButton(e.Graphics,new System.Drawing.Rectangle(0,this.Height-16,16,16),System.Windows.Forms.VisualStyles.ScrollBarArrowButtonState.DownNormal);
					else if (MouseOnDown==true && MouseDownOnDownArrow==false)
						System.Windows.Forms.ScrollBarRenderer.DrawArrowButton(e.Graphics,new System.Drawing.Rectangle(0,this.Height-16,16,16),System.Windows.Forms.VisualStyles.ScrollBarArrowButtonState.DownHot);
					else if(MouseOnDown==true && MouseDownOnDownArrow==true)
						System.Windows.Forms.ScrollBarRenderer.DrawArrowButton(e.Graphics,new System.Drawing.Rectangle(0,this.Height-16,16,16),System.Windows.Forms.VisualStyles.ScrollBarArrowButtonState.DownPressed);


					//draw trackbar
					System.Windows.Forms.ScrollBarRenderer.DrawUpperVerticalTrack(e.Graphics,new System.Drawing.Rectangle(0,16,17,this.Height-32),System.Windows.Forms.VisualStyles.ScrollBarState.Normal);
					// The pressed shading covers the track between the thumb and the end being
					// paged toward.
					if (MouseDownOnTrack)
					{
						if(ScrollDirection==1)
						{
							System.Windows.Forms.ScrollBarRenderer.DrawUpperVerticalTrack(e.Graphics,new System.Drawing.Rectangle(0,16,17,(int)ThumbPosition),System.Windows.Forms.VisualStyles.ScrollBarState.Pressed);
						}
						if(ScrollDirection==2)
						{
							System.Windows.Forms.ScrollBarRenderer.DrawUpperVerticalTrack(e.Graphics,new System.Drawing.Rectangle(0,(int)ThumbPosition,17,this.Height-16-((int)ThumbPosition)),System.Windows.Forms.VisualStyles.ScrollBarState.Pressed);
						}
					}
		
					DrawLineIndexes(e);

					// When ValueSet is true, the thumb is placed from Value. Otherwise it is drawn
					// where a drag left ThumbPosition.
					if(!this.ValueSet)
					{
						if((MouseOnThumb==false))
							System.Windows.Forms.ScrollBarRenderer.DrawVerticalThumb(e.Graphics,new System.Drawing.Rectangle(0,(int)ThumbPosition,16,(int)ComputeThumbHeight()),System.Windows.Forms.VisualStyles.ScrollBarState.Normal);
						else if(MouseOnThumb==true && MouseDownOnThumb==false)
							System.Windows.Forms.ScrollBarRenderer.DrawVerticalThumb(e.Graphics,new System.Drawing.Rectangle(0,(int)ThumbPosition,16,(int)ComputeThumbHeight()),System.Windows.Forms.VisualStyles.ScrollBarState.Hot);
						else if(MouseOnThumb==true && MouseDownOnThumb==true)
							System.Windows.Forms.ScrollBarRenderer.DrawVerticalThumb(e.Graphics,new System.Drawing.Rectangle(0,(int)ThumbPosition,16,(int)ComputeThumbHeight()),System.Windows.Forms.VisualStyles.ScrollBarState.Pressed);
					}
					else
					{
						System.Windows.Forms.ScrollBarRenderer.DrawVerticalThumb(e.Graphics,new System.Drawing.Rectangle(0,(int)ComputeThumbPosition(this.Value),16,(int)ComputeThumbHeight()),System.Windows.Forms.VisualStyles.ScrollBarState.Normal);
						this.ThumbPosition=ComputeThumbPosition(this.Value);
					}
			
					if(ComputeThumbHeight()>16)
						System.Windows.Forms.ScrollBarRenderer.DrawVerticalThumbGrip(e.Graphics,new System.Drawing.Rectangle(0,((int)ComputeThumbPosition(Value))+((int)ComputeThumbHeight()/2)-8,16,16),System.Windows.Forms.VisualStyles.ScrollBarState.Normal);
				}
				catch(Exception)
				{
				}
		
				// Raised from Paint only when Value differs from the last painted one, so several
				// changes between paints are reported once.
				if(ValueChanged!=null)
					if(this.OldValue!=this.Value)
						ValueChanged(new ScrollEventArgs(this.Value));

				OldValue=Value;
			}
			else //no maximum, so draw the unactive stuffs
			{
				try
				{
					System.Windows.Forms.ScrollBarRenderer.DrawArrowButton(e.Graphics,new System.Drawing.Rectangle(0,0,16,16),System.Windows.Forms.VisualStyles.ScrollBarArrowButtonState.UpDisabled);

					System.Windows.Forms.ScrollBarRenderer.DrawArrowButton(e.Graphics,new System.Drawing.Rectangle(0,this.Height-16,16,16),System.Windows.Forms.VisualStyles.ScrollBarArrowButtonState.DownDisabled);


					System.Windows.Forms.ScrollBarRenderer.DrawUpperVerticalTrack(e.Graphics,new System.Drawing.Rectangle(0,16,17,this.Height-32),System.Windows.Forms.VisualStyles.ScrollBarState.Disabled);

				}
				catch(Exception)
				{
				}
			}

			this.ValueSet=false;
			RedrawOnValueChange=true;
		}

		/// <summary>
		/// Inverse of ComputeThumbPosition, truncated. Height 268 and Maximum 100 give a thumb of
		/// 136 and a travel of 100, so position 66 gives 50.
		/// </summary>
		private int ComputeValueFromPosition(double position)
		{
			double Track=this.Height-32-ComputeThumbHeight();
			double Y2=position-16;
			double Value=0;
			
			Value=this.max/Track*Y2;
			return (int)Value;
		}

		/// <summary>
		/// Thumb travel is the track minus the thumb height, offset by the 16 px up arrow. Height
		/// 268 and Maximum 100 give a travel of 100, so index 50 gives 66.
		/// </summary>
		private double ComputeThumbPosition(int index)
		{
			double pos;
			double thumbHeight=ComputeThumbHeight();

			
			int track=this.Height-32-((int)thumbHeight);

			pos=track*(double)index/Maximum+16;
			return pos;
		}

		/// <summary>
		/// This scales over the whole track without subtracting the thumb height. Height 268 and
		/// Maximum 100: position 134 gives 50.
		/// </summary>
		private double ComputeThumbIndex(double position)
		{
			int top_scroll_track=16;
			double Value=((position-top_scroll_track)*((double)this.max/(this.Height-32)));
			return Value;
		}

		/// <summary>
		/// The thumb shrinks one pixel per unit of Maximum. With Height 268 (track 236), Maximum
		/// 100 gives 136 and Maximum 300 gives 8.
		/// </summary>
		private double ComputeThumbHeight()
		{
			//Height of the track
			int track=this.Height-32;
			//Adjusting the size of the thumb track
			double thumb=track - this.max;
			//The thumb track can't be less than 8px
			if(thumb<8)
				thumb=8;
			return thumb;
		}

		private int ValueToPosition(int value)
		{
			double track=this.Height;
			track=track/(this.max+16);
			
			return (int)track;
		}


		public delegate void ScrollDelegate(ScrollEventArgs e);
		public event ScrollDelegate ScrollEvent;

		public event ScrollDelegate ValueChanged;

      

		private void ScrollBarPlus_MouseClick(object sender,System.Windows.Forms.MouseEventArgs e)
		{
		}

		private void ScrollBarPlus_MouseDown(object sender,System.Windows.Forms.MouseEventArgs e)
		{
			// Pixels per value unit: Height 268 and Maximum 100 give 2.36.
			double heightPosition=(this.Height-32)/(double)this.max;//how much range is one increment
			double ItemWidth=(heightPosition);
			
			// The down arrow responds only while Value is below Maximum, and the up arrow only
			// while Value is above zero.
			if(e.Y>this.Height-16 && this.Value<this.max)
			{   //we are on the down arrow remove 16px because that's the arrow size
				MouseDownOnDownArrow=true;
				this.ScrollDirection=2;
				
				// The first tick waits the 500 ms interval, and the tick then drops it to 50 ms
				// for auto-repeat.
				AutoScrollTimer.Enabled=true;
				AutoScrollTimer.Start();
				this.ValueSet=true;
				this.Value+=1;
			}
			else if(e.Y<=16)
			{   //we are on the up arrow remove 16px because that's the arrow size
				if(this.Value>0)
				{
					MouseDownOnUpArrow=true;
					ThumbPosition-=ItemWidth;
					this.ScrollDirection=1;
					AutoScrollTimer.Enabled=true;
					AutoScrollTimer.Start();
					this.Value-=1;
					this.ValueSet=true;
				}
			}
			else if(e.Y>ThumbPosition && e.Y<(ThumbPosition+ComputeThumbHeight())) //we are on the thumb
			{
				MouseDownOnThumb=true;//move along the thumb
				// Keeps the grab offset so the thumb's top does not jump to the cursor while
				// dragging.
				YCorrection=(e.Y-ThumbPosition);
				
			}
			else if(e.Y<this.Height-16 && (e.Y<=ThumbPosition || e.Y>=ThumbPosition+ComputeThumbHeight())) //we are on the scrollbar track)
			{
				MouseDownOnTrack=true;
				//move down
				if(e.Y>ThumbPosition)
				{
					Value+=StepIncrementer;
					this.ScrollDirection=2;
				}
				//move up
				if(e.Y<ThumbPosition)
				{
					Value=Math.Max(Value-StepIncrementer,0);
					this.ScrollDirection=1;
				}		
				ThumbPosition=ComputeThumbPosition(Value);
				this.Invalidate();
		
					
				// This is the timer's paging target. MouseMove keeps updating it, so holding the
				// track pages toward the cursor's current position.
				OnMouseDownCoordinates=new System.Drawing.Point(e.X,e.Y);
				AutoScrollTimer.Enabled=true;
				AutoScrollTimer.Start();
			}
			this.Invalidate();
		}

		private void ScrollBarPlus_MouseUp(object sender,System.Windows.Forms.MouseEventArgs e)
		{
			MouseDownOnThumb=false;
			MouseDownOnDownArrow=false;
			MouseDownOnUpArrow=false;
			MouseDownOnTrack=false;
			AutoScrollTimer.Stop();
			// Restores the initial delay so the next press waits 500 ms before repeating.
			AutoScrollTimer.Interval=500;
			AutoScrollTimer.Enabled=false;
			this.ValueSet=true;
			this.Invalidate();
		}

		private void ScrollBarPlus_MouseMove(object sender,System.Windows.Forms.MouseEventArgs e)
		{
			// Direction follows mouse movement only while neither the track nor an arrow is held,
			// so paging and arrow repeat keep their direction.
			if(e.Y<this.OnMouseDownCoordinates.Y && (e.Y>16) && (e.Y<this.Height-16) && MouseDownOnTrack==false && MouseDownOnDownArrow==false && MouseDownOnUpArrow==false)
			{
				ScrollDirection=1;
			}
			if(e.Y>this.OnMouseDownCoordinates.Y && (e.Y>16) && (e.Y<this.Height-16) && MouseDownOnTrack==false && MouseDownOnDownArrow==false && MouseDownOnUpArrow==false)
			{
				ScrollDirection=2;
			}
		
				
			if(MouseDownOnThumb==true)
			{
				this.ThumbPosition=e.Y-YCorrection;
				this.OnMouseDownCoordinates=new System.Drawing.Point(e.X,e.Y);
				this.Value=ComputeValueFromPosition(ThumbPosition);
				
				// Paint then draws the thumb at the dragged pixel position instead of snapping it
				// to the truncated Value.
				this.ValueSet=false;
				this.Invalidate();
			}

			
			if(e.Y<16)
			{
				MouseOnUp=true;
				this.Invalidate();
			}
			else
			{
				MouseOnUp=false;
				this.Invalidate();
			}

			if(e.Y>=(this.Height-16))
			{
				MouseOnDown=true;
				this.Invalidate();
			}
			else
			{
				MouseOnDown=false;
				this.Invalidate();
			}

		
			if(e.Y>=(this.ThumbPosition) && e.Y<=(this.ThumbPosition+ComputeThumbHeight()))
			{
				MouseOnThumb=true;
				this.Invalidate();
			}
			else
			{
				MouseOnThumb=false;
				this.Invalidate();}



		
			OnMouseDownCoordinates=new System.Drawing.Point(e.X,e.Y);
		}

		private void AutoScrollTimer_Tick(object sender, System.EventArgs e)
		{
			//additional auto scroll timer.
			AutoScrollTimer.Interval=50;
			// Arrow repeat steps by one within 0 and Maximum.
			if(MouseDownOnDownArrow==true || MouseDownOnUpArrow==true)
			{
				ValueSet=true;
				if(ScrollDirection==1 && this.Value>0)
				{
					this.Value-=1;
				}
			
				if(ScrollDirection==2 && this.Value<this.max)
				{
					this.Value+=1;
				}
			}
			
			// Track repeat stops once Value passes the index under the cursor, going up or down.
			if(MouseDownOnTrack==true)
			{
				this.ValueSet=true;
				if(ScrollDirection==1 && this.Value>ComputeThumbIndex(OnMouseDownCoordinates.Y))
				{
					this.Value=Math.Max(this.Value-StepIncrementer,0);
				}
				if(ScrollDirection==2 && this.Value<ComputeThumbIndex(OnMouseDownCoordinates.Y))
				{
					this.Value+=StepIncrementer;
				}
			}

			//re-drawing the thumb
			ThumbPosition=ComputeThumbPosition(Value);
			this.Invalidate();
			
		}

		private void ScrollBarPlus_Load(object sender, System.EventArgs e)
		{
		}

		private void ScrollBarPlus_MouseLeave(object sender, System.EventArgs e)
		{
			MouseOnThumb=false;
			MouseOnUp=false;
			MouseOnDown=false;
			this.Invalidate();
		
		}

		private void ScrollBarPlus_Resize(object sender, System.EventArgs e)
		{
			// Thumb travel depends on Height, so the pixel position is recomputed from Value.
			ThumbPosition=ComputeThumbPosition(Value);
			this.Invalidate();
		}

		/// <summary>
		/// Clean up any resources being used.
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
		private void InitializeComponent()
		{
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
			this.MouseLeave += new System.EventHandler(this.ScrollBarPlus_MouseLeave);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ScrollBarPlus_MouseMove);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ScrollBarPlus_MouseUp);
			this.Resize += new System.EventHandler(this.ScrollBarPlus_Resize);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
