namespace DupliDelete
{
    // Shell until its issue fills it.
    public class DeletingWindow : System.Windows.Forms.Form
    {
        public System.Windows.Forms.ProgressBar progressBar1 = new System.Windows.Forms.ProgressBar();
        public bool cancel_clicked = false;
    }
}
