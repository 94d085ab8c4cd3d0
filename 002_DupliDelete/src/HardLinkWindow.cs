namespace DupliDelete
{
    // Shell until its issue fills it.
    public class HardLinkWindow : System.Windows.Forms.Form
    {
        public bool create_undo_list = false;
        public string undo_list_path = "";
    }
}
