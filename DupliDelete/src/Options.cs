/*
 * Fills the dialog's controls from options.ini in the program's start folder when it loads, and
 * writes every control back to that file only when OK is clicked; Cancel closes without writing.
 * Each checkbox maps to one "1"/"0" key, the radio pair to search_mode, and the list box to the
 * plural folder_exclusions key.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace DupliDelete
{
    /// <summary>
    /// Shows and saves the settings in options.ini that a user chooses; Form1 re-reads them
    /// through LoadSettings when this closes.
    /// </summary>
    public class Options : System.Windows.Forms.Form
    {
        public System.Windows.Forms.CheckBox checkBox1;
        public System.Windows.Forms.CheckBox checkBox3;
        public System.Windows.Forms.CheckBox checkBox4;
        public System.Windows.Forms.CheckBox checkBox5;
        public System.Windows.Forms.CheckBox checkBox6;
        public System.Windows.Forms.CheckBox checkBox7;
        public System.Windows.Forms.RadioButton radioButton1;
        public System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.GroupBox groupBox1;
        public System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;

        public Options()
        {
            InitializeComponent();
        }

        private void Options_Load(object sender, EventArgs e)
        {
            string ini = Application.StartupPath + "\\options.ini";
            checkBox1.Checked = INIReader.ReadSettings(ini, "show_delete") == "1";
            checkBox3.Checked = INIReader.ReadSettings(ini, "highlight_items") == "1";
            checkBox4.Checked = INIReader.ReadSettings(ini, "no_confirm") == "1";
            checkBox5.Checked = INIReader.ReadSettings(ini, "auto_remove_1") == "1";
            // The box is checked when update_check is "0", the reverse of the other boxes; saving
            // inverts it back, so a stored "0" shows checked and saves as "0" again.
            checkBox6.Checked = INIReader.ReadSettings(ini, "update_check") == "0";
            checkBox7.Checked = INIReader.ReadSettings(ini, "dont_warn_ntfs") == "1";
            // Any other search_mode, including an absent key that reads as "", selects
            // radioButton2, which then saves as "size".
            radioButton1.Checked = INIReader.ReadSettings(ini, "search_mode") == "cbad";
            radioButton2.Checked = !radioButton1.Checked;
            // Load only appends, so the list holds exactly the stored exclusions once per opening.
            listBox1.Items.AddRange(INIReader.ReadPluralSettings(ini, "folder_exclusions"));
        }

        private void button3_Click(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected; a removal changes only the list until
            // OK saves it.
            if (listBox1.SelectedIndex != -1)
                listBox1.Items.RemoveAt(listBox1.SelectedIndex);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            string ini = Application.StartupPath + "\\options.ini";
            INIWriter.WriteSettings(ini, "show_delete", checkBox1.Checked ? "1" : "0");
            INIWriter.WriteSettings(ini, "highlight_items", checkBox3.Checked ? "1" : "0");
            INIWriter.WriteSettings(ini, "no_confirm", checkBox4.Checked ? "1" : "0");
            INIWriter.WriteSettings(ini, "auto_remove_1", checkBox5.Checked ? "1" : "0");
            INIWriter.WriteSettings(ini, "update_check", checkBox6.Checked ? "0" : "1");
            INIWriter.WriteSettings(ini, "dont_warn_ntfs", checkBox7.Checked ? "1" : "0");
            INIWriter.WriteSettings(ini, "search_mode", radioButton1.Checked ? "cbad" : "size");
            // An empty list removes every folder_exclusions line from the file and writes none
            // back.
            string[] exclusions = new string[listBox1.Items.Count];
            listBox1.Items.CopyTo(exclusions, 0);
            INIWriter.WritePluralSettings(ini, "folder_exclusions", exclusions);
            this.Close();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.checkBox4 = new System.Windows.Forms.CheckBox();
            this.checkBox5 = new System.Windows.Forms.CheckBox();
            this.checkBox6 = new System.Windows.Forms.CheckBox();
            this.checkBox7 = new System.Windows.Forms.CheckBox();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.button3 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkBox1
            // 
            this.checkBox1.Location = new System.Drawing.Point(12, 10);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(360, 20);
            this.checkBox1.TabIndex = 0;
            this.checkBox1.Text = "Show a Delete button on the row under the mouse";
            // 
            // checkBox3
            // 
            this.checkBox3.Location = new System.Drawing.Point(12, 32);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new System.Drawing.Size(360, 20);
            this.checkBox3.TabIndex = 2;
            this.checkBox3.Text = "Highlight the row under the mouse";
            // 
            // checkBox4
            // 
            this.checkBox4.Location = new System.Drawing.Point(12, 54);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Size = new System.Drawing.Size(360, 20);
            this.checkBox4.TabIndex = 3;
            this.checkBox4.Text = "Do not ask before deleting";
            // 
            // checkBox5
            // 
            this.checkBox5.Location = new System.Drawing.Point(12, 76);
            this.checkBox5.Name = "checkBox5";
            this.checkBox5.Size = new System.Drawing.Size(360, 20);
            this.checkBox5.TabIndex = 4;
            this.checkBox5.Text = "Remove a group from the list when one file is left";
            // 
            // checkBox6
            // 
            this.checkBox6.Location = new System.Drawing.Point(12, 98);
            this.checkBox6.Name = "checkBox6";
            this.checkBox6.Size = new System.Drawing.Size(360, 20);
            this.checkBox6.TabIndex = 5;
            this.checkBox6.Text = "Check for updates at start";
            // 
            // checkBox7
            // 
            this.checkBox7.Location = new System.Drawing.Point(12, 120);
            this.checkBox7.Name = "checkBox7";
            this.checkBox7.Size = new System.Drawing.Size(360, 20);
            this.checkBox7.TabIndex = 6;
            this.checkBox7.Text = "Do not warn about drives that are not NTFS";
            // 
            // radioButton1
            // 
            this.radioButton1.Location = new System.Drawing.Point(12, 144);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(360, 20);
            this.radioButton1.TabIndex = 7;
            this.radioButton1.Text = "Find files of equal content";
            // 
            // radioButton2
            // 
            this.radioButton2.Location = new System.Drawing.Point(12, 166);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(360, 20);
            this.radioButton2.TabIndex = 8;
            this.radioButton2.Text = "Find files of equal size";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.listBox1);
            this.groupBox1.Controls.Add(this.button3);
            this.groupBox1.Location = new System.Drawing.Point(7, 190);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(384, 130);
            this.groupBox1.TabIndex = 9;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Folders excluded from searches";
            // 
            // listBox1
            // 
            this.listBox1.HorizontalScrollbar = true;
            this.listBox1.Location = new System.Drawing.Point(6, 19);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(280, 95);
            this.listBox1.TabIndex = 0;
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(292, 19);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(85, 23);
            this.button3.TabIndex = 1;
            this.button3.Text = "&Remove";
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(214, 328);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(85, 25);
            this.button1.TabIndex = 10;
            this.button1.Text = "&OK";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(306, 328);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(85, 25);
            this.button2.TabIndex = 11;
            this.button2.Text = "&Cancel";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // Options
            // 
            this.AcceptButton = this.button1;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(398, 360);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.checkBox3);
            this.Controls.Add(this.checkBox4);
            this.Controls.Add(this.checkBox5);
            this.Controls.Add(this.checkBox6);
            this.Controls.Add(this.checkBox7);
            this.Controls.Add(this.radioButton1);
            this.Controls.Add(this.radioButton2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Options";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Options";
            this.Load += new System.EventHandler(this.Options_Load);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
