/* Stand-in for the user32.dll window calls of the instruments (SetWindowLong, SetWindowPos, SetActiveWindow,
 * SetFocus), built as libuser32.so for Mono: the X11 windows of Mono have no Win32 owner, z-order or
 * activation to change, so the calls change nothing. */
#include <stdint.h>

intptr_t SetWindowLong(intptr_t window, int index, intptr_t value) { return 0; }

int SetWindowPos(uint32_t window, int insertAfter, int x, int y, int cx, int cy, uint32_t flags) { return 1; }

int64_t SetActiveWindow(int64_t window) { return 0; }

int64_t SetFocus(int64_t window) { return 0; }
