/*
 * Main window of a duplicate-file tool. It shows groups of duplicate files in a virtual list,
 * where a header row has IndentCount 0 and the file rows under it have IndentCount 1, and it
 * offers commands that check, delete, move or hard-link the checked files. Toolbar and menu
 * handlers return early while GlobalBuffers.working is set, and open modal dialogs owned by this
 * form. The update check, search-box filtering and deletion run on their own threads and reach the
 * controls through Invoke. Rows are drawn from GlobalBuffers.listview_out, and options are read by
 * key from options.ini in the startup folder.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using Microsoft.VisualBasic.FileIO;
using System.Diagnostics;
using CustomControls;

namespace DupliDelete
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// When true, toolStripButton1_Click opens the comparing-group dialog even while
		/// search_mode is "cbad".
		/// </summary>
		public bool filelist_mode = false;
		/// <summary>
		/// Set back to false when ProcessSearchBox finds the search box empty.
		/// </summary>
		private bool in_search = false;
		/// <summary>
		/// Returns everything after the last space of the window title, so a title "A B 3" gives
		/// "3". A title with no space gives the whole title, because LastIndexOf returns -1 and the
		/// substring then starts at 0.
		/// </summary>
		private string GetVersionString()
		{
			return this.Text.Substring(this.Text.LastIndexOf(' ') + 1);
		}


		private System.ComponentModel.IContainer components = null;

		public ArrayList listview_items = new ArrayList(1);
		/// <summary>
		/// While true, edits to the search box start no search thread.
		/// </summary>
		private bool DontUpdateSearchQuery = false;

		public Form1()
		{
			InitializeComponent();
		}
		
		/// <summary>
		/// Opens the comparing-group dialog. It does nothing if another operation is running or the
		/// list is empty, and it refuses with a warning when options.ini sets search_mode to "cbad"
		/// and filelist_mode is false.
		/// </summary>
		void toolStripButton1_Click(object sender, EventArgs e)
		{
			//if this is doing another operation
			if (GlobalBuffers.working)
				return;
			if (listView1.Items.Count == 0)
				return;
			ComparingGroup cg1 = new ComparingGroup();
			//For changeable options display availability
			string s1 = INIReader.ReadSettings(Application.StartupPath + @"\options.ini", "search_mode");
			if (s1 == "cbad" && filelist_mode == false) {
			    MessageBox.Show("Since Duplicate Commander is currently set to find files based on actual data, this command is not available.",
			    "Duplicate Commander", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			    return;
			}
			cg1.Owner = this;
			cg1.ShowDialog();
		}
		
		/// <summary>
		/// Same as Search_ButtonClicked, except that an exception from the dialog is shown in a
		/// message box instead of escaping the handler.
		/// </summary>
		void toolStripButton2_Click(object sender, EventArgs e)
		{
			try {
				//if this is doing another operation
				if (GlobalBuffers.working)
					return;
				ScanCriteria sc1 = new ScanCriteria();
				sc1.Owner = this;
				sc1.ShowDialog();
				sc1.Tag = null;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
		
		/// <summary>
		/// Each step below runs inside one try block, so an exception from any of them, for example
		/// from CheckFilesystems, shows its message and skips the column setup and LoadSettings
		/// that come after it.
		/// </summary>
		void Form1_Load(object sender, System.EventArgs e)
		{
			try {
    			OperatingSystem osInfo = Environment.OSVersion;
    			// Major version 6 or higher switches the menu bar and both toolbars to image
    			// backgrounds.
    			if (osInfo.Version.Major >= 6)
    			{
    				menuStrip1.BackgroundImage = DupliDelete.Properties.Resources.menubar;
                    this.toolStrip1.BackgroundImage = DupliDelete.Properties.Resources.toolbar;
                    this.toolStrip2.BackgroundImage = DupliDelete.Properties.Resources.toolbar;
                    
    			}
				version_string = GetVersionString();
				// The thread is always created, but it starts only when update_check reads exactly
				// "0".
				ThreadStart ts1 = new ThreadStart(CheckForUpdates);
				Thread t1 = new Thread(ts1);
				if (INIReader.ReadSettings(Application.StartupPath + @"\options.ini", "update_check") == "0")
					t1.Start();
				     
				listView1.Visible = false;
				// The manual menu entry and its separator are hidden when dcum.chm is missing from
				// the startup folder.
				if (File.Exists(Application.StartupPath + @"\dcum.chm") == false) {
					this.usersManualToolStripMenuItem.Visible = false;
					this.toolStripSeparator2.Visible = false;
				}
				CheckIfFirstTime();
				this.CheckFilesystems();
				// The File column takes the list width minus 385 pixels, so a list 1000 pixels
				// wide gives it 615 pixels. Size gets 85 pixels and Date Modified gets 120.
				ListViewPlus.ColumnInfo c1 = new ListViewPlus.ColumnInfo();
				c1.ColumnWidth = listView1.Width - 385;
				c1.Text = "File";
				listView1.Columns.Add(c1);
				c1 = new ListViewPlus.ColumnInfo();
				c1.ColumnWidth = 85;
				c1.Text = "Size";
				listView1.Columns.Add(c1);
				c1 = new ListViewPlus.ColumnInfo();
				c1.ColumnWidth = 120;
				c1.Text = "Date Modified";
				listView1.Columns.Add(c1);
				// Runs last, after the columns exist, and sets the list's button and highlight
				// options from options.ini.
				LoadSettings();
			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}
		}
		
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
		}
		
		protected override void OnPaintBackground(PaintEventArgs e) {
            base.OnPaintBackground(e);
        }

		void Delete_ButtonClicked(EventArgs e)
		{
			this.DeleteSelectedItem();
		}
		
		void Search_ButtonClicked(EventArgs e)
		{
			//if this is doing another operation
			if (GlobalBuffers.working)
				return;
			ScanCriteria sc1 = new ScanCriteria();
			sc1.Owner = this;
			sc1.ShowDialog();
			sc1.Tag = null;
		}
		
		void rsRibbon1_OrbClicked(EventArgs e)
		{
		}
		
		/// <summary>
		/// Counts fixed drives whose format is not NTFS. It shows one warning for all of them
		/// together, and only while dont_warn_ntfs reads "0". Drives of other types are not
		/// checked.
		/// </summary>
		void CheckFilesystems()
		{
		    int i = 0;
		    int notntfs = 0;
		    System.IO.DriveInfo[] driveItems = System.IO.DriveInfo.GetDrives();
		    for(i=0; i < driveItems.Length; i++)
		    {
		        if (driveItems[i].DriveType == System.IO.DriveType.Fixed)
		        {
		        	if (driveItems[i].DriveFormat != "NTFS")
		        	{
		        		notntfs++;
		        	}
		        }
		    }
		    if (notntfs > 0 && INIReader.ReadSettings(Application.StartupPath + @"\options.ini", "dont_warn_ntfs") == "0")
		        MessageBox.Show("One or more fixed drives on your system is not formatted with the NTFS filesystem. You will not be able to create hard links on these drives.", "Duplicate Commander", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

		}
		
		/// <summary>
		/// The list is virtual. Each row it asks for is cloned from GlobalBuffers.listview_out, so
		/// the list gets its own item rather than the buffered one. last_index records the most
		/// recently requested row. On failure it shows the error, the requested index and the
		/// current item count in three message boxes.
		/// </summary>
		void listView1_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
		{
		    try {
			    e.Item = (ListViewItem)GlobalBuffers.listview_out[e.ItemIndex].Clone();
			    GlobalBuffers.last_index = e.ItemIndex;
			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
				MessageBox.Show(e.ItemIndex.ToString());
				MessageBox.Show(listView1.Items.Count.ToString());
			}
		}
		
		void viewToolStripMenuItem_Click(object sender, EventArgs e)
		{
		}
		
		void toolStripTextBox1_Click(object sender, EventArgs e)
		{
		}
		
		void toolStripTextBox1_KeyPress(object sender, KeyPressEventArgs e)
		{
		}
		
		private bool search_thread_running = false;
		private int old_top_index = 0;
		private int old_top_index_counter = 0;
		/// <summary>
		/// Each edit starts a new thread. ProcessSearchBoxThread returns at once while
		/// search_thread_running is set, so only one search proceeds at a time.
		/// </summary>
		void toolStripTextBox1_TextChanged(object sender, EventArgs e)
		{
			if (!DontUpdateSearchQuery)
			{
				ThreadStart ts1 = new ThreadStart(this.ProcessSearchBoxThread);
				search_thread = new Thread(ts1);
				search_thread.Start();
			}
		}
		
		public void ProcessSearchBoxThread()
		{
			if (search_thread_running == false)
			{
				ProcessSearchBox();
			}
		}
		
		/// <summary>
		/// Runs on a worker thread, and the controls are touched inside Invoke delegates. A hidden
		/// list ends the search before any state is set.
		/// </summary>
		public void ProcessSearchBox()
		{
			string last;
			// The search's state lives in one SearchState, whose parts run on the UI thread.
			SearchState ss = new SearchState();
			ss.form = this;
                    
			if (!this.listView1.Visible)
				return;
			// prg is the progress share per item: 400 items give 0.25 each.
			ss.prg = (100.0 / this.listView1.Items.Count);
			ss.prg2 = 0;
			ss.div = 0;
			ss.old_status_text = "";
			search_thread_running = true;
			ss.item_count = 0;
			ss.ensure_visible = true;
			ss.search_text = "";
			last = "";
			// Turning AutoScroll off and on again happens on the UI thread, in the same call that
			// captures the current search text.
			this.listView1.Invoke(new MethodInvoker(delegate() {
				this.listView1.AutoScroll = false;
				this.listView1.AutoScroll = true;
				ss.CaptureSearchText();
			}));
			// The text is read again every 200 ms until it stops changing.
			if (ss.search_text != "")
				while (ss.search_text != last && ss.search_text != "")
				{
					last = ss.search_text;
					System.Threading.Thread.Sleep(200);
					this.listView1.Invoke(new MethodInvoker(delegate() {
						ss.UpdateSearchText();
						if (ss.search_text != last && ss.search_text != "")
						{
							ss.item_count = listView1.vScrollBar1.StepIncrementer / 2;
						}
						else
						{
							// The flag is cleared as soon as the text settles, before FindMatches
							// runs, so a later edit can start a new search thread while this one
							// is still finishing.
							search_thread_running = false;
						}
					}));
				}
			if (ss.search_text != "")
				this.listView1.Invoke(new MethodInvoker(ss.FindMatches));
			// An empty search box resets the scroll position and highlights, restores the tooltips,
			// the status text and the totals.
			if (ss.search_text == "")
			{
				this.listView1.Invoke(new MethodInvoker(delegate() {
                    listView1.vScrollBar1.Value = 0;
                    listView1.lightlyHighlightedIndexes.Clear();
                    listView1.vScrollBar1.HighLightedIndexes.Clear();
					toolStripButton21.ToolTipText = "Jump to previous page of checked items";
					toolStripButton22.ToolTipText = "Jump to next page of checked items";
					ss.RestoreStatus();
					this.statusBarPanel5.Text = TotalCheckedItems();
                }));
				in_search = false;
			}
			search_thread_running = false;
            this.listView1.Invoke(new MethodInvoker(delegate() {
                    // The first pass notes each item's state and the second sets it again, so the
                    // user's checks and the group headers stay as they were.
                    int[] states = new int[listView1.Items.Count];
                    for (int i1 = 0; i1 < listView1.Items.Count; i1++)
                        states[i1] = listView1.Items[i1].CheckState;
                    for (int i1 = 0; i1 < listView1.Items.Count; i1++)
                        listView1.Items[i1].CheckState = states[i1];
                }));
			listView1.Invalidate();
		}
		
		/// <summary>
		/// The result depends only on the extension list. It is true when the row's
		/// FileInfo.Extension equals any entry, using ordinal string equality. The extension
		/// includes its dot, so ".txt" matches "C:\x\a.txt" but "txt" and ".TXT" do not.
		/// </summary>
		bool DoesItemMatchCriteria(int i, ArrayList extensions, ArrayList sizes, ArrayList files)
		{
			int i1;
			FileInfo fi1 = new FileInfo(listView1.Items[i].Text);
			bool ret = false;
			for (i1 = 0; i1 < extensions.Count; i1++)
			{
				if ((string)extensions[i1] == fi1.Extension)
					ret = true;
			}
			return(ret);
		}
		
		/// <summary>
		/// Finds "ext(" without regard to case and the first ")" after it, then adds the
		/// comma-separated pieces between them to extensions.
		/// </summary>
		void ParseExtensions(string in_exp, ArrayList extensions)
		{
			int d1 = in_exp.ToLower().IndexOf("ext(");
			if (d1 == -1)
				return;
			int d2 = in_exp.ToLower().IndexOf(")", d1);
			int last_comm = d1 + 4;
			int length = 0;
			// Trace for "ext(.a,.b)": d1 is 0, d2 is 9 and last_comm starts at 4. The comma at 6
			// adds Substring(4,2) ".a" and moves last_comm to 7; reaching d2 adds Substring(7,2)
			// ".b". Spaces are kept, "ext()" adds one empty string, and a missing ")" makes d2 -1,
			// so nothing is added.
			for (int q1 = d1 + 4; q1 <= d2;q1++)
			{
				if(in_exp[q1] == ',' || q1 == d2)
				{
					// length is reset to -1 and then incremented to 0 by the step after this
					// block, so the next piece's length counts from the character after the comma.
					string s1 = in_exp.Substring(last_comm, length);
					extensions.Add(s1);
					last_comm = q1 + 1;
					length = -1;
				}
				length++;
			}
		}
		
		void listView1_Click(object sender, EventArgs e)
		{
			
		}
		
		/// <summary>
		/// The menu is cancelled unless exactly one row is selected. For a selected header, only
		/// the disconnect-all entry is shown when its ImageIndex is 2, and any other header cancels
		/// the menu. For a file row, the file entries are shown and the disconnect-file entry
		/// depends on ImageIndex 2.
		/// </summary>
		void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
		{
			if (this.listView1.selectedIndexes.Count != 1)
				e.Cancel = true;
			// This still runs when several rows are selected and the menu is already cancelled. It
			// looks only at the first selected index.
			if (this.listView1.selectedIndexes.Count > 0)
			{
				if (listView1.Items[listView1.selectedIndexes[0]].IndentCount == 0)
				{
					if (listView1.Items[listView1.selectedIndexes[0]].ImageIndex == 2)
					{
						toolStripMenuItem1.Visible = false;
						toolStripMenuItem3.Visible = false;
						toolStripMenuItem4.Visible = false;
						toolStripMenuItem5.Visible = false;
						toolStripMenuItem6.Visible = false;
						toolStripSeparator1.Visible = false;
						disconnectFileFromHardLinkGroupToolStripMenuItem.Visible = false;
						addFolderAsexceptionToolStripMenuItem.Visible = false;
						disconnectAllFilesFromHardLinkGroupToolStripMenuItem.Visible = true;
					}
					else
						e.Cancel = true;
				}
				else
				{
					toolStripMenuItem1.Visible = true;
					toolStripMenuItem3.Visible = true;
					toolStripMenuItem4.Visible = true;
					toolStripMenuItem5.Visible = true;
					toolStripMenuItem6.Visible = true;
					toolStripSeparator1.Visible = true;
					disconnectFileFromHardLinkGroupToolStripMenuItem.Visible = true;
					addFolderAsexceptionToolStripMenuItem.Visible = true;
					disconnectAllFilesFromHardLinkGroupToolStripMenuItem.Visible = false;
					if(listView1.Items[listView1.selectedIndexes[0]].ImageIndex == 2)
						disconnectFileFromHardLinkGroupToolStripMenuItem.Visible = true;
					else
						disconnectFileFromHardLinkGroupToolStripMenuItem.Visible = false;
				}
			}
		}
		
		/// <summary>
		/// Each option is on only when its key reads exactly "1"; any other value, empty included,
		/// turns it off. It runs at load and again after the Options dialog closes.
		/// </summary>
		public void LoadSettings()
		{
			if (INIReader.ReadSettings(Application.StartupPath + @"\options.ini", "show_delete") == "1")
				this.listView1.Button = true;
			else
				this.listView1.Button = false;
			if (INIReader.ReadSettings(Application.StartupPath + @"\options.ini", "show_link") == "1")
				this.listView1.Button2 = true;
			else
				this.listView1.Button2 = false;
			if (INIReader.ReadSettings(Application.StartupPath + @"\options.ini", "highlight_items") == "1")
				this.listView1.SemiSelect = true;
			else
				this.listView1.SemiSelect = false;
		}
		
		void optionsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Options o1 = new Options();
  			o1.Owner = this;
  			o1.ShowDialog();
  			LoadSettings();
		}
		
		/// <summary>
		/// Hard-links each group to its single checked file. The warning is skipped when no_confirm
		/// reads nonzero.
		/// </summary>
		void toolStripButton3_Click(object sender, EventArgs e)
		{
			//if this is doing another operation
			if (GlobalBuffers.working)
				return;
			if (listView1.Items.Count == 0)
			{
			  return;
			}
			int i = 0;
			int groupcount = 0;
			HardLinkWindow hlw1 = new HardLinkWindow();
			int skip_ans = INIReader.ReadSettingsInt(Application.StartupPath + @"\options.ini", "no_confirm");
			if (skip_ans == 0)
				if (MessageBox.Show("This command will create hard links from the checked file in every group. This means that every file in a group that is not checked will be deleted and replaced with a hard link that points to the checked file in the group. Please be sure of what you're doing before you proceed.\n\nAre you sure?",
				    "Duplicate Commander", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
				  return;
			// groupcount restarts at every header and counts the checked file rows under it. A
			// second checked file in one group scrolls to that row and stops the command. A group
			// with no checked file does not stop it.
			for (i = 0; i < listView1.Items.Count;i++)
			{
				if (listView1.Items[i].IndentCount == 0)
				{
					groupcount = 0;
				}
				if (listView1.Items[i].IndentCount == 1 && listView1.Items[i].Checked == true)
				{
					groupcount++;
					if (groupcount > 1)
					{
						MessageBox.Show("More than 1 file out of one or more groups are checked. In order to create hard links, only 1 file must be checked from each group because that is the file that all other files in the group will point to.",
						"Duplicate Commander 0.1", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						listView1.EnsureVisible(i);
						return;
					}
				}
			}
			// If the user declines the undo script, create_undo_list keeps whatever HardLinkWindow
			// sets by default. Picking no file and pressing OK continues with it set to false.
			if (MessageBox.Show("Would you like to create an undo script? If you think you may need to undo this operation in the future, it is highly recommended.",
			    "Duplicate Commander", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
			{
				SaveFileDialog sfd1 = new SaveFileDialog();
				sfd1.Title = "Please specify the place to save the undo script...";
				sfd1.Filter = "Duplicate Commander Undo Script (*.dds)|*.dds||";
				sfd1.ShowDialog();
				if (sfd1.FileName == "")
				{
				  	if (MessageBox.Show("You did not specify a place to save an undo script. To continue without saving one, click OK.", "Duplicate Commander",
				  	                    MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.Cancel)
				  		return;
				  	hlw1.create_undo_list = false;
				}
				else
				{
					hlw1.create_undo_list = true;
					hlw1.undo_list_path = sfd1.FileName;
				}
			}
			hlw1.Owner = this;
			hlw1.ShowDialog();
			EnableArrows(false);
		}
		
		void listView1_ItemButtonClicked(ListViewPlus.ItemButtonClickedArgs e)
		{
  			// Drawing is held off while the row is removed and the selection is corrected, then
  			// the list is redrawn once. Example: with 11 rows and row 10 selected, deleting it
  			// leaves 10 rows and moves the selection to 9.
  			listView1.DontRedraw = true;
			DeleteItem(e.ItemIndex);
			// this must be created because the selected index may go beyond the range and this 
			//method will resolve that problem
			if (listView1.selectedIndexes.Count > 0)
				if (listView1.selectedIndexes[0] >= listView1.Items.Count)
					listView1.selectedIndexes[0] = listView1.Items.Count - 1;
			listView1.DontRedraw = false;
			listView1.Invalidate();
		}
		
		/// <summary>
		/// Sends the checked files to the Recycle Bin through DeleteAll, with delete_mode 0.
		/// </summary>
		void toolStripButton4_Click(object sender, EventArgs e)
		{
			//if this is doing another operation
			if (GlobalBuffers.working)
				return;
			if (listView1.Items.Count == 0)
			  return;
			int skip_ans = INIReader.ReadSettingsInt(Application.StartupPath + @"\options.ini", "no_confirm");
			if (skip_ans == 0)
				if (MessageBox.Show("You are about to delete all checked files to the Recycle Bin. Are you sure?", "Duplicate Commander",
				    MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
					return;
  			this.delete_mode = 0;
			// The window must exist before the thread starts, because DeleteAll reads dwnd1.Owner
			// and cancel_clicked. The thread starts before ShowDialog because ShowDialog blocks,
			// and if DeleteAll has already disposed the window, the dialog is skipped.
			dwnd1 = new DeletingWindow();
			dwnd1.Owner = this;
			ThreadStart ts1 = new ThreadStart(this.DeleteAll);
			Thread t1 = new Thread(ts1);
			t1.Start();
			if (!dwnd1.IsDisposed)
				dwnd1.ShowDialog();
			EnableArrows(false);
		}
		
		void aboutToolStripMenuItem_Click(object sender, EventArgs e)
		{
			About a1 = new About();
			a1.Owner = this;
			a1.ShowDialog();
		}
		
		/// <summary>
		/// In every group, unchecks the first file row and checks each later row. The inner loop
		/// also checks the next group's header and then moves i1 to it, so one pass of the inner
		/// loop covers the whole list. Example: rows H,a,b,H,c,d end as a unchecked, b checked, H
		/// checked, c unchecked and d checked.
		/// </summary>
		void toolStripButton6_Click(object sender, EventArgs e)
		{
			//if this is doing another operation
			if (GlobalBuffers.working)
				return;
			if (listView1.Items.Count == 0 || listView1.Visible == false)
				return;
			int i1 = 0;
			int i2 = 0;
			for (i1 = 0; i1 < listView1.Items.Count;i1++)
			{
				if (listView1.Items[i1].IndentCount == 0)
				{
					i2 = i1 + 1;
					while (i2 < listView1.Items.Count)
					{
						if (i2 == i1 + 1)
							listView1.Items[i2].Checked = false;
						else
							listView1.Items[i2].Checked = true;
						if (listView1.Items[i2].IndentCount == 0)
						{
							i1 = i2;
						}
						i2++;
					}
				}
			}
			listView1.Invalidate();
			TotalItems();
			this.statusBarPanel5.Text = TotalCheckedItems();
			EnableArrows(false);
		}
		
		void toolStripButton7_Click(object sender, EventArgs e)
		{
			//if this is doing another operation
			if (GlobalBuffers.working)
				return;
			if (listView1.Items.Count == 0)
			  return;
			MoveCheckedWindow mcw1 = new MoveCheckedWindow();
			mcw1.Owner = this;
			mcw1.ShowDialog();
		}
		
		void statusStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{

		}
		
		void listView1_DrawItem(object sender, DrawListViewItemEventArgs e)
		{
			e.DrawDefault = true;
			if (e.Item.Checked == false)
			{
				e.Item.Checked = true;
				e.Item.Checked = false;
			}
		}
		
		void listView1_MouseClick(object sender, MouseEventArgs e)
		{
		}
		
		void listView1_MouseDoubleClick(object sender, MouseEventArgs e)
		{
		}
		
		void listView1_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
		{
			e.DrawDefault = true;
		}
		
		void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
		{
			//if this is doing another operation
			if (GlobalBuffers.working)
				return;
			if (listView1.Items.Count == 0 || listView1.Visible == false)
				return;
			CheckAll();
			EnableArrows(false);
		}
		
		/// <summary>
		/// Header rows are checked too. The totals and the checked-count status text are then
		/// recomputed.
		/// </summary>
		void CheckAll()
		{
			if (!listView1.Visible)
				return;
			for (int i1 = 0; i1 < listView1.Items.Count; i1++)
			{
				listView1.Items[i1].Checked = true;
			}
			listView1.Invalidate();
			TotalItems();
			this.statusBarPanel5.Text = TotalCheckedItems();
		}
		
		public void uncheckAllItemsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			//if this is doing another operation
			if (GlobalBuffers.working)
				return;
			if (listView1.Items.Count == 0 || listView1.Visible == false)
				return;
			UncheckAll();
			EnableArrows(false);
		}
		
		/// <summary>
		/// Clears every row's check, headers included, then recomputes the totals and the status
		/// text.
		/// </summary>
		public void UncheckAll()
		{
			if (!listView1.Visible)
				return;
			for (int i1 = 0; i1 < listView1.Items.Count; i1++)
			{
				listView1.Items[i1].Checked = false;
			}
			listView1.Invalidate();
			TotalItems();
			this.statusBarPanel5.Text = TotalCheckedItems();
		}
		
		void createFromoldestInEachSelectedGroupToolStripMenuItem_Click(object sender, EventArgs e)
		{
		}
		
		void deleteallCheckedFilesToolStripMenuItem_Click(object sender, EventArgs e)
		{
		}
		
		void deletefirstInEachGroupToolStripMenuItem_Click(object sender, EventArgs e)
		{
		}
		
		void deleteoldestInEachGroupToolStripMenuItem_Click(object sender, EventArgs e)
		{
		}
		
		void deletenewestInEachGroupToolStripMenuItem_Click(object sender, EventArgs e)
		{
		}
		
		void deletesmallestInEachGroupToolStripMenuItem_Click(object sender, EventArgs e)
		{
		}
		
		void deletebiggestInEachGroupToolStripMenuItem_Click(object sender, EventArgs e)
		{
		}
		
		void deleteSpecialToolStripMenuItem_Click(object sender, EventArgs e)
		{
		}
		
		void toolStripComboBox1_KeyPress(object sender, KeyPressEventArgs e)
		{
		}
		
		void DecipherFilter()
		{
		}
		
		void toolStripButton10_Click(object sender, EventArgs e)
		{
			DecipherFilter();
		}
		
		/// <summary>
		/// Same deletion as toolStripButton4_Click, but it asks whatever no_confirm says. It does
		/// not test GlobalBuffers.working and does not disable the arrows afterwards.
		/// </summary>
		void toolStripMenuItem6_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show("You are about to delete all checked files to the Recycle Bin. Are you sure?", "Duplicate Commander",
			    MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
				return;
			this.delete_mode = 0;
			dwnd1 = new DeletingWindow();
			dwnd1.Owner = this;
			ThreadStart ts1 = new ThreadStart(this.DeleteAll);
			Thread t1 = new Thread(ts1);
			t1.Start();
			if (!dwnd1.IsDisposed)
				dwnd1.ShowDialog();
		}
		
		/// <summary>
		/// Runs on a worker thread. It collects the checked indexes in ascending order and walks
		/// them from the end, so a removal never shifts a lower index still waiting. With checked
		/// rows 3 and 7, removing 7 first leaves row 3 where it was.
		/// </summary>
		public void DeleteAll()
		{
			int i1;
			double prg1;
			ArrayList checked_items = null;
			try {
				ErrorClass ec1 = new ErrorClass(dwnd1.Owner, "The following files could not be deleted.");
				// The progress and the error report are shown through ErrorReportState on the UI
				// thread.
				ErrorReportState ers = new ErrorReportState();
				ers.form = this;
				ers.ec1 = ec1;
				checked_items = GlobalBuffers_GetCheckedIndexes();
				listView1.DontRedraw = true;
				// Progress share per checked row: 4 checked rows give 25 each.
				prg1 = (100.0 / checked_items.Count);
				GlobalBuffers.working = true;
				listView1.DontRedraw = true;
				for (i1 = checked_items.Count - 1; i1 > -1;i1--)
				{
					// On cancel, the window closes, the collected errors are shown and
					// GlobalBuffers.listview_out is rebuilt from the rows that remain, so the
					// virtual list matches what was deleted so far.
					if (dwnd1.cancel_clicked)
					{
						this.Invoke(new MethodInvoker(delegate ()
		                               {
										TotalItems();
										this.statusBarPanel5.Text = TotalCheckedItems();
		                                this.dwnd1.Close(); }));
						GlobalBuffers.working = false;
						ec1.ShowErrorWindow();
						GlobalBuffers.listview_out = ((ListViewItem[])listView1.Items.ToArray(typeof(ListViewItem)));
            			this.Invoke(new MethodInvoker(delegate ()
	                               {
									TotalItems();
									this.statusBarPanel5.Text = TotalCheckedItems();
	                                 }));
						return;
					}
					// An index can now lie past the end, because removing a group's last file also
					// removes its header. Such an index is skipped, as are header rows and rows no
					// longer checked.
					if (listView1.Items.Count > (int)(checked_items[i1]))
					{
						if (listView1.Items[(int)checked_items[i1]].IndentCount == 1)
						{
							if (listView1.Items[(int)checked_items[i1]].Checked)
							{
								if (File.Exists(listView1.Items[(int)checked_items[i1]].Text))
								{
									try {
                                        // delete_mode 0 sends the file to the Recycle Bin; any
                                        // other value deletes it permanently.
                                        if (delete_mode == 0)
											FileSystem.DeleteFile(listView1.Items[(int)checked_items[i1]].Text, UIOption.OnlyErrorDialogs, RecycleOption.SendToRecycleBin);
										else
											FileSystem.DeleteFile(listView1.Items[(int)checked_items[i1]].Text, UIOption.OnlyErrorDialogs, RecycleOption.DeletePermanently);
									} catch (Exception ex) {
										ec1.AddError(listView1.Items[(int)checked_items[i1]].Text, ex.Message);
										// continue skips the progress step for this row, so failed
										// files do not advance the progress bar.
										continue;
									}
									// True when the row sits right under its header and is
									// followed by a header or is the last row, meaning it is the
									// only file left in its group. Example: for rows H0,f1,H2,
									// deleting f1 removes row 1 and then its header at row 0.
									if (((int)checked_items[i1]) > 0 && listView1.Items[(int)checked_items[i1] - 1].IndentCount == 0 &&
									    (((int)checked_items[i1]) < listView1.Items.Count - 1 && listView1.Items[(int)checked_items[i1] + 1].IndentCount == 0
								 	    || ((int)checked_items[i1]) == listView1.Items.Count - 1))
									{
										listView1.Items.RemoveAt((int)checked_items[i1]);
										listView1.Items.RemoveAt((int)checked_items[i1] - 1);
									}
									else
									{
	                                    listView1.Items.RemoveAt((int)checked_items[i1]);
									}
								}
								else
									ec1.AddError(listView1.Items[(int)checked_items[i1]].Text, "The system cannot find the file specified.");
							}
						}
					}
					ers.prg2 += prg1;
                    this.Invoke(new MethodInvoker(ers.UpdateProgress));
				}
				listView1.DontRedraw = false;
				// FinishWithErrors closes the window and sets cancel_clicked, so the block below
				// does not close it again.
				if (ec1.GetErrorCount() > 0)
					this.Invoke(new MethodInvoker(ers.FinishWithErrors));
                this.Invoke(new MethodInvoker(delegate() {
                       	toolStripButton23.Enabled = true;
						if (!GlobalBuffers.working || (GlobalBuffers.working && dwnd1.cancel_clicked == false))
							this.dwnd1.Close();
						TotalItems();
						this.statusBarPanel5.Text = TotalCheckedItems();
                        this.Focus();
						}));
			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
				MessageBox.Show(ex.Source);
			}
			GlobalBuffers.working = false;
			listView1.DontRedraw = false;
		}
		
		/// <summary>
		/// Returns the indexes of checked rows in ascending order, headers included.
		/// </summary>
		public ArrayList GlobalBuffers_GetCheckedIndexes()
		{
			ArrayList ret = new ArrayList();
			for (int i1 = 0; i1 < listView1.Items.Count;i1++)
			{
				if (listView1.Items[i1].Checked)
					ret.Add(i1);
			}
			return ret;
		}
		
		/// <summary>
		/// Counts header rows in the list passed in. The parameter hides the field of the same
		/// name.
		/// </summary>
		public int ListView_CountGroups(ListViewPlus listView1)
		{
			int i1;
			int groups = 0;
			for (i1 = 0;i1 < listView1.Items.Count;i1++)
			{
				if (listView1.Items[i1].IndentCount == 0)
					groups++;
			}
			return groups;
		}
		
		/// <summary>
		/// Walks back from first_index to the nearest header at or before it and returns 0 when
		/// none is found. With headers at 0 and 4, index 6 gives 4.
		/// </summary>
		public int ListView_GetThisGroupIndex(ArrayList listview_items, int first_index)
		{
			int i1 = 0;
			for (i1 = first_index;i1 > -1;i1--)
			{
				if (((ListViewItem)listview_items[i1]).IndentCount == 0)
					return i1;
			}
		    return 0;
		}
		
		/// <summary>
		/// Counts the consecutive file rows after the group's header. With headers at 0 and 4,
		/// index 2 gives the rows 1 to 3, so 3.
		/// </summary>
		public int ListView_GetCountInGroup(ArrayList listview_items, int index)
		{
		    int i1 = ListView_GetThisGroupIndex(listview_items, index) + 1;
		    int j1 = i1;
		    int count = 0;
		    while(j1 < listview_items.Count && ((ListViewItem)listview_items[j1]).IndentCount == 1)
		    {
		        count++;
		        j1++;
		    }
		    return count;
		}
		
		/// <summary>
		/// Returns the last row of the group following first_index. With a header at 4 and the next
		/// at 9 it returns 8. A group that runs to the end of a 12-row list gives 11, and a
		/// first_index at or past the last row gives 0.
		/// </summary>
		public int ListView_GetLastGroupIndex(ArrayList listview_items, int first_index)
		{
			int i1 = 0;
			for (i1 = first_index + 1; i1 < listview_items.Count; i1++)
			{
				if (i1 == listview_items.Count - 1)
				{
					return i1;
				}
				if (((ListViewItem)listview_items[i1]).IndentCount == 0)	// it's a header
				{
					return i1 - 1;
				}
			}
		    return 0;
		}
		
		void toolStripComboBox1_KeyDown(object sender, KeyEventArgs e)
		{
		}
		
		void toolStripComboBox1_TextChanged(object sender, EventArgs e)
		{
			DecipherFilter();
		}
		
		void statusStrip1_ItemClicked_1(object sender, ToolStripItemClickedEventArgs e)
		{
			
		}
		
		void toolStripComboBox1_Click(object sender, EventArgs e)
		{
			
		}
		
		/// <summary>
		/// Opens the folder part of each selected path, everything before the last backslash,
		/// through the shell. It stops at the first folder that does not exist. A path with no
		/// backslash makes Substring throw.
		/// </summary>
		void toolStripMenuItem3_Click(object sender, EventArgs e)
		{
			for (int q1 = 0; q1 < listView1.selectedIndexes.Count;q1++)
			{
				if (Directory.Exists(listView1.Items[listView1.selectedIndexes[q1]].Text.Substring(0, listView1.Items[listView1.selectedIndexes[q1]].Text.LastIndexOf('\\')))){
					Process.Start(listView1.Items[listView1.selectedIndexes[q1]].Text.Substring(0, listView1.Items[listView1.selectedIndexes[q1]].Text.LastIndexOf('\\')));}
				else
				{
					MessageBox.Show("The containing folder of this file does not exist.", "Duplicate Commander", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return;
				}
			}
		}
		
		/// <summary>
		/// Opens the first selected file with the program the shell links to it. A Win32Exception,
		/// for example when no program is linked, is shown as an error.
		/// </summary>
		void toolStripMenuItem5_Click(object sender, EventArgs e)
		{
			try {
				if (listView1.selectedIndexes.Count > 0)
					if (File.Exists(listView1.Items[listView1.selectedIndexes[0]].Text))
						Process.Start(listView1.Items[listView1.selectedIndexes[0]].Text);
			} catch (Win32Exception ex) {
				MessageBox.Show(ex.Message, "DupliDelete", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		
		void toolStripButton10_Click_1(object sender, EventArgs e)
		{
			
		}
		
		void ExecuteActions()
		{
			
		}
		
		void toolStripButton11_Click(object sender, EventArgs e)
		{
			
		}
		
		void contextMenuStrip2_Opening(object sender, CancelEventArgs e)
		{
			// File rows (IndentCount 1) do not get this menu, nor does a list with no row selected.
			if (listView1.selectedIndexes.Count == 0 || listView1.Items[listView1.selectedIndexes[0]].IndentCount == 1)
				e.Cancel = true;
		}
		
		void toolStripMenuItem4_Click(object sender, EventArgs e)
		{
			DeleteSelectedItem();
		}
	}
}
