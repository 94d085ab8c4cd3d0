/*
 * Holds the program's shared state as static fields: scan inputs, result lists, counters, form
 * references, filter settings and formatted summary text. Because every member is static, all code
 * sees one copy. Volatile fields have reads and writes that are not cached or reordered, so a
 * value written on one thread is seen by others, and data_lock is a shared object to lock on.
 */
using System;
using System.Windows.Forms;

namespace DupliDelete
{
    class GlobalBuffers
    {
        public static ListViewItem[] listview_out; //does what it says on the tin
        public static string[] scan_folders; //folders to scan
        public static string[] scan_inclusions; //file extensions to scan
        public static volatile Form1 main_form;
        public static volatile FindingDialog finding_form;
        public static string[] folders_to_scan;
        public static volatile int duplicate_count; //global scan duplicate count
        public static long total_size; //size of scanned files
        public static long file_count; //count of scanned files
        public static int active_file_finder_threads = 0;
        public static int active_duplicate_finder_threads = 0;
        public static DateTime tick_before;
        public static int last_index = 0;
        /// <summary>
        /// Created with capacity 1, which the ArrayList grows past as items are added.
        /// </summary>
        public static System.Collections.ArrayList listview_items = new System.Collections.ArrayList(1);
        public static System.Collections.ArrayList folders = new System.Collections.ArrayList();
        public static bool filter_mode = false;
        /// <summary>
        /// Unlike action_items, this starts null, so readers must check for null before use.
        /// </summary>
        public static System.Collections.ArrayList actions = null;
        public static System.Collections.ArrayList action_items = new System.Collections.ArrayList(1);
        public static bool advanced_search_mode = false;
        public static System.Collections.ArrayList check_by_folder_items = new System.Collections.ArrayList(1);
        public static bool folders_ok_clicked = false;
        public static System.Collections.ArrayList check_by_extension_items = new System.Collections.ArrayList(1);
        public static bool extensions_ok_clicked = false;
        public static System.Collections.ArrayList check_by_filesize_items = new System.Collections.ArrayList(1);
        /// <summary>
        /// Both limits start at -1, below any real file length.
        /// </summary>
        public static long minimum_size = -1;
        public static long maximum_size = -1;
        public static int minimum_size_metric = 0;
        public static int maximum_size_metric = 0;
        public static volatile ErrorClass ErrorDialog;
        public static volatile System.Collections.ArrayList size_tracker2;
        public static volatile System.Collections.ArrayList size_tracker3;
        public static volatile System.Collections.ArrayList size_tracker4;
        /// <summary>
        /// Only this tracker exists from startup; the other three stay null until assigned.
        /// </summary>
        public static volatile SingleWriteArrayList size_tracker1 = new SingleWriteArrayList();
        public static volatile bool adding_files = false;
        public static SizeStore size_store = new SizeStore();
        /// <summary>
        /// Readonly, so the lock object can never be swapped out from under code already locking on
        /// it.
        /// </summary>
        public static readonly object data_lock = new object();
        /// <summary>
        /// These summary strings are null until assigned.
        /// </summary>
        public static string dup_count;
        public static string set_count;
        public static string wasted_space;
        public static string duration;
        public static bool working = false;

    }
}
