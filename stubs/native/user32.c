/*
 * Stand-in for user32.dll's mouse_event, which this machine lacks: DocumentForm.DoMouseClick
 * calls it through DllImport, and Mono loads this file as libuser32.so from the program's folder.
 * A left press and release are sent at the pointer's position on the X display through XTest,
 * as Windows does without the MOVE flag; other flags are not used by the program.
 */
#include <X11/Xlib.h>
#include <X11/extensions/XTest.h>

#define MOUSEEVENTF_LEFTDOWN 0x02
#define MOUSEEVENTF_LEFTUP 0x04

void mouse_event(int flags, int dx, int dy, int buttons, int extra)
{
    Display *display = XOpenDisplay(NULL);
    if (display == NULL)
        return;
    if (flags & MOUSEEVENTF_LEFTDOWN)
        XTestFakeButtonEvent(display, 1, True, CurrentTime);
    if (flags & MOUSEEVENTF_LEFTUP)
        XTestFakeButtonEvent(display, 1, False, CurrentTime);
    XFlush(display);
    XCloseDisplay(display);
}
