/*
 * Declares a class with no fields or members beyond a parameterless constructor that does nothing.
 */
using System.Windows.Forms;

namespace CustomControls
{
    public class CustomListViewSubitemCollection
    {
        public CustomListViewSubitemCollection()
        {
        }
    }
}
