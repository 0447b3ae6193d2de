/* Stand-in for the FTDI D2XX driver (ftd2xx.dll / libftd2xx.so), built as libftd2xx.so for Mono.
 * It emulates the FTDI USB boxes of the trainer as they answer on the wire: the 9616 FM pulse
 * compression (chirp) unit on two channels A (commands, acknowledgements) and B (data), the 9605
 * dual-channel sampler and the 9620 radar transmitter. Every command frame
 * [header][length][id][data LSB first][CRC] is checked (header, length, CRC, id, parameter range)
 * and answered by a 5-byte acknowledgement [ack header][5][ack id][result code][CRC]; a refresh
 * of the chirp puts a computed scope or spectrum frame on channel B, then a data-ready ack.
 * The device list can be replaced through FTD2XX_DEVICES (descriptions separated by ';'). */
#include <math.h>
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

enum { FT_OK = 0, FT_INVALID_HANDLE = 1, FT_DEVICE_NOT_FOUND = 2, FT_DEVICE_NOT_OPENED = 3, FT_INVALID_PARAMETER = 6 };
enum { NONE = 0, HEADER_ERROR = 1, CRC_ERROR = 2, UNKNOWN_COMMAND = 3, INVALID_LENGTH = 4, INVALID_PARAM = 6,
       SCOPE_READY = 7, SPECTRUM_READY = 8, FIRMWARE_TRANSFERING = 9 };
#define MAX_DEVICES 8
#define FT_DEVICE_2232H 6

typedef struct { unsigned char *data; size_t length, capacity; } queue_t;
typedef struct {
    char description[64];
    int open;
    queue_t rx;
    int pending;             /* chirp: 0x4D/0x4E refresh waiting for its first ack to be read */
    long firmwareLeft;       /* chirp: bytes of firmware image still expected */
    int settings[256];       /* last parameter written for each command id */
    unsigned phase;
} device_t;

static device_t devices[MAX_DEVICES];
static int deviceCount = -1;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

static void load_devices(void)
{
    const char *list = getenv("FTD2XX_DEVICES");
    if (list == NULL)
        list = "9616 FM Pulse Compression A;9616 FM Pulse Compression B;9605 Dual Channel Sampler;9620 Radar Transmitter";
    char names[512];
    strncpy(names, list, sizeof names - 1);
    names[sizeof names - 1] = 0;
    int count = 0;
    for (char *save, *name = strtok_r(names, ";", &save); name && count < MAX_DEVICES; name = strtok_r(NULL, ";", &save)) {
        if (deviceCount >= 0 && count < deviceCount && strcmp(devices[count].description, name) == 0 ) { count++; continue; }
        memset(&devices[count], 0, sizeof devices[count]);
        strncpy(devices[count].description, name, sizeof devices[count].description - 1);
        count++;
    }
    deviceCount = count;
}

static device_t *from_handle(intptr_t handle)
{
    return (handle >= 1 && handle <= deviceCount && devices[handle - 1].open) ? &devices[handle - 1] : NULL;
}

static int model(const device_t *device) { return atoi(device->description); }

/* Channel B of the chirp: the device whose description differs from A's by its last letter. */
static device_t *channel_b(const device_t *a)
{
    size_t n = strlen(a->description);
    for (int i = 0; i < deviceCount; i++)
        if (strlen(devices[i].description) == n && strncmp(devices[i].description, a->description, n - 1) == 0
            && devices[i].description[n - 1] == 'B')
            return &devices[i];
    return NULL;
}

static void push(queue_t *q, const unsigned char *bytes, size_t n)
{
    if (q->length + n > q->capacity) {
        q->capacity = (q->length + n) * 2;
        q->data = realloc(q->data, q->capacity);
    }
    memcpy(q->data + q->length, bytes, n);
    q->length += n;
}

/* The 8-bit CRC of the frames: shift register seeded with ones, LSB first over bytes 2..n-2. */
static unsigned char crc(const unsigned char *frame, size_t n)
{
    unsigned char seed[8] = { 1, 1, 1, 1, 1, 1, 1, 1 }, out, result = 0;
    if (n == 0)
        return 0;
    for (size_t i = 2; i + 1 < n; i++)
        for (int j = 0; j < 8; j++) {
            out = ((frame[i] >> j) & 1) ^ seed[7];
            seed[7] = seed[6]; seed[6] = seed[5]; seed[5] = seed[4] ^ out; seed[4] = seed[3];
            seed[3] = seed[2] ^ out; seed[2] = seed[1] ^ out; seed[1] = seed[0] ^ out; seed[0] = out;
        }
    for (int j = 0; j < 8; j++)
        result |= seed[j] << j;
    return result;
}

static void reply(device_t *device, unsigned char header, unsigned char id, const unsigned char *data, size_t n)
{
    unsigned char frame[32] = { header, (unsigned char)(n + 4), id };
    memcpy(frame + 3, data, n);
    frame[n + 3] = crc(frame, n + 4);
    push(&device->rx, frame, n + 4);
}

static void ack(device_t *device, int code)
{
    unsigned char c = (unsigned char)code;
    switch (model(device)) {
    case 9620: reply(device, 0xAD, '1', &c, 1); break;
    case 9605: reply(device, 0xAB, 0x50, &c, 1); break;
    default:   reply(device, 0xAB, 0x31, &c, 1); break;
    }
}

/* Highest parameter each device accepts for each command id (-1: unknown command); 255 also
 * passes for the chirp probe selections; the chirp time base runs from 8 to 14. */
static int check(int device, int id, long value)
{
    static const short chirp[] = { 1406, 2, 1, 2, 6, 6, 1, 1, 4, 6, 6, 6, 5, -2, -2, 14, -2, 5, -2 };
    if (device == 9616 && id >= 0x40 && id <= 0x52) {
        int max = chirp[id - 0x40];
        if (max == -2) return NONE;
        if (id >= 0x49 && id <= 0x51 && id != 0x4F && value == 255) return NONE;
        return value < (id == 0x4F ? 8 : 0) || value > max ? INVALID_PARAM : NONE;
    }
    if (device == 9605 && id >= 0x40 && id <= 0x44) {
        static const long max[] = { 2, 4000, -2, -2, 0x7FFFFFFF };
        if (max[id - 0x40] == -2) return NONE;
        return value < (id == 0x41) || value > max[id - 0x40] ? INVALID_PARAM : NONE;
    }
    if (device == 9620 && id >= '@' && id <= 'H') {
        static const long max[] = { 1, 3, 24, 1000, 102, 500, -2, -2, 0x7FFFFFFF };
        if (max[id - '@'] == -2) return NONE;
        return value < 0 || value > max[id - '@'] ? INVALID_PARAM : NONE;
    }
    return UNKNOWN_COMMAND;
}

static void put_float(unsigned char *at, float value) { memcpy(at, &value, 4); }

/* A scope frame of 601 samples of channel 1, channel 2 and the external trigger. */
static void scope_frame(device_t *device, queue_t *b)
{
    static unsigned char frame[7220];
    const int count = 601;
    memset(frame, 0, sizeof frame);
    frame[5] = count & 0xFF;
    frame[6] = count >> 8;
    double cycles = 1 << (device->settings[0x4F] > 8 ? device->settings[0x4F] - 8 : 0);
    for (int i = 0; i < count; i++) {
        double angle = 2 * M_PI * cycles * i / count + device->phase * 0.1;
        put_float(frame + 8 + 4 * i, (float)(device->settings[0x49] != 255 ? sin(angle) : 0));
        put_float(frame + 8 + 4 * (count + i), (float)(device->settings[0x4A] != 255 ? 0.5 * cos(angle) : 0));
        put_float(frame + 8 + 4 * (2 * count + i), (float)(sin(angle) >= 0 ? 1 : 0));
    }
    push(b, frame, sizeof frame);
}

/* A spectrum frame: 512 I/Q pairs of two channels, 16-bit little-endian, each a pure tone whose
 * phase turns from one refresh to the next. */
static void spectrum_frame(device_t *device, queue_t *b)
{
    static unsigned char frame[4096];
    int bin1 = 16 + device->settings[0x40] % 200, bin2 = 2 * bin1;
    for (int i = 0; i < 512; i++) {
        double a1 = 2 * M_PI * bin1 * i / 512 + device->phase * 0.3, a2 = 2 * M_PI * bin2 * i / 512 + device->phase * 0.3;
        short v[4] = { (short)(12000 * cos(a1)), (short)(12000 * sin(a1)), (short)(6000 * cos(a2)), (short)(6000 * sin(a2)) };
        for (int k = 0; k < 4; k++) {
            frame[8 * i + 2 * k] = v[k] & 0xFF;
            frame[8 * i + 2 * k + 1] = (v[k] >> 8) & 0xFF;
        }
    }
    push(b, frame, sizeof frame);
}

static void parameters(device_t *device)
{
    int *s = device->settings;
    if (model(device) == 9605) {
        unsigned char p[] = { s[0x40], s[0x41] & 0xFF, s[0x41] >> 8 };
        reply(device, 0xAB, 0x33, p, sizeof p);
    } else {
        unsigned char p[] = { s['@'], s['A'], s['B'], s['C'] & 0xFF, s['C'] >> 8, s['D'], s['E'] & 0xFF, s['E'] >> 8 };
        reply(device, 0xAB, '3', p, sizeof p);
    }
}

static void command(device_t *device, const unsigned char *frame, size_t n)
{
    static const unsigned char headers[] = { [0] = 0, [1] = 0x55, [2] = 0x65, [3] = 0x58 };
    int m = model(device), kind = m == 9616 ? 1 : m == 9605 ? 2 : m == 9620 ? 3 : 0;
    if (m == 9616 && device->firmwareLeft > 0) {     /* a section of the firmware image */
        device->firmwareLeft -= (long)n;
        ack(device, device->firmwareLeft > 0 ? FIRMWARE_TRANSFERING : NONE);
        return;
    }
    if (n < 4 || frame[0] != headers[kind]) { ack(device, HEADER_ERROR); return; }
    if (frame[1] != n) { ack(device, INVALID_LENGTH); return; }
    if (frame[n - 1] != crc(frame, n)) { ack(device, CRC_ERROR); return; }
    long value = 0;
    for (size_t i = 3; i + 1 < n && i < 7; i++)
        value |= (long)frame[i] << (8 * (i - 3));
    int id = frame[2], result = check(m, id, value);
    if (result != NONE) { ack(device, result); return; }
    device->settings[id] = (int)value;
    if ((m == 9605 && id == 0x42) || (m == 9620 && id == 'F'))
        parameters(device);
    ack(device, NONE);
    if (m == 9616 && (id == 0x4D || id == 0x4E))
        device->pending = id;
    if (m == 9616 && id == 0x52)
        device->firmwareLeft = value;
}

int FT_CreateDeviceInfoList(uint32_t *count)
{
    pthread_mutex_lock(&lock);
    load_devices();
    *count = (uint32_t)deviceCount;
    pthread_mutex_unlock(&lock);
    return FT_OK;
}

int FT_GetDeviceInfoDetail(uint32_t index, uint32_t *flags, int32_t *type, uint32_t *id, uint32_t *locid,
                           char *serial, char *description, intptr_t *handle)
{
    if ((int)index >= deviceCount)
        return FT_DEVICE_NOT_FOUND;
    device_t *d = &devices[index];
    *flags = d->open;
    *type = FT_DEVICE_2232H;
    *id = 0x04036010;
    *locid = 0x100 + index;
    memset(serial, 0, 16);
    memset(description, 0, 64);
    serial[0] = 'F'; serial[1] = 'T'; serial[2] = '0' + index;
    strncpy(description, d->description, 63);
    *handle = d->open ? (intptr_t)index + 1 : 0;
    return FT_OK;
}

int FT_OpenEx(const char *name, uint32_t flags, intptr_t *handle)
{
    int status = FT_DEVICE_NOT_FOUND;
    pthread_mutex_lock(&lock);
    if (deviceCount < 0)
        load_devices();
    for (int i = 0; i < deviceCount && flags == 2; i++)
        if (strcmp(devices[i].description, name) == 0 && !devices[i].open) {
            devices[i].open = 1;
            devices[i].rx.length = 0;
            *handle = i + 1;
            status = FT_OK;
            break;
        }
    pthread_mutex_unlock(&lock);
    return status;
}

int FT_Open(int index, intptr_t *handle)
{
    if (index < 0 || index >= deviceCount)
        return FT_DEVICE_NOT_FOUND;
    return FT_OpenEx(devices[index].description, 2, handle);
}

int FT_Close(intptr_t handle)
{
    pthread_mutex_lock(&lock);
    device_t *d = from_handle(handle);
    if (d)
        d->open = 0;
    pthread_mutex_unlock(&lock);
    return d ? FT_OK : FT_INVALID_HANDLE;
}

int FT_SetTimeouts(intptr_t handle, uint32_t readTimeout, uint32_t writeTimeout)
{
    return from_handle(handle) ? FT_OK : FT_INVALID_HANDLE;
}

int FT_GetQueueStatus(intptr_t handle, uint32_t *rx)
{
    pthread_mutex_lock(&lock);
    device_t *d = from_handle(handle);
    if (d)
        *rx = (uint32_t)d->rx.length;
    pthread_mutex_unlock(&lock);
    return d ? FT_OK : FT_INVALID_HANDLE;
}

int FT_GetStatus(intptr_t handle, uint32_t *rx, uint32_t *tx, uint32_t *events)
{
    *tx = 0;
    *events = 0;
    return FT_GetQueueStatus(handle, rx);
}

int FT_Read(intptr_t handle, unsigned char *buffer, uint32_t count, uint32_t *read)
{
    pthread_mutex_lock(&lock);
    device_t *d = from_handle(handle);
    if (d) {
        size_t n = count < d->rx.length ? count : d->rx.length;
        memcpy(buffer, d->rx.data, n);
        memmove(d->rx.data, d->rx.data + n, d->rx.length - n);
        d->rx.length -= n;
        *read = (uint32_t)n;
        device_t *b = channel_b(d);
        if (d->pending && d->rx.length == 0 && b) {   /* the refresh's ack was read: the data follow */
            d->pending == 0x4D ? scope_frame(d, &b->rx) : spectrum_frame(d, &b->rx);
            ack(d, d->pending == 0x4D ? SCOPE_READY : SPECTRUM_READY);
            d->pending = 0;
            d->phase++;
        }
    }
    pthread_mutex_unlock(&lock);
    return d ? FT_OK : FT_INVALID_HANDLE;
}

int FT_Write(intptr_t handle, const unsigned char *buffer, uint32_t count, uint32_t *written)
{
    pthread_mutex_lock(&lock);
    device_t *d = from_handle(handle);
    if (d) {
        command(d, buffer, count);
        *written = count;
    }
    pthread_mutex_unlock(&lock);
    return d ? FT_OK : FT_INVALID_HANDLE;
}

int FT_Purge(intptr_t handle, uint32_t mask)
{
    pthread_mutex_lock(&lock);
    device_t *d = from_handle(handle);
    if (d && (mask & 1))
        d->rx.length = 0;
    pthread_mutex_unlock(&lock);
    return d ? FT_OK : FT_INVALID_HANDLE;
}

int FT_ResetDevice(intptr_t handle) { return FT_Purge(handle, 3); }
int FT_CyclePort(intptr_t handle) { return FT_Purge(handle, 3); }

int FT_GetDriverVersion(intptr_t handle, uint32_t *version)
{
    *version = 0x00010000;
    return from_handle(handle) ? FT_OK : FT_INVALID_HANDLE;
}

int FT_GetLibraryVersion(uint32_t *version)
{
    *version = 0x00010000;
    return FT_OK;
}
