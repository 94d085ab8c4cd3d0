namespace DupliDelete
{
    public static class CheckExtension
    {
        public static System.Collections.ArrayList extensions_to_check = new System.Collections.ArrayList();
        public static bool persistent_check = false;
    }
}
