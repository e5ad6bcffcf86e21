/*
 * ptyshim.c - LD_PRELOAD stand-in for the modem-line ioctls of a real serial port.
 *
 * Mono 6.8 opens a serial port and then reads/sets the modem lines (DTR, RTS) with
 * TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC. A pseudo terminal has no modem lines and the kernel
 * answers ENOTTY, which Mono turns into "IOException: Inappropriate ioctl for device", so a
 * pty (the DSP device stand-in) cannot be opened as a serial port. This shim wraps ioctl():
 * when one of those four requests fails with ENOTTY on a terminal, it succeeds instead, and
 * TIOCMGET reports the lines of a connected device (DTR, RTS, CTS, DSR, CD set).
 * Every other call goes to the real ioctl unchanged.
 *
 * Use: LD_PRELOAD=/abs/path/build/ptyshim.so mono Rensazo.exe
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <termios.h>
#include <unistd.h>

typedef int (*ioctl_fn)(int, unsigned long, ...);

int ioctl(int fd, unsigned long request, ...)
{
    static ioctl_fn real_ioctl;
    va_list ap;
    void *arg;
    int result;
    int saved_errno;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);

    if (real_ioctl == NULL)
    {
        real_ioctl = (ioctl_fn)dlsym(RTLD_NEXT, "ioctl");
    }

    result = real_ioctl(fd, request, arg);
    if (result == -1 && errno == ENOTTY
        && (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC))
    {
        saved_errno = errno;
        if (!isatty(fd))
        {
            errno = saved_errno;
            return result;
        }

        if (request == TIOCMGET && arg != NULL)
        {
            *(int *)arg = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR | TIOCM_CD;
        }

        errno = 0;
        return 0;
    }

    return result;
}
