/*
 * Wraps an untyped ArrayList of folders, created empty on construction.
 */
using System.Collections;

namespace Duplicate_Commander
{
	class FolderScanData
	{
		public ArrayList Folders;
		
		public FolderScanData()
		{
			Folders=new ArrayList();
		}
	}
}
