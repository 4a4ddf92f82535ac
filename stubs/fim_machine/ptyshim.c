/*
 * ptyshim.c - part of the fim_machine stand-in (stubs/fim_machine/), a stand-in of the fabric
 * inspection machine (Modbus RTU slave on a serial port) for runs and tests. Not product code.
 *
 * LD_PRELOAD shim so that Mono's System.IO.Ports.SerialPort can open a pseudo-terminal (the socat
 * "COM port") as if it were a real serial port.
 *
 * Why: SerialPort.Open with DtrEnable/RtsEnable (and the CtsHolding/DsrHolding/CDHolding getters)
 * call ioctl TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC through libMonoPosixHelper; the Linux pty driver
 * has no modem lines and answers ENOTTY, so Open throws "IOException: Inappropriate ioctl for
 * device". A non-standard BaudRate goes through TIOCGSERIAL/TIOCSSERIAL (custom divisor), which a
 * pty refuses the same way. And Parity.Even/Odd/Mark/Space fail too: the pty driver silently
 * forces CS8 and clears PARENB, and glibc's tcsetattr reads the settings back and turns that into
 * EINVAL ("IOException: Invalid argument" from set_attributes). Everything else Mono does
 * (tcgetattr, CSTOPB, CRTSCTS, tcflush, FIONREAD, poll/read/write, TIOCSBRK/TIOCCBRK) works on a pty.
 *
 * What it does: wraps ioctl(). The real ioctl runs first; only when one of the requests above
 * fails with ENOTTY/EINVAL/EIO on a file descriptor that is a pseudo-terminal (Unix98 pts slave,
 * majors 136-143, the /dev/ptmx master, or a legacy BSD pty) is the call answered with success.
 * Modem bits are kept in a small per-fd table (reset when the fd is closed):
 *   outputs DTR/RTS as the program set them (both start raised, as a real port does on open);
 *   inputs CTS/DSR/CD reported as asserted, unless PTYSHIM_MODEM_IN lists others, e.g.
 *   PTYSHIM_MODEM_IN="cts" or PTYSHIM_MODEM_IN="" (none). PTYSHIM_DEBUG=1 logs emulated calls to stderr.
 * It also wraps tcsetattr(): when the real one fails with EINVAL on a pty and the settings read
 * back differ from the request only in the parity/character-size bits the pty driver overrides
 * (the new settings were applied by then), it answers success.
 * Every other call, and every fd that is not a pty, goes to the real function unchanged.
 *
 * Build: cc -shared -fPIC -o ptyshim.so ptyshim.c -ldl     (start.sh / Makefile do this)
 * Use:   LD_PRELOAD=/path/to/ptyshim.so mono program.exe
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
#include <termios.h>
#include <unistd.h>
#include <linux/serial.h>

#define SHIM_MAX_FD 4096
#define SLOT_USED 0x40000000 /* marks an initialised slot; not a TIOCM_* bit */

static int (*real_ioctl)(int, unsigned long, ...);
static int (*real_close)(int);
static int (*real_tcsetattr)(int, int, const struct termios *);
static int modem_bits[SHIM_MAX_FD]; /* 0 = unused; otherwise SLOT_USED | TIOCM_* output bits */
static int input_bits = -1;         /* TIOCM_CTS | TIOCM_DSR | TIOCM_CAR by default */
static int debug_on = -1;

static void shim_init(void)
{
    if (!real_ioctl) real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    if (!real_close) real_close = (int (*)(int))dlsym(RTLD_NEXT, "close");
    if (!real_tcsetattr)
        real_tcsetattr = (int (*)(int, int, const struct termios *))dlsym(RTLD_NEXT, "tcsetattr");
    if (debug_on < 0) {
        const char *d = getenv("PTYSHIM_DEBUG");
        debug_on = (d && *d && strcmp(d, "0") != 0) ? 1 : 0;
    }
    if (input_bits < 0) {
        const char *s = getenv("PTYSHIM_MODEM_IN");
        int bits = TIOCM_CTS | TIOCM_DSR | TIOCM_CAR;
        if (s) {
            bits = 0;
            if (strstr(s, "cts")) bits |= TIOCM_CTS;
            if (strstr(s, "dsr")) bits |= TIOCM_DSR;
            if (strstr(s, "cd") || strstr(s, "car") || strstr(s, "dcd")) bits |= TIOCM_CAR;
            if (strstr(s, "ri") || strstr(s, "rng")) bits |= TIOCM_RNG;
        }
        input_bits = bits;
    }
}

/* True when fd is a pseudo-terminal device (either side). */
static int is_pty(int fd)
{
    struct stat st;
    if (fstat(fd, &st) != 0 || !S_ISCHR(st.st_mode)) return 0;
    unsigned int maj = major(st.st_rdev), min = minor(st.st_rdev);
    if (maj >= 136 && maj <= 143) return 1; /* Unix98 pts slaves */
    if (maj == 5 && min == 2) return 1;     /* /dev/ptmx master */
    if (maj == 2 || maj == 3) return 1;     /* legacy BSD pty master/slave */
    return 0;
}

static int get_slot(int fd)
{
    if (fd < 0 || fd >= SHIM_MAX_FD) return SLOT_USED | TIOCM_DTR | TIOCM_RTS;
    int v = __atomic_load_n(&modem_bits[fd], __ATOMIC_SEQ_CST);
    if (!v) {
        v = SLOT_USED | TIOCM_DTR | TIOCM_RTS;
        __atomic_store_n(&modem_bits[fd], v, __ATOMIC_SEQ_CST);
    }
    return v;
}

static void set_slot(int fd, int outputs)
{
    if (fd < 0 || fd >= SHIM_MAX_FD) return;
    __atomic_store_n(&modem_bits[fd], SLOT_USED | (outputs & (TIOCM_DTR | TIOCM_RTS)), __ATOMIC_SEQ_CST);
}

static int emulate(int fd, unsigned long req, void *arg)
{
    int *p = (int *)arg;
    int out = get_slot(fd) & (TIOCM_DTR | TIOCM_RTS);
    switch (req) {
    case TIOCMGET:
        if (!p) { errno = EFAULT; return -1; }
        *p = out | input_bits | TIOCM_LE;
        break;
    case TIOCMSET:
        if (!p) { errno = EFAULT; return -1; }
        set_slot(fd, *p);
        break;
    case TIOCMBIS:
        if (!p) { errno = EFAULT; return -1; }
        set_slot(fd, out | *p);
        break;
    case TIOCMBIC:
        if (!p) { errno = EFAULT; return -1; }
        set_slot(fd, out & ~*p);
        break;
    case TIOCGSERIAL: {
        struct serial_struct *ss = (struct serial_struct *)arg;
        if (!ss) { errno = EFAULT; return -1; }
        memset(ss, 0, sizeof *ss);
        ss->type = PORT_16550A;
        ss->line = fd;
        ss->baud_base = 115200;
        ss->xmit_fifo_size = 16;
        ss->close_delay = 50;
        ss->closing_wait = 3000;
        break;
    }
    case TIOCSSERIAL:
        break; /* custom divisor accepted; a pty has no clock anyway */
    default:
        return -2;
    }
    if (debug_on) {
        fprintf(stderr, "[ptyshim] fd %d ioctl 0x%lx emulated (dtr=%d rts=%d)\n", fd, req,
                !!(get_slot(fd) & TIOCM_DTR), !!(get_slot(fd) & TIOCM_RTS));
    }
    return 0;
}

int ioctl(int fd, unsigned long req, ...)
{
    va_list ap;
    va_start(ap, req);
    void *arg = va_arg(ap, void *);
    va_end(ap);

    shim_init();
    if (!real_ioctl) { errno = ENOSYS; return -1; }

    int r = real_ioctl(fd, req, arg);
    if (r == 0) return r;

    switch (req) {
    case TIOCMGET: case TIOCMSET: case TIOCMBIS: case TIOCMBIC:
    case TIOCGSERIAL: case TIOCSSERIAL:
        break;
    default:
        return r;
    }
    int saved = errno;
    if ((saved == ENOTTY || saved == EINVAL || saved == EIO) && is_pty(fd)) {
        int e = emulate(fd, req, arg);
        if (e != -2) return e;
    }
    errno = saved;
    return r;
}

int close(int fd)
{
    shim_init();
    if (fd >= 0 && fd < SHIM_MAX_FD) __atomic_store_n(&modem_bits[fd], 0, __ATOMIC_SEQ_CST);
    if (!real_close) { errno = ENOSYS; return -1; }
    return real_close(fd);
}

int tcsetattr(int fd, int actions, const struct termios *t)
{
    shim_init();
    if (!real_tcsetattr) { errno = ENOSYS; return -1; }
    int r = real_tcsetattr(fd, actions, t);
    if (r == 0 || errno != EINVAL || !t || !is_pty(fd)) return r;

    /* glibc applied TCSETS* and then found PARENB/CSIZE changed by the pty driver. */
    int saved = errno;
    struct termios now;
    if (tcgetattr(fd, &now) != 0) { errno = saved; return r; }
    const tcflag_t overridden = PARENB | PARODD | CMSPAR | CSIZE;
    if ((now.c_cflag & ~overridden) == (t->c_cflag & ~overridden)
        && now.c_iflag == t->c_iflag && now.c_oflag == t->c_oflag && now.c_lflag == t->c_lflag) {
        if (debug_on)
            fprintf(stderr, "[ptyshim] fd %d tcsetattr: parity/size 0%o not kept by the pty, accepted\n",
                    fd, (unsigned)(t->c_cflag & overridden));
        return 0;
    }
    errno = saved;
    return r;
}
