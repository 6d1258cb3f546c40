/*
 * Stand-in for the modem lines of a serial port, for Palantir (012) on a pty pair from socat.
 *
 * A pty has no modem lines: the ioctls TIOCMGET, TIOCMSET, TIOCMBIS and TIOCMBIC fail on it, so
 * Mono's SerialPort.Open (which sets DTR and RTS) and CtsHolding/DsrHolding/CDHolding fail. Loaded
 * with LD_PRELOAD, this library answers those ioctls for pty devices only (real ports are left
 * alone): the lines the program drives (DTR, RTS) are kept per open descriptor and dropped on
 * close; the lines the far end drives (CTS, DSR, DCD, RI) are read on each TIOCMGET from the file
 * named by the environment variable MODEMLINES, which lists the lines that are on, e.g. "DSR DCD".
 *
 * Build: gcc -shared -fPIC -o libmodemlines.so modemlines.c -ldl
 * Use:   LD_PRELOAD=/path/libmodemlines.so MODEMLINES=/path/lines mono Palantir.exe
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/ioctl.h>
#include <sys/stat.h>
#include <sys/sysmacros.h>
#include <unistd.h>

#define MAX_FD 4096
#define OUTPUT_LINES (TIOCM_DTR | TIOCM_RTS)

static int driven[MAX_FD];

/* Pty slaves (/dev/pts/N) are character devices with majors 136 to 143. */
static int is_pty(int fd)
{
    struct stat st;
    return fd >= 0 && fd < MAX_FD && fstat(fd, &st) == 0 && S_ISCHR(st.st_mode)
        && major(st.st_rdev) >= 136 && major(st.st_rdev) <= 143;
}

static int far_end_lines(void)
{
    static const struct { const char *name; int bit; } names[] = {
        { "CTS", TIOCM_CTS }, { "DSR", TIOCM_DSR }, { "DCD", TIOCM_CD }, { "CD", TIOCM_CD }, { "RI", TIOCM_RI }
    };
    const char *path = getenv("MODEMLINES");
    char word[16];
    int lines = 0;
    FILE *file;

    if (path == NULL || (file = fopen(path, "r")) == NULL)
        return 0;
    while (fscanf(file, "%15s", word) == 1)
        for (size_t i = 0; i < sizeof names / sizeof names[0]; i++)
            if (strcasecmp(word, names[i].name) == 0)
                lines |= names[i].bit;
    fclose(file);
    return lines;
}

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list args;
    void *arg;
    int result;

    va_start(args, request);
    arg = va_arg(args, void *);
    va_end(args);

    if (real_ioctl == NULL)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    result = real_ioctl(fd, request, arg);

    if (result == -1 && (errno == ENOTTY || errno == EINVAL) && is_pty(fd)) {
        int *bits = arg;
        switch (request) {
        case TIOCMGET:
            *bits = driven[fd] | far_end_lines();
            return 0;
        case TIOCMSET:
            driven[fd] = *bits & OUTPUT_LINES;
            return 0;
        case TIOCMBIS:
            driven[fd] |= *bits & OUTPUT_LINES;
            return 0;
        case TIOCMBIC:
            driven[fd] &= ~*bits;
            return 0;
        }
    }
    return result;
}

int close(int fd)
{
    static int (*real_close)(int);

    if (real_close == NULL)
        real_close = (int (*)(int))dlsym(RTLD_NEXT, "close");
    if (fd >= 0 && fd < MAX_FD)
        driven[fd] = 0;
    return real_close(fd);
}
