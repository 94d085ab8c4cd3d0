using System.Collections;

namespace DupliDelete
{
    /// <summary>
    /// What CheckAllByExtension hands to Form1: the extensions to check, in the form
    /// FileInfo.Extension gives (".txt"), empty when cancelled; and whether the checks already
    /// made are kept.
    /// </summary>
    public static class CheckExtension
    {
        public static ArrayList extensions_to_check = new ArrayList();
        public static bool persistent_check = false;
    }
}
