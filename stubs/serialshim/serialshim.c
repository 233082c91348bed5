/*
 * Stand-in for the modem-control lines of a real serial port (RS-232 to the shock-wave
 * module), for running Shockmaster's System.IO.Ports.SerialPort under Mono on a pty.
 *
 * Mono's SerialPort reads and sets the modem lines (DTR, RTS, CTS, ...) with ioctl.  A
 * pseudo-terminal has no modem lines and answers ENOTTY, and SerialPort.Open fails with
 * "Inappropriate ioctl for device".  Preloaded (LD_PRELOAD=.../libserialshim.so), this
 * ioctl answers TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC with success when the real call fails
 * with ENOTTY; TIOCMGET reports CTS, DSR and CD on plus the DTR/RTS last set.
 * Every other call, and every call that succeeds, passes through untouched.
 *
 * Build: gcc -shared -fPIC -O2 -o libserialshim.so serialshim.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

/* Output lines as last set through this shim (one set for all ports; good enough). */
static int out_lines = TIOCM_DTR | TIOCM_RTS;

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    va_start(ap, request);
    void *arg = va_arg(ap, void *);     /* every ioctl takes at most one argument */
    va_end(ap);

    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    if (!real_ioctl) {
        errno = ENOSYS;
        return -1;
    }

    int saved_errno = errno;
    int ret = real_ioctl(fd, request, arg);
    if (ret != -1 || errno != ENOTTY)
        return ret;

    int *bits = arg;
    switch (request) {
    case TIOCMGET:
        if (!bits)
            return ret;
        *bits = out_lines | TIOCM_CTS | TIOCM_DSR | TIOCM_CD;
        break;
    case TIOCMSET:
        if (!bits)
            return ret;
        out_lines = *bits & (TIOCM_DTR | TIOCM_RTS);
        break;
    case TIOCMBIS:
        if (!bits)
            return ret;
        out_lines |= *bits & (TIOCM_DTR | TIOCM_RTS);
        break;
    case TIOCMBIC:
        if (!bits)
            return ret;
        out_lines &= ~(*bits & (TIOCM_DTR | TIOCM_RTS));
        break;
    default:
        return ret;                     /* not a modem-line request: keep the failure */
    }
    errno = saved_errno;
    return 0;
}
