using System;
using System.Runtime.InteropServices;

namespace RaltaLia.SyriLio.LVRadarDisplay
{
	/// <summary>
	/// The user32 window calls of the display (owner window, z-order, activation and focus).
	/// </summary>
	internal class Win32
	{
		/// <summary>Index of the owner window handle for SetWindowLong.</summary>
		public const int GWW_HWNDPARENT = -8;

		[DllImport("user32.dll")]
		public static extern IntPtr SetWindowLong(IntPtr hWnd, int nIndex, IntPtr dwNewLong);

		[DllImport("user32.dll")]
		public static extern bool SetWindowPos(uint hWnd, int hWndInsertAfter, int x, int y, int cx, int cy, uint uFlags);

		[DllImport("user32.dll")]
		public static extern long SetActiveWindow(long hWnd);

		[DllImport("user32.dll")]
		public static extern long SetFocus(long hWnd);
	}
}
