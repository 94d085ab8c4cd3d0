/*
 * Deletes the folder named in Tag on a worker thread, then closes itself. On the owner's thread it
 * then drops from the owning Form1's list each file under that folder that the delete did not
 * report as failed, refreshes the totals and shows the error report. The window must be shown with
 * a Form1 as Owner.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.IO;

namespace DupliDelete
{
	/// <summary>
	/// Summary description for DeletingFolderWindow.
	/// </summary>
	public class DeletingFolderWindow : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// Public so the deleting code and Form1 can reach the bar; DeleteFolderThread passes it to
		/// DeleteFolder.
		/// </summary>
		public  System.Windows.Forms.ProgressBar progressBar1;
		public  System.Windows.Forms.Label label1;
        private System.ComponentModel.IContainer components = null;

		public DeletingFolderWindow()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

          
		}


		private void DeletingFolderWindow_Load(object sender, System.EventArgs e)
		{
            // The delete runs off the UI thread, so this window keeps painting its marquee bar and
            // can take a Cancel click.
            ThreadStart ts = new ThreadStart(DeleteFolderThread);
			Thread t = new Thread(ts);
			t.Start();
		}



        private void DeleteFolderThread()
        {
            Form1 f1 = (Form1)this.Owner;
            bool isPresent = false;
            ErrorClass err = AdvancedJunkCleaner.DeleteFolder(progressBar1, (string)this.Tag);
            MethodInvoker closeWindow = delegate
                {
                    Close();
                };
            // Close is marshalled to this window's UI thread because this method runs on the
            // worker thread; Invoke waits until it has run.
            Invoke(closeWindow);
            // The list is changed on its own thread, with the totals and the report.
            this.Owner.Invoke((MethodInvoker)delegate
            {
                f1.listView1.DontRedraw = true;
                // Walks from the end so RemoveAt never shifts an item that is yet to be visited.
                for(int i = f1.listView1.Items.Count - 1; i > -1; i--)
                {

                    if (f1.listView1.Items[i].IndentCount == 1)
                    {
                        // A file in the folder or in any folder under it matches; a sibling such as
                        // "C:\ab" does not match "C:\a".
                        if (FindingDialog.IsInFolder(f1.listView1.Items[i].Text, (string)this.Tag))
                        {
                            isPresent = false;
                            // A file whose path appears among the errors failed to delete, so it
                            // stays listed.
                            for (int j = 0; j < err.GetErrorCount(); j++)
                            {
                                if (((ErrorInfo)err.errors[j]).file == f1.listView1.Items[i].Text)
                                    isPresent = true;
                            }
                            if (!isPresent)
                            {
                                // When the item above is a header (indent 0) and the item below is
                                // another header or the list ends, the file is that header's last
                                // child, so both go; e.g. rows [H, f, H2] at i=1 remove f and then
                                // H.
                                if (i > 0 && f1.listView1.Items[i - 1].IndentCount == 0 && ((i < f1.listView1.Items.Count - 1 && f1.listView1.Items[i + 1].IndentCount == 0) || i == f1.listView1.Items.Count - 1))
                                {
                                    f1.listView1.Items.RemoveAt(i);
                                    f1.listView1.Items.RemoveAt(i - 1);
                                    // Steps past the removed header so the loop's decrement lands
                                    // on the row above it.
                                    i--;
                                }
                                else
                                    f1.listView1.Items.RemoveAt(i);
                            }
                        }
                    }
                }
                f1.listView1.DontRedraw = false;
                f1.listView1.Invalidate();
                f1.TotalItems();
                f1.statusBarPanel5.Text = f1.TotalCheckedItems();
                f1.EnableArrows(false);
                // What could not be deleted is reported, as Delete checked reports its files.
                err.ShowErrorWindow();
            });
        }


		private void button1_Click(object sender, System.EventArgs e)
		{
			progressBar1.Tag=1;// just a trigger to let Form1 know that the users tried to cancel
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.button1 = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(225, 105);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(86, 23);
			this.button1.TabIndex = 7;
			this.button1.Text = "&Cancel";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.progressBar1);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(7, 3);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(303, 99);
			this.groupBox1.TabIndex = 6;
			this.groupBox1.TabStop = false;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(8, 72);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(0, 13);
			this.label2.TabIndex = 2;
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(7, 42);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(288, 23);
			this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
			this.progressBar1.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(6, 14);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(55, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Deleting...";
			// 
			// DeletingFolderWindow
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(317, 130);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DeletingFolderWindow";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Deleting folder...";
			this.Load += new System.EventHandler(this.DeletingFolderWindow_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

        }
		#endregion
	}

}
