/* Stand-in for the user32.dll window calls of the instruments (SetWindowLong, SetWindowPos), built as
 * libuser32.so for Mono: the X11 windows of Mono have no Win32 owner or z-order to change, so the calls
 * change nothing and report success. */
#include <stdint.h>

intptr_t SetWindowLong(intptr_t window, int index, intptr_t value) { return 0; }

int SetWindowPos(uint32_t window, int insertAfter, int x, int y, int cx, int cy, uint32_t flags) { return 1; }
