/* A stand-in for the device calls of the Windows kernel library Kernel32.dll, written from the project's
   caller (DriveInfoHelper in part 038, which asks a CD/DVD drive for its media type). Mono loads it as
   libKernel32.so. There are no Windows devices here: CreateFile gives INVALID_HANDLE_VALUE with
   ERROR_FILE_NOT_FOUND, and DeviceIoControl fails. */
#include <errno.h>
#include <stddef.h>

#define INVALID_HANDLE_VALUE ((void *)-1)

void *CreateFile(const char *fileName, unsigned int access, unsigned int share, void *security, unsigned int creation, int flags, void *templateFile)
{
    errno = 2;
    return INVALID_HANDLE_VALUE;
}

int DeviceIoControl(void *device, unsigned int ioControlCode, void *inBuffer, unsigned int inSize, void *outBuffer, unsigned int outSize, unsigned int *bytesReturned, void *overlapped)
{
    if (bytesReturned != NULL)
        *bytesReturned = 0;
    return 0;
}
