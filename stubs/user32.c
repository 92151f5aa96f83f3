/* Stand-in for Windows' user32 on an X server (Xvfb here), so that src/WindowHider runs under Mono.
 * It holds only the eleven functions that WindowHider imports, with the signatures its DllImports
 * declare: BOOL is int and a window handle is an X window id. The build turns it into
 * libuser32.so, the name Mono looks up for "user32.dll", where the OS is not Windows. */
#include <X11/Xatom.h>
#include <X11/Xlib.h>
#include <X11/Xutil.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <unistd.h>

typedef int (*EnumWindowsProc)(int hWnd, int lParam);

static Display *display;

/* A window may be gone by the time it is asked about: its errors are ignored, not fatal. */
static int IgnoreError(Display *d, XErrorEvent *e)
{
  return 0;
}

static Display *OpenDisplay(void)
{
  if (display == NULL)
  {
    XSetErrorHandler(IgnoreError);
    display = XOpenDisplay(NULL);
  }
  return display;
}

static int GetAttributes(Window w, XWindowAttributes *attributes)
{
  return OpenDisplay() != NULL && w != None && XGetWindowAttributes(display, w, attributes);
}

/* The first 32-bit value of a property of the given type, or 0 when the window has none. */
static long GetCardinal(Window w, const char *property, Atom type)
{
  Atom actualType;
  int format;
  unsigned long count, after;
  unsigned char *data = NULL;
  long value = 0;
  if (OpenDisplay() != NULL && XGetWindowProperty(display, w, XInternAtom(display, property, False), 0, 1, False, type,
                                                  &actualType, &format, &count, &after, &data) == Success)
  {
    if (data != NULL && count > 0 && format == 32)
      value = (long)((unsigned long *)data)[0];
    if (data != NULL)
      XFree(data);
  }
  return value;
}

int EnumWindows(EnumWindowsProc ewp, int lParam)
{
  Window root, parent, *children = NULL;
  unsigned int count = 0;
  if (OpenDisplay() == NULL || !XQueryTree(display, DefaultRootWindow(display), &root, &parent, &children, &count))
    return 0;
  /* XQueryTree lists bottom to top; Windows enumerates from the top of the Z order. */
  while (count > 0 && ewp((int)children[count - 1], lParam))
    count--;
  if (children != NULL)
    XFree(children);
  return 1;
}

int IsWindowVisible(int hWnd)
{
  XWindowAttributes attributes;
  return GetAttributes((Window)hWnd, &attributes) && attributes.map_state == IsViewable;
}

int GetWindowText(int hWnd, char *text, int count)
{
  XTextProperty name;
  char **list = NULL;
  int items = 0, length = 0;
  if (count <= 0)
    return 0;
  text[0] = '\0';
  if (OpenDisplay() == NULL || !XGetWMName(display, (Window)hWnd, &name))
    return 0;
  if (Xutf8TextPropertyToTextList(display, &name, &list, &items) >= Success && items > 0)
  {
    strncpy(text, list[0], count - 1);
    text[count - 1] = '\0';
    length = (int)strlen(text);
  }
  if (list != NULL)
    XFreeStringList(list);
  XFree(name.value);
  return length;
}

int GetWindowModuleFileName(int hWnd, char *text, int count)
{
  char path[64];
  long pid = GetCardinal((Window)hWnd, "_NET_WM_PID", XA_CARDINAL);
  ssize_t length = -1;
  if (count <= 0)
    return 0;
  if (pid > 0)
  {
    snprintf(path, sizeof(path), "/proc/%ld/exe", pid);
    length = readlink(path, text, count - 1);
  }
  if (length < 0)
    length = 0;
  text[length] = '\0';
  return (int)length;
}

/* 0 hides; 1 (normal) and 9 (restore) show; 3 shows sized to the whole screen. */
int ShowWindowAsync(intptr_t hWnd, int cmdShow)
{
  XWindowAttributes attributes;
  if (!GetAttributes((Window)hWnd, &attributes))
    return 0;
  switch (cmdShow)
  {
    case 0:
      XUnmapWindow(display, (Window)hWnd);
      break;
    case 1:
    case 9:
      XMapWindow(display, (Window)hWnd);
      break;
    case 3:
      XMapWindow(display, (Window)hWnd);
      XMoveResizeWindow(display, (Window)hWnd, 0, 0, WidthOfScreen(attributes.screen), HeightOfScreen(attributes.screen));
      break;
    default:
      return 0;
  }
  XSync(display, False);
  return 1;
}

int IsZoomed(intptr_t hWnd)
{
  XWindowAttributes attributes;
  return GetAttributes((Window)hWnd, &attributes) && attributes.x <= 0 && attributes.y <= 0 &&
         attributes.x + attributes.width >= WidthOfScreen(attributes.screen) &&
         attributes.y + attributes.height >= HeightOfScreen(attributes.screen);
}

int IsIconic(intptr_t hWnd)
{
  return OpenDisplay() != NULL && GetCardinal((Window)hWnd, "WM_STATE", XInternAtom(display, "WM_STATE", False)) == IconicState;
}

/* The top-level window (a child of the root) that holds the input focus. */
intptr_t GetForegroundWindow(void)
{
  Window focus, root, parent, *children;
  unsigned int count;
  int revert;
  if (OpenDisplay() == NULL)
    return 0;
  XGetInputFocus(display, &focus, &revert);
  if (focus == None || focus == PointerRoot)
    return 0;
  while (XQueryTree(display, focus, &root, &parent, &children, &count))
  {
    if (children != NULL)
      XFree(children);
    if (parent == root || parent == None)
      return (intptr_t)focus;
    focus = parent;
  }
  return 0;
}

int SetForegroundWindow(intptr_t hWnd)
{
  if (!IsWindowVisible((int)hWnd))
    return 0;
  XRaiseWindow(display, (Window)hWnd);
  XSetInputFocus(display, (Window)hWnd, RevertToParent, CurrentTime);
  XSync(display, False);
  return 1;
}

/* The window's process id (_NET_WM_PID), 0 when unknown: X has no thread of a window. */
intptr_t GetWindowThreadProcessId(intptr_t hWnd, void *lpdwProcessId)
{
  return (intptr_t)GetCardinal((Window)hWnd, "_NET_WM_PID", XA_CARDINAL);
}

/* X has no input queue a thread, so there is nothing to attach. */
intptr_t AttachThreadInput(intptr_t idAttach, intptr_t idAttachTo, int fAttach)
{
  return 1;
}
