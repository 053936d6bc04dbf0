/* A stand-in for the Windows shell library shell32.dll, written from the project's callers
   (ApplicationSettings and WorkspaceBinFile in part 024). Mono loads it as libshell32.so.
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
