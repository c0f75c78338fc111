// Stand-in for the HSP SDK's NE.Hsp.Util (not in the tree): turns a string the platform returns
// (UTF-8, allocated with Marshal.StringToCoTaskMemUTF8) into a C# string and frees it.
using System;
using System.Runtime.InteropServices;

namespace NE.Hsp
{
	public static class Util
	{
		public static string GetSystemString(IntPtr ptr)
		{
			string s = Marshal.PtrToStringUTF8(ptr);
			Marshal.FreeCoTaskMem(ptr);
			return s;
		}
	}
}
