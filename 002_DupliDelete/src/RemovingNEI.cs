namespace DupliDelete
{
    // Shell until its issue fills it.
    public class RemovingNEI : System.Windows.Forms.Form
    {
    }
}
