/*
 * Handles the duplicate list's delete, check-marking, undo-script and copy commands for the main
 * form. The list view holds groups as a header row (IndentCount 0) followed by file rows
 * (IndentCount 1), and every method here walks that layout by index. Deletions remove files from
 * disk first, then remove rows so that no header is left without files. After rows change, the
 * list is copied into GlobalBuffers.listview_out and the status bar is refreshed through
 * TotalItems and TotalCheckedItems. Commands that change check marks end by calling
 * EnableArrows(false), and most of them return at once while GlobalBuffers.working is set.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace DupliDelete
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Delete a specific item from the view.
        /// </summary>
        /// <param name="index">The index of the item whithin the view.</param>
        public void DeleteItem(int index)
        {
            /// Holds the decision whether to continue performing the functionality or not.
            DialogResult dr = DialogResult.No;
            /// performing file deltion according to the method specified: 0:Recycle 1:Permanent
            int methodofdeletion;

            // The no_confirm setting picks the prompt: 0 asks the user, 1 deletes without asking.
            // Any other value skips both, because dr stays No and nothing is deleted.
            int confirm_item = INIReader.ReadSettingsInt(Application.StartupPath + @"\options.ini", "no_confirm");
            ErrorClass MyErrors = new ErrorClass(this, "The following files could not be deleted.");
            
            // Always 0 here, so each delete below takes the SendToRecycleBin branch.
            methodofdeletion = 0;

            // A file row deletes one file; a header row falls to the group branch below.
            if (listView1.Items[index].IndentCount == 1)
            {
                if (confirm_item == 0)
                    dr = System.Windows.Forms.MessageBox.Show("Are you sure you want to delete the selected file?",
            "Duplicate Commander", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                if (confirm_item == 1 || dr == DialogResult.Yes)
                {

                    // A missing file ends the method before any row is touched, so its row stays
                    // in the list.
                    if (!File.Exists(listView1.Items[index].Text))
                    {
                        System.Windows.Forms.MessageBox.Show("The selected file does not exist. It may have been already deleted.",
                            "Duplicate Commander", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    statusBarPanel1.Text = "Deleting file...";

                    try
                    {
                        // UIOption.OnlyErrorDialogs lets the shell show its own error dialogs,
                        // while exceptions still reach the catch below.
                        if (methodofdeletion == 0)
                            Microsoft.VisualBasic.FileIO.FileSystem.DeleteFile(listView1.Items[index].Text, Microsoft.VisualBasic.FileIO.UIOption.OnlyErrorDialogs, Microsoft.VisualBasic.FileIO.RecycleOption.SendToRecycleBin);
                        else
                            Microsoft.VisualBasic.FileIO.FileSystem.DeleteFile(listView1.Items[index].Text, Microsoft.VisualBasic.FileIO.UIOption.OnlyErrorDialogs, Microsoft.VisualBasic.FileIO.RecycleOption.DeletePermanently);
                    }
                    catch (Exception)
                    {
                        // On failure the row is kept, the totals are refreshed, and the single
                        // error is shown before returning.
                        TotalItems();
                        statusBarPanel5.Text = TotalCheckedItems();
                        MyErrors.AddError(listView1.Items[index].Text, "The file may be in use by another process.");
                        MyErrors.ShowErrorWindow();
                        return;
                    }

                    // When the row above is a header and the row below is a header or the end of
                    // the list, this file is the group's only member. Removing at index-1 twice
                    // drops the header and then the file that slid into its slot. Example:
                    // [H0,F1,H2,F3], delete 3 gives [H0,F1], and because index-1 equals Count 2,
                    // index becomes 1.
                    if (index > 0 && listView1.Items[index - 1].IndentCount == 0 && (index == listView1.Items.Count - 1 || listView1.Items[index + 1].IndentCount == 0))
                    {
                        listView1.Items.RemoveAt(index - 1);
                        listView1.Items.RemoveAt(index - 1);
                        if (index - 1 == listView1.Items.Count)
                            index = index - 2;
                    }
                    else
                    {
                        // After one row is removed, index now points at the next row. It steps
                        // back when that lands past the end, or on the next group's header while
                        // the row above is still a file, so the focus stays in the same group.
                        listView1.Items.RemoveAt(index);
                        if (index == listView1.Items.Count)
                            index--;
                        else
                            if (index < listView1.Items.Count && listView1.Items[index - 1].IndentCount == 1 && listView1.Items[index].IndentCount == 0)
                                index--;

                        // With auto_remove_1 set to "1", a group reduced to one file is removed
                        // whole. ListView_GetCountInGroup decides this for the row at index, and
                        // that row is removed along with the row above it.
                        if (INIReader.ReadSettings(Application.StartupPath + @"\options.ini", "auto_remove_1") == "1")
                        {
                            if (index > 0 && ListView_GetCountInGroup(listView1.Items, index) == 1)
                            {
                                listView1.Items.RemoveAt(index);
                                listView1.Items.RemoveAt(index - 1);
                                if (index - 1 == listView1.Items.Count)
                                    index = index - 2;
                            }
                        }
                    }
                    // The snapshot is rebuilt after every row change so GlobalBuffers.listview_out
                    // matches the view.
                    GlobalBuffers.listview_out = (ListViewItem[])listView1.Items.ToArray(typeof(ListViewItem));

                    TotalItems();
                    statusBarPanel5.Text = TotalCheckedItems();

                    if (listView1.Items.Count > 0)
                    {
                        // EnsureVisible also runs on index+1 below, so the row after the new
                        // position is scrolled into view as well.
                        listView1.EnsureVisible(index);
                    }

                    if (index < listView1.Items.Count - 1)
                    {
                        listView1.EnsureVisible(index + 1);
                    }
                }
                // This repaint runs even when the user answered No.
                listView1.Invalidate();
            }
            else if (listView1.Items[index].IndentCount == 0)
            {
                if (confirm_item == 0)
                    dr = System.Windows.Forms.MessageBox.Show("Are you sure you want to delete the selected group?",
            "Duplicate Commander", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                if (confirm_item == 1 || dr == DialogResult.Yes)
                {
                    // The group spans from the row after its header through the row
                    // ListView_GetLastGroupIndex returns.
                    int first_item = ListView_GetThisGroupIndex(listView1.Items, index) + 1;
                    int last_item = ListView_GetLastGroupIndex(listView1.Items, index);
                    for (int i = first_item; i <= last_item; i++)
                    {
                        // Choosing OK lets the loop go on, so the delete is still attempted and
                        // its exception is recorded like any other failure. Cancel stops at once,
                        // leaving earlier deletions and row removals in place without a new
                        // snapshot.
                        if (!File.Exists(listView1.Items[i].Text))
                        {
                            dr = System.Windows.Forms.MessageBox.Show(
                                listView1.Items[i].Text + " does not exist. It may have been already deleted.",
                                "Duplicate Commander", MessageBoxButtons.OKCancel, MessageBoxIcon.Error);
                            if (dr == DialogResult.Cancel) return;
                        }
                        statusBarPanel1.Text = "Deleting \"" + listView1.Items[i].Text + "\"";
                        try
                        {
                            if (methodofdeletion == 0)
                                Microsoft.VisualBasic.FileIO.FileSystem.DeleteFile(listView1.Items[i].Text, Microsoft.VisualBasic.FileIO.UIOption.OnlyErrorDialogs, Microsoft.VisualBasic.FileIO.RecycleOption.SendToRecycleBin);
                            else
                                Microsoft.VisualBasic.FileIO.FileSystem.DeleteFile(listView1.Items[i].Text, Microsoft.VisualBasic.FileIO.UIOption.OnlyErrorDialogs, Microsoft.VisualBasic.FileIO.RecycleOption.DeletePermanently);
                        }
                        catch (Exception)
                        {
                            // Failures are collected, and the row is removed anyway, so an
                            // undeleted file also leaves the view.
                            MyErrors.AddError(listView1.Items[i].Text, "The file may be in use by another process.");
                        }

                        // Each removal keeps i on the next file. The else branch shifts the rows
                        // up and pulls i and last_item back by one. The final file removes itself
                        // and its header, which ends the loop. Example: header at 0 and files at
                        // 1-3 run i=1 three times, and last_item drops 3, 2, 1.
                        if (i > 0 && listView1.Items[i - 1].IndentCount == 0 && (i == listView1.Items.Count - 1 || listView1.Items[i + 1].IndentCount == 0))
                        {
                            listView1.Items.RemoveAt(i - 1);
                            listView1.Items.RemoveAt(i - 1);
                        }
                        else
                        {
                            listView1.Items.RemoveAt(i);
                            i--;
                            last_item--;
                        }                        
                    }

                    GlobalBuffers.listview_out = (ListViewItem[])listView1.Items.ToArray(typeof(ListViewItem));

                    // index still holds the header's old position. If the group was last in the
                    // list, index now equals Count, so the new last row gets the selection.
                    if (index == listView1.Items.Count && listView1.Items.Count > 0)
                    {
                        listView1.Items[listView1.Items.Count - 1].Selected = true;
                        listView1.Items[listView1.Items.Count - 1].Focused = true;
                    }

                    TotalItems();
                    statusBarPanel5.Text = TotalCheckedItems();

                    // Errors from the whole group are reported together once every row has been
                    // handled.
                    MyErrors.ShowErrorWindow();
                }
            }
            
        }
        /// <summary>
        /// Delets the selected item ( in the same manner when the Deete key is pressed).
        /// </summary>
        public void DeleteSelectedItem()
        {
            // Only the first selected index is used; with nothing selected, nothing happens.
            if (listView1.selectedIndexes.Count == 0) return;

            /// Holds the decision whether to continue performing the functionality or not.
            DialogResult dr = DialogResult.No;
            /// performing file deltion according to the method specified: 0:Recycle 1:Permanent
            int methodofdeletion;
            // index follows the row position through the removals below, while selectedIndexes[0]
            // is read directly in the tests before any row is removed.
            int index = listView1.selectedIndexes[0];

            int confirm_item = INIReader.ReadSettingsInt(Application.StartupPath + @"\options.ini", "no_confirm");
            ErrorClass MyErrors = new ErrorClass(this, "The following files could not be deleted.");
            
            methodofdeletion = 0;

            // if the item is a file
            listView1.DontRedraw = true;
            // DontRedraw is set on the line above and must be cleared on every return path, which
            // the early returns below each do.
            if (listView1.Items[listView1.selectedIndexes[0]].IndentCount == 1)
            {
                if (confirm_item == 0)
                    dr = System.Windows.Forms.MessageBox.Show("Are you sure you want to delete the selected file?",
            "Duplicate Commander", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                if (confirm_item == 1 || dr == DialogResult.Yes)
                {

                    if (!File.Exists(listView1.Items[listView1.selectedIndexes[0]].Text))
                    {
                        System.Windows.Forms.MessageBox.Show("The selected file does not exist. It may have been already deleted.",
                            "Duplicate Commander", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        listView1.DontRedraw = false;
                        return;
                    }
                    statusBarPanel1.Text = "Deleting file...";

                    try
                    {
                        if (methodofdeletion == 0)
                            Microsoft.VisualBasic.FileIO.FileSystem.DeleteFile(listView1.Items[listView1.selectedIndexes[0]].Text, Microsoft.VisualBasic.FileIO.UIOption.OnlyErrorDialogs, Microsoft.VisualBasic.FileIO.RecycleOption.SendToRecycleBin);
                        else
                            Microsoft.VisualBasic.FileIO.FileSystem.DeleteFile(listView1.Items[listView1.selectedIndexes[0]].Text, Microsoft.VisualBasic.FileIO.UIOption.OnlyErrorDialogs, Microsoft.VisualBasic.FileIO.RecycleOption.DeletePermanently);
                    }
                    catch (Exception)
                    {
                        TotalItems();
                        statusBarPanel5.Text = TotalCheckedItems();
                        MyErrors.AddError(listView1.Items[listView1.selectedIndexes[0]].Text, "The file may be in use by another process.");
                        MyErrors.ShowErrorWindow();
                        listView1.DontRedraw = false;
                        return;
                    }

                    // Same only-file-in-group test as in DeleteItem. Here both rows are removed at
                    // index-1, and index moves back by two if the list now ends there.
                    if (listView1.selectedIndexes[0] > 0 && listView1.Items[listView1.selectedIndexes[0] - 1].IndentCount == 0 && (listView1.selectedIndexes[0] == listView1.Items.Count - 1 || listView1.Items[listView1.selectedIndexes[0] + 1].IndentCount == 0))
                    {
                        listView1.Items.RemoveAt(index - 1);
                        listView1.Items.RemoveAt(index - 1);
                        if (index - 1 == listView1.Items.Count)
                            index = index - 2;
                    }
                    else
                    {
                        // Same step-back rules as DeleteItem: a position past the end, or on the
                        // next header after a file, moves index back into the same group.
                        listView1.Items.RemoveAt(index);
                        if (index == listView1.Items.Count)
                            index--;
                        else
                            if (index < listView1.Items.Count && listView1.Items[index - 1].IndentCount == 1 && listView1.Items[index].IndentCount == 0)
                                index--;

                        // The auto_remove_1 pass matches DeleteItem. A surviving single-file group
                        // is removed with the row above it.
                        if (INIReader.ReadSettings(Application.StartupPath + @"\options.ini", "auto_remove_1") == "1")
                        {
                            if (index > 0 && ListView_GetCountInGroup(listView1.Items, index) == 1)
                            {
                                listView1.Items.RemoveAt(index);
                                listView1.Items.RemoveAt(index - 1);
                                if (index - 1 == listView1.Items.Count)
                                    index = index - 2;
                            }
                        }
                    }

                    GlobalBuffers.listview_out = (ListViewItem[])listView1.Items.ToArray(typeof(ListViewItem));
                    TotalItems();
                    statusBarPanel5.Text = TotalCheckedItems();

                    // The row at the adjusted index is selected and focused so repeated Delete
                    // presses move through the list.
                    if (listView1.Items.Count > 0 && index < listView1.Items.Count)
                    {
                        listView1.Items[index].Selected = true;
                        listView1.Items[index].Focused = true;
                        listView1.EnsureVisible(index);
                    }
                    else
                    {
                        // This branch is reached only when index is not below Count. Equality
                        // moves the selection to the last row.
                        if (index == listView1.Items.Count)
                        {
                            index = listView1.Items.Count - 1;
                            listView1.Items[index].Selected = true;
                            listView1.Items[index].Focused = true;
                            listView1.EnsureVisible(index);
                        }
                        else if (index < listView1.Items.Count - 1)
                        {
                            // The row after index has its selection and focus cleared, and is
                            // scrolled into view.
                            listView1.Items[index + 1].Selected = false;
                            listView1.Items[index + 1].Focused = false;
                            listView1.EnsureVisible(index + 1);
                        }
                    }
                }
                listView1.DontRedraw = false;
                listView1.Invalidate();
            }
            else
            {
                if (listView1.Items[listView1.selectedIndexes[0]].IndentCount == 0)
                {
                    if (confirm_item == 0)
                        dr = System.Windows.Forms.MessageBox.Show("Are you sure you want to delete the selected group?",
                "Duplicate Commander", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                    if (confirm_item == 1 || dr == DialogResult.Yes)
                    {
                        // The group's bounds come from the selected header position before any row
                        // is removed.
                        int first_item = ListView_GetThisGroupIndex(listView1.Items, listView1.selectedIndexes[0]) + 1;
                        int last_item = ListView_GetLastGroupIndex(listView1.Items, listView1.selectedIndexes[0]);
                        for (int i = first_item; i <= last_item; i++)
                        {
                            if (!File.Exists(listView1.Items[i].Text))
                            {
                                dr = System.Windows.Forms.MessageBox.Show(
                                    listView1.Items[i].Text + " does not exist. It may have been already deleted.",
                                    "Duplicate Commander", MessageBoxButtons.OKCancel, MessageBoxIcon.Error);
                                // Cancel clears DontRedraw before returning so the list can paint
                                // again.
                                if (dr == DialogResult.Cancel)
                                {
                                    listView1.DontRedraw = false;
                                    return;
                                }
                            }
                            statusBarPanel1.Text = "Deleting \"" + listView1.Items[i].Text + "\"";
                            try
                            {
                                if (methodofdeletion == 0)
                                    Microsoft.VisualBasic.FileIO.FileSystem.DeleteFile(listView1.Items[i].Text, Microsoft.VisualBasic.FileIO.UIOption.OnlyErrorDialogs, Microsoft.VisualBasic.FileIO.RecycleOption.SendToRecycleBin);
                                else
                                    Microsoft.VisualBasic.FileIO.FileSystem.DeleteFile(listView1.Items[i].Text, Microsoft.VisualBasic.FileIO.UIOption.OnlyErrorDialogs, Microsoft.VisualBasic.FileIO.RecycleOption.DeletePermanently);
                            }
                            catch (Exception)
                            {
                                MyErrors.AddError(listView1.Items[i].Text, "The file may be in use by another process.");
                            }

                            // The same self-removal walk as the group branch of DeleteItem: i and
                            // last_item move back together after each middle removal.
                            if (i > 0 && listView1.Items[i - 1].IndentCount == 0 && (i == listView1.Items.Count - 1 || listView1.Items[i + 1].IndentCount == 0))
                            {
                                listView1.Items.RemoveAt(i - 1);
                                listView1.Items.RemoveAt(i - 1);
                            }
                            else
                            {
                                listView1.Items.RemoveAt(i);
                                i--;
                                last_item--;
                            }                        
                        }

                        GlobalBuffers.listview_out = (ListViewItem[])listView1.Items.ToArray(typeof(ListViewItem));

                        // Once the group's rows are gone, the following rows shift up to index.
                        // That row, normally the next group's header, is selected; if none
                        // follows, the last row is selected instead.
                        if (index == listView1.Items.Count && listView1.Items.Count > 0)
                        {
                            listView1.Items[listView1.Items.Count - 1].Selected = true;
                            listView1.Items[listView1.Items.Count - 1].Focused = true;
                        }
                        else
                            if (index != listView1.Items.Count && listView1.Items.Count > 0)
                            {
                                listView1.Items[index].Selected = true;
                                listView1.Items[index].Focused = true;
                            }

                        TotalItems();
                        statusBarPanel5.Text = TotalCheckedItems();

                        MyErrors.ShowErrorWindow();
                    }
                }
                // Redraw is restored here for both branches, including when the user declines.
                listView1.DontRedraw = false;
                listView1.Invalidate();
            }            
        }

        private void listView1_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// KeyData must equal Delete exactly, so Delete with a modifier such as Shift does not
        /// match.
        /// </summary>
        private void listView1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Delete)
            {
                DeleteSelectedItem();

            }
        }

        private void deleteallFilesInThisGroupToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        
        /// <summary>
        /// Opens the ComparingGroup dialog, which is owned by this form.
        /// </summary>
        private void toolStripButton1_Click_1(object sender, EventArgs e)
        {
            if (GlobalBuffers.working) return;
            if (listView1.Items.Count == 0) return;

            // detect the search mode
            ComparingGroup cg1 = new ComparingGroup();
            string search_mode = INIReader.ReadSettings(Application.StartupPath + @"\options.ini", "search_mode");
            // When search_mode is "cbad" and the form is not in file-list mode, the command shows
            // a warning instead of opening the dialog.
            if (search_mode == "cbad" && !this.filelist_mode)
            {
                MessageBox.Show("Since Duplicate Commander is currently set to find files based on actual data, this command is not available.",
                    "Duplicate Commander", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                cg1.Owner = this;
                cg1.ShowDialog(); 
            }
        }

        /// <summary>
        /// Keeps the first file of each group: a header checks itself and the row after it, and
        /// each file row unchecks the row after it. Example: [H,F1,F2,H,F3] ends with H, F1, H and
        /// F3 checked. The second header is briefly unchecked by F2 and then re-checked on its own
        /// turn.
        /// </summary>
        private void toolStripButton12_Click(object sender, EventArgs e)
        {
            if (GlobalBuffers.working) return;
            if (!listView1.Visible) return;
            int i;
            // The bound stops at Count-2 because each step writes to row i+1.
            for (i = 0; i < listView1.Items.Count-1; i++)
            {
                if (listView1.Items[i].IndentCount == 0)
                {
                    listView1.Items[i].Checked = true;
                    listView1.Items[i + 1].Checked = true;
                }
                else
                    listView1.Items[i + 1].Checked = false;
            }
            listView1.Invalidate();
            TotalItems();
            statusBarPanel5.Text = TotalCheckedItems();

            EnableArrows(false);
        }

        /// <summary>
        /// Lets the user pick an undo script and shows its actions in a RunUndoScript window.
        /// </summary>
        private void runUndoScriptToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (GlobalBuffers.working) return;

            OpenFileDialog ofd1 = new OpenFileDialog();
            // ruds1 must be created before ParseUndoScript, which adds rows directly to
            // ruds1.listView1.
            ruds1 = new RunUndoScript();
            ofd1.Title = "Specify the undo script...";
            ofd1.Filter = "Duplicate Commander Undo Script (*.dds)|*.dds||";
            ofd1.InitialDirectory = "C:\\";
            ofd1.ShowDialog();
            // A cancelled dialog leaves FileName empty, so nothing is parsed.
            if (ofd1.FileName != "")
            {
                ParseUndoScript(ofd1.FileName);

                // The script path travels to the window through Tag.
                ruds1.Tag = ofd1.FileName;
                ruds1.Owner = this;
                ruds1.ShowDialog();
            }
        }

        /// <summary>
        /// Each line describes one action: a line beginning with "&lt;copy&gt;" becomes a copy (1),
        /// and any other line becomes a move (2). The source path starts at position 7 and stops
        /// one character before the first ",?,". The destination starts four characters past the
        /// last ",?," and drops the final character. Example: &lt;move&gt;"A",?,"B" has the
        /// separator at 9, so org is the 1 character at 7 ("A") and dest is the 1 character at 13
        /// ("B").
        /// </summary>
        void ParseUndoScript(string in_file)
        {
            // The whole file is read at once; a line shorter than six characters makes Substring
            // throw, which ends the parse.
            string[] file = File.ReadAllLines(in_file);
            string org, dest;

            ListViewItem lvi;
            int fileaction_type = 0;

            for (int i = 0; i < file.Length; i++)
            {

                //determining fileaction_type
                if (file[i].Substring(0, 6) == "<copy>") fileaction_type = 1;
                else fileaction_type = 2;

                //determining org
                org = (file[i].Substring(7, file[i].IndexOf(",?,") - 8));

                //determining dest
                dest = (file[i].Substring(file[i].LastIndexOf(",?,") + 4, file[i].Length - (file[i].LastIndexOf(",?,") + 4) - 1));

                // Columns are the action name, source, destination and an empty fourth column; Tag
                // keeps the numeric action type.
                lvi = new ListViewItem();
                if (fileaction_type == 1) lvi.Text = "Copy";
                else lvi.Text = "Move";
                lvi.SubItems.Add(org);
                lvi.SubItems.Add(dest);
                lvi.SubItems.Add("");
                lvi.Tag = fileaction_type;

                ruds1.listView1.Items.Add(lvi);
            }
        }
        
        /// <summary>
        /// Reads the script line by line through TextFileStream and repeats the ParseUndoScript
        /// parsing on each line. Each action runs only when its source still exists.
        /// </summary>
        public void ExecuteUndoScript(string in_file)
        {
            TextFileStream tfs = new TextFileStream(in_file, FileMode.OpenOrCreate, FileAccess.Read);
            string line, org, dest;
            StringByte sb = new StringByte();
            try
            {
                while (tfs.Position < tfs.Length)
                {
                    sb = tfs.ReadLine();
                    line = sb.out_string;
                    //determining fileaction_type
                    int fileaction_type;
                    // Parsing matches ParseUndoScript exactly, so both must change together if the
                    // line format changes.
                    if (line.Substring(0, 6) == "<copy>") fileaction_type = 1;
                    else fileaction_type = 2;

                    //determining org
                    org = (line.Substring(7, line.IndexOf(",?,") - 8));

                    //determining dest
                    dest = (line.Substring(line.LastIndexOf(",?,") + 4, line.Length - (line.LastIndexOf(",?,") + 4) - 1));

                    if (File.Exists(org))
                    {
                        // File.Copy is called without overwrite, so an existing destination
                        // throws. File.Move also throws when the destination exists. Either
                        // exception leaves the loop, but the finally block still closes the
                        // stream.
                        if (fileaction_type == 1)
                            File.Copy(org, dest);
                        else
                            File.Move(org, dest);
                    }
                }
            }
            finally
            {
                tfs.Close();
            }
        }

        /// <summary>
        /// Checks only the smallest file in each group and unchecks the rest, comparing
        /// FileInfo.Length read from disk.
        /// </summary>
        private void toolStripButton5_Click(object sender, EventArgs e)
        {
            if (GlobalBuffers.working) return;
            if (listView1.Items.Count == 0 || !listView1.Visible) return;
            int i, j;
            System.IO.FileInfo fi;
            long a = 0, b = 0;

            for (i = 0; i < listView1.Items.Count; i++)
            {
                // A group's first file is a file row directly after a header, so the first row of
                // the list is never treated as a start.
                if (i > 0 && listView1.Items[i].IndentCount == 1 && listView1.Items[i - 1].IndentCount == 0) // start of a foup
                {
                    j = i;
                    for (int k = i; k < listView1.Items.Count; k++)
                    {
                        // Every file in the set is unchecked, and one of them, j, is checked at
                        // the end. a follows each smaller size found, so j ends on the smallest
                        // file. Example: sizes 100, 80, 90 leave the 80 file checked. A set with a
                        // single file never reaches the else branch, so nothing in it gets
                        // checked. Header check states are left as they were.
                        if (k == i && listView1.Items[k].IndentCount == 1)
                        {
                            fi = new System.IO.FileInfo(listView1.Items[k].Text);
                            a = fi.Length;
                            listView1.Items[k].Checked = false;
                        }
                        else if (k > i && listView1.Items[k].IndentCount == 1)
                        {
                            fi = new System.IO.FileInfo(listView1.Items[k].Text);
                            b = fi.Length;
                            if (b < a)
                            {
                                a = b;
                                j = k;
                                listView1.Items[k].Checked = false;
                            }
                            else
                                listView1.Items[k].Checked = false;
                            // && binds tighter than ||, so the set ends when the next row is a
                            // header or k is the last row. i jumps to the next header, and the
                            // loop's i++ then lands on that group's first file. Setting k to Count
                            // stops the inner loop.
                            if (k < listView1.Items.Count - 1 && listView1.Items[k + 1].IndentCount == 0 || k == listView1.Items.Count - 1)
                            {
                                listView1.Items[j].Checked = true;
                                i = k + 1;
                                k = listView1.Items.Count;
                            }
                        }
                    }
                }
            }
            listView1.Invalidate();
            TotalItems();
            statusBarPanel5.Text = TotalCheckedItems();

            EnableArrows(false);
        }

        /// <summary>
        /// Keeps the largest file in each group checked, walking each group the same way as the
        /// smallest-size command.
        /// </summary>
        private void toolStripButton13_Click(object sender, EventArgs e)
        {
            if (GlobalBuffers.working) return;
            if (listView1.Items.Count == 0 || !listView1.Visible) return;
            int i, j;
            System.IO.FileInfo fi;
            long a = 0, b = 0;

            for (i = 0; i < listView1.Items.Count; i++)
            {
                if (i > 0 && listView1.Items[i].IndentCount == 1 && listView1.Items[i - 1].IndentCount == 0) // start of a foup
                {
                    j = i;
                    for (int k = i; k < listView1.Items.Count; k++)
                    {
                        // This is the same walk as the smallest-size mark, but a follows each
                        // larger size, so j ends on the largest file. Example: sizes 100, 120, 110
                        // leave the 120 file checked. A single-file set gets no check.
                        if (k == i && listView1.Items[k].IndentCount == 1)
                        {
                            fi = new System.IO.FileInfo(listView1.Items[k].Text);
                            a = fi.Length;
                            listView1.Items[k].Checked = false;
                        }
                        else if (k > i && listView1.Items[k].IndentCount == 1)
                        {
                            fi = new System.IO.FileInfo(listView1.Items[k].Text);
                            b = fi.Length;
                            if (b > a)
                            {
                                a = b;
                                j = k;
                                listView1.Items[k].Checked = false;
                            }
                            else
                                listView1.Items[k].Checked = false;
                            if (k < listView1.Items.Count - 1 && listView1.Items[k + 1].IndentCount == 0 || k == listView1.Items.Count - 1)
                            {
                                listView1.Items[j].Checked = true;
                                i = k + 1;
                                k = listView1.Items.Count;
                            }
                        }
                    }
                }
            }
            listView1.Invalidate();
            TotalItems();
            statusBarPanel5.Text = TotalCheckedItems();


            EnableArrows(false);
        }

        /// <summary>
        /// Checks the file with the oldest LastWriteTime in each group. CompareTo returns 1 when a
        /// is later than b, so a moves to each earlier time. Example: times 10:00, 09:00, 11:00
        /// leave the 09:00 file checked. Ties keep the earlier row. DateTime.Now is only a starting
        /// value, replaced at each group's first file.
        /// </summary>
        private void toolStripButton14_Click(object sender, EventArgs e)
        {

            if (GlobalBuffers.working) return;
            if (listView1.Items.Count == 0 || !listView1.Visible) return;
            int i, j;
            System.IO.FileInfo fi;
            DateTime a = DateTime.Now;
            
            for (i = 0; i < listView1.Items.Count; i++)
            {
                if (i > 0 && listView1.Items[i].IndentCount == 1 && listView1.Items[i - 1].IndentCount == 0) // start of a foup
                {
                    j = i;
                    for (int k = i; k < listView1.Items.Count; k++)
                    {
                        if (k == i && listView1.Items[k].IndentCount == 1)
                        {
                            fi = new System.IO.FileInfo(listView1.Items[k].Text);
                            a = fi.LastWriteTime;
                            listView1.Items[k].Checked = false;
                        }
                        else if (k > i && listView1.Items[k].IndentCount == 1)
                        {
                            fi = new System.IO.FileInfo(listView1.Items[k].Text);
                            DateTime b = fi.LastWriteTime;
                            if (a.CompareTo(b) == 1)
                            {
                                a = b;
                                j = k;
                                listView1.Items[k].Checked = false;
                            }
                            else
                                listView1.Items[k].Checked = false;
                            if (k < listView1.Items.Count - 1 && listView1.Items[k + 1].IndentCount == 0 || k == listView1.Items.Count - 1)
                            {
                                listView1.Items[j].Checked = true;
                                i = k + 1;
                                k = listView1.Items.Count;
                            }
                        }
                    }
                }
            }
            listView1.Invalidate();
            TotalItems();
            statusBarPanel5.Text = TotalCheckedItems();


            EnableArrows(false);
        }

        /// <summary>
        /// Mirror of the oldest-file command: CompareTo returning -1 means b is later, so j ends on
        /// the newest LastWriteTime. Example: 10:00, 12:00, 11:00 checks the 12:00 file.
        /// Single-file groups get no check.
        /// </summary>
        private void toolStripButton15_Click(object sender, EventArgs e)
        {
            if (GlobalBuffers.working) return;
            if (listView1.Items.Count == 0 || !listView1.Visible) return;
            int i, j;
            System.IO.FileInfo fi;
            DateTime a = DateTime.Now;

            for (i = 0; i < listView1.Items.Count; i++)
            {
                if (i > 0 && listView1.Items[i].IndentCount == 1 && listView1.Items[i - 1].IndentCount == 0) // start of a foup
                {
                    j = i;
                    for (int k = i; k < listView1.Items.Count; k++)
                    {
                        if (k == i && listView1.Items[k].IndentCount == 1)
                        {
                            fi = new System.IO.FileInfo(listView1.Items[k].Text);
                            a = fi.LastWriteTime;
                            listView1.Items[k].Checked = false;
                        }
                        else if (k > i && listView1.Items[k].IndentCount == 1)
                        {
                            fi = new System.IO.FileInfo(listView1.Items[k].Text);
                            DateTime b = fi.LastWriteTime;
                            if (a.CompareTo(b) == -1)
                            {
                                a = b;
                                j = k;
                                listView1.Items[k].Checked = false;
                            }
                            else
                                listView1.Items[k].Checked = false;
                            if (k < listView1.Items.Count - 1 && listView1.Items[k + 1].IndentCount == 0 || k == listView1.Items.Count - 1)
                            {
                                listView1.Items[j].Checked = true;
                                i = k + 1;
                                k = listView1.Items.Count;
                            }
                        }
                    }
                }
            }
            listView1.Invalidate();
            TotalItems();
            statusBarPanel5.Text = TotalCheckedItems();

            EnableArrows(false);
        }

        /// <summary>
        /// Asks for a target folder and hands it to CopyingWindow through Tag; the window does the
        /// copying.
        /// </summary>
        private void toolStripButton16_Click(object sender, EventArgs e)
        {
            if (GlobalBuffers.working) return;
            if (listView1.Items.Count == 0) return;

            CopyingWindow cw1 = new CopyingWindow();

            FolderBrowserDialog df1 = new FolderBrowserDialog();
            df1.Description = "Specify the folder where you want the checked duplicates copied to.";
            df1.ShowNewFolderButton = true;
            df1.ShowDialog();
            // An empty SelectedPath means no folder was chosen, so the window is not shown.
            if (df1.SelectedPath != "")
            {
                cw1.Tag = df1.SelectedPath;
                cw1.Owner = this;
                cw1.ShowDialog();
            }
        }

        /// <summary>
        /// Checks file rows whose folder, as given by FileInfo.DirectoryName, equals an entry in
        /// CheckInFolder.folders_to_check exactly, string for string.
        /// </summary>
        private void toolStripButton17_Click(object sender, EventArgs e)
        {
            if (GlobalBuffers.working) return;
            if (listView1.Items.Count == 0 || !listView1.Visible) return;
            CheckAllInFolder caif = new CheckAllInFolder();
            int i, j;
            string path;
            System.IO.FileInfo fi;
            bool already_carried = false;
            // m is each row's share of 100 percent. The shown percentage is (int)m3*5, where the
            // cast applies before the multiply, so it rounds down to a multiple of 5. Example:
            // with 7 rows, after 3 rows m2 is about 42.86, m3 is about 8.57, and the panel shows
            // 40%.
            double m = (100.00 / listView1.Items.Count), m2 = 0, m3 = 0;
            string backup_statusbartext = statusBarPanel1.Text;
            
            caif.Owner = this;
            caif.ShowDialog();
            // Nothing changes unless the dialog set folders_ok_clicked and at least one folder was
            // chosen.
            if (GlobalBuffers.folders_ok_clicked == true)
            {
                if (CheckInFolder.folders_to_check.Count > 0)
                {
                    // Every row, headers included, is unchecked first, so only matches end up
                    // checked.
                    for (i = 0; i < listView1.Items.Count; i++)
                        listView1.Items[i].Checked = false;
                    for (i = 0; i < listView1.Items.Count; i++)
                    {
                        if (listView1.Items[i].IndentCount == 1)
                        {
                            fi = new FileInfo(listView1.Items[i].Text);
                            path = fi.DirectoryName;
                            for (j = 0; j < CheckInFolder.folders_to_check.Count; j++)
                            {
                                if (path == (string)CheckInFolder.folders_to_check[j])
                                {
                                    // With checkBox2 ticked, only the first match per group is
                                    // checked; already_carried blocks the rest until the next
                                    // header resets it.
                                    if ((caif.checkBox2.Checked && !already_carried) || !caif.checkBox2.Checked)
                                    {
                                        listView1.Items[i].Checked = true;
                                        already_carried = true;
                                    }
                                }
                            }
                        }
                        else
                        {
                            already_carried = false;
                        }
                        m2 = (m2 + m);
                        m3 = (m2 / 5);
                        statusBarPanel1.Text = "Checking items...(" + ((int)m3 * 5).ToString() + "%)";
                    }
                    // The saved status text replaces the progress text once the pass ends.
                    statusBarPanel1.Text = backup_statusbartext;
                    listView1.Invalidate();
                    TotalItems();
                    statusBarPanel5.Text = TotalCheckedItems();


                    EnableArrows(false);
                }
            }
        }

        /// <summary>
        /// Checks file rows by extension, limited to files whose folder is ticked in the dialog's
        /// listView2.
        /// </summary>
        private void toolStripButton18_Click(object sender, EventArgs e)
        {
            if (GlobalBuffers.working) return;
            if (listView1.Items.Count == 0 || !listView1.Visible) return;
            CheckAllByExtension cbe = new CheckAllByExtension();
            int i, j, k;
            bool already_carried = false;
            string filename;
            System.Collections.ArrayList list_of_checked_folders = new System.Collections.ArrayList();
            System.IO.FileInfo fi;
            double m = (100.00/ listView1.Items.Count), m2 = 0, m3 = 0;
            string backup_statusbartext = statusBarPanel1.Text;
            bool search_first_item = false;
            cbe.Owner = this;
            cbe.ShowDialog();
            // This runs whenever extensions were chosen, without checking how the dialog was
            // closed.
            if (CheckExtension.extensions_to_check.Count > 0)
            {
                //add only checked items ( if any )
                for (i = 0; i < cbe.listView2.Items.Count; i++)
                {
                    if (cbe.listView2.Items[i].Checked)
                        list_of_checked_folders.Add(cbe.listView2.Items[i].Text);
                }

                for (i = 0; i < listView1.Items.Count; i++)
                {
                    if (listView1.Items[i].IndentCount == 1)
                    {
                        fi = new FileInfo(listView1.Items[i].Text);
                        // FileInfo.Extension includes the leading dot, for example ".txt", and is
                        // compared as is against each extensions_to_check entry.
                        filename = fi.Extension;
                        for (j = 0; j < CheckExtension.extensions_to_check.Count; j++)
                        {
                            //chack if path is in the list
                            for (k = 0; k < list_of_checked_folders.Count; k++)
                            {
                                // The folder is the row text before its last backslash, compared
                                // exactly against each ticked folder.
                                if (listView1.Items[i].Text.Substring(0, listView1.Items[i].Text.LastIndexOf(@"\")) == (string)list_of_checked_folders[k])
                                {
                                    search_first_item = true;
                                    break;
                                }
                            }

                            // checkBox3 picks a case-sensitive compare; otherwise both sides are
                            // lowered first.
                            if ( search_first_item == true && ((cbe.checkBox3.Checked && filename == (string)CheckExtension.extensions_to_check[j]) || (!cbe.checkBox3.Checked && filename.ToLower() == ((string)CheckExtension.extensions_to_check[j]).ToLower())))
                            {
                                // With checkBox4 ticked, one file per group is checked;
                                // already_carried is reset at each header row.
                                if ((cbe.checkBox4.Checked && !already_carried) || !cbe.checkBox4.Checked)
                                {
                                    listView1.Items[i].Checked = true;
                                    already_carried = true;
                                    search_first_item = false;
                                    break;
                                }
                            }
                            else
                            {
                                // Each extension that fails to match unchecks the row unless
                                // persistent_check is set. A later extension in the list can still
                                // check it, and that match ends the extension loop.
                                if(!CheckExtension.persistent_check)
                                    listView1.Items[i].Checked = false;
                                search_first_item = false;
                                continue;
                            }
                            // Reached only when a match was blocked by the one-per-group rule; the
                            // row's check state is left unchanged.
                            search_first_item = false;
                        }
                    }
                    else
                        already_carried = false;
                    // Progress is shown the same way as the folder command, in steps of 5%.
                    m2 = (m2 + m);
                    m3 = (m2 / 5);
                    statusBarPanel1.Text = "Checking items...(" + ((int)m3 * 5).ToString() + "%)";
                }
                statusBarPanel1.Text = backup_statusbartext;
                listView1.Invalidate();
                TotalItems();
                statusBarPanel5.Text = TotalCheckedItems();

                EnableArrows(false);
            }
        }

        /// <summary>
        /// CheckSpecial changes check marks itself; this handler only refreshes the totals
        /// afterwards.
        /// </summary>
        private void toolStripButton19_Click(object sender, EventArgs e)
        {
            if (GlobalBuffers.working) return;
            if (listView1.Items.Count == 0 || !listView1.Visible) return;
            CheckSpecial csp1 = new CheckSpecial();
            csp1.Owner = this;
            csp1.ShowDialog();

            TotalItems();
            statusBarPanel5.Text = TotalCheckedItems();

            EnableArrows(false);
        }

        /// <summary>
        /// Checks the header and every file of the group holding the first selected row, leaving
        /// other rows as they are.
        /// </summary>
        private void toolStripButton20_Click(object sender, EventArgs e)
        {
            if (GlobalBuffers.working) return;
            if (listView1.selectedIndexes.Count == 0) return;
            int i;
            int index = ListView_GetThisGroupIndex(listView1.Items, listView1.selectedIndexes[0]);
            int last_index = ListView_GetLastGroupIndex(listView1.Items, listView1.selectedIndexes[0]);
            // A last index of 0 is replaced with Count, so the range then runs to the end of the
            // list.
            if (last_index == 0) last_index = listView1.Items.Count;

            for (i = 0; i < listView1.Items.Count; i++)
            {
                // Every row from index through last_index is checked, with index itself included.
                if (i >= index && i <= last_index)
                    listView1.Items[i].Checked = true; 
            }
            listView1.Invalidate();
            TotalItems();
            statusBarPanel5.Text = TotalCheckedItems();

            EnableArrows(false);
        }

        private void toolStripContainer1_ContentPanel_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens dcum.chm through the shell so its associated viewer displays it.
        /// </summary>
        private void usersManualToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process p1 = new System.Diagnostics.Process();
            p1.StartInfo = new System.Diagnostics.ProcessStartInfo("dcum.chm");
            p1.StartInfo.UseShellExecute = true;
            p1.Start();
        }

        /// <summary>
        /// Inverts the check mark on every row, headers included.
        /// </summary>
        private void toolStripButton10_Click_2(object sender, EventArgs e)
        {
            if (GlobalBuffers.working) return;
            if (listView1.Items.Count == 0 || !listView1.Visible) return;
            for (int i = 0; i < listView1.Items.Count; i++)
            {
                if (listView1.Items[i].Checked)
                    listView1.Items[i].Checked = false;
                else
                    listView1.Items[i].Checked = true;
            }
            listView1.Invalidate();
            // Outside file-list mode, panels 1-4 are restored from the stored search results, and
            // only the checked total is recomputed; file-list mode recomputes everything through
            // TotalItems.
            if (!filelist_mode)
            {
                statusBarPanel1.Text = GlobalBuffers.dup_count;
                statusBarPanel2.Text = GlobalBuffers.set_count;
                statusBarPanel3.Text = GlobalBuffers.wasted_space;
                statusBarPanel4.Text = GlobalBuffers.duration;
                statusBarPanel5.Text = TotalCheckedItems();

            }
            else
            {
                TotalItems();
                statusBarPanel5.Text = TotalCheckedItems();
            }

            EnableArrows(false);
        }
    }
}
