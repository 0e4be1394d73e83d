/* Part of the USB sink stand-in: an LD_PRELOAD library that lets Mono 6.8's SerialPort open a pseudo-terminal.
 * Mono sets DTR/RTS at open with ioctl(TIOCMGET/TIOCMSET...), which a Linux pty rejects with ENOTTY; on a tty
 * that rejects them, these modem-control calls are made to succeed (reporting no lines set). */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <unistd.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long req, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    void *arg;
    va_start(ap, req);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int r = real_ioctl(fd, req, arg);
    if (r == -1 && errno == ENOTTY && isatty(fd))
    {
        if (req == TIOCMGET) { if (arg) *(int *)arg = 0; return 0; }
        if (req == TIOCMSET || req == TIOCMBIS || req == TIOCMBIC) return 0;
    }
    return r;
}
