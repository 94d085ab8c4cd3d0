namespace DupliDelete
{
    // Shell until its issue fills it.
    public class CopyingWindow : System.Windows.Forms.Form
    {
    }
}
