/*
 * Stand-in for the three User32.dll calls of Program.cs (FindWindow, SetForegroundWindow,
 * ShowWindow) on X11, so that a second start finds the running copy and brings it forward.
 * A window is found by its _NET_WM_NAME (UTF-8; Mono sets it to the form's Text) among the
 * top-level windows, or the children of a window manager's frames. Built by ExpertStarter.csproj
 * into libUser32.so; ExpertStarter.exe.config maps "User32.dll" to it.
 */
#include <stdint.h>
#include <string.h>
#include <X11/Xlib.h>
#include <X11/Xatom.h>

static Display *display;

static int ignore_errors(Display *d, XErrorEvent *e)
{
    (void)d;
    (void)e;
    return 0;
}

static Display *open_display(void)
{
    if (display == NULL) {
        display = XOpenDisplay(NULL);
        if (display != NULL) XSetErrorHandler(ignore_errors);
    }
    return display;
}

static int has_name(Window w, const char *name)
{
    Atom type;
    int format;
    unsigned long count, after;
    unsigned char *value = NULL;
    int found = 0;

    if (XGetWindowProperty(display, w, XInternAtom(display, "_NET_WM_NAME", False), 0, 1024, False,
                           XInternAtom(display, "UTF8_STRING", False), &type, &format, &count, &after, &value) == Success
        && value != NULL) {
        found = format == 8 && count == strlen(name) && memcmp(value, name, count) == 0;
    }
    if (value != NULL) XFree(value);
    return found;
}

/* Depth 2 covers a window manager's frame around the client window. */
static Window find(Window parent, const char *name, int depth)
{
    Window root, up, *children = NULL, result = 0;
    unsigned int count, i;

    if (!XQueryTree(display, parent, &root, &up, &children, &count)) return 0;
    for (i = 0; i < count && result == 0; i++) {
        if (has_name(children[i], name)) result = children[i];
        else if (depth > 1) result = find(children[i], name, depth - 1);
    }
    if (children != NULL) XFree(children);
    return result;
}

int FindWindow(const char *class_name, const char *window_name)
{
    (void)class_name;
    if (window_name == NULL || open_display() == NULL) return 0;
    return (int)find(DefaultRootWindow(display), window_name, 2);
}

intptr_t SetForegroundWindow(int hwnd)
{
    XEvent event;

    if (open_display() == NULL) return 0;
    memset(&event, 0, sizeof(event));
    event.xclient.type = ClientMessage;
    event.xclient.window = (Window)hwnd;
    event.xclient.message_type = XInternAtom(display, "_NET_ACTIVE_WINDOW", False);
    event.xclient.format = 32;
    event.xclient.data.l[0] = 1;
    XSendEvent(display, DefaultRootWindow(display), False, SubstructureRedirectMask | SubstructureNotifyMask, &event);
    XRaiseWindow(display, (Window)hwnd);
    XSetInputFocus(display, (Window)hwnd, RevertToParent, CurrentTime);
    XSync(display, False);
    return 1;
}

/* 0 is SW_HIDE; every other command shows the window (9, SW_RESTORE, maps it back). */
intptr_t ShowWindow(int hwnd, int cmd_show)
{
    if (open_display() == NULL) return 0;
    if (cmd_show == 0) XUnmapWindow(display, (Window)hwnd);
    else XMapRaised(display, (Window)hwnd);
    XSync(display, False);
    return 1;
}
