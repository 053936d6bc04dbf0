/* A stand-in for the Windows shell library shell32.dll, written from the project's callers
   (ApplicationSettings and WorkspaceBinFile in part 024, IconReader in part 038). Mono loads it as libshell32.so.
   SHGetFolderPath answers the one folder they ask for, the public documents
   (CSIDL_COMMON_DOCUMENTS), with $HOME/Documents; any other folder fails with E_FAIL. */
#include <stdio.h>
#include <stdlib.h>

#define CSIDL_COMMON_DOCUMENTS 46
#define MAX_PATH 260
#define E_FAIL ((int)0x80004005)

int SHGetFolderPath(void *hwndOwner, int nFolder, void *hToken, unsigned int dwFlags, char *pszPath)
{
    const char *home = getenv("HOME");
    if (nFolder != CSIDL_COMMON_DOCUMENTS || home == NULL)
    {
        pszPath[0] = 0;
        return E_FAIL;
    }
    snprintf(pszPath, MAX_PATH, "%s/Documents", home);
    return 0;
}

/* SHGetFileInfo (part 038, the file dialogs' IconReader): the small icon of a file or folder, made
   with Mono's GDI+ (libgdiplus), where an icon handle is a GDI+ bitmap: a white page for a file and
   a yellow folder for a folder (FILE_ATTRIBUTE_DIRECTORY). Other requests fill in nothing. */
#include <dlfcn.h>
#include <string.h>

#define SHGFI_ICON 0x100
#define FILE_ATTRIBUTE_DIRECTORY 0x10
#define PIXEL_FORMAT_32BPP_ARGB 0x26200A

typedef struct
{
    void *hIcon;
    int iIcon;
    unsigned int dwAttributes;
    char szDisplayName[260];
    char szTypeName[80];
} SHFILEINFO;

static void *gdiplus(const char *name)
{
    static void *lib;
    if (lib == NULL)
        lib = dlopen("libgdiplus.so.0", RTLD_LAZY);
    if (lib == NULL)
        lib = dlopen("libgdiplus.so", RTLD_LAZY);
    return lib != NULL ? dlsym(lib, name) : NULL;
}

static void *make_icon(int folder)
{
    static unsigned int pixels[16 * 16];
    int (*create)(int, int, int, int, void *, void **) = gdiplus("GdipCreateBitmapFromScan0");
    int (*to_icon)(void *, void **) = gdiplus("GdipCreateHICONFromBitmap");
    int (*dispose)(void *) = gdiplus("GdipDisposeImage");
    int (*startup)(unsigned long *, const void *, void *) = gdiplus("GdiplusStartup");
    struct { unsigned int version; void *callback; int noThread, noCodecs; } input = { 1, NULL, 0, 0 };
    unsigned long token;
    void *bitmap = NULL, *icon = NULL;
    for (int y = 0; y < 16; y++)
        for (int x = 0; x < 16; x++)
        {
            int inside = folder ? (y >= 3 && y <= 13 && x >= 1 && x <= 14 && !(y == 3 && x > 6))
                                : (x >= 3 && x <= 12 && y >= 1 && y <= 14);
            int edge = inside && (x == 1 || x == 14 || x == 3 || x == 12 || y == 1 || y == 3 || y == 13 || y == 14);
            pixels[y * 16 + x] = !inside ? 0 : edge ? 0xFF606060u : folder ? 0xFFF0C850u : 0xFFFFFFFFu;
        }
    /* GDI+ may not be started yet in this process; starting it again does no harm. */
    if (startup != NULL)
        startup(&token, &input, NULL);
    if (create == NULL || to_icon == NULL || create(16, 16, 16 * 4, PIXEL_FORMAT_32BPP_ARGB, pixels, &bitmap) != 0)
        return NULL;
    to_icon(bitmap, &icon);
    if (dispose != NULL)
        dispose(bitmap);
    return icon;
}

void *SHGetFileInfo(const char *pszPath, unsigned int dwFileAttributes, SHFILEINFO *psfi, unsigned int cbFileInfo, unsigned int uFlags)
{
    if (psfi == NULL)
        return NULL;
    memset(psfi, 0, sizeof(SHFILEINFO) < cbFileInfo ? sizeof(SHFILEINFO) : cbFileInfo);
    if (uFlags & SHGFI_ICON)
        psfi->hIcon = make_icon((dwFileAttributes & FILE_ATTRIBUTE_DIRECTORY) != 0);
    return (void *)1;
}
