/* A stand-in for the Windows network library mpr.dll, written from the project's callers
   (NetDrive in part 022, the file dialogs in part 038). Mono loads it as libmpr.so. There is
   no Windows network here, so mapping a drive fails with ERROR_NO_NETWORK and nothing is ever
   connected. */
#define ERROR_NO_NETWORK 1222
#define ERROR_NOT_CONNECTED 2250

int WNetAddConnection2(void *lpNetResource, const char *lpPassword, const char *lpUserName, int dwFlags)
{
    return ERROR_NO_NETWORK;
}

int WNetCancelConnection2(const char *lpName, int dwFlags, int fForce)
{
    return ERROR_NOT_CONNECTED;
}

/* WNetGetConnection (part 038, the drive names of the file dialogs): no drive is mapped. */
int WNetGetConnection(const char *lpLocalName, char *lpRemoteName, int *lpnLength)
{
    return ERROR_NOT_CONNECTED;
}
