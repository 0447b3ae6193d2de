using System;
using System.Runtime.InteropServices;

namespace RaltaLia
{
	/// <summary>
	/// The user32 window calls of the instruments: owner, z-order and focus of their windows and of the
	/// window of the program that started them. Mono has no user32: there the calls do nothing.
	/// </summary>
	public static class Win32
	{
		/// <summary>SetWindowLong index of the owner window.</summary>
		public const int GWW_HWNDPARENT = -8;
		private static readonly bool sNoUser32 = Type.GetType("Mono.Runtime") != null;

		public static IntPtr SetWindowLong(IntPtr hWnd, int index, IntPtr newLong)
		{
			return sNoUser32 ? IntPtr.Zero : NativeSetWindowLong(hWnd, index, newLong);
		}

		public static bool SetWindowPos(uint hWnd, int hWndInsertAfter, int x, int y, int cx, int cy, uint flags)
		{
			return !sNoUser32 && NativeSetWindowPos(new IntPtr(hWnd), new IntPtr(hWndInsertAfter), x, y, cx, cy, flags);
		}

		public static long SetActiveWindow(long hWnd)
		{
			return sNoUser32 ? 0 : NativeSetActiveWindow(new IntPtr(hWnd)).ToInt64();
		}

		public static long SetFocus(long hWnd)
		{
			return sNoUser32 ? 0 : NativeSetFocus(new IntPtr(hWnd)).ToInt64();
		}

		[DllImport("user32.dll", EntryPoint = "SetWindowLong")]
		private static extern IntPtr NativeSetWindowLong(IntPtr hWnd, int index, IntPtr newLong);

		[DllImport("user32.dll", EntryPoint = "SetWindowPos")]
		private static extern bool NativeSetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, uint flags);

		[DllImport("user32.dll", EntryPoint = "SetActiveWindow")]
		private static extern IntPtr NativeSetActiveWindow(IntPtr hWnd);

		[DllImport("user32.dll", EntryPoint = "SetFocus")]
		private static extern IntPtr NativeSetFocus(IntPtr hWnd);
	}
}
