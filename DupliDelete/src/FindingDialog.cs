/*
 * Searches the folders named in GlobalBuffers on a worker thread: it walks them into a flat list,
 * groups files by size, and, in content mode, splits each size group by MD5 hash. Groups of two or
 * more become a bold header row followed by indented file rows. The new rows replace the owner's
 * list only when the search ends without Cancel or an error. GlobalBuffers holds the counters and
 * timing, which the walk fills in and ShowResults turns into status bar text. Updates to the
 * labels go through BeginInvoke, and the last step runs through Invoke on the window's thread.
 */
using System;
using System.Collections;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using CustomControls;

namespace DupliDelete
{
    /// <summary>
    /// Runs the search that ScanCriteria stored in GlobalBuffers on its own thread, shows what it
    /// is doing, and fills the owner's list with the groups it finds. Cancel leaves the list as it
    /// was.
    /// </summary>
    public class FindingDialog : System.Windows.Forms.Form
    {
        private System.Windows.Forms.GroupBox groupBox1;
        public System.Windows.Forms.Label label1;
        public System.Windows.Forms.Label label2;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Button button1;
        /// <summary>
        /// Set by the Cancel button on the window's thread and read by the worker. The worker also
        /// sets it after an error so that the end step skips ShowResults.
        /// </summary>
        public bool cancel_clicked = false;

        public FindingDialog()
        {
            InitializeComponent();
        }

        private void FindingDialog_Load(object sender, EventArgs e)
        {
            GlobalBuffers.working = true;
            Thread t = new Thread(new ThreadStart(Scan));
            t.Start();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            cancel_clicked = true;
            label1.Text = "Cancelling...";
        }

        private void Scan()
        {
            Form1 f1 = (Form1)this.Owner;
            LockedArrayList found = new LockedArrayList();
            string[] exclusions = INIReader.ReadPluralSettings(Application.StartupPath + "\\options.ini", "folder_exclusions");
            // Only the exact value "cbad" turns on grouping by content. Any other value, or none,
            // groups by size alone.
            bool by_content = INIReader.ReadSettings(Application.StartupPath + "\\options.ini", "search_mode") == "cbad";
            ArrayList rows = new ArrayList();
            ArrayList groups = new ArrayList();

            try
            {
                // Counters and size stores are reset before each search, so nothing carries over
                // from an earlier search.
                GlobalBuffers.tick_before = DateTime.Now;
                GlobalBuffers.file_count = 0;
                GlobalBuffers.total_size = 0;
                GlobalBuffers.duplicate_count = 0;
                GlobalBuffers.size_store.Clear();
                GlobalBuffers.size_tracker1.Clear();

                // Each folder is walked with the ones before it as exclusions, so a file in folders
                // that overlap is found once.
                ArrayList walked = new ArrayList(exclusions);
                foreach (string folder in GlobalBuffers.scan_folders)
                {
                    // With folders A and then A\sub, the second walk finds A in the exclusions and
                    // adds nothing. In the order A\sub then A, the walk of A skips A\sub.
                    FindFiles(folder, (string[])walked.ToArray(typeof(string)), found);
                    walked.Add(folder);
                }

                // Files of one size form a group; sizes are kept in the order their second file
                // was found.
                for (int i = 0; i < found.Count && !cancel_clicked; i++)
                {
                    if (GlobalBuffers.size_store.Add(found[i]) > 1)
                        GlobalBuffers.size_tracker1.Add(found[i].size);
                }
                // Group order follows size_tracker1, which fixes the order of the groups in the
                // list.
                foreach (long size in GlobalBuffers.size_tracker1)
                {
                    if (cancel_clicked)
                        break;
                    // GroupByContent can return single-file groups, which the loop below drops.
                    if (by_content)
                        groups.AddRange(GroupByContent(GlobalBuffers.size_store.GetGroup(size)));
                    else
                        groups.Add(GlobalBuffers.size_store.GetGroup(size));
                }

                foreach (ArrayList group in groups)
                {
                    // duplicate_count counts every file in a shown group, including the one that
                    // would be kept.
                    if (group.Count < 2)
                        continue;
                    ListViewPlus.ListViewItemPlus header = new ListViewPlus.ListViewItemPlus();
                    // The header has empty text and three empty subitems, so it has the same
                    // columns as the file rows.
                    header.Text = "";
                    header.IndentCount = 0;
                    header.Bold = true;
                    header.SubItems.Add("");
                    header.SubItems.Add("");
                    header.SubItems.Add("");
                    // Content groups are already known identical, so the header gets 1. Size-only
                    // groups start at 0 for ComparingGroup to fill in later.
                    header.group_comparison_result = by_content ? 1 : 0;
                    rows.Add(header);
                    foreach (SizeData sd in group)
                    {
                        ListViewPlus.ListViewItemPlus lvip = new ListViewPlus.ListViewItemPlus();
                        lvip.Text = sd.path;
                        lvip.IndentCount = 1;
                        lvip.SubItems.Add(SizeText(sd.size));
                        lvip.SubItems.Add(sd.last_write.ToString());
                        lvip.SubItems.Add("");
                        rows.Add(lvip);
                        GlobalBuffers.duplicate_count++;
                    }
                }
            }
            catch (Exception ex)
            {
                // The message box goes through Invoke on the window's thread. Setting
                // cancel_clicked afterward leaves the owner's list as it was.
                this.Invoke(new MethodInvoker(delegate { MessageBox.Show(this, ex.Message, "DupliDelete", MessageBoxButtons.OK, MessageBoxIcon.Error); }));
                cancel_clicked = true;
            }

            this.Invoke(new MethodInvoker(delegate
            {
                if (!cancel_clicked)
                    ShowResults(f1, rows);
                GlobalBuffers.working = false;
                Close();
            }));
        }

        /// <summary>
        /// Walks a folder and its subfolders into found, passing over excluded folders (one that
        /// is, or lies under, an entry of folder_exclusions) and files outside the extensions and
        /// size limits.
        /// </summary>
        private void FindFiles(string folder, string[] exclusions, LockedArrayList found)
        {
            // Cancel is checked at each folder, so the walk stops after the folder it is reading.
            if (cancel_clicked || IsExcluded(folder, exclusions))
                return;
            this.BeginInvoke(new MethodInvoker(delegate { label1.Text = "Reading " + folder; }));
            string[] files, folders;
            try
            {
                files = Directory.GetFiles(folder);
                folders = Directory.GetDirectories(folder);
            }
            catch (Exception)
            {
                // A folder that cannot be listed is skipped whole, along with its subfolders.
                return;
            }
            foreach (string file in files)
            {
                FileInfo fi = new FileInfo(file);
                if (!IsIncluded(fi))
                    continue;
                SizeData sd = new SizeData();
                // The path is always joined with a backslash, which on Mono gives paths like
                // "/a/b/sub\c.txt" that IsInFolder accepts.
                sd.path = fi.DirectoryName + "\\" + fi.Name;
                sd.size = fi.Length;
                sd.last_write = fi.LastWriteTime;
                found.Add(sd);
                GlobalBuffers.file_count++;
                GlobalBuffers.total_size += sd.size;
            }
            this.BeginInvoke(new MethodInvoker(delegate { label2.Text = GlobalBuffers.file_count + " files found"; }));
            // The recursion goes one call deeper for each folder level.
            foreach (string sub in folders)
                FindFiles(sub, exclusions, found);
        }

        public static bool IsExcluded(string folder, string[] exclusions)
        {
            // Separators are unified and trailing ones trimmed. "C:\a\b" becomes "C:/a/b", which
            // starts with "C:/a/" for the exclusion "C:\a\". "C:\ab" does not, because of the
            // appended "/".
            string f = folder.Replace('\\', '/').TrimEnd('/');
            foreach (string ex in exclusions)
            {
                // A null exclusion is treated as "" and is skipped like any entry that trims to
                // "".
                string e = (ex == null ? "" : ex).Replace('\\', '/').TrimEnd('/');
                if (e != "" && (f == e || f.StartsWith(e + "/")))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Whether a listed file (folder + "\\" + name) lies in the folder or in any folder under
        /// it, on Windows paths and on Mono's ("/a/b/sub\c.txt").
        /// </summary>
        public static bool IsInFolder(string file, string folder)
        {
            // The part before the last backslash is the file's folder: "/a/b/sub\c.txt" gives
            // "/a/b/sub", which lies under "/a/b".
            return IsExcluded(file.Substring(0, file.LastIndexOf('\\')), new string[] { folder });
        }

        private static bool IsIncluded(FileInfo fi)
        {
            // A null or empty inclusion list lets every extension through. Otherwise the
            // lowercased extension with its dot, such as ".txt", must appear in the list exactly.
            if (GlobalBuffers.scan_inclusions != null && GlobalBuffers.scan_inclusions.Length > 0
                && Array.IndexOf(GlobalBuffers.scan_inclusions, fi.Extension.ToLower()) == -1)
                return false;
            // A limit of -1 turns off the check. Otherwise the limit is size * 1024^metric: 5 with
            // metric 2 is 5 * 1048576 = 5242880 bytes.
            if (GlobalBuffers.minimum_size != -1 && fi.Length < GlobalBuffers.minimum_size * (long)Math.Pow(1024, GlobalBuffers.minimum_size_metric))
                return false;
            if (GlobalBuffers.maximum_size != -1 && fi.Length > GlobalBuffers.maximum_size * (long)Math.Pow(1024, GlobalBuffers.maximum_size_metric))
                return false;
            return true;
        }

        /// <summary>
        /// Splits files of one size into groups of equal content by their MD5 hash; a file that
        /// cannot be read is left out.
        /// </summary>
        private ArrayList GroupByContent(ArrayList same_size)
        {
            // Hash strings map to their group, and groups keeps the groups in the order their
            // first file was hashed.
            Hashtable by_hash = new Hashtable();
            ArrayList groups = new ArrayList();
            MD5 md5 = MD5.Create();
            foreach (SizeData sd in same_size)
            {
                if (cancel_clicked)
                    break;
                string hash;
                try
                {
                    using (FileStream fs = File.OpenRead(sd.path))
                        hash = BitConverter.ToString(md5.ComputeHash(fs));
                }
                catch (Exception)
                {
                    // An unreadable file is left out of every group.
                    continue;
                }
                if (by_hash[hash] == null)
                {
                    by_hash[hash] = new ArrayList();
                    groups.Add(by_hash[hash]);
                }
                ((ArrayList)by_hash[hash]).Add(sd);
            }
            return groups;
        }

        /// <summary>
        /// Written the way TotalCheckedItems writes sizes, which TotalItems reads back.
        /// </summary>
        public static string SizeText(long size)
        {
            if (size == 1)
                return "1 byte";
            // Sizes of 1024 bytes or more are divided at least once, so unit is never left at -1.
            if (size < 1024)
                return size + " bytes";
            string[] units = { "KB", "MB", "GB", "TB" };
            double value = size;
            int unit = -1;
            // Division stops at TB, so 2048 TB stays "2048 TB".
            while (value >= 1024 && unit < units.Length - 1)
            {
                value /= 1024;
                unit++;
            }
            string s = value.ToString();
            // The decimals are cut, not rounded: 1.23456 MB is written "1.23 MB", and 1536 bytes
            // is written "1.5 KB".
            if (s.Contains("."))
                s = s.Substring(0, Math.Min(s.Length, s.IndexOf('.') + 3));
            return s + " " + units[unit];
        }

        /// <summary>
        /// Replaces the owner's list with the found rows, as loading a list does, and fills the
        /// status bar.
        /// </summary>
        private void ShowResults(Form1 f1, ArrayList rows)
        {
            f1.listView1.DontRedraw = true;
            f1.listView1.Items.Clear();
            // The checked indexes refer to the old rows, so they are cleared along with them.
            f1.listView1.checkedIndexes.Clear();
            GlobalBuffers.folders.Clear();
            foreach (ListViewPlus.ListViewItemPlus row in rows)
            {
                f1.listView1.Items.Add(row);
                if (row.IndentCount == 1)
                {
                    // Each distinct folder of a file row is added once, found by a linear scan of
                    // GlobalBuffers.folders.
                    string folder = new FileInfo(row.Text).DirectoryName;
                    bool known = false;
                    foreach (ListViewItem lvi in GlobalBuffers.folders)
                        if (lvi.Text == folder)
                            known = true;
                    if (!known)
                        GlobalBuffers.folders.Add(new ListViewItem(folder));
                }
            }
            f1.listView1.DontRedraw = false;
            // listview_out keeps a copy of the rows just added.
            GlobalBuffers.listview_out = (ListViewItem[])f1.listView1.Items.ToArray(typeof(ListViewItem));
            f1.filelist_mode = false;
            // The list is hidden when no group was found.
            f1.listView1.Visible = rows.Count > 0;
            f1.listView1.Invalidate();

            // TotalItems must run first, because it fills the three panels whose text is copied
            // into GlobalBuffers next.
            f1.TotalItems();
            GlobalBuffers.dup_count = f1.statusBarPanel1.Text;
            GlobalBuffers.set_count = f1.statusBarPanel2.Text;
            GlobalBuffers.wasted_space = f1.statusBarPanel3.Text;
            // The elapsed time runs from tick_before, set when Scan began, so it includes grouping
            // and hashing as well as the walk.
            GlobalBuffers.duration = "Searched " + GlobalBuffers.file_count + " files in " + (DateTime.Now - GlobalBuffers.tick_before).TotalSeconds.ToString("0.0") + " s";
            f1.statusBarPanel4.Text = GlobalBuffers.duration;
            f1.statusBarPanel5.Text = f1.TotalCheckedItems();
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.button1 = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.progressBar1);
            this.groupBox1.Location = new System.Drawing.Point(7, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(383, 99);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoEllipsis = true;
            this.label1.Location = new System.Drawing.Point(6, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(370, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Searching...";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(6, 72);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(370, 16);
            this.label2.TabIndex = 2;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(7, 38);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(368, 23);
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar1.TabIndex = 1;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(304, 105);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(86, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "&Cancel";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // FindingDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            // The title comes before the size: Mono sizes a window that has neither title nor
            // control box without its title bar.
            this.Text = "Searching for duplicates...";
            this.ClientSize = new System.Drawing.Size(397, 132);
            this.ControlBox = false;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FindingDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.FindingDialog_Load);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
