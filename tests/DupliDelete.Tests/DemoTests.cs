/*
 * Exercises ListViewPlus from CustomControls, first inside the Form2 demo and then alone on a
 * plain form without handlers. The tests act through Ui helpers that click at pixel positions,
 * tick checkboxes, send keys and wait until a condition holds. They then read the list's
 * selectedIndexes, checkedIndexes, CheckState and TopIndex. Ui.Answer gathers the texts of any
 * windows that open during its action, so an empty result shows that no message or error came up.
 */
using System.Linq;
using System.Windows.Forms;
using CustomControls;
using Xunit;

namespace DupliDelete.Tests
{
    /// <summary>The CustomControls demo: Form2's list of 100 indented rows, and the list alone.</summary>
    public class DemoTests
    {
        [Fact]
        public void ARowsDrawnCheckboxTogglesItAndTheLastRowsScrollIntoView()
        {
            Form2 f = new Form2();
            f.Show();
            // button1 fills the empty list; the tick then lands on row 0's checkbox.
            Ui.Field<Button>(f, "button1").PerformClick();
            Ui.Tick(f.listViewPlus1, 0);
            Assert.Equal(2, f.listViewPlus1.Items[0].CheckState);
            // Ticking a checkbox does not select its row.
            Assert.Empty(f.listViewPlus1.selectedIndexes);

            Ui.Field<Button>(f, "button2").PerformClick();   // to the end of the list
            // At the end the last page is shown: with 100 rows, TopIndex is 100 minus the number
            // of rows that fit.
            Assert.True(Ui.Until(() => f.listViewPlus1.TopIndex == 100 - f.listViewPlus1.ReturnMaxVisibleItems()));
            f.Close();
        }

        [Fact]
        public void TheArrowKeysOnAnEmptyListAndATrackClickNearTheTopReachTheFirstRow()
        {
            Form2 f = new Form2();
            f.Show();
            f.Location = new System.Drawing.Point(0, 0);        // the scroll bar on the screen
            ListViewPlus lv = f.listViewPlus1;
            // A click into the still empty list gives it the focus, so the keys go to it.
            Ui.ClickAt(lv, 200, 100, () => lv.Focused);
            // Down and Up on no rows must neither select anything nor raise a window; the last
            // wait gives a late window time to appear.
            var seen = Ui.Answer(() => { Ui.Key("Down", () => true); Ui.Key("Up", () => true); Ui.Until(() => false, 1); });
            Assert.Empty(seen);
            Assert.Empty(lv.selectedIndexes);

            Ui.Field<Button>(f, "button1").PerformClick();
            Ui.ScrollDownTo(lv, 5);
            Assert.Equal(5, lv.TopIndex);
            // Above the thumb, less than a page from the top: the list goes to its first row.
            Ui.ClickAt(lv.vScrollBar1, 8, 18, () => lv.TopIndex == 0);
            Assert.Equal(0, lv.TopIndex);
            f.Close();
        }

        [Fact]
        public void AListWithoutHandlersOrWithFewerSubItemsOrColumnsTakesClicksAndRangesAndInsertsKeepTheirPlaces()
        {
            // The form has no event handlers for the list, so clicks and ticks go through its
            // default paths.
            Form form = new Form { ClientSize = new System.Drawing.Size(600, 300) };
            ListViewPlus lv = new ListViewPlus { Size = new System.Drawing.Size(600, 300) };
            form.Controls.Add(lv);
            // Three columns 150 pixels wide, so x = 200 falls in the second one.
            for (int n = 0; n < 3; n++)
                lv.Columns.Add(new ListViewPlus.ColumnInfo { Text = "Column " + n, ColumnWidth = 150 });
            var items = new ListViewPlus.ListViewItemPlus[4];
            // Each item gets a single sub-item, fewer than the two columns after the first.
            for (int n = 0; n < 4; n++)
            {
                items[n] = new ListViewPlus.ListViewItemPlus();
                items[n].Text = "Item " + n;
                items[n].SubItems.Add("only one sub-item");
            }
            lv.Items.AddRange(items);
            var seen = Ui.Answer(() =>
            {
                form.Show();
                form.Location = new System.Drawing.Point(0, 0);
                Ui.ClickAt(lv, 200, 5, () => true);             // a header, no HeaderClicked handler
                Ui.Tick(lv, 1);                                 // a checkbox, no ItemChecked handler
                // y = 21 + 42 + 5 = 68 is five pixels into row 2, under a 21-pixel header with
                // 21-pixel rows.
                Ui.ClickAt(lv, 200, 21 + 21 * 2 + 5, () => lv.selectedIndexes.Contains(2));
            });
            Assert.Empty(seen);
            // Row 1, ticked with no handler attached, still takes state 1.
            Assert.Equal(1, lv.Items[1].CheckState);
            Assert.Equal(new[] { 2 }, lv.selectedIndexes.Cast<int>().ToArray());

            var inserted = new ListViewPlus.ListViewItemPlus();
            inserted.Text = "Inserted";
            // Inserting at index 1 shifts the selected row from 2 to 3 and the checked row from 1
            // to 2.
            lv.Items.Insert(1, inserted);
            Assert.Equal(new[] { 3 }, lv.selectedIndexes.Cast<int>().ToArray());
            Assert.Equal(new[] { 2 }, lv.checkedIndexes.Cast<int>().ToArray());
            // Row 1 is now the inserted item, and clicking it leaves it as the only selected row.
            Ui.ClickAt(lv, 200, 21 + 21 * 1 + 5, () => inserted.Selected);
            Assert.Equal(new[] { 1 }, lv.selectedIndexes.Cast<int>().ToArray());

            lv.Columns.RemoveAt(2);                             // two columns: the pointer moves on
            // Row 4, at y = 110, is the last of the five rows; after a column is removed, a click
            // there must still select it.
            seen = Ui.Answer(() => Ui.ClickAt(lv, 200, 21 + 21 * 4 + 5, () => lv.selectedIndexes.Contains(4)));
            Assert.Empty(seen);
            Assert.Equal(new[] { 4 }, lv.selectedIndexes.Cast<int>().ToArray());
            form.Close();
        }
    }
}
