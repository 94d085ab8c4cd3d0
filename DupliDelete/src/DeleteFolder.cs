/*
 * Lists every folder prefix of the path in Tag and gives back the chosen one in Tag. Tag is reset
 * to "" on load, so every way of closing except OK with a selection returns "".
 */
using System;
using System.Windows.Forms;

namespace DupliDelete
{
    /// <summary>
    /// Lists the folders that contain the file whose path comes in Tag, the way AddExclusion lists
    /// them but without the trailing backslash, and gives back the chosen folder in Tag ("" when
    /// cancelled).
    /// </summary>
    public class DeleteFolder : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.GroupBox groupBox1;
        public System.Windows.Forms.ListBox listBox1;

        public DeleteFolder()
        {
            InitializeComponent();
        }

        private void DeleteFolder_Load(object sender, System.EventArgs e)
        {
            // For "C:\a\b\f.txt" the rows are "C:", "C:\a" and "C:\a\b".
            string str = (string)this.Tag;
            // Each backslash marks one prefix, and the file name after the last backslash never
            // becomes a row.
            for (int pos = str.IndexOf('\\'); pos != -1; pos = str.IndexOf('\\', pos + 1))
            {
                // A backslash at position 0 would give an empty prefix, so it is skipped.
                if (pos > 0)
                    listBox1.Items.Add(str.Substring(0, pos));
            }
            this.Tag = "";
        }

        private void button1_Click(object sender, System.EventArgs e)
        {
            // OK without a selection returns "", the same as Cancel.
            if (listBox1.SelectedIndex != -1)
                this.Tag = (string)listBox1.Items[listBox1.SelectedIndex];
            else
                this.Tag = "";
            this.Close();
        }

        private void button2_Click(object sender, System.EventArgs e)
        {
            this.Tag = "";
            this.Close();
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(214, 129);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(85, 25);
            this.button1.TabIndex = 3;
            this.button1.Text = "&OK";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(306, 129);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(85, 25);
            this.button2.TabIndex = 4;
            this.button2.Text = "&Cancel";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.listBox1);
            this.groupBox1.Location = new System.Drawing.Point(7, 1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(384, 123);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Folder to delete";
            // 
            // listBox1
            // 
            this.listBox1.FormattingEnabled = true;
            this.listBox1.HorizontalScrollbar = true;
            this.listBox1.Location = new System.Drawing.Point(6, 16);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(372, 95);
            this.listBox1.TabIndex = 0;
            // 
            // DeleteFolder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(399, 158);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DeleteFolder";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Delete containing folder...";
            this.Load += new System.EventHandler(this.DeleteFolder_Load);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
