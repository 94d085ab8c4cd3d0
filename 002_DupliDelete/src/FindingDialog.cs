namespace DupliDelete
{
    // Shell until its issue fills it.
    public class FindingDialog : System.Windows.Forms.Form
    {
    }
}
