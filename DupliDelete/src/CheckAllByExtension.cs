using System;
using System.Collections;
using System.Windows.Forms;

namespace DupliDelete
{
    /// <summary>
    /// Asks for the extensions to check and the folders (listView2, all checked at first) that the
    /// check applies to. OK fills CheckExtension.extensions_to_check (".txt"); Cancel leaves it
    /// empty, so Form1 changes nothing. checkBox3 makes the match case-sensitive, checkBox4 checks
    /// only the first matching file of each group, checkBox1 keeps the checks already made.
    /// </summary>
    public class CheckAllByExtension : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.TextBox textBox1;
        public System.Windows.Forms.ListView listView2;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        public System.Windows.Forms.CheckBox checkBox1;
        public System.Windows.Forms.CheckBox checkBox3;
        public System.Windows.Forms.CheckBox checkBox4;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;

        public CheckAllByExtension()
        {
            InitializeComponent();
        }

        private void CheckAllByExtension_Load(object sender, EventArgs e)
        {
            CheckExtension.extensions_to_check.Clear();
            foreach (ListViewItem folder in GlobalBuffers.folders)
                listView2.Items.Add(folder.Text).Checked = true;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            ArrayList extensions = new ArrayList();
            foreach (string ext in textBox1.Text.Split(new char[] { ';', ',', ' ' }, StringSplitOptions.RemoveEmptyEntries))
                extensions.Add(ext.StartsWith(".") ? ext : "." + ext);
            if (extensions.Count == 0)
            {
                MessageBox.Show(this, "Please enter at least one extension.", "DupliDelete", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            CheckExtension.extensions_to_check.AddRange(extensions);
            CheckExtension.persistent_check = checkBox1.Checked;
            this.Close();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            CheckExtension.extensions_to_check.Clear();
            this.Close();
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.listView2 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.checkBox4 = new System.Windows.Forms.CheckBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "Extensions (e.g. txt; .log):";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(160, 12);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(252, 20);
            this.textBox1.TabIndex = 1;
            // 
            // listView2
            // 
            this.listView2.CheckBoxes = true;
            this.listView2.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.listView2.Location = new System.Drawing.Point(12, 38);
            this.listView2.Name = "listView2";
            this.listView2.Size = new System.Drawing.Size(400, 200);
            this.listView2.TabIndex = 2;
            this.listView2.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Folders";
            this.columnHeader1.Width = 380;
            // 
            // checkBox1
            // 
            this.checkBox1.Location = new System.Drawing.Point(12, 244);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(400, 20);
            this.checkBox1.TabIndex = 3;
            this.checkBox1.Text = "Keep the checks already made";
            // 
            // checkBox3
            // 
            this.checkBox3.Location = new System.Drawing.Point(12, 266);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new System.Drawing.Size(400, 20);
            this.checkBox3.TabIndex = 4;
            this.checkBox3.Text = "Match case";
            // 
            // checkBox4
            // 
            this.checkBox4.Location = new System.Drawing.Point(12, 288);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Size = new System.Drawing.Size(400, 20);
            this.checkBox4.TabIndex = 5;
            this.checkBox4.Text = "Check only the first matching file of each group";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(236, 314);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(85, 25);
            this.button1.TabIndex = 10;
            this.button1.Text = "&OK";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(327, 314);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(85, 25);
            this.button2.TabIndex = 11;
            this.button2.Text = "&Cancel";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // CheckAllByExtension
            // 
            this.AcceptButton = this.button1;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(424, 346);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.listView2);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.checkBox3);
            this.Controls.Add(this.checkBox4);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CheckAllByExtension";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Check by extension";
            this.Load += new System.EventHandler(this.CheckAllByExtension_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
