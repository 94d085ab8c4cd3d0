using System;
using System.Collections;
using System.Windows.Forms;

namespace DupliDelete
{
    /// <summary>
    /// Asks for the text to look for in the files' paths; Tag comes in as "" and goes back as the
    /// text ("" when cancelled). listView1 lists the folders in the form checkbyString_Click
    /// compares them. checkBox1 keeps the checks already made, checkBox2 makes the match
    /// case-sensitive, checkBox3 limits it to the checked folders, checkBox4 checks only the first
    /// match in each group.
    /// </summary>
    public class CheckByString : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.TextBox textBox1;
        public System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        public System.Windows.Forms.CheckBox checkBox1;
        public System.Windows.Forms.CheckBox checkBox2;
        public System.Windows.Forms.CheckBox checkBox3;
        public System.Windows.Forms.CheckBox checkBox4;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;

        public CheckByString()
        {
            InitializeComponent();
        }

        private void CheckByString_Load(object sender, EventArgs e)
        {
            // A row's text up to its last backslash, keeping that backslash when it is the only
            // one: "C:\a.txt" gives "C:\", "C:\x\a.txt" gives "C:\x".
            CustomControls.ListViewPlus rows = ((Form1)this.Owner).listView1;
            ArrayList folders = new ArrayList();
            for (int i = 0; i < rows.Items.Count; i++)
            {
                if (rows.Items[i].IndentCount != 1)
                    continue;
                string text = rows.Items[i].Text;
                string folder = text.Substring(0, text.LastIndexOf("\\") + (text.Split('\\').Length == 2 ? 1 : 0));
                if (!folders.Contains(folder))
                {
                    folders.Add(folder);
                    listView1.Items.Add(folder).Checked = true;
                }
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (textBox1.Text == "")
            {
                MessageBox.Show(this, "Please enter the text to look for.", "DupliDelete", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            this.Tag = textBox1.Text;
            this.Close();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.Tag = "";
            this.Close();
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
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
            this.label1.Text = "Text to look for:";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(160, 12);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(252, 20);
            this.textBox1.TabIndex = 1;
            // 
            // listView1
            // 
            this.listView1.CheckBoxes = true;
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.listView1.Location = new System.Drawing.Point(12, 38);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(400, 200);
            this.listView1.TabIndex = 2;
            this.listView1.View = System.Windows.Forms.View.Details;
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
            // checkBox2
            // 
            this.checkBox2.Location = new System.Drawing.Point(12, 266);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(400, 20);
            this.checkBox2.TabIndex = 4;
            this.checkBox2.Text = "Match case";
            // 
            // checkBox3
            // 
            this.checkBox3.Location = new System.Drawing.Point(12, 288);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new System.Drawing.Size(400, 20);
            this.checkBox3.TabIndex = 5;
            this.checkBox3.Text = "Only in the checked folders";
            // 
            // checkBox4
            // 
            this.checkBox4.Location = new System.Drawing.Point(12, 310);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Size = new System.Drawing.Size(400, 20);
            this.checkBox4.TabIndex = 6;
            this.checkBox4.Text = "Check only the first match in each group";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(236, 336);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(85, 25);
            this.button1.TabIndex = 10;
            this.button1.Text = "&OK";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(327, 336);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(85, 25);
            this.button2.TabIndex = 11;
            this.button2.Text = "&Cancel";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // CheckByString
            // 
            this.AcceptButton = this.button1;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(424, 368);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.checkBox2);
            this.Controls.Add(this.checkBox3);
            this.Controls.Add(this.checkBox4);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CheckByString";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Check by string";
            this.Load += new System.EventHandler(this.CheckByString_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
