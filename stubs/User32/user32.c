/* Stand-in for the User32 functions that CLS_SATWSProcess.CreateTagForm calls, on the X server of
   DISPLAY (libX11 loaded at run time): FindWindow finds a window by its title, SetForegroundWindow
   raises it, ShowWindow maps it. Mono loads it as libUser32.so / libuser32.so beside the
   program. Build: gcc -shared -fPIC -o libUser32.so user32.c -ldl */
#include <dlfcn.h>
#include <string.h>

typedef unsigned long Window;
static void *x11, *display;
static void *(*pXOpenDisplay)(const char *);
static Window (*pXDefaultRootWindow)(void *);
static int (*pXQueryTree)(void *, Window, Window *, Window *, Window **, unsigned int *);
static int (*pXFetchName)(void *, Window, char **);
static int (*pXFree)(void *);
static int (*pXRaiseWindow)(void *, Window);
static int (*pXMapWindow)(void *, Window);
static int (*pXFlush)(void *);

static int Open(void)
{
  if (display) return 1;
  if (!(x11 = dlopen("libX11.so.6", RTLD_NOW))) return 0;
  pXOpenDisplay = dlsym(x11, "XOpenDisplay"); pXDefaultRootWindow = dlsym(x11, "XDefaultRootWindow");
  pXQueryTree = dlsym(x11, "XQueryTree"); pXFetchName = dlsym(x11, "XFetchName"); pXFree = dlsym(x11, "XFree");
  pXRaiseWindow = dlsym(x11, "XRaiseWindow"); pXMapWindow = dlsym(x11, "XMapWindow");
  pXFlush = dlsym(x11, "XFlush");
  return (display = pXOpenDisplay(NULL)) != NULL;
}

static Window Find(Window parent, const char *title)
{
  Window root, up, *children, found = 0;
  unsigned int count, i;
  char *name = NULL;
  if (pXFetchName(display, parent, &name) && name)
  {
    if (strcmp(name, title) == 0) found = parent;
    pXFree(name);
  }
  if (found || !pXQueryTree(display, parent, &root, &up, &children, &count)) return found;
  for (i = 0; i < count && !found; i++) found = Find(children[i], title);
  if (children) pXFree(children);
  return found;
}

int FindWindow(const char *className, const char *windowName)
{
  return windowName && Open() ? (int)Find(pXDefaultRootWindow(display), windowName) : 0;
}

void *SetForegroundWindow(int hWnd)
{
  if (!Open()) return 0;
  pXRaiseWindow(display, (Window)hWnd);
  pXFlush(display);
  return (void *)1;
}

int ShowWindow(void *hWnd, int nCmdShow)
{
  if (!Open()) return 0;
  pXMapWindow(display, (Window)hWnd);
  pXFlush(display);
  return 1;
}
