namespace DupliDelete
{
    // Shell until its issue fills it.
    public class RunUndoScript : System.Windows.Forms.Form
    {
        public System.Windows.Forms.ListView listView1 = new System.Windows.Forms.ListView();
    }
}
