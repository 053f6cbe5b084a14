/*
 * Stand-in for a serial port's modem lines on a pseudo-terminal (loaded with LD_PRELOAD).
 *
 * A pseudo-terminal has no modem lines: Mono's SerialPort.Open fails when it sets RTS and DTR,
 * and RS232.IsDsrReady never sees DSR. Where the real ioctl fails on a terminal, TIOCMGET
 * reports DSR, CTS and CD as a connected device would, and TIOCMSET, TIOCMBIS and TIOCMBIC
 * succeed. A real serial port answers as before.
 *
 * Build: gcc -shared -fPIC -o stubs/modemlines.so stubs/modemlines.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <termios.h>
#include <unistd.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    void *arg;
    int rc, err;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    rc = real_ioctl(fd, request, arg);
    err = errno;
    if (rc == 0 || !isatty(fd)) {
        errno = err;
        return rc;
    }
    switch (request) {
    case TIOCMGET:
        *(int *)arg = TIOCM_DSR | TIOCM_CTS | TIOCM_CD | TIOCM_DTR | TIOCM_RTS;
        return 0;
    case TIOCMSET:
    case TIOCMBIS:
    case TIOCMBIC:
        return 0;
    }
    errno = err;
    return rc;
}
