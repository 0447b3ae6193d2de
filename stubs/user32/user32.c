/* Stand-in for the Windows user32 window functions the instruments' Win32 helpers call
 * (SetWindowLong, SetWindowPos). Under Mono on X11 a window of another process cannot be made the
 * owner of an instrument's window, so the calls change nothing and answer as Windows does:
 * SetWindowLong returns the previous value (0), SetWindowPos returns success (1). */
#include <stdint.h>

intptr_t SetWindowLong(intptr_t hWnd, int nIndex, intptr_t dwNewLong) { return 0; }
int SetWindowPos(uint32_t hWnd, int hWndInsertAfter, int x, int y, int cx, int cy, uint32_t uFlags) { return 1; }
