namespace DupliDelete
{
    // Shell until its issue fills it.
    public class CheckAllInFolder : System.Windows.Forms.Form
    {
        public System.Windows.Forms.CheckBox checkBox2 = new System.Windows.Forms.CheckBox();
    }
}
