namespace DupliDelete
{
    // Shell until its issue fills it.
    public class ComparingGroup : System.Windows.Forms.Form
    {
    }
}
