namespace DupliDelete
{
    // Shells until the scan issue fills them.
    class SizeStore
    {
    }

    class SizeData
    {
    }

    class SingleWriteArrayList : System.Collections.ArrayList
    {
    }
}
