/*
 * user32.c - libuser32.so, a stand-in for the Windows user32 calls the program makes
 * (Braletra.Core.Win32APIWrapper.Win32APICalls), for Mono's X11 WinForms driver.
 * Mono resolves DllImport("user32") to libuser32.so when this folder is on LD_LIBRARY_PATH.
 *
 * PostMessage: Mono's X11 driver carries posted window messages as X ClientMessage events of
 *   type "_SWF_PostMessageAtom" with data.l[0..3] = hwnd, msg, wParam, lParam and hands them
 *   to the application's message filters and the window. This sends such an event to the
 *   X window hwnd (a WinForms handle is an X window id there), from any thread.
 * GetDCEx: a Windows DC is, for Mono's System.Drawing on X11, the GpGraphics* that libgdiplus
 *   makes for an X drawable (Graphics.FromHdc clones it). This returns that handle for the
 *   window hwnd, or for the window around it (its X parent, which holds the border) when
 *   DCX_WINDOW is asked for. It is made on the X connection Mono's System.Drawing paints with
 *   (System.Drawing.GDIPlus.Display, read through Mono's embedding API), so that drawing on it
 *   comes after the control's own painting; without Mono it uses a connection of its own.
 *   The handle of the previous call is released at the next call (callers use it only to
 *   create a Graphics).
 * ReleaseDC: releases the handle GetDCEx returned.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <pthread.h>
#include <stddef.h>
#include <stdint.h>
#include <string.h>
#include <X11/Xlib.h>

#define DCX_WINDOW 0x1

/* libgdiplus (the library Mono's System.Drawing uses) */
extern int GdipCreateFromXDrawable_linux(Drawable d, Display *dpy, void **graphics);
extern int GdipDeleteGraphics(void *graphics);

static pthread_mutex_t _postLock = PTHREAD_MUTEX_INITIALIZER;
static Display *_postDisplay;
static Atom _postAtom;

static pthread_mutex_t _dcLock = PTHREAD_MUTEX_INITIALIZER;
static Display *_dcDisplay;
static void *_lastGraphics;

/* The X connection of Mono's System.Drawing (static field GDIPlus.Display), NULL without Mono. */
static Display *MonoDrawingDisplay(void)
{
    void *(*image_loaded)(const char *) = dlsym(RTLD_DEFAULT, "mono_image_loaded");
    void *(*class_from_name)(void *, const char *, const char *) = dlsym(RTLD_DEFAULT, "mono_class_from_name");
    void *(*get_field)(void *, const char *) = dlsym(RTLD_DEFAULT, "mono_class_get_field_from_name");
    void *(*domain_get)(void) = dlsym(RTLD_DEFAULT, "mono_domain_get");
    void *(*class_vtable)(void *, void *) = dlsym(RTLD_DEFAULT, "mono_class_vtable");
    void (*static_get_value)(void *, void *, void *) = dlsym(RTLD_DEFAULT, "mono_field_static_get_value");
    void *image, *klass, *field, *vtable;
    Display *display = NULL;

    if (image_loaded == NULL || class_from_name == NULL || get_field == NULL || domain_get == NULL
        || class_vtable == NULL || static_get_value == NULL)
    {
        return NULL;
    }

    image = image_loaded("System.Drawing");
    klass = image != NULL ? class_from_name(image, "System.Drawing", "GDIPlus") : NULL;
    field = klass != NULL ? get_field(klass, "Display") : NULL;
    vtable = field != NULL ? class_vtable(domain_get(), klass) : NULL;
    if (vtable != NULL)
    {
        static_get_value(vtable, field, &display);
    }

    return display;
}

int PostMessage(intptr_t hWnd, unsigned int msg, int wParam, int lParam)
{
    XEvent ev;
    Status sent = 0;

    pthread_mutex_lock(&_postLock);
    if (_postDisplay == NULL)
    {
        _postDisplay = XOpenDisplay(NULL);
        if (_postDisplay != NULL)
        {
            _postAtom = XInternAtom(_postDisplay, "_SWF_PostMessageAtom", False);
        }
    }

    if (_postDisplay != NULL && hWnd != 0)
    {
        memset(&ev, 0, sizeof(ev));
        ev.xclient.type = ClientMessage;
        ev.xclient.display = _postDisplay;
        ev.xclient.window = (Window)hWnd;
        ev.xclient.message_type = _postAtom;
        ev.xclient.format = 32;
        ev.xclient.data.l[0] = (long)hWnd;
        ev.xclient.data.l[1] = (long)msg;
        ev.xclient.data.l[2] = (long)wParam;
        ev.xclient.data.l[3] = (long)lParam;
        sent = XSendEvent(_postDisplay, (Window)hWnd, False, NoEventMask, &ev);
        XSync(_postDisplay, False);
    }
    pthread_mutex_unlock(&_postLock);

    return sent != 0;
}

void *GetDCEx(intptr_t hWnd, void *hrgnClip, unsigned int flags)
{
    Window window = (Window)hWnd;
    Window root, parent, *children = NULL;
    unsigned int count = 0;
    void *graphics = NULL;

    (void)hrgnClip;

    pthread_mutex_lock(&_dcLock);
    if (_dcDisplay == NULL)
    {
        _dcDisplay = MonoDrawingDisplay();
        if (_dcDisplay == NULL)
        {
            _dcDisplay = XOpenDisplay(NULL);
            if (_dcDisplay != NULL)
            {
                XSynchronize(_dcDisplay, True);
            }
        }
    }

    if (_lastGraphics != NULL)
    {
        GdipDeleteGraphics(_lastGraphics);
        _lastGraphics = NULL;
    }

    if (_dcDisplay != NULL && hWnd != 0)
    {
        if ((flags & DCX_WINDOW) && XQueryTree(_dcDisplay, window, &root, &parent, &children, &count))
        {
            if (children != NULL)
            {
                XFree(children);
            }
            if (parent != root)
            {
                window = parent;
            }
        }

        if (GdipCreateFromXDrawable_linux(window, _dcDisplay, &graphics) != 0)
        {
            graphics = NULL;
        }
        _lastGraphics = graphics;
    }
    pthread_mutex_unlock(&_dcLock);

    return graphics;
}

int ReleaseDC(intptr_t hWnd, void *hDC)
{
    int released = 0;

    (void)hWnd;

    pthread_mutex_lock(&_dcLock);
    if (hDC != NULL && hDC == _lastGraphics)
    {
        GdipDeleteGraphics(_lastGraphics);
        _lastGraphics = NULL;
        released = 1;
    }
    pthread_mutex_unlock(&_dcLock);

    return released;
}
