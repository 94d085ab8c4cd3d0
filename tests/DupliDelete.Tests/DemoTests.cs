using System.Windows.Forms;
using CustomControls;
using Xunit;

namespace DupliDelete.Tests
{
    /// <summary>The CustomControls demo: Form2's list of 100 indented rows.</summary>
    public class DemoTests
    {
        [Fact]
        public void ARowsDrawnCheckboxTogglesItAndTheLastRowsScrollIntoView()
        {
            Form2 f = new Form2();
            f.Show();
            Ui.Field<Button>(f, "button1").PerformClick();
            Ui.Tick(f.listViewPlus1, 0);
            Assert.Equal(2, f.listViewPlus1.Items[0].CheckState);
            Assert.Empty(f.listViewPlus1.selectedIndexes);

            Ui.Field<Button>(f, "button2").PerformClick();   // to the end of the list
            Assert.True(Ui.Until(() => f.listViewPlus1.TopIndex == 100 - f.listViewPlus1.ReturnMaxVisibleItems()));
            f.Close();
        }
    }
}
