using System;
using System.Windows.Forms;

namespace DupliDelete
{
    /// <summary>
    /// The program's name and the version that Form1 reads from its title.
    /// </summary>
    public class About : System.Windows.Forms.Form
    {
        public System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button1;

        public About()
        {
            InitializeComponent();
        }

        private void About_Load(object sender, EventArgs e)
        {
            label1.Text = "DupliDelete\nVersion " + ((Form1)this.Owner).version_string + "\n\nFinds duplicate files and lets you delete, move, copy or hard-link them.";
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(300, 70);
            this.label1.TabIndex = 0;
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button1.Location = new System.Drawing.Point(227, 88);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(85, 25);
            this.button1.TabIndex = 1;
            this.button1.Text = "&OK";
            // 
            // About
            // 
            this.AcceptButton = this.button1;
            this.ClientSize = new System.Drawing.Size(324, 120);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "About";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About DupliDelete";
            this.Load += new System.EventHandler(this.About_Load);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
