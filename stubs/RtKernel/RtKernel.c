/* A stand-in for the device kernel RtKernel.dll, written from the project's DllImport declarations
   (MalNode, Channel, StorageGroup, MalServiceXcpOnEthernet in part 004; AcquisitionWorkspace and
   Scope in part 017). Mono loads it as libRtKernel.so. It is a kernel with no device connected:
   the driver starts, detection finds nothing, every call on the configuration succeeds (0) once
   the configuration file it is given can be read, no callback is ever raised and no measured data
   is produced. A remote kernel is never reachable,
   so the remote clients fail (E_FAIL) and the callers start the local one.
   Strings: CharSet.Unicode strings are UTF-16 (char16_t); a StringBuilder marshalled as LPTStr is
   UTF-8 on Mono (char). */
#include <stdint.h>
#include <stdio.h>
#include <uchar.h>
#include "../Utf16.h"

#define EC_OK 0u
#define E_FAIL 0x80004005u

typedef void (*HardwareChangeCallback)(uint32_t mode, uint32_t id, const char16_t *description);
typedef void (*MessageCallback)(int64_t fileTime, uint16_t type, const char16_t *message, const char16_t *source);
typedef void (*LimitCallback)(int32_t limitId, int64_t fileTime, double actualValue, double comparisonValue, int32_t direction);
typedef void (*HardwareStatusCallback)(int32_t id, uint16_t type, const char16_t *message, const char16_t *source);
typedef void (*OutputDataCallback)(int64_t fileTime, uint16_t type, const char16_t *message, uint32_t objectId);

/* Handles given out for scopes and channel outputs. */
static int32_t lastHandle = 0;

/* No error or operation text: the caller's buffer gets an empty string. */
static uint32_t NoText(char *text, uint16_t maxLength)
{
    if (text != 0 && maxLength > 0)
        text[0] = 0;
    return EC_OK;
}

/* Part 017: kernel start and end. */
uint32_t RtInitCallbacks(HardwareChangeCallback hardwareChange, MessageCallback message, LimitCallback limit,
    HardwareStatusCallback hardwareStatus, OutputDataCallback outputData)
{
    return EC_OK;
}

uint32_t RtInitDriver(const char16_t *xmlSettingsFile, uint32_t initFlags, char *errorMessage, uint16_t maxErrorMessageLength)
{
    return NoText(errorMessage, maxErrorMessageLength);
}

uint32_t RtInitRemoteClient(const char16_t *xmlSettingsFile, uint32_t debugMode, char *errorMessage, uint16_t maxErrorMessageLength)
{
    NoText(errorMessage, maxErrorMessageLength);
    return E_FAIL;
}

uint32_t RtInitRemoteClientTCP(const char16_t *xmlSettingsFile, uint32_t ipAddress, uint16_t portCmd, uint16_t portEvent,
    uint16_t portOnline, uint32_t debugMode, char *errorMessage, uint16_t maxErrorMessageLength)
{
    NoText(errorMessage, maxErrorMessageLength);
    return E_FAIL;
}

uint32_t RtExitDriver(char *errorMessage, uint16_t maxErrorMessageLength)
{
    return NoText(errorMessage, maxErrorMessageLength);
}

/* Part 017: hardware operations read the configuration file they are given; with no hardware
   there is nothing more to do, and detection finds none. A file that can't be read is the
   kernel's error, told in errorMessage. */
static uint32_t ReadConfiguration(const char16_t *fileName, char *errorMessage, uint16_t maxErrorMessageLength)
{
    char path[4096];
    seg(fileName, -1, path, sizeof path);

    FILE *file = fopen(path, "rb");
    if (file == 0)
    {
        if (errorMessage != 0 && maxErrorMessageLength > 0)
            snprintf(errorMessage, maxErrorMessageLength, "The configuration file %s can't be read.", path);
        return E_FAIL;
    }
    fclose(file);
    return NoText(errorMessage, maxErrorMessageLength);
}

uint32_t RtDetectHardware(const char16_t *fileName, char *errorMessage, uint16_t maxErrorMessageLength)
{
    return ReadConfiguration(fileName, errorMessage, maxErrorMessageLength);
}

uint32_t RtUpdateConfiguration(uint32_t reason, const char16_t *fileName, char *errorMessage, uint16_t maxErrorMessageLength)
{
    return ReadConfiguration(fileName, errorMessage, maxErrorMessageLength);
}

uint32_t RtInitHardware(const char16_t *fileName, char *errorMessage, uint16_t maxErrorMessageLength)
{
    return ReadConfiguration(fileName, errorMessage, maxErrorMessageLength);
}

uint32_t RtResetHardware(const char16_t *fileName, char *errorMessage, uint16_t maxErrorMessageLength)
{
    return ReadConfiguration(fileName, errorMessage, maxErrorMessageLength);
}

uint32_t RtSyncHardware(const char16_t *fileName, char *errorMessage, uint16_t maxErrorMessageLength)
{
    return ReadConfiguration(fileName, errorMessage, maxErrorMessageLength);
}

uint32_t RtExitConfiguration(char *errorMessage, uint16_t maxErrorMessageLength)
{
    return NoText(errorMessage, maxErrorMessageLength);
}

uint32_t RtSetHardwareMode(uint16_t mode, char *errorMessage, uint16_t maxErrorMessageLength)
{
    return NoText(errorMessage, maxErrorMessageLength);
}

uint32_t RtSetAcquisitionMode(uint16_t mode, char *errorMessage, uint16_t maxErrorMessageLength)
{
    return NoText(errorMessage, maxErrorMessageLength);
}

uint32_t RtGetCurrentOperation(char *operationMessage, uint16_t maxOperationMessageLength)
{
    return NoText(operationMessage, maxOperationMessageLength);
}

/* Part 017: channel outputs and scopes get a handle; no data ever flows through them. */
uint32_t RtAddChannelOutput(int32_t *channelOutputHandle, uint32_t channelId, uint16_t dataSize, const uint8_t *data, double frequency)
{
    *channelOutputHandle = ++lastHandle;
    return EC_OK;
}

uint32_t RtRemoveChannelOutput(int32_t channelOutputHandle)
{
    return EC_OK;
}

uint32_t RtAddScope(int32_t *scopeHandle, double timeBase, double blockFactor, const char16_t *triggerFormula,
    int32_t channelCount, const int32_t *channelIds)
{
    *scopeHandle = ++lastHandle;
    return EC_OK;
}

uint32_t RtSetScopeState(int32_t scopeHandle, uint32_t newState)
{
    return EC_OK;
}

uint32_t RtRemoveScope(int32_t scopeHandle)
{
    return EC_OK;
}

/* Part 004: commands, markers, storage groups, XCP service address. */
uint32_t RtExecuteCommand(uint32_t nodeId, uint32_t codeId, uint16_t dataSize, uint8_t *data)
{
    return EC_OK;
}

uint32_t RtExecuteCommandEx(const char16_t *plugInTypeId, uint32_t nodeId, uint32_t codeId, uint16_t dataSize,
    uint8_t *data, const char16_t *fileName)
{
    return EC_OK;
}

uint32_t RtSetMarkerValue(uint32_t channelId, int64_t fileTime, uint16_t dataSize, const uint8_t *data)
{
    return EC_OK;
}

/* No storage runs: status 0 and no raw data file. */
uint32_t RtGetStorageGroupInfo(uint32_t id, uint16_t *status, char *rawDataFileName, uint16_t maxRawDataFileNameSize)
{
    *status = 0;
    return NoText(rawDataFileName, maxRawDataFileNameSize);
}

uint32_t RtChangeXcpServiceAddress(uint32_t channelId, uint32_t ipAddress, uint16_t port)
{
    return EC_OK;
}
