/* Stand-in for a serial adapter's driver, loaded with LD_PRELOAD; it acts on a pty only.
   Modem lines: a pseudo-terminal has none, so TIOCMGET, TIOCMSET, TIOCMBIS and TIOCMBIC fail on it
   and Mono's SerialPort cannot open it. On a pty these calls answer here as a port with no lines set.
   Receive buffer: a Linux tty holds at most 4095 bytes, where a Windows serial driver holds a whole
   5000-byte block. On a pty, ioctl FIONREAD (BytesToRead) moves what the tty holds into this
   library's own buffer and reports all of it; read and poll, which Mono's SerialPort reads and
   waits with, take from that buffer first; tcflush (DiscardInBuffer) and close empty it.
   All else goes to libc.
   Build: gcc -shared -fPIC -o ptyline.so ptyline.c -ldl */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <poll.h>
#include <stdarg.h>
#include <stdlib.h>
#include <string.h>
#include <sys/ioctl.h>
#include <termios.h>
#include <unistd.h>

#define MAX_FDS 1024

static unsigned char *held[MAX_FDS];
static size_t held_len[MAX_FDS];

static int holds(int fd)
{
    return fd >= 0 && fd < MAX_FDS && held_len[fd] > 0;
}

static int is_pty(int fd)
{
    char *name = ttyname(fd);
    return name && strncmp(name, "/dev/pts/", 9) == 0;
}

static ssize_t real_read(int fd, void *buf, size_t count)
{
    static ssize_t (*next)(int, void *, size_t);
    if (!next)
        next = (ssize_t (*)(int, void *, size_t))dlsym(RTLD_NEXT, "read");
    return next(fd, buf, count);
}

ssize_t read(int fd, void *buf, size_t count)
{
    if (!holds(fd))
        return real_read(fd, buf, count);
    size_t n = count < held_len[fd] ? count : held_len[fd];
    memcpy(buf, held[fd], n);
    memmove(held[fd], held[fd] + n, held_len[fd] - n);
    held_len[fd] -= n;
    return n;
}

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
        if (is_pty(fd))
        {
            if (request == TIOCMGET)
                *(int *)arg = 0;
            return 0;
        }
    }
    if (request == FIONREAD && fd >= 0 && fd < MAX_FDS && is_pty(fd))
    {
        int waiting;
        if (real_ioctl(fd, FIONREAD, &waiting) == -1)
            return -1;
        if (waiting > 0)
        {
            held[fd] = realloc(held[fd], held_len[fd] + waiting);
            ssize_t n = real_read(fd, held[fd] + held_len[fd], waiting);
            if (n > 0)
                held_len[fd] += n;
        }
        *(int *)arg = (int)held_len[fd];
        return 0;
    }
    return real_ioctl(fd, request, arg);
}

int poll(struct pollfd *fds, nfds_t nfds, int timeout)
{
    static int (*real_poll)(struct pollfd *, nfds_t, int);
    if (!real_poll)
        real_poll = (int (*)(struct pollfd *, nfds_t, int))dlsym(RTLD_NEXT, "poll");
    nfds_t i;
    int any = 0;
    for (i = 0; i < nfds; i++)
        if (holds(fds[i].fd) && (fds[i].events & POLLIN))
            any = 1;
    if (!any)
        return real_poll(fds, nfds, timeout);
    if (real_poll(fds, nfds, 0) == -1)
        return -1;
    int ready = 0;
    for (i = 0; i < nfds; i++)
    {
        if (holds(fds[i].fd) && (fds[i].events & POLLIN))
            fds[i].revents |= POLLIN;
        if (fds[i].revents)
            ready++;
    }
    return ready;
}

int tcflush(int fd, int queue)
{
    static int (*real_tcflush)(int, int);
    if (!real_tcflush)
        real_tcflush = (int (*)(int, int))dlsym(RTLD_NEXT, "tcflush");
    if (holds(fd) && queue != TCOFLUSH)
        held_len[fd] = 0;
    return real_tcflush(fd, queue);
}

int close(int fd)
{
    static int (*real_close)(int);
    if (!real_close)
        real_close = (int (*)(int))dlsym(RTLD_NEXT, "close");
    if (holds(fd))
        held_len[fd] = 0;
    return real_close(fd);
}
