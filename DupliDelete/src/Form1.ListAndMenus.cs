/*
 * Handles the menus, toolbar arrows and status bar of the main form's duplicate list. The rows of
 * listView1 form groups: a header row with IndentCount 0 and an empty size, followed by its files
 * with IndentCount 1. Most handlers walk or edit the list by that shape, then refresh
 * GlobalBuffers.listview_out and the status panels through TotalItems and TotalCheckedItems. Lists
 * are saved and loaded as text lines whose fields are joined by ".?.", and a loaded list sets
 * filelist_mode so that check changes recount sizes from the rows' size text.
 * GlobalBuffers.working blocks most commands, and the form's closing, while another operation
 * runs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Win32;
using System.Security.Cryptography;
using System.Collections;
using System.Diagnostics;
using Microsoft.VisualBasic.FileIO;
using Microsoft.VisualBasic.Devices;
using Microsoft.VisualBasic;
using System.Drawing.Text;
using System.Net;
using System.Diagnostics.Eventing;
using CustomControls;

namespace DupliDelete
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Panel 1 holds the file count and is borrowed for progress text during long loops, which
        /// save its text and put it back afterwards. Panels 2, 3 and 5 take the set count, the
        /// wasted space and the checked totals, and panel 4 takes the duration.
        /// </summary>
        public StatusBarPanel statusBarPanel1;
        public StatusBarPanel statusBarPanel2;
        public StatusBarPanel statusBarPanel3;
        public StatusBarPanel statusBarPanel4;
        public StatusBarPanel statusBarPanel5;
        public ListViewPlus listView1;
        /// <summary>
        /// Scroll-up arrow, enabled by EnableArrows when a checked row, or in search mode a lightly
        /// highlighted row, lies above the view. toolStripButton22 is its downward twin.
        /// </summary>
        private System.Windows.Forms.ToolStripButton toolStripButton21;
        private System.Windows.Forms.ToolStripButton toolStripButton22;
        public string version_string;

        private void toolStripMenuItem6_Click_1(object sender, EventArgs e)
        {
            DeleteFolder df = new DeleteFolder();
            DeletingFolderWindow dlg = new DeletingFolderWindow();
            DialogResult result = DialogResult.No;
            // A no_confirm of 1 skips the warning and 0 asks first. Any other value neither asks
            // nor proceeds, because result then stays No.
            int no_confirmation = INIReader.ReadSettingsInt(Application.StartupPath + "\\options.ini", "no_confirm");
            df.Owner = this;
            // The dialog starts with the selected row's text and hands the chosen folder back in
            // Tag. An empty Tag after it closes ends the command.
            df.Tag = listView1.Items[listView1.selectedIndexes[0]].Text;
            df.ShowDialog();
            
            if ((string)df.Tag != "")
            {
                if (no_confirmation == 0)
                    result = MessageBox.Show("CAUTION! You are about to delete \"" + df.Tag + "\", as well as all of its files and subfolders to the Recycle Bin. Know what you're doing before you proceed.\n\nAre you sure?", "Duplicate Commander", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (no_confirmation == 1 || result == DialogResult.Yes)
                {
                    // DeletingFolderWindow does the deletion itself and takes the folder from its
                    // Tag.
                    dlg.Tag = df.Tag;
                    dlg.Owner = this;
                    dlg.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Sums the size text of every checked row into bytes and returns text such as "3 items
        /// checked (1.5 KB)". Rows with empty size text, the group headers, are neither summed nor
        /// counted.
        /// </summary>
        public string TotalCheckedItems()
        {
            int i;
            int count=0;
            string k;
            string filesize;
            string actual_string="";
            long size = 0;

            for (i = 0; i < listView1.Items.Count; i++) {
                if (listView1.Items[i].Checked) {
                    k = listView1.Items[i].SubItems[1].Text;
                    if (k.Length > 0) {
                        // Size text is a number, a space and a unit, read from the last space on.
                        // For example, "1.5 KB" splits into 1.5 and "KB", which adds 1536 bytes.
                        filesize = k.Substring(0, k.LastIndexOf(' '));
                        double filesizefirstpart = Convert.ToDouble(filesize);
                        string filesize2 = k.Substring(k.LastIndexOf(' ') + 1);

                        if (filesize2 == "byte" || filesize2 == "bytes")
                            size += (long)filesizefirstpart;

                        if (filesize2 == "KB")
                            size += (long)(filesizefirstpart * 1024);

                        if (filesize2 == "MB")
                            size += (long)(filesizefirstpart * 1024 * 1024);

                        if ( filesize2 == "GB")
                            size += (long)(filesizefirstpart * 1024 * 1024 * 1024);

                        count ++;
                    }
                }
            }

            // The total is shown in the largest unit that keeps it at 1 or more. A total of 0
            // gives "0 bytes", and one of 1024 TB or more leaves the size text empty.
            if (size == 1)
                actual_string = size.ToString() + " byte";

            if (size != 1 && size <= 1023)
                actual_string = size.ToString() + " bytes";

            if (size >= 1024 && size < 1048576)
            {
                actual_string = ((double)size / 1024).ToString();
                // Cuts the number, without rounding, to at most two digits after the point. For
                // 1.234 the point is at 1 and the length is 5, so Substring(0, 4) gives "1.23".
                // For 1.5 the point at 1 is past 3 − 3, so Substring(0, 3) keeps "1.5", and a
                // whole number keeps its full length.
                actual_string = actual_string.Substring(0, actual_string.Contains(".") ? actual_string.IndexOf(".") + (actual_string.IndexOf(".") > actual_string.Length - 3 ? 2 : 3) : actual_string.Length) + " KB";
            }

            if (size >= 1048576 && size < 1073741824)
            {
                actual_string = ((double)size / 1024 / 1024).ToString();
                actual_string = actual_string.Substring(0, actual_string.Contains(".") ? actual_string.IndexOf(".") + (actual_string.IndexOf(".") > actual_string.Length - 3 ? 2 : 3) : actual_string.Length) + " MB";
            }

            if (size >= 1073741824 && size < 1099511627776)
            {
                actual_string = ((double)size / 1024 / 1024 / 1024).ToString();
                actual_string = actual_string.Substring(0, actual_string.Contains(".") ? actual_string.IndexOf(".") + (actual_string.IndexOf(".") > actual_string.Length - 3 ? 2 : 3) : actual_string.Length) + " GB";
            }

            if (size >= 1099511627776 && size < 1125899906842624)
            {
                actual_string = ((double)size / 1024 / 1024 / 1024 / 1024).ToString();
                actual_string = actual_string.Substring(0, actual_string.Contains(".") ? actual_string.IndexOf(".") + (actual_string.IndexOf(".") > actual_string.Length - 3 ? 2 : 3) : actual_string.Length) + " TB";
            }

            string final_string;
            // Only checked file rows are counted here, so headers never add to the item count.
            if (count != 1)
                final_string = count.ToString() + " items checked ";
            else
                final_string = count.ToString() + " item checked ";

            return final_string + "(" + actual_string + ")";
        }

        /// <summary>
        /// Recounts the whole list into status panels 1 to 3 and returns an empty string, so
        /// callers use it only for what it writes to the panels.
        /// </summary>
        public string TotalItems()
        {
            int i;
            int count = 0;
            string k;
            string filesize;
            string actual_string = "";
            string secondary_string = "";
            long size = 0;
            double filesizefirstpart;
            // Skips the first file of each group, so the sum covers only the extra copies. A
            // header sets this flag, the next file is passed over and the flag is cleared, and
            // every later file in the group is summed. A set of three 1 MB files therefore counts
            // as 2 MB of wasted space.
            bool this_item_size_counted = false;

            for (i = 0; i < listView1.Items.Count; i++) {
                k = listView1.Items[i].SubItems[1].Text;
                if (k.Length > 0 && !this_item_size_counted) {
                    filesize = k.Substring(0, k.LastIndexOf(' '));
                    filesizefirstpart = Convert.ToDouble(filesize);
                    string filesize2 = k.Substring(k.LastIndexOf(' ') + 1);

                    if (filesize2 == "byte" || filesize2 == "bytes")
                        size += (long)filesizefirstpart;

                    if (filesize2 == "KB")
                        size += (long)(filesizefirstpart * 1024);

                    if (filesize2 == "MB")
                        size += (long)(filesizefirstpart * 1024 * 1024);

                    if (filesize2 == "GB")
                        size += (long)(filesizefirstpart * 1024 * 1024 * 1024);

                    this_item_size_counted = true;
                }
                // This also clears the flag right after a file has been summed, so only the file
                // directly after a header is ever skipped.
                if (k.Length > 0 && this_item_size_counted) {
                    this_item_size_counted = false;
                }
                if (k.Length == 0) {
                    this_item_size_counted = true;
                }
            }

            // Formats the wasted bytes exactly as TotalCheckedItems formats the checked total,
            // truncated to two decimals.
            if (size == 1)
                actual_string = size.ToString() + " byte";

            if (size != 1 && size <= 1023)
                actual_string = size.ToString() + " bytes";

            if (size >= 1024 && size < 1048576)
            {
                actual_string = ((double)size / 1024).ToString();
                actual_string = actual_string.Substring(0, actual_string.Contains(".") ? actual_string.IndexOf(".") + (actual_string.IndexOf(".") > actual_string.Length - 3 ? 2 : 3) : actual_string.Length) + " KB";
            }

            if (size >= 1048576 && size < 1073741824)
            {
                actual_string = ((double)size / 1024 / 1024).ToString();
                actual_string = actual_string.Substring(0, actual_string.Contains(".") ? actual_string.IndexOf(".") + (actual_string.IndexOf(".") > actual_string.Length - 3 ? 2 : 3) : actual_string.Length) + " MB";
            }

            if (size >= 1073741824 && size < 1099511627776)
            {
                actual_string = ((double)size / 1024 / 1024 / 1024).ToString();
                actual_string = actual_string.Substring(0, actual_string.Contains(".") ? actual_string.IndexOf(".") + (actual_string.IndexOf(".") > actual_string.Length - 3 ? 2 : 3) : actual_string.Length) + " GB";
            }

            if (size >= 1099511627776 && size < 1125899906842624)
            {
                actual_string = ((double)size / 1024 / 1024 / 1024 / 1024).ToString();
                actual_string = actual_string.Substring(0, actual_string.Contains(".") ? actual_string.IndexOf(".") + (actual_string.IndexOf(".") > actual_string.Length - 3 ? 2 : 3) : actual_string.Length) + " TB";
            }

            string final_string;
            // The file count is all rows minus the group headers counted by ListView_CountGroups,
            // and each group counts as one set.
            if (listView1.Items.Count - ListView_CountGroups(listView1) == 1)
                final_string = (listView1.Items.Count - ListView_CountGroups(listView1)).ToString() + " item";
            else
                final_string = (listView1.Items.Count - ListView_CountGroups(listView1)).ToString() + " items";

            count = ListView_CountGroups(listView1);
            if (count == 1)
                secondary_string = count.ToString() + " set";
            else
                secondary_string = count.ToString() + " sets";

            statusBarPanel1.Text = final_string;
            statusBarPanel2.Text = secondary_string;
            statusBarPanel3.Text = actual_string + " in wasted space";

            return "";
        }

        /// <summary>
        /// Downloads the update text to a temporary file and compares its first line with
        /// version_string. When that line is the larger number, UpdateNotice is shown through
        /// Invoke, which runs the prompt on the form's thread, so this method can be called from
        /// another thread. A failed download deletes the temporary file and returns quietly, and
        /// failures while reading or comparing are written to the Windows event log.
        /// </summary>
        public void CheckForUpdates()
        {
            Process proc = new Process();
            string[] update_string = new string[2];
            string filename;
            filename = Path.GetTempFileName();

            try
            {
                WebClient wc = new WebClient();
                wc.DownloadFile("http://www.software-vendor.example/updates/DC/updatestring.txt", filename);
            }
            catch
            {
                File.Delete(filename);
                return;
            }
            
            if (File.Exists(filename))
            {

                try
                {
                    // ReadAllLines replaces the preset two-element array, and the file is removed
                    // before its lines are used.
                    update_string = File.ReadAllLines(filename);
                    File.Delete(filename);

                    if (update_string.Length > 0)
                    {
                        // For example, a first line of 1.3 against a version_string of 1.2 shows
                        // the prompt. A line that isn't a number throws and lands in the catch
                        // below.
                        if (Convert.ToDouble(update_string[0]) > Convert.ToDouble(version_string))
                        {
                            UpdateNotice un = new UpdateNotice();
                            un.update_string = update_string;
                            un.form = this;
                            MethodInvoker mi = new MethodInvoker(un.ShowUpdatePrompt);
                            this.Invoke(mi);
                        }
                    }
                }
                catch (Exception ex)
                {
                    System.Diagnostics.EventLog.WriteEntry("Duplicate Commander", "An error occurred while checking for updates, the error returned was:\r\t" + ex.Message, EventLogEntryType.Error);
                }
            }
        }

        private void saveFileListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (GlobalBuffers.working)
                return;

            // Refuses while an operation runs or while the list is hidden or empty. This also
            // keeps ExportList from ever dividing by a zero row count.
            if (!listView1.Visible || listView1.Items.Count == 0)
            {
                MessageBox.Show("There's nothing to save!", "Duplicate Commander", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }

            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Title = "Specify where to save the file list...";
            dlg.Filter = "Duplicate Commander List File (*.dcl)|*.dcl||";
            dlg.ShowDialog();

            // A cancelled dialog leaves FileName empty, and then nothing is written.
            if (dlg.FileName != "")
            {
                ExportList(dlg.FileName);
            }
        }

        /// <summary>
        /// Writes one line per row: the row text, size and date, joined and ended by ".?.". A file
        /// becomes "path.?.size.?.date.?.". A header, whose size and date are empty, becomes
        /// "text.?..?..?." followed by Yes, No or Unknown for group_comparison_result 1, 2 or 3.
        /// ImportList reads exactly this format back.
        /// </summary>
        private void ExportList(string filename)
        {
            System.Collections.ArrayList al = new System.Collections.ArrayList();
            int i;
            string s;
            double increment_amount = 100.0 / listView1.Items.Count;
            double progress = 0;
            double progress2 = 0;
            string temp_string = statusBarPanel1.Text;

            for (i = 0; i < listView1.Items.Count; i++)
            {
                s = listView1.Items[i].Text;
                s += ".?." + listView1.Items[i].SubItems[1].Text;
                s += ".?." + listView1.Items[i].SubItems[2].Text;
                s += ".?.";

                if (listView1.Items[i].IndentCount == 0)
                {
                    if (listView1.Items[i].group_comparison_result == 1)
                        s += "Yes";

                    if (listView1.Items[i].group_comparison_result == 2)
                        s += "No";

                    if (listView1.Items[i].group_comparison_result == 3)
                        s += "Unknown";
                }

                al.Add(s);
                progress += increment_amount;
                progress2 = progress / 5.0;
                // The cast binds before the multiplication, so the percentage falls to a multiple
                // of 5. Progress 37.3 gives 7.46, then 7, then 35%.
                statusBarPanel1.Text = "Saving...(" + ((int)progress2 * 5).ToString() + "%)";
            }

            // Panel 1 gets its earlier text back before the file is written.
            statusBarPanel1.Text = temp_string;
            string[] arr = (string[])al.ToArray(typeof(string));
            File.WriteAllLines(filename, arr);
        }

        private void loadFileListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (GlobalBuffers.working)
                return;
            double incr_amt,progress = 0,progress2=0;

            OpenFileDialog fd = new OpenFileDialog();
            fd.Title = "Specify the location of the file list...";
            fd.Filter = "Duplicate Commander List File (*.dcl)|*.dcl||";
            fd.ShowDialog();

            if (fd.FileName != "")
            {
                // The current list and the folder cache are both emptied before the file is read,
                // so a loaded list replaces the old one rather than adding to it.
                listView1.Items.Clear();
                GlobalBuffers.folders.Clear();
                ImportList(fd.FileName);

                //Cache each folder in the list for retrieval
                statusBarPanel1.Text = "Caching folders...";

                ListViewItem lvi;
                string sa;
                bool subset = false;

                incr_amt = 100.0 / listView1.Items.Count;

                // Collects each distinct directory of the file rows into GlobalBuffers.folders as
                // a ListViewItem. Every cached folder is checked for each file, so the work grows
                // with files times folders.
                for (int i = 0; i < listView1.Items.Count; i++) {
                    if (listView1.Items[i].IndentCount == 1) {
                        FileInfo fi = new FileInfo(listView1.Items[i].Text);
                        sa = fi.DirectoryName;

                        for (int m = 0; m < GlobalBuffers.folders.Count; m++) {
                            if (((ListViewItem)GlobalBuffers.folders[m]).Text == sa) {
                                subset = true;
                            }
                        }

                        // subset is reset here so that the next file starts unmatched.
                        if (subset)
                            subset = false;
                        else {
                            lvi = new ListViewItem(sa);
                            GlobalBuffers.folders.Add(lvi);
                        }
                    }

                    progress += incr_amt;
                    progress2 = progress / 5.0;
                    statusBarPanel1.Text = "Caching folders (may take a minute)...(" + ((int)progress2 * 5).ToString() + "%)";
                }

                // From here on, check changes recount from the rows (see listView1_ItemCheck),
                // because a loaded list has no search totals. The duration panel is cleared for
                // the same reason.
                filelist_mode = true;
                GlobalBuffers.duration = "";
                statusBarPanel4.Text = GlobalBuffers.duration;
                TotalItems();
                statusBarPanel5.Text = TotalCheckedItems();
            }
        }

        /// <summary>
        /// Lowercases the text, then removes every ":\" and every remaining backslash. For example,
        /// "C:\Data\X" becomes "cdatax".
        /// </summary>
        private string ReturnOnlyLettersAndNumbers(string in_string)
        {
            string return_string="";

            in_string = in_string.ToLower();
            return_string = in_string;
            return_string = return_string.Replace(":\\", "");
            return_string = return_string.Replace("\\", "");

            return return_string;
        }

        private void ImportList(string filename)
        {
            ListViewPlus.ListViewItemPlus lvip;
            string[] on_disk;
            int start_pos, search_pos;
            double incr_amt;
            double progress = 0;
            double progress2 = 0;
            string temp_string = statusBarPanel1.Text;

            on_disk = File.ReadAllLines(filename);
            incr_amt = 100.0 / on_disk.Length;

            for (int i = 0; i < on_disk.Length; i++) {
                // Two separators side by side mean an empty size field, which is how ExportList
                // writes a header. The header row is bold, unchecked and given three empty
                // subitems, and its comparison word maps back to 1, 2 or 3.
                if (on_disk[i].Contains(".?..?.")) {
                    lvip = new ListViewPlus.ListViewItemPlus();
                    lvip.Text = on_disk[i].Substring(0, on_disk[i].IndexOf(".?."));
                    lvip.Checked = false;
                    lvip.IndentCount = 0;
                    lvip.SubItems.Add("");
                    lvip.SubItems.Add("");
                    lvip.SubItems.Add("");
                    lvip.Bold = true;
                    if (on_disk[i].Contains(".?..?.Yes"))
                        lvip.group_comparison_result = 1;
                    if (on_disk[i].Contains(".?..?.No"))
                        lvip.group_comparison_result = 2;
                    if (on_disk[i].Contains(".?..?.Unknown"))
                        lvip.group_comparison_result = 3;
                    listView1.Items.Add(lvip);
                }else{
                    lvip = new ListViewPlus.ListViewItemPlus();

                    // Splits a file line field by field. For "a.txt.?.1 KB.?.d.?." the text is
                    // "a.txt", and "1 KB" and "d" are added as subitems. The last separator makes
                    // search_pos the line's length, so one empty field is added, and the next
                    // start then passes the end and breaks the loop.
                    start_pos = on_disk[i].IndexOf(".?.") + 3;
                    lvip.Text = on_disk[i].Substring(0, on_disk[i].IndexOf(".?."));

                    search_pos = on_disk[i].IndexOf(".?.", on_disk[i].IndexOf(".?.") + 1);
                    while (search_pos != -1)
                    {
                        lvip.SubItems.Add(on_disk[i].Substring(start_pos, search_pos - start_pos));
                        start_pos = search_pos + 3;

                        if (start_pos > on_disk[i].Length)
                        {
                            break;
                        }

                        if (on_disk[i].IndexOf(".?.", start_pos) != -1)
                        {
                            search_pos = on_disk[i].IndexOf(".?.", start_pos);
                        }
                        else
                        {
                            search_pos = on_disk[i].Length;
                        }
                    }

                    // A file row therefore ends with two empty subitems after its date.
                    lvip.SubItems.Add("");
                    lvip.Checked = false;
                    lvip.IndentCount = 1;
                    listView1.Items.Add(lvip);
                }

                progress += incr_amt;
                progress2 = progress / 5.0;
                statusBarPanel1.Text = "Loading...(" + ((int)progress2 * 5).ToString() + "%)";
            }

            // Rows come in unchecked, so the checked index list is emptied to match before the
            // list is shown and redrawn.
            listView1.checkedIndexes.Clear();
            this.BackColor = Color.FromKnownColor(KnownColor.Control);
            listView1.Visible = true;
            listView1.Invalidate();
        }

        private void listView1_ItemCheck(ListViewPlus.ItemCheckedEventArgsPlus e)
        {
            // As Invert does: a search's totals are restored, a loaded list's are recounted.
            if (!filelist_mode)
            {
                statusBarPanel1.Text = GlobalBuffers.dup_count;
                statusBarPanel2.Text = GlobalBuffers.set_count;
                statusBarPanel3.Text = GlobalBuffers.wasted_space;
                statusBarPanel4.Text = GlobalBuffers.duration;
            }
            else
                TotalItems();

            statusBarPanel5.Text = TotalCheckedItems();
        }

        private void listView1_ItemRightClicked(ListViewPlus.ItemRightClickedEventArgs e)
        {
            // The control has just selected the clicked row; the menu's Opening handler decides
            // what it offers for that row.
            contextMenuStrip1.Show(listView1, listView1.PointToClient(Cursor.Position));
        }

        private void listView1_ItemDoubleClicked(ListViewPlus.ItemDoubleClickedEventArgs e)
        {
        }

        /// <summary>
        /// Sorts the files inside each group by the clicked column (File by text, Size by bytes,
        /// Date Modified by time): ascending, and descending on the next click of the same column.
        /// Groups keep their places, equal keys keep their order, and each file keeps its check.
        /// </summary>
        private void listView1_HeaderClicked(ListViewPlus.HeaderClickArgs e)
        {
            // Only the first three columns sort, and only while no other operation runs and the
            // list is shown.
            if (GlobalBuffers.working || !listView1.Visible || e.Header < 0 || e.Header > 2)
                return;

            int column = e.Header;
            // A second click on the column that is sorted ascending turns it descending, and any
            // other click starts ascending. Sorted then marks only the column used last.
            if (listView1.Columns[column].Sorted && listView1.SortOrder == 1)
                listView1.SortOrder = 2;
            else
                listView1.SortOrder = 1;
            for (int c = 0; c < listView1.Columns.Count; c++)
                listView1.Columns[c].Sorted = (c == column);

            SortProgress sp = new SortProgress();
            sp.form = this;
            string temp_string = statusBarPanel1.Text;
            // sp shows progress once each group is finished, with sp.div holding the percentage
            // divided by 5.
            double incr_amt = 100.0 / listView1.Items.Count;
            double progress = 0;
            ArrayList rows = new ArrayList(listView1.Items);
            ArrayList sorted = new ArrayList();
            int i = 0;

            // Walks the rows in order. A row that isn't a file, such as a header, is copied
            // straight across, and the files after it are gathered into one group and sorted
            // alone, so files never move into another group.
            while (i < rows.Count)
            {
                ArrayList group = new ArrayList();
                if (((ListViewPlus.ListViewItemPlus)rows[i]).IndentCount != 1)
                    sorted.Add(rows[i++]);
                while (i < rows.Count && ((ListViewPlus.ListViewItemPlus)rows[i]).IndentCount == 1)
                    group.Add(rows[i++]);

                // An insertion sort that moves a file only past a strictly greater (or, descending,
                // smaller) key, so equal keys keep their order.
                for (int k = 1; k < group.Count; k++)
                {
                    object row = group[k];
                    int j = k - 1;
                    // Descending order negates the comparison. For example, sizes 5, 3, 5 sort
                    // ascending to 3, 5, 5, with the two 5s in their old order.
                    while (j >= 0 && CompareRows((ListViewPlus.ListViewItemPlus)group[j], (ListViewPlus.ListViewItemPlus)row, column) * (listView1.SortOrder == 1 ? 1 : -1) > 0)
                    {
                        group[j + 1] = group[j];
                        j--;
                    }
                    group[j + 1] = row;
                }
                sorted.AddRange(group);

                progress = sorted.Count * incr_amt;
                sp.div = progress / 5.0;
                sp.ShowProgress();
            }

            // Refills the list from the sorted rows with drawing held off. checkedIndexes is
            // rebuilt from each row's CheckState after the row is added, because the old indexes
            // point at old positions.
            listView1.DontRedraw = true;
            listView1.Items.Clear();
            listView1.checkedIndexes.Clear();
            foreach (ListViewPlus.ListViewItemPlus row in sorted)
            {
                listView1.Items.Add(row);
                if (row.CheckState == 1)
                    listView1.checkedIndexes.Add(row.ItemIndex);
            }
            listView1.DontRedraw = false;
            // listview_out is refreshed so it holds the new row order.
            GlobalBuffers.listview_out = (ListViewItem[])listView1.Items.ToArray(typeof(ListViewItem));
            statusBarPanel1.Text = temp_string;
            listView1.Invalidate();
            EnableArrows(false);
        }

        /// <summary>
        /// Returns a value below zero, zero or above zero as a sorts before, with or after b. Sizes
        /// compare as bytes. A date that fails to parse becomes DateTime.MinValue and so sorts
        /// first when ascending. Names compare by ordinal value, ignoring case.
        /// </summary>
        private int CompareRows(ListViewPlus.ListViewItemPlus a, ListViewPlus.ListViewItemPlus b, int column)
        {
            if (column == 1)
                return SizeTextToBytes(a.SubItems[1].Text).CompareTo(SizeTextToBytes(b.SubItems[1].Text));
            if (column == 2)
            {
                DateTime da, db;
                DateTime.TryParse(a.SubItems[2].Text, out da);
                DateTime.TryParse(b.SubItems[2].Text, out db);
                return da.CompareTo(db);
            }
            return String.Compare(a.Text, b.Text, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Reads a size the way TotalCheckedItems writes it ("1 byte", "12 bytes", "1.5 KB", "MB",
        /// "GB") back into bytes; an empty text is 0.
        /// </summary>
        private long SizeTextToBytes(string k)
        {
            if (k.Length == 0)
                return 0;
            // Any unit other than KB, MB or GB, "byte" and "bytes" included, takes the number as a
            // count of bytes.
            double size = Convert.ToDouble(k.Substring(0, k.LastIndexOf(' ')));
            switch (k.Substring(k.LastIndexOf(' ') + 1))
            {
                case "KB": return (long)(size * 1024);
                case "MB": return (long)(size * 1024 * 1024);
                case "GB": return (long)(size * 1024 * 1024 * 1024);
                default: return (long)size;
            }
        }

        private void checkbyString_Click(object sender, EventArgs e)
        {
            if (GlobalBuffers.working)
                return;

            if (listView1.Items.Count == 0 || !listView1.Visible)
                return;

            int i, k;
            bool search = false;
            ArrayList al = new ArrayList();
            CheckByString dlg = new CheckByString();

            double incr_amt = 100.0 / listView1.Items.Count;
            double progress = 0;
            double progress2 = 0;
            string temp_string = statusBarPanel1.Text;
            bool grouped_file_item = false;

            dlg.Tag = "";
            dlg.Owner = this;
            dlg.ShowDialog();

            // An empty Tag after the dialog means no text was given, and nothing changes.
            if ((string)dlg.Tag == "")
                return;

            // The folders checked in the dialog become the list that each file's folder is matched
            // against.
            for (i = 0; i < dlg.listView1.Items.Count; i++) {
                if (dlg.listView1.Items[i].Checked)
                    al.Add(dlg.listView1.Items[i].Text);
            }

            for (i = 0; i < listView1.Items.Count; i++) {
                if (listView1.Items[i].IndentCount == 1) {
                    for (k = 0; k < al.Count; k++) {
                        // A file's folder is its text up to the last backslash, and that backslash
                        // is kept only for a file in a root folder. "C:\a.txt" gives "C:\", and
                        // "C:\x\a.txt" gives "C:\x".
                        if (listView1.Items[i].Text.Substring(0, listView1.Items[i].Text.LastIndexOf("\\") + (CountOccurrencesInString(listView1.Items[i].Text, "\\") == 1 ? 1 : 0)) == (string)al[k]) {
                            search = true;
                            break;
                        }
                    }

                    // With checkBox3 checked, only files in a listed folder are considered here,
                    // and otherwise every file is. The text match is case-sensitive when checkBox2
                    // is checked and done in lower case when it isn't.
                    if ((search && dlg.checkBox3.Checked) || !dlg.checkBox3.Checked) {
                        if (dlg.checkBox2.Checked ? listView1.Items[i].Text.Contains((string)dlg.Tag) : listView1.Items[i].Text.ToLower().Contains(((string)dlg.Tag).ToLower())) {
                            // With checkBox4 checked, only the first matching file of each group
                            // gets checked. grouped_file_item is cleared at every header row.
                            if ((dlg.checkBox4.Checked && !grouped_file_item) || !dlg.checkBox4.Checked) {
                                listView1.Items[i].Checked = true;
                                grouped_file_item = true;
                            }
                        }else
                        {
                            // Unless checkBox1 is checked, files that don't match lose their
                            // check, so the command can also clear earlier checks.
                            if (!dlg.checkBox1.Checked)
                                listView1.Items[i].Checked = false;
                        }
                    }

                    // With checkBox3 and checkBox1 both off, a file outside every listed folder
                    // ends unchecked here, even if the step above just checked it.
                    if (!search && !dlg.checkBox3.Checked) {
                        if (!dlg.checkBox1.Checked) 
                            listView1.Items[i].Checked = false;
                    }

                    search = false;
                }else
                    grouped_file_item = false;

                progress += incr_amt;
                progress2 = progress / 5.0;
                statusBarPanel1.Text = "Checking items...(" + ((int)progress2 * 5).ToString() + "%)";
            }

            statusBarPanel1.Text = temp_string;
            listView1.Invalidate();
            TotalItems();
            statusBarPanel5.Text = TotalCheckedItems();
            EnableArrows(false);
        }

        /// <summary>
        /// Counts matches by searching again from one past each hit, so overlapping matches count
        /// too; the first search starts at index 0. "C:\x\a.txt" searched for "\" gives hits at 2
        /// and 4, so the count is 2.
        /// </summary>
        private int CountOccurrencesInString(string in_string, string what)
        {
            int i = -2;
            int count = 0;
            bool j = true;

            while (i != -1) {
                if (j) {
                    i = -1;
                    j = false;
                }

                i = in_string.IndexOf(what, i + 1);

                if (i != -1)
                    count++;
            }

            return count;
        }

        private void toolStripLabel1_Click(object sender, EventArgs e)
        {
        }

        public void listView1_MouseWheel(object sender, MouseEventArgs e)
        {
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Timer ticks pass true, so in search mode EnableArrows recalculates only while the
            // view stays still.
            EnableArrows(true);
        }

        /// <summary>
        /// Enables the up and down arrows when a checked row (outside search mode) or a lightly
        /// highlighted row (in search mode) lies above or below the visible rows. The visible rows
        /// run from TopIndex to TopIndex plus ReturnMaxVisibleItems.
        /// </summary>
        public void EnableArrows(bool timer)
        {
            int top = 0;
            int maximum_display = listView1.ReturnMaxVisibleItems();
            int i;
            bool done = false;
            bool done2 = false;

            //Check for search mode first
            if (!in_search)
            {
                if (listView1.Visible)
                {
                    top = listView1.TopIndex;

                    // done and done2 stop each button's test at the first row that enables it, and
                    // before that each row not past the edge turns the button off again. With top
                    // 10, 20 visible rows and checked rows 5 and 40, row 5 enables up and row 40
                    // (more than 30) enables down.
                    for (i = 0; i < listView1.checkedIndexes.Count; i++)
                    {
                        if (!done)
                        {
                            if (listView1.checkedIndexes[i] > top + maximum_display)
                            {
                                toolStripButton22.Enabled = true;
                                done = true;
                            }
                            else
                                toolStripButton22.Enabled = false;
                        }

                        if (!done2)
                        {
                            if (listView1.checkedIndexes[i] < top)
                            {
                                toolStripButton21.Enabled = true;
                                done2 = true;
                            }
                            else
                                toolStripButton21.Enabled = false;
                        }
                    }


                    // With nothing checked the loop never runs, so both arrows are turned off
                    // here.
                    if (listView1.checkedIndexes.Count == 0)
                    {
                        toolStripButton21.Enabled = false;
                        toolStripButton22.Enabled = false;
                    }
                }
                else
                {
                    toolStripButton21.Enabled = false;
                    toolStripButton22.Enabled = false;
                }
            }
            else //search mode is on
            {
                if (listView1.Visible)
                {
                    top = listView1.TopIndex;

                    // Calls with timer false always recalculate. Timer ticks recalculate only when
                    // TopIndex hasn't changed since the previous call and old_top_index_counter is
                    // below 1. With no highlighted rows, the loops leave both buttons as they
                    // were.
                    if ((top == old_top_index && old_top_index_counter < 1) || !timer)
                    {
                        maximum_display = listView1.ReturnMaxVisibleItems();
                        for (i = 0; i < listView1.lightlyHighlightedIndexes.Count; i++)
                        {
                            if (listView1.lightlyHighlightedIndexes[i] < top)
                            {
                                toolStripButton21.Enabled = true;
                                break;
                            }
                            else
                                toolStripButton21.Enabled = false;
                        }

                        for (i = 0; i < listView1.lightlyHighlightedIndexes.Count; i++)
                        {
                            if (listView1.lightlyHighlightedIndexes[i] > top + maximum_display)
                            {
                                toolStripButton22.Enabled = true;
                                break;
                            }
                            else
                                toolStripButton22.Enabled = false;
                        }
                    }

                    // A moved view resets the counter, and the current top is kept for comparison
                    // on the next call.
                    if (top != old_top_index)
                    {
                        old_top_index_counter = 0;
                    }

                    old_top_index = top;

                }
            }
        }

        private void toolStripButton22_Click(object sender, EventArgs e)
        {
            if (GlobalBuffers.working)
                return;

            int i;
            int top = listView1.TopIndex;
            int maximum_display = listView1.ReturnMaxVisibleItems();
            int original_value = listView1.Items.Count;
            if (!in_search)
            {

                // Finds the first checked row below the visible rows and asks the list to show the
                // row maximum_display − 2 past it. Scrolling just far enough for that row leaves
                // the checked row near the top. When that would pass the end, the last row is
                // shown instead.
                for (i = top + maximum_display; i < listView1.Items.Count; i++)
                {
                    if (listView1.Items[i].CheckState == 1)
                    {
                        if (i + (maximum_display - 1) < listView1.Items.Count)
                            listView1.EnsureVisible(i + (maximum_display - 2));
                        else
                            listView1.EnsureVisible(listView1.Items.Count - 1);
                        break;
                    }
                }
            }
            else
            {
                // In search mode the target is the smallest highlighted index below the view.
                // original_value starts at Items.Count and keeps that value when no such index
                // exists.
                for (i = 0; i < listView1.lightlyHighlightedIndexes.Count; i++)
                {
                    if (listView1.lightlyHighlightedIndexes[i] < original_value && listView1.lightlyHighlightedIndexes[i] > top + maximum_display)
                        original_value = listView1.lightlyHighlightedIndexes[i];
                }

                listView1.EnsureVisible(original_value + (maximum_display - 2));
            }
        }

        private void toolStripButton21_Click(object sender, EventArgs e)
        {
            if (GlobalBuffers.working)
                return;

            int i;
            int top = listView1.TopIndex;
            int maximum_display = listView1.ReturnMaxVisibleItems();

            if (!in_search)
            {
                // Finds the nearest checked row above the view and shows the row maximum_display −
                // 1 above it, so the checked row ends near the bottom. With top 50, 20 visible
                // rows and a checked row at 40, row 21 is shown at the top and row 40 at the
                // bottom. Too close to the start, row 0 is shown instead.
                for (i = top - 1; i > -1; i--)
                {
                    if (listView1.Items[i].CheckState == 1)
                    {
                        if (i - maximum_display < 0)
                            listView1.EnsureVisible(0);
                        else
                            listView1.EnsureVisible(i - maximum_display + 1);
                        break;
                    }
                }
            }
            else
            {
                for (i = top - 1; i > -1; i--)
                {
                    if (listView1.lightlyHighlightedIndexes.Contains(i))
                    {
                        if (i - maximum_display + 1 < 0)
                            listView1.EnsureVisible(0);
                        else
                            listView1.EnsureVisible(i - maximum_display + 1);
                        break;
                    }
                }
            }
        }

        private void toolStripButton25_Click(object sender, EventArgs e)
        {
            if (GlobalBuffers.working)
                return;

            if (listView1.selectedIndexes.Count == 0)
                return;

            int i;
            int group_start;
            int group_last;

            // Unchecks every row of the selected row's group, from its header through its last
            // row. A last index of 0 is taken to mean the group runs to the end of the list.
            group_start = ListView_GetThisGroupIndex(listView1.Items, listView1.selectedIndexes[0]);
            group_last = ListView_GetLastGroupIndex(listView1.Items, listView1.selectedIndexes[0]);
            if (group_last == 0)
                group_last = listView1.Items.Count;

            for (i = 0; i < listView1.Items.Count; i++)
            {
                if (i >= group_start && i <= group_last)
                    listView1.Items[i].Checked = false;
            }

            listView1.Invalidate();
            TotalItems();
            statusBarPanel5.Text = TotalCheckedItems();
            EnableArrows(false);
        }

        private void advancedTempCleanerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DialogResult dr;
            AdvancedJunkCleaner dlg=new AdvancedJunkCleaner();

            dr = MessageBox.Show("This command brings up a special experimental feature of Duplicate Commander that searches for unneeded folders in crucial areas of your hard drive (Program Files, Application Data, Temp, etc.). The goal is to delete files left over from poorly written application uninstallers.\n\nThis is an advanced feature for ADVANCED users only.\nMany folders that are found are not considered junk. Duplicate Commander has no way of knowing what is considered safe to delete and what isn't, it just follows a certain algorithm.\nUse this feature at your own risk! What you do with the found folders is your responsibility.\nIt is your job to determine which folders should be deleted. The author will not be held responsible for loss of important data or breakage of your operating system.\n\nNothing will be deleted without your prior authorization.\n\nIf you are unsure, back out now.", "Duplicate Commander", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
            // Cancel on the warning stops the command before the dialog is created or shown.
            if (dr == DialogResult.Cancel)
                return;

            dlg.Owner = this;
            dlg.ShowDialog();
        }

        /// <summary>
        /// Appends the folder to the folder_exclusions list in options.ini by reading the whole
        /// list and writing it back one entry longer. The same folder added twice is stored twice.
        /// </summary>
        public static void AddExclusion(string folder)
        {
            string[] strings = INIReader.ReadPluralSettings(Application.StartupPath + "\\options.ini", "folder_exclusions");
            string[] what_to_write = new string[strings.Length + 1];
            strings.CopyTo(what_to_write, 0);
            what_to_write[strings.Length] = folder;
            INIWriter.WritePluralSettings(Application.StartupPath + "\\options.ini", "folder_exclusions", what_to_write);
        }

        /// <summary>
        /// Runs only while first_time is 1. It excludes the Windows folder and Program Files, sets
        /// the flag to 0 and shows a welcome message, so later starts skip all of this.
        /// </summary>
        public void CheckIfFirstTime()
        {
            if (INIReader.ReadSettingsInt(Application.StartupPath + "\\options.ini", "first_time") == 1)
            {
                AddExclusion(Environment.GetEnvironmentVariable("windir"));
                AddExclusion(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));
                INIWriter.WriteSettings(Application.StartupPath + "\\options.ini", "first_time", "0");

                MessageBox.Show("It seems that this is your first time running Duplicate Commander. Welcome! Thanks for downloading. Click the Search button on the toolbar to get started.\n\nThe author cannot test this application in every possible computer configuration. PLEASE send all bugs to Sam Tester at bugs@software-vendor.example.\n\nThanks and enjoy!", "Welcome!", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void listView1_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // Selection, mouse-up and scroll changes all refresh the arrows at once, with timer
            // false, so search mode always recalculates.
            EnableArrows(false);
        }

        private void listView1_MouseUp(object sender, MouseEventArgs e)
        {
            EnableArrows(false);
        }

        private void listView1_Scroll(object sender, ScrollEventArgs e)
        {
            EnableArrows(false);
        }

        private void loadSearchProfileToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void removeAllNonexistentEntriesFromListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only acts while the list is shown; RemovingNEI does the work as a dialog owned by
            // this form.
            if (!listView1.Visible)
                return;

            RemovingNEI dlg = new RemovingNEI();
            dlg.Owner = this;
            dlg.ShowDialog();
        }

        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            
        }

        private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        private void removeAllCheckedItemsFromListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!listView1.Visible)
                return;

            // Walks from the end so that removals never shift rows still to be visited. A checked
            // file that is the only file under its header, with a header or the end right after
            // it, takes the header with it, and i steps back once more past that header.
            for (int i = listView1.Items.Count - 1; i > -1; i--)
            {
                if (listView1.Items[i].Checked)
                {
                    // For example, with a header at 0 and checked files at 1 and 2, file 2 is
                    // removed alone. File 1 then has the header before it and the end after it, so
                    // rows 1 and 0 both go.
                    if (i > 0 && listView1.Items[i - 1].IndentCount == 0 && ((i < listView1.Items.Count - 1 && listView1.Items[i + 1].IndentCount == 0) || i == listView1.Items.Count - 1))
                    {
                        listView1.Items.RemoveAt(i);
                        listView1.Items.RemoveAt(i - 1);
                        i--;
                    }
                    else
                        listView1.Items.RemoveAt(i);
                }
            }

            // The buffer and the status panels are refreshed once, after all removals.
            GlobalBuffers.listview_out = (ListViewItem[])listView1.Items.ToArray(typeof(ListViewItem)); 
            TotalItems();
            statusBarPanel5.Text = TotalCheckedItems();
        }

        private void toolStrip1_MouseEnter(object sender, EventArgs e)
        {
        }

        private void toolStripButton2_MouseEnter(object sender, EventArgs e)
        {
        }

        private void toolStripButton23_CheckStateChanged(object sender, EventArgs e)
        {
        }

        private void toolStripButton23_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is refused while an operation is running.
            if (GlobalBuffers.working)
                e.Cancel = true;
        }

        private void disconnectFileFromHardLinkGroupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (listView1.selectedIndexes.Count == 0)
                return;

            ErrorClass MyErrors = new ErrorClass(this, "The following files could not be disconnected from their hard link groups.");
            try
            {
                // Copying the file, deleting the original and moving the copy into its name gives
                // this path its own data, apart from any other hard links to it. The copy sits
                // beside the file under a fixed suffix until the move.
                File.Copy(listView1.Items[listView1.selectedIndexes[0]].Text, listView1.Items[listView1.selectedIndexes[0]].Text + ".tmp234974y352235");
                File.Delete(listView1.Items[listView1.selectedIndexes[0]].Text);
                File.Move(listView1.Items[listView1.selectedIndexes[0]].Text + ".tmp234974y352235", listView1.Items[listView1.selectedIndexes[0]].Text);
            }
            catch (Exception ex)
            {
                // The file and its row stay as they were: the copy goes, unless the file is gone.
                if (File.Exists(listView1.Items[listView1.selectedIndexes[0]].Text))
                    File.Delete(listView1.Items[listView1.selectedIndexes[0]].Text + ".tmp234974y352235");
                MyErrors.AddError(listView1.Items[listView1.selectedIndexes[0]].Text, ex.Message);
                MyErrors.ShowErrorWindow();
                return;
            }

            // The row's icon changes to image 0 only after all three file steps have succeeded.
            listView1.Items[listView1.selectedIndexes[0]].ImageIndex = 0;

            GlobalBuffers.listview_out = (ListViewItem[])listView1.Items.ToArray(typeof(ListViewItem));
            // The redraw goes through Invoke, so it runs on the form's thread.
            this.Invoke(new MethodInvoker(delegate { listView1.Invalidate(); }));
        }

        private void disconnectAllFilesFromHardLinkGroupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Applies the same copy, delete and move to every file after the group's header, from
            // start + 1 through last. A file that fails is recorded, and the loop goes on to the
            // next one.
            int start = ListView_GetThisGroupIndex(listView1.Items, listView1.selectedIndexes[0]);
            int last = ListView_GetLastGroupIndex(listView1.Items, listView1.selectedIndexes[0]);

            ErrorClass MyErrors = new ErrorClass(this, "The following files could not be disconnected from their hard link groups.");
            for (int i = start + 1; i <= last; i++)
            {
                try
                {
                    File.Copy(listView1.Items[i].Text, listView1.Items[i].Text + ".tmp234974y352235");
                    File.Delete(listView1.Items[i].Text);
                    File.Move(listView1.Items[i].Text + ".tmp234974y352235", listView1.Items[i].Text);
                }
                catch (Exception ex)
                {
                    // As for one file: it keeps its mark, and the group its header's.
                    if (File.Exists(listView1.Items[i].Text))
                        File.Delete(listView1.Items[i].Text + ".tmp234974y352235");
                    MyErrors.AddError(listView1.Items[i].Text, ex.Message);
                    continue;
                }

                listView1.Items[i].ImageIndex = 0;
            }

            if (MyErrors.GetErrorCount() == 0)
                listView1.Items[listView1.selectedIndexes[0]].ImageIndex = 0;

            GlobalBuffers.listview_out = (ListViewItem[])listView1.Items.ToArray(typeof(ListViewItem));
            this.Invoke(new MethodInvoker(delegate { listView1.Invalidate(); }));
            // The collected errors are shown in one window after the list is redrawn.
            MyErrors.ShowErrorWindow();
        }

        private void removeAllGroupsThatContainOnly1FileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!listView1.Visible)
                return;

            // Walks from the end and removes every file that is alone in its group: start is its
            // header and last its final row, so last − start of 1 means a single file. The header
            // goes with the file under the same rule as for removing checked items.
            for (int i = listView1.Items.Count - 1; i > -1; i--)
            {
                if (listView1.Items[i].IndentCount == 1)
                {
                    int start = ListView_GetThisGroupIndex(listView1.Items, i);
                    int last = ListView_GetLastGroupIndex(listView1.Items, start);
                    if (last - start == 1)
                    {
                        if (i > 0 && listView1.Items[i - 1].IndentCount == 0 && ((i < listView1.Items.Count - 1 && listView1.Items[i + 1].IndentCount == 0) || i == listView1.Items.Count - 1))
                        {
                            listView1.Items.RemoveAt(i);
                            listView1.Items.RemoveAt(i - 1);
                            i--;
                        }
                        else
                            listView1.Items.RemoveAt(i);
                    }
                }
            }

            GlobalBuffers.listview_out = (ListViewItem[])listView1.Items.ToArray(typeof(ListViewItem));
            TotalItems();
            statusBarPanel5.Text = TotalCheckedItems();
        }

        private void toolTip1_Popup(object sender, PopupEventArgs e)
        {

        }

        private void timer2_Tick(object sender, EventArgs e)
        {

        }

        private void addFolderAsexceptionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddExclusion ae = new AddExclusion();
            DialogResult dr;

            ae.Owner = this;
            // The AddExclusion dialog starts with the selected row's text and returns the folder
            // in Tag, and an empty Tag stops the command. The static AddExclusion method then
            // stores the folder in options.ini.
            ae.Tag = listView1.Items[listView1.selectedIndexes[0]].Text;
            ae.ShowDialog();

            if ((string)ae.Tag != "")
            {
                AddExclusion((string)ae.Tag);

                dr = MessageBox.Show("Do you want Duplicate Commander to remove from the list, all files from the folder you just added as an exclusion?", "Duplicate Commander", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dr == DialogResult.Yes)
                {
                    // Walks from the end so that removals don't shift rows still to be visited,
                    // and drops a lone file's header with it, as the other removal commands do.
                    for (int i = listView1.Items.Count - 1; i > -1; i--)
                    {
                        // A file in the folder or in any folder under it, as DeletingFolderWindow
                        // matches them.
                        if (listView1.Items[i].IndentCount == 1 && FindingDialog.IsInFolder(listView1.Items[i].Text, (string)ae.Tag))
                        {
                            if (i > 0 && listView1.Items[i - 1].IndentCount == 0 && ((i < listView1.Items.Count - 1 && listView1.Items[i + 1].IndentCount == 0) || i == listView1.Items.Count - 1))
                            {
                                listView1.Items.RemoveAt(i);
                                listView1.Items.RemoveAt(i - 1);
                                i--;
                            }
                            else
                                listView1.Items.RemoveAt(i);
                        }
                    }

                    TotalItems();
                    statusBarPanel5.Text = TotalCheckedItems();
                }
            }
        }

        private void toolStripButton26_Click(object sender, EventArgs e)
        {
            DeleteSelectedItem();
        }
        
    }
}
