namespace DupliDelete
{
    // Shell until its issue fills it.
    public class MoveCheckedWindow : System.Windows.Forms.Form
    {
    }
}
