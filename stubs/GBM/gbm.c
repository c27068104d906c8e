/*
 * Stand-in for the device's global buffer manager client library (UwpGBM/GBMx64.dll).
 * The real library talks to the device's buffer server; this one keeps named buffers in the
 * memory of the calling process, so 001's GlobalBufferManagerEx can run without a device.
 * It serves the nine functions GlobalBufferManagerEx imports, plus GBMStubCreateBuffer, with
 * which a test (the device's part) creates a buffer and sets its layout.
 * A record is 8 bytes of time (u32 seconds, u32 nanoseconds) followed by the data of all
 * channels; records are returned back to back. -5 means "nothing new".
 * Built by tests/UwpGBM.Tests with the machine's C compiler.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define MAX_BUFFERS 64
#define MAX_CONNECTIONS 256
#define NAME_LEN 65
#define GBM_UNCHANGED -5

typedef struct {
    char address[256];          /* "//host:port/name": what GBMConnect receives */
    char name[NAME_LEN];
    int channels, elements, width, sampleSize, numSamples;
    double timeDiff;
    uint16_t dataType;
    uint8_t *records;           /* ring of numSamples records of sampleSize bytes */
    long long written;          /* records written so far; the newest is written - 1 */
} Buffer;

typedef struct {
    int buffer;
    long long lastRead;         /* number of the newest record this connection has read */
} Connection;

static Buffer buffers[MAX_BUFFERS];
static int bufferCount;
static Connection connections[MAX_CONNECTIONS];
static int connectionCount;

static int TypeWidth(uint16_t t)
{
    switch (t) {
    case 0x8000: case 0x8001: return 1;
    case 0x8002: case 0x8003: return 2;
    case 0x8004: case 0x8005: case 0x8008: return 4;
    case 0x8006: case 0x8007: case 0x8009: return 8;
    default: return t;          /* size-only codes carry the width */
    }
}

static Buffer *FindBuffer(const char *address)
{
    for (int i = 0; i < bufferCount; i++)
        if (strcmp(buffers[i].address, address) == 0) return &buffers[i];
    return NULL;
}

static Buffer *BufferOf(int id)
{
    if (id < 0 || id >= connectionCount) return NULL;
    return &buffers[connections[id].buffer];
}

static uint8_t *Record(Buffer *b, long long n) { return b->records + (n % b->numSamples) * b->sampleSize; }

static int Newer(const uint8_t *rec, uint32_t secs, uint32_t nsecs)
{
    uint32_t s, ns;
    memcpy(&s, rec, 4);
    memcpy(&ns, rec + 4, 4);
    return s > secs || (s == secs && ns > nsecs);
}

/* The first record still held that is newer than the given time. */
static long long FirstNewer(Buffer *b, uint32_t secs, uint32_t nsecs)
{
    long long n = b->written > b->numSamples ? b->written - b->numSamples : 0;
    while (n < b->written && !Newer(Record(b, n), secs, nsecs)) n++;
    return n;
}

int GBMStubCreateBuffer(const char *address, int channels, int elements, double timeDiff, int numSamples, uint16_t dataType)
{
    Buffer *b = FindBuffer(address);
    if (b) return (int)(b - buffers);
    if (bufferCount == MAX_BUFFERS || channels <= 0 || elements <= 0 || numSamples <= 0 || strlen(address) >= sizeof b->address)
        return -1;
    b = &buffers[bufferCount];
    strcpy(b->address, address);
    const char *slash = strrchr(address, '/');
    strncpy(b->name, slash ? slash + 1 : address, NAME_LEN - 1);
    b->channels = channels;
    b->elements = elements;
    b->width = TypeWidth(dataType);
    b->sampleSize = 8 + channels * elements * b->width;
    b->numSamples = numSamples;
    b->timeDiff = timeDiff;
    b->dataType = dataType;
    b->records = calloc((size_t)numSamples, (size_t)b->sampleSize);
    if (!b->records) return -1;
    return bufferCount++;
}

int GBMConnect(const char *address)
{
    Buffer *b = FindBuffer(address);
    if (!b || connectionCount == MAX_CONNECTIONS) return -1;
    connections[connectionCount].buffer = (int)(b - buffers);
    connections[connectionCount].lastRead = -1;
    return connectionCount++;
}

int GBMRemoteReadBufferInfoEx(const char *server, int id, char *name, int *channels, int *elements, double *timeDiff,
                              int *sampleSize, int *numSamples, uint16_t *dataType, void *reserved)
{
    Buffer *b = BufferOf(id);
    (void)reserved;
    if (!b || strncmp(b->address, server, strlen(server)) != 0) return -1;
    if (name) strcpy(name, b->name);
    *channels = b->channels;
    *elements = b->elements;
    *timeDiff = b->timeDiff;
    *sampleSize = b->sampleSize;
    *numSamples = b->numSamples;
    *dataType = b->dataType;
    return 0;
}

/* A channel handle names the connection and the channel, so a list of handles needs no id. */
int GBMReadChannelInfo(int id, int index, char *name, char *alias, int *handle)
{
    Buffer *b = BufferOf(id);
    if (!b || index < 0 || index >= b->channels) return -1;
    snprintf(name, NAME_LEN, "CH%d", index + 1);
    strcpy(alias, b->name);
    *handle = id * 65536 + index;
    return 0;
}

int GBMWriteSampleEx(int id, uint32_t secs, uint32_t nsecs, const void *values)
{
    Buffer *b = BufferOf(id);
    if (!b) return -1;
    uint8_t *rec = Record(b, b->written);
    memcpy(rec, &secs, 4);
    memcpy(rec + 4, &nsecs, 4);
    memcpy(rec + 8, values, (size_t)(b->sampleSize - 8));
    b->written++;
    return 0;
}

/* The newest record, its first `bytes` bytes (time included); -5 when this connection has read it already. */
int GBMReadCurrentSampleBySpecifiedSizeEx(int id, int bytes, void *dest)
{
    Buffer *b = BufferOf(id);
    if (!b || bytes < 8) return -1;
    if (b->written == 0 || connections[id].lastRead == b->written - 1) return GBM_UNCHANGED;
    memcpy(dest, Record(b, b->written - 1), (size_t)(bytes < b->sampleSize ? bytes : b->sampleSize));
    connections[id].lastRead = b->written - 1;
    return 0;
}

int GBMReadCurrentSampleEx(int id, void *dest)
{
    Buffer *b = BufferOf(id);
    return b ? GBMReadCurrentSampleBySpecifiedSizeEx(id, b->sampleSize, dest) : -1;
}

/* Up to max records newer than the time, oldest first, each `bytes` data bytes after its time, at the record stride. */
int GBMReadSamplesBySpecifiedSizeSinceEx(int id, long long bytes, uint32_t secs, uint32_t nsecs, int max, int *found, void *dest)
{
    Buffer *b = BufferOf(id);
    *found = 0;
    if (!b || bytes < 0) return -1;
    if (bytes > b->sampleSize - 8) bytes = b->sampleSize - 8;
    uint8_t *out = dest;
    for (long long n = FirstNewer(b, secs, nsecs); n < b->written && *found < max; n++, (*found)++)
        memcpy(out + (size_t)*found * b->sampleSize, Record(b, n), (size_t)(8 + bytes));
    return *found ? 0 : GBM_UNCHANGED;
}

int GBMReadSamplesSinceEx(int id, uint32_t secs, uint32_t nsecs, int max, int *found, void *dest)
{
    Buffer *b = BufferOf(id);
    if (!b) { *found = 0; return -1; }
    return GBMReadSamplesBySpecifiedSizeSinceEx(id, b->sampleSize - 8, secs, nsecs, max, found, dest);
}

/* Records newer than the time holding only the listed channels (handles, ended by -1), in list order. */
int GBMReadChannelsSinceEx(const int *handles, uint32_t secs, uint32_t nsecs, int max, int *found, void *dest)
{
    *found = 0;
    if (!handles || handles[0] < 0) return -1;
    int id = handles[0] / 65536, count = 0;
    Buffer *b = BufferOf(id);
    if (!b) return -1;
    for (; handles[count] >= 0; count++)
        if (handles[count] / 65536 != id || handles[count] % 65536 >= b->channels) return -1;
    size_t channelBytes = (size_t)b->elements * b->width, stride = 8 + count * channelBytes;
    uint8_t *out = dest;
    for (long long n = FirstNewer(b, secs, nsecs); n < b->written && *found < max; n++, (*found)++) {
        uint8_t *rec = Record(b, n), *o = out + (size_t)*found * stride;
        memcpy(o, rec, 8);
        for (int c = 0; c < count; c++)
            memcpy(o + 8 + c * channelBytes, rec + 8 + (handles[c] % 65536) * channelBytes, channelBytes);
    }
    return *found ? 0 : GBM_UNCHANGED;
}
