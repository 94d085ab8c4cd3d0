namespace DupliDelete
{
    // Shell until its issue fills it.
    public class DeleteFolder : System.Windows.Forms.Form
    {
    }
}
