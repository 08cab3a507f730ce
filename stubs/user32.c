/*
 * Stand-in for the two functions of user32.dll that setFormPosition calls, for builds off Windows,
 * where there is no user32.dll: a small library over Xlib, mapped in place of user32.dll by
 * IXVOFEN.dll.config. A window handle is the X window id of a top-level window.
 */
#include <string.h>
#include <X11/Xlib.h>
#include <X11/Xutil.h>

#define SWP_NOSIZE 0x0001
#define SWP_NOMOVE 0x0002
#define HWND_TOPMOST ((void *)-1)

static Display *display(void)
{
	static Display *dpy = NULL;
	if (dpy == NULL)
		dpy = XOpenDisplay(NULL);
	return dpy;
}

/* Either argument may be null to match any class or any title. */
static int matches(Display *dpy, Window w, const char *cls, const char *title)
{
	int ok = 1;
	if (title != NULL) {
		char *name = NULL;
		ok = XFetchName(dpy, w, &name) && name != NULL && strcmp(name, title) == 0;
		if (name != NULL)
			XFree(name);
	}
	if (ok && cls != NULL) {
		XClassHint hint = { NULL, NULL };
		ok = XGetClassHint(dpy, w, &hint) && hint.res_class != NULL && strcmp(hint.res_class, cls) == 0;
		if (hint.res_name != NULL)
			XFree(hint.res_name);
		if (hint.res_class != NULL)
			XFree(hint.res_class);
	}
	return ok;
}

void *FindWindow(const char *cls, const char *title)
{
	Display *dpy = display();
	Window root, parent, *children = NULL, found = 0;
	unsigned int n, i;
	if (dpy == NULL || !XQueryTree(dpy, DefaultRootWindow(dpy), &root, &parent, &children, &n))
		return NULL;
	/* The stacking order runs bottom to top: the topmost match wins, as on Windows. */
	for (i = n; i > 0 && found == 0; i--)
		if (matches(dpy, children[i - 1], cls, title))
			found = children[i - 1];
	if (children != NULL)
		XFree(children);
	return (void *)found;
}

int SetWindowPos(void *hWnd, void *hWndInsertAfter, int x, int y, int cx, int cy, int uFlags)
{
	Display *dpy = display();
	Window w = (Window)hWnd;
	if (dpy == NULL || w == 0)
		return 0;
	if (!(uFlags & SWP_NOMOVE))
		XMoveWindow(dpy, w, x, y);
	if (!(uFlags & SWP_NOSIZE))
		XResizeWindow(dpy, w, (unsigned int)cx, (unsigned int)cy);
	if (hWndInsertAfter == HWND_TOPMOST)
		XRaiseWindow(dpy, w);
	XSync(dpy, False);
	return 1;
}
