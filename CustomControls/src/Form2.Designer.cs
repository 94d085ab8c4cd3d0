using System.ComponentModel;
using System.Windows.Forms;

namespace CustomControls
{
    public partial class Form2:Form
    {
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

        #region Windows Form Designer generated code

    
		private Button button1;
        public ListViewPlus listViewPlus1;
        private Button button2;
       

 
		private void InitializeComponent() 
		{
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.listViewPlus1 = new CustomControls.ListViewPlus();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(733, 7);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(733, 36);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 3;
            this.button2.Text = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // listViewPlus1
            // 
            this.listViewPlus1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.listViewPlus1.BackColor = System.Drawing.Color.White;
            this.listViewPlus1.Location = new System.Drawing.Point(12, 7);
            this.listViewPlus1.Name = "listViewPlus1";
            this.listViewPlus1.Size = new System.Drawing.Size(642, 355);
            this.listViewPlus1.TabIndex = 2;
            this.listViewPlus1.Load += new System.EventHandler(this.listViewPlus1_Load);
            this.listViewPlus1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.listViewPlus1_MouseMove);
            this.listViewPlus1.ItemChecked += new CustomControls.ListViewPlus.ItemCheckedDelegate(this.listViewPlus1_ItemChecked);
            this.listViewPlus1.ItemButtonClicked += new CustomControls.ListViewPlus.ItemButtonClickedDelegate(this.listViewPlus1_ItemButtonClicked);
            this.listViewPlus1.ItemRightClicked += new CustomControls.ListViewPlus.ItemRightClickedDelegate(this.listViewPlus1_ItemRightClicked);
            this.listViewPlus1.ItemDoubleClicked += new CustomControls.ListViewPlus.ItemDoubleClickedDelegate(this.listViewPlus1_ItemDoubleClicked);
            this.listViewPlus1.HeaderClicked += new CustomControls.ListViewPlus.HeaderClickDelegate(this.listViewPlus1_HeaderClicked);
            // 
            // Form2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(853, 374);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.listViewPlus1);
            this.Controls.Add(this.button1);
            this.DoubleBuffered = true;
            this.Name = "Form2";
            this.Text = "Form2";
            this.ResumeLayout(false);

		}
	
		#endregion

        private IContainer components = null;


    }
}
