namespace DupliDelete
{
    // Shell until its issue fills it.
    public class Options : System.Windows.Forms.Form
    {
    }
}
