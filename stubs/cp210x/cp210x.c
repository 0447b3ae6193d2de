/* Stand-in for the Silicon Labs CP210x manufacturing library (CP210xManufacturing.dll), built as
 * libCP210xManufacturing.so for Mono. It reports the CP210x bridge of the 9602 radar synchronizer
 * with its USB identifiers and strings, as the library reads them from the chip. */
#include <stdint.h>
#include <string.h>

enum { SUCCESS = 0x00, INVALID_HANDLE = 0x01, INVALID_PARAMETER = 0x02, DEVICE_NOT_FOUND = 0xFF };

static const struct { uint16_t vid, pid; const char *product, *serial; } chips[] = {
    { 0x10C4, 0xEA60, "9602 Radar Synchronizer", "0001" },
};
static int opened[sizeof chips / sizeof chips[0]];
#define COUNT ((int)(sizeof chips / sizeof chips[0]))

static int chip(intptr_t handle) { return handle >= 1 && handle <= COUNT && opened[handle - 1] ? (int)handle - 1 : -1; }

int CP210x_GetNumDevices(int32_t *count) { *count = COUNT; return SUCCESS; }

int CP210x_Open(int32_t index, intptr_t *handle)
{
    if (index < 0 || index >= COUNT)
        return DEVICE_NOT_FOUND;
    opened[index] = 1;
    *handle = index + 1;
    return SUCCESS;
}

int CP210x_Close(intptr_t handle)
{
    int i = chip(handle);
    if (i < 0)
        return INVALID_HANDLE;
    opened[i] = 0;
    return SUCCESS;
}

int CP210x_GetDeviceVid(intptr_t handle, uint16_t *vid)
{
    int i = chip(handle);
    if (i < 0)
        return INVALID_HANDLE;
    *vid = chips[i].vid;
    return SUCCESS;
}

int CP210x_GetDevicePid(intptr_t handle, uint16_t *pid)
{
    int i = chip(handle);
    if (i < 0)
        return INVALID_HANDLE;
    *pid = chips[i].pid;
    return SUCCESS;
}

static int copy(intptr_t handle, const char *text, char *buffer, uint8_t *length)
{
    if (chip(handle) < 0)
        return INVALID_HANDLE;
    strcpy(buffer, text);
    *length = (uint8_t)strlen(text);
    return SUCCESS;
}

int CP210x_GetDeviceProductString(intptr_t handle, char *product, uint8_t *length, int32_t toAscii)
{
    return copy(handle, chip(handle) < 0 ? "" : chips[chip(handle)].product, product, length);
}

int CP210x_GetDeviceSerialNumber(intptr_t handle, char *serial, uint8_t *length, int32_t toAscii)
{
    return copy(handle, chip(handle) < 0 ? "" : chips[chip(handle)].serial, serial, length);
}
