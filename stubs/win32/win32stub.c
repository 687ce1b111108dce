/*
 * Stand-in for the few Windows functions that the code imports from kernel32.dll and rpcrt4.dll,
 * so that the project's own code runs unchanged under Mono on Linux. Mapped in only for Mono off
 * Windows, by the dllmap entries in obroTia.dll.config and Utility.dll.config.
 *   CreateMutex / CloseHandle  a named lock that holds across processes (a lock file taken with
 *                              flock); a name held elsewhere still gives a handle and the last
 *                              error 183 (ERROR_ALREADY_EXISTS), as on Windows.
 *   UuidCreateSequential       a time-based (version 1) UUID, later ones greater in their time fields.
 *   SetLocalTime               the machine's clock is shared and is not changed: a valid date and
 *                              time gives TRUE, an invalid one FALSE.
 */
#include <errno.h>
#include <fcntl.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/file.h>
#include <sys/time.h>
#include <time.h>
#include <unistd.h>

#define ERROR_ALREADY_EXISTS 183
#define MAX_HANDLES 256

static int handles[MAX_HANDLES];
static pthread_mutex_t table_lock = PTHREAD_MUTEX_INITIALIZER;

static void *new_handle(int fd)
{
    pthread_mutex_lock(&table_lock);
    for (int i = 0; i < MAX_HANDLES; i++) {
        if (handles[i] == 0) {
            handles[i] = fd + 1;
            pthread_mutex_unlock(&table_lock);
            return (void *)(intptr_t)(i + 1);
        }
    }
    pthread_mutex_unlock(&table_lock);
    return NULL;
}

void *CreateMutex(void *attributes, int initialOwner, const char *name)
{
    (void)attributes;
    (void)initialOwner;
    int fd = -1;
    int exists = 0;
    if (name != NULL) {
        uint64_t hash = 1469598103934665603ULL; /* FNV-1a of the name gives the lock file's name */
        for (const char *p = name; *p; p++) hash = (hash ^ (unsigned char)*p) * 1099511628211ULL;
        char path[96];
        snprintf(path, sizeof path, "/tmp/win32stub-mutex-%016llx.lock", (unsigned long long)hash);
        fd = open(path, O_RDWR | O_CREAT, 0666);
        if (fd < 0) return NULL;
        if (flock(fd, LOCK_EX | LOCK_NB) != 0) exists = 1;
    }
    void *handle = new_handle(fd);
    if (handle == NULL) {
        if (fd >= 0) close(fd);
        errno = ENFILE;
        return NULL;
    }
    errno = exists ? ERROR_ALREADY_EXISTS : 0;
    return handle;
}

int CloseHandle(void *handle)
{
    intptr_t i = (intptr_t)handle - 1;
    if (i < 0 || i >= MAX_HANDLES) return 0;
    pthread_mutex_lock(&table_lock);
    int fd = handles[i] - 1;
    handles[i] = 0;
    pthread_mutex_unlock(&table_lock);
    if (fd >= 0) close(fd);
    return 1;
}

typedef struct {
    uint32_t data1;
    uint16_t data2;
    uint16_t data3;
    uint8_t data4[8];
} GUID;

int UuidCreateSequential(GUID *guid)
{
    static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
    static uint64_t last;
    static uint16_t clock_seq;
    static uint8_t node[6];
    pthread_mutex_lock(&lock);
    if (last == 0) {
        srand((unsigned)time(NULL) ^ (unsigned)getpid());
        clock_seq = (uint16_t)rand();
        for (int i = 0; i < 6; i++) node[i] = (uint8_t)rand();
        node[0] |= 0x01; /* a random node id carries the multicast bit */
    }
    struct timeval tv;
    gettimeofday(&tv, NULL);
    /* 100-ns intervals since 1582-10-15, the UUID epoch */
    uint64_t now = ((uint64_t)tv.tv_sec * 10000000ULL) + (uint64_t)tv.tv_usec * 10ULL + 0x01B21DD213814000ULL;
    if (now <= last) now = last + 1;
    last = now;
    guid->data1 = (uint32_t)(now & 0xFFFFFFFF);
    guid->data2 = (uint16_t)((now >> 32) & 0xFFFF);
    guid->data3 = (uint16_t)(((now >> 48) & 0x0FFF) | 0x1000);
    guid->data4[0] = (uint8_t)(((clock_seq >> 8) & 0x3F) | 0x80);
    guid->data4[1] = (uint8_t)(clock_seq & 0xFF);
    memcpy(&guid->data4[2], node, 6);
    pthread_mutex_unlock(&lock);
    return 0;
}

typedef struct {
    int16_t year, month, dayOfWeek, day, hour, minute, second, millisecond;
} SYSTEMTIME;

int SetLocalTime(const SYSTEMTIME *st)
{
    static const int days[] = { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };
    if (st->year < 1601 || st->year > 30827 || st->month < 1 || st->month > 12) return 0;
    int leap = (st->year % 4 == 0 && st->year % 100 != 0) || st->year % 400 == 0;
    int maxDay = days[st->month - 1] + (st->month == 2 && leap);
    if (st->day < 1 || st->day > maxDay) return 0;
    if (st->hour < 0 || st->hour > 23 || st->minute < 0 || st->minute > 59) return 0;
    if (st->second < 0 || st->second > 59 || st->millisecond < 0 || st->millisecond > 999) return 0;
    return 1;
}
