namespace DupliDelete
{
    // Shell until its issue fills it.
    public class About : System.Windows.Forms.Form
    {
    }
}
