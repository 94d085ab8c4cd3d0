/*
 * Gathers one ErrorInfo per failed file in the order failures happen, then shows them all in a
 * single modal ErrorWindow owned by the given form. The window is built and shown on the owner's
 * thread, so worker threads can report through it.
 */
using System.Collections;
using System.Windows.Forms;

namespace DupliDelete
{
    /// <summary>
    /// One failed file and the reason it failed.
    /// </summary>
    public class ErrorInfo
    {
        public string file;
        public string message;
    }

    /// <summary>
    /// Collects the files an operation could not handle and reports them together in one window.
    /// </summary>
    public class ErrorClass
    {
        /// <summary>
        /// ErrorInfo entries in the order they were added. Nothing is merged, so a file can appear
        /// more than once.
        /// </summary>
        public ArrayList errors = new ArrayList();
        private Form owner;
        private string message;

        public ErrorClass(Form owner, string message)
        {
            this.owner = owner;
            this.message = message;
        }

        public void AddError(string file, string message)
        {
            ErrorInfo ei = new ErrorInfo();
            ei.file = file;
            ei.message = message;
            errors.Add(ei);
        }

        public int GetErrorCount()
        {
            return errors.Count;
        }

        /// <summary>
        /// Shows nothing when no error was added. Worker threads call this too, so the window is
        /// always shown on the owner's thread.
        /// </summary>
        public void ShowErrorWindow()
        {
            if (errors.Count == 0)
                return;
            if (owner.InvokeRequired)
            {
                // Runs this same method again on the owner's thread. Because Invoke blocks and the
                // dialog is modal, the calling worker waits until the user closes the window.
                owner.Invoke(new MethodInvoker(ShowErrorWindow));
                return;
            }
            ErrorWindow ew = new ErrorWindow();
            ew.label1.Text = message;
            foreach (ErrorInfo ei in errors)
            {
                ListViewItem lvi = new ListViewItem(ei.file);
                lvi.SubItems.Add(ei.message);
                ew.listView1.Items.Add(lvi);
            }
            // The rows are added before ShowDialog, which is why ErrorWindow_Load lays the list
            // out again.
            ew.ShowDialog(owner);
        }
    }

    /// <summary>
    /// Modal window holding a label and a two-column list that ShowErrorWindow fills before showing
    /// it.
    /// </summary>
    public class ErrorWindow : System.Windows.Forms.Form
    {
        public System.Windows.Forms.Label label1;
        public System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Button button1;

        public ErrorWindow()
        {
            InitializeComponent();
        }

        private void ErrorWindow_Load(object sender, System.EventArgs e)
        {
            // The rows came before the window: laid out again, the list draws its column headers
            // under Mono.
            listView1.BeginUpdate();
            listView1.EndUpdate();
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(9, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(480, 20);
            this.label1.TabIndex = 0;
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.listView1.Location = new System.Drawing.Point(12, 32);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(477, 180);
            this.listView1.TabIndex = 1;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "File";
            this.columnHeader1.Width = 280;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Error";
            this.columnHeader2.Width = 190;
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button1.Location = new System.Drawing.Point(404, 218);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(85, 25);
            this.button1.TabIndex = 2;
            this.button1.Text = "&OK";
            // 
            // ErrorWindow
            // 
            this.AcceptButton = this.button1;
            this.ClientSize = new System.Drawing.Size(501, 250);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ErrorWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Errors";
            this.Load += new System.EventHandler(this.ErrorWindow_Load);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
