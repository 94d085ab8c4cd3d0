/*
 * Small state holders for the main form: each keeps values in public fields plus a back-reference
 * to the form, and its methods push those values into form controls. A search pass saves the
 * status text, then scans every list item for a case-insensitive match. It highlights the matches
 * and reports progress and a match count, and RestoreStatus puts the saved status back afterward.
 * Other holders drive the error-report progress bar and shutdown, the new-version prompt and sort
 * progress, and a static list keeps folders for the whole process.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace DupliDelete
{
    public partial class Form1 : System.Windows.Forms.Form
    {

        /// <summary>
        /// Callers must set form before calling any method, since every method dereferences it.
        /// </summary>
        private sealed class SearchState
        {
            public SearchState()
            {
            }

            public void CaptureSearchText()
            {
                this.search_text = this.form.toolStripTextBox1.Text;
                // The status text is saved only when no search is active, so repeated captures
                // during a search keep the text from before the first one for RestoreStatus.
                if (!this.form.in_search)
                    this.old_status_text = this.form.statusBarPanel1.Text;
            }

            public void UpdateSearchText()
            {
                this.search_text = this.form.toolStripTextBox1.Text;
            }

            /// <summary>
            /// prg2 and item_count are not reset here and carry on from their current values, while
            /// i restarts at zero.
            /// </summary>
            public void FindMatches()
            {
                this.form.in_search = true;
                this.form.listView1.lightlyHighlightedIndexes.Clear();
                this.form.listView1.vScrollBar1.HighLightedIndexes.Clear();
                this.form.listView1.selectedIndexes.Clear();
                this.i = 0;
                while (this.i < this.form.listView1.Items.Count)
                {
                    this.item = this.form.listView1.Items[this.i].Text.ToLower();
                    // Both sides are lowered, so an item "ABC" matches the search text "b".
                    if (this.item.IndexOf(this.search_text.ToLower()) != -1)
                    {
                        // ensure_visible is cleared after the first hit, so only the first match
                        // is scrolled into view.
                        if (this.ensure_visible)
                        {
                            this.form.listView1.EnsureVisible(this.i);
                            this.ensure_visible = false;
                        }
                        this.form.listView1.vScrollBar1.HighLightedIndexes.Add(this.i);
                        this.form.listView1.lightlyHighlightedIndexes.Add(this.i);
                        this.item_count++;
                    }
                    this.prg2 = this.prg2 + this.prg;
                    // The cast binds before the multiply, so the display drops to a multiple of
                    // five: prg2 = 37.4 gives div = 7.48, then (int)7.48 = 7, then 7 * 5 = 35,
                    // shown as "Finding...(35%)".
                    this.div = this.prg2 / 5.0;
                    this.form.statusBarPanel1.Text = String.Concat(new string[]
					{
						"Finding...(",
                        ((int)this.div * 5).ToString(),
						"%)"
					});
                    this.i++;
                }
                this.form.toolStripButton21.ToolTipText = "Jump to previous page of search matches";
                this.form.toolStripButton22.ToolTipText = "Jump to next page of search matches";
                // The count comes from the highlight set rather than item_count, giving "1 item
                // found", or for example "0 items found" when nothing matched.
                this.form.statusBarPanel5.Text = String.Concat(new object[]
				{
					(this.form.listView1.lightlyHighlightedIndexes.Count != 1) ? String.Concat(new object[]
					{
						this.form.listView1.lightlyHighlightedIndexes.Count,
						" items "
					}) : "1 item ",
					"found"
				});
                this.form.EnableArrows(false);
            }

            public void RestoreStatus()
            {
                // When no text was saved, TotalItems rebuilds the status instead.
                if (this.old_status_text != "")
                {
                    this.form.statusBarPanel1.Text = this.old_status_text;
                    return;
                }
                this.form.TotalItems();
            }

            public double prg;

            public double prg2;

            public double div;

            public string old_status_text;

            public string item;

            public int i;

            public int item_count;

            public bool ensure_visible;

            public string search_text;

            public Form1 form;
        }

        private sealed class ErrorReportState
        {
            public ErrorReportState()
            {
            }

            public void UpdateProgress()
            {
                // The fraction is truncated, and ProgressBar throws if the value lies outside its
                // Minimum to Maximum range.
                this.form.dwnd1.progressBar1.Value = (int)this.prg2;
            }

            public void FinishWithErrors()
            {
                this.form.listView1.Invalidate();
                this.form.listView1.vScrollBar1.Invalidate();
                // cancel_clicked is set before Close, and the error window is shown last, after
                // the dialog closes and the totals are refreshed.
                this.form.dwnd1.cancel_clicked = true;
                this.form.dwnd1.Close();
                this.form.TotalItems();
                this.form.statusBarPanel5.Text = this.form.TotalCheckedItems();
                this.ec1.ShowErrorWindow();
            }

            public ErrorClass ec1;

            public double prg2;

            public Form1 form;
        }

        private sealed class UpdateNotice
        {
            public UpdateNotice()
            {
            }

            public void ShowUpdatePrompt()
            {
                // dont_notify holds the last version the user declined, so a declined version
                // stays silent but a different update_string[0] prompts again.
                if (INIReader.ReadSettings(Application.StartupPath + "\\options.ini", "dont_notify") != this.update_string[0])
                {
                    this.dr = System.Windows.Forms.MessageBox.Show(this.form, "Duplicate Commander " + this.update_string[0] + " is available. Would you like to go to the ObroRio Software website to download the new version? This update is recommended and includes bug fixes and may introduce new features.", "New version!", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
                    // Choosing Yes opens the page and leaves the setting unchanged, so the prompt
                    // appears again on the next check.
                    if (this.dr == System.Windows.Forms.DialogResult.Yes)
                        Process.Start(new ProcessStartInfo("http://obrorio.example/dc.html"));
                    else
                        INIWriter.WriteSettings(Application.StartupPath + "\\options.ini", "dont_notify", this.update_string[0]);
                }
            }

            public System.Windows.Forms.DialogResult dr;

            public string[] update_string;

            public Form1 form;
        }

        private sealed class SortProgress
        {
            public SortProgress()
            {
            }

            public void ShowProgress()
            {
                // Shows the same 5%-rounded value as the find progress.
                this.form.statusBarPanel1.Text = "Sorting...(" + ((int)this.div * 5).ToString() + "%)";
            }

            /// <summary>
            /// div is the progress percentage divided by five, as in the find loop.
            /// </summary>
            public double div;

            public Form1 form;
        }
    }

    public static class CheckInFolder
    {
        /// <summary>
        /// Being static, one list serves the whole process; its capacity of 1 grows as items are
        /// added, and entries are untyped objects.
        /// </summary>
        public static ArrayList folders_to_check = new ArrayList(1);
    }
}
