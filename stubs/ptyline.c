/* Stand-in for a serial adapter's modem lines, loaded with LD_PRELOAD. A pseudo-terminal has no
   modem lines, so TIOCMGET, TIOCMSET, TIOCMBIS and TIOCMBIC fail on it and Mono's SerialPort cannot
   open it. On a pty these calls answer here as a port with no lines set; all else goes to libc.
   Build: gcc -shared -fPIC -o ptyline.so ptyline.c -ldl */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdarg.h>
#include <string.h>
#include <sys/ioctl.h>
#include <unistd.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    va_start(ap, request);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    if (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)
    {
        char *name = ttyname(fd);
        if (name && strncmp(name, "/dev/pts/", 9) == 0)
        {
            if (request == TIOCMGET)
                *(int *)arg = 0;
            return 0;
        }
    }
    return real_ioctl(fd, request, arg);
}
