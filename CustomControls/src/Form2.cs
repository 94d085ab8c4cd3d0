/*
 * Fills a ListViewPlus with sample columns and rows and scrolls it to a fixed index. The designer
 * code creates the control and the two buttons, and it attaches every handler in this class.
 * button1 rebuilds the columns and appends rows, and button2 scrolls to one row. The handlers for
 * the control's mouse, load, check, button, right-click, double-click and header events have empty
 * bodies.
 */
using System;
using System.Windows.Forms;

namespace CustomControls
{
    public partial class Form2 : Form
    {
        public Form2()
        {
            // This must run before any handler uses listViewPlus1, because it creates the control
            // and hooks up its events.
            InitializeComponent();
        }

        /// <summary>
        /// Columns are cleared and rebuilt as three 150-pixel columns. Items are never cleared, so
        /// each click appends another 100 rows, each with two subitems.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            this.listViewPlus1.Columns.Clear();
            for (int n = 0; n < 3; n++)
            {
                ListViewPlus.ColumnInfo col = new ListViewPlus.ColumnInfo();
                col.Text = "Column "+ n.ToString();
                col.ColumnWidth = 150;
                this.listViewPlus1.Columns.Add(col);
            }



            for (int n = 0; n < 100; n++)
            {
                ListViewPlus.ListViewItemPlus item = new ListViewPlus.ListViewItemPlus();
                item.Text = "Item " + n.ToString();
                item.SubItems.Add("Column 1436745386745-786-48576-85476-456-4");
                item.SubItems.Add("Column 2");
                item.Bold = false;
                item.CheckState = 3;
                item.IndentCount = 2;
                this.listViewPlus1.Items.Add(item);

           


            }

        }

        private void listViewPlus1_MouseMove(object sender, MouseEventArgs e)
        {
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // Each button1 click adds 100 rows, so index 32768 exists only after 328 clicks, which
            // give 32800 rows.
            this.listViewPlus1.EnsureVisible(32768);
        }

        private void listViewPlus1_Load(object sender, EventArgs e)
        {

        }

        private void listViewPlus1_ItemChecked(ListViewPlus.ItemCheckedEventArgsPlus e)
        {
        }

        private void listViewPlus1_ItemButtonClicked(ListViewPlus.ItemButtonClickedArgs e)
        {
        }

        private void listViewPlus1_ItemRightClicked(ListViewPlus.ItemRightClickedEventArgs e)
        {
        }

        private void listViewPlus1_ItemDoubleClicked(ListViewPlus.ItemDoubleClickedEventArgs e)
        {
        }

        private void listViewPlus1_HeaderClicked(ListViewPlus.HeaderClickArgs e)
        {
        }
    }
}
