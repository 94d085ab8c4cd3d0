/*
 * Offers each ancestor folder of the path passed in through Tag as a list entry. On OK, it returns
 * the chosen folder through Tag, or an empty string when nothing is picked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic.FileIO;
using System.Security.Principal;
using System.Security.AccessControl;

namespace DupliDelete
{
	/// <summary>
	/// Summary description for AddExclusion.
	/// </summary>
	public class AddExclusion : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ListBox listBox1;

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
        private System.ComponentModel.IContainer components = null;



		public AddExclusion()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

        }




		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.button1 = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.listBox1 = new System.Windows.Forms.ListBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(306, 129);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(85, 25);
			this.button1.TabIndex = 3;
			this.button1.Text = "&OK";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.listBox1);
			this.groupBox1.Location = new System.Drawing.Point(7, 1);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(384, 123);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			// 
			// listBox1
			// 
			this.listBox1.FormattingEnabled = true;
			this.listBox1.HorizontalScrollbar = true;
			this.listBox1.Location = new System.Drawing.Point(6, 10);
			this.listBox1.Name = "listBox1";
			this.listBox1.Size = new System.Drawing.Size(372, 108);
			this.listBox1.TabIndex = 0;
			// 
			// AddExclusion
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(399, 158);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddExclusion";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "Add exclusion...";
			this.Load += new System.EventHandler(this.AddExclusion_Load);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// For "C:\a\b\f.txt" the loop adds "C:\", "C:\a\" and "C:\a\b\"; the part after the final
		/// backslash is never listed.
		/// </summary>
		private void AddExclusion_Load(object sender, System.EventArgs e)
		{
			string str=(string) this.Tag;
			string str2;
			int count=0;
			int pos;
			for(int x=0; x<str.Length;x++)
			{
				if(str[x]=='\\')
					count++;
			}
			
			pos=str.IndexOf('\\');
			// IndexOf returns -1 past the last backslash, which makes pos 0 and ends the loop; a
			// path starting with a backslash also gives 0 and lists nothing.
			while(pos!=0)
			{
				pos=str.IndexOf('\\',pos)+1;
				if(pos!=0)
				{
					str2=str.Substring(0,pos-1);
					if(str2[str2.Length-1]!='\\')
						str2=str2.Insert(str2.Length,"\\");

					listBox1.Items.Add(str2);
				}
			}

			// Cleared so that closing the dialog without OK hands back an empty string.
			this.Tag="";
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			if(listBox1.SelectedIndex!=-1)
				this.Tag=listBox1.Items[listBox1.SelectedIndex]; 
			else
				this.Tag="";
			this.Close();
		}
	}



}
