namespace DupliDelete
{
    /// <summary>
    /// The progress of Form1.DeleteAll, which runs on its own thread and closes this window;
    /// Cancel asks it to stop.
    /// </summary>
    public class DeletingWindow : ProgressWindow
    {
        public DeletingWindow()
        {
            this.Text = "Deleting checked files...";
            this.label1.Text = "Deleting the checked files...";
        }
    }
}
