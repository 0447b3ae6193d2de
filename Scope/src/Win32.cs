using System;
using System.Runtime.InteropServices;

namespace RaltaLia.Instruments.Scope
{
    /// <summary>The user32 window functions the scope calls.</summary>
    internal static class Win32
    {
        /// <summary>Index of the owner window for SetWindowLong.</summary>
        public const int GWW_HWNDPARENT = -8;

        [DllImport("user32.dll")]
        public static extern IntPtr SetWindowLong(IntPtr hWnd, int nIndex, IntPtr dwNewLong);

        [DllImport("user32.dll")]
        public static extern bool SetWindowPos(uint hWnd, int hWndInsertAfter, int x, int y, int cx, int cy, uint uFlags);
    }
}
