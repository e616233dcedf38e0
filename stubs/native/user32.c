/*
 * Stand-in for user32.dll's mouse_event, which this machine lacks: DocumentForm.DoMouseClick
 * calls it through DllImport, and Mono loads this file as libuser32.so from the program's folder.
 * A left press and release are sent at the pointer's position on the X display through XTest,
 * as Windows does without the MOVE flag; other flags are not used by the program. As on Windows,
 * the click reaches the program after the menu item that sent it has closed its menu: the X
 * server holds it back a moment while the program goes on.
 */
#include <X11/Xlib.h>
#include <X11/extensions/XTest.h>

#define MOUSEEVENTF_LEFTDOWN 0x02
#define MOUSEEVENTF_LEFTUP 0x04
#define DELIVERY_DELAY_MS 200

static Display *display;

void mouse_event(int flags, int dx, int dy, int buttons, int extra)
{
    if (display == NULL)
        display = XOpenDisplay(NULL);
    if (display == NULL)
        return;
    if (flags & MOUSEEVENTF_LEFTDOWN)
        XTestFakeButtonEvent(display, 1, True, DELIVERY_DELAY_MS);
    if (flags & MOUSEEVENTF_LEFTUP)
        XTestFakeButtonEvent(display, 1, False, 0);
    XFlush(display);
}
