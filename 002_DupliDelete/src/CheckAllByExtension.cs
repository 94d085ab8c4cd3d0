namespace DupliDelete
{
    // Shell until its issue fills it.
    public class CheckAllByExtension : System.Windows.Forms.Form
    {
        public System.Windows.Forms.ListView listView2 = new System.Windows.Forms.ListView();
        public System.Windows.Forms.CheckBox checkBox3 = new System.Windows.Forms.CheckBox();
        public System.Windows.Forms.CheckBox checkBox4 = new System.Windows.Forms.CheckBox();
    }
}
