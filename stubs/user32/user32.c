/* A stand-in for the Windows user interface library user32.dll, written from the project's callers
   (IconReader and CustomCursors in part 038). Mono loads it as libuser32.so ("user32.dll") or
   libUser32.so ("User32.dll"). An icon handle is a GDI+ bitmap of Mono's libgdiplus (see the shell32
   stand-in), so DestroyIcon disposes it. Cursors are not loaded from files: LoadImage and
   LoadCursorFromFile give no handle. */
#include <dlfcn.h>
#include <stddef.h>

int DestroyIcon(void *hIcon)
{
    static int (*dispose)(void *);
    if (dispose == NULL)
    {
        void *lib = dlopen("libgdiplus.so.0", RTLD_LAZY);
        if (lib == NULL)
            lib = dlopen("libgdiplus.so", RTLD_LAZY);
        if (lib != NULL)
            dispose = (int (*)(void *))dlsym(lib, "GdipDisposeImage");
    }
    if (hIcon == NULL || dispose == NULL)
        return 0;
    return dispose(hIcon) == 0;
}

void *LoadImage(void *hinst, const char *lpszName, unsigned int uType, int cxDesired, int cyDesired, unsigned int fuLoad)
{
    return NULL;
}

void *LoadCursorFromFile(const char *lpFileName)
{
    return NULL;
}
