/* Stand-in for a serial port's modem lines: the kitchen's serial printers (COM1..COM9) are socat
 * ptys joined to the printer stand-in, and a pty has no DTR/RTS lines, so the ioctls that set or
 * read them fail with ENOTTY and Mono's SerialPort (DtrEnable) cannot open it. Preloaded into
 * APP31 (LD_PRELOAD=libSerialPty.so), this answers those ioctls as a port with its lines up. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real)(int, unsigned long, ...);
    va_list ap;
    void *arg;
    int r;
    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real) real = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    r = real(fd, request, arg);
    if (r < 0 && errno == ENOTTY
        && (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
        if (request == TIOCMGET && arg) *(int *)arg = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR | TIOCM_CD;
        return 0;
    }
    return r;
}
