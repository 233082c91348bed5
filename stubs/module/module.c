/*
 * Stand-in for the shock-wave module on Shockmaster's serial line (COM1:/COM4:, 19200 8N1).
 *
 * Opens a pseudo-terminal and links COM1: and COM4: in the current directory to its slave
 * side, so Mono's SerialPort("COM4:") (a relative path) opens it.  Serves the protocol of
 * Communication.cs: a 28-byte request in, a 46-byte answer out (ASCII hex fields, ';'
 * separators, 0x01 0x4F 0x02 ... 0x03, checksum = low byte of the byte sum as two hex digits).
 *
 * Module state: handpiece buttons (inputs bits 0/1, active low), what is plugged into the
 * two outputs (sense resistance: none 1000, standard 500, Vactor 150), valves and pump as
 * last requested, pressure (the requested one while a valve is open, else 0), and a shock
 * counter that counts at the requested frequency while count-enable is set and a valve is
 * open, stops at the set shocks (65535 = no limit: stops at 65535) and is 0 while the
 * reset flag is set.  The last valid request stays in force until the next one.
 *
 * Start state: a standard handpiece on output 1, nothing on output 2, no button pressed,
 * valves closed, count 0.
 *
 * Standard input, one command a line: press N, release N, plug N standard|vactor, unplug N
 * (N = 1 or 2), status, quit.  Prints "ready" once the links exist.  -v logs every request
 * and answer in hex on stderr.  Runs until quit, SIGINT or SIGTERM (an end of standard
 * input is not a quit), then removes the links.
 */
#define _XOPEN_SOURCE 700
#define _DEFAULT_SOURCE
#include <errno.h>
#include <fcntl.h>
#include <poll.h>
#include <signal.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <termios.h>
#include <time.h>
#include <unistd.h>

#define REQ_LEN 28
#define ANS_LEN 46
#define SW_VERSION 0x23

enum { NONE, STANDARD, VACTOR };
static const char *const plug_name[] = { "none", "standard", "vactor" };
static const int plug_ohms[] = { 1000, 500, 150 };

static struct {
    int plugged[3];             /* [1], [2]: what is on output 1 and 2 */
    int pressed[3];             /* [1], [2]: handpiece button held */
    int reset, count_enable;    /* request flags */
    int valve1, pump, valve2;
    int set_pressure, set_shocks, frequency, pulse_len, coor_read;
    int count;
    double phase;               /* fraction of the next shock */
    double last;                /* monotonic seconds of the last counter update */
} m = { .plugged = { NONE, STANDARD, NONE } };

static int verbose;
static const char *const links[] = { "COM1:", "COM4:" };
static char slave_name[128];
static volatile sig_atomic_t stop;

static double now(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return ts.tv_sec + ts.tv_nsec / 1e9;
}

/* ---- protocol encoding (as in Communication.cs) ---- */

static char hex_digit(int v) { v &= 15; return v > 9 ? v + 55 : v + 48; }

static int hex_value(unsigned char c)          /* -1 for anything but 0-9, A-F */
{
    if (c >= '0' && c <= '9') return c - '0';
    if (c >= 'A' && c <= 'F') return c - 55;
    return -1;
}

static int hex_field(const unsigned char *p, int n)   /* n hex digits, -1 if malformed */
{
    int v = 0;
    for (int i = 0; i < n; i++) {
        int d = hex_value(p[i]);
        if (d < 0) return -1;
        v = v << 4 | d;
    }
    return v;
}

static void put_hex(unsigned char *p, int v, int n)
{
    for (int i = n - 1; i >= 0; i--, v >>= 4)
        p[i] = hex_digit(v);
}

static int checksum(const unsigned char *p, int n)   /* low byte of the byte sum */
{
    int sum = 0;
    for (int i = 0; i < n; i++) sum += p[i];
    return sum & 0xFF;
}

static void log_hex(const char *what, const unsigned char *p, int n)
{
    if (!verbose) return;
    fprintf(stderr, "%s", what);
    for (int i = 0; i < n; i++) fprintf(stderr, " %02X", p[i]);
    fprintf(stderr, "\n");
}

/* ---- module behaviour ---- */

static int valve_open(void) { return m.valve1 || m.valve2; }

/* Bring the shock counter up to date with the state in force since the last update. */
static void update_count(void)
{
    double t = now(), dt = t - m.last;
    m.last = t;
    if (m.reset) {
        m.count = 0;
        m.phase = 0;
        return;
    }
    if (!m.count_enable || !valve_open() || m.frequency == 0)
        return;
    int limit = m.set_shocks == 65535 ? 65535 : m.set_shocks;
    if (m.count >= limit)
        return;
    m.phase += dt * m.frequency / 10.0;         /* frequency is in tenths of Hz */
    long whole = (long)m.phase;
    m.phase -= whole;
    m.count = m.count + whole >= limit ? limit : m.count + (int)whole;
    if (m.count == limit)
        m.phase = 0;
}

/* A checked request frame: take over its settings and build the answer. */
static void handle_request(const unsigned char *rq, unsigned char *ans)
{
    update_count();                   /* count with the old settings up to now */
    int flags = hex_value(rq[3]), outs = hex_value(rq[4]);
    m.reset = !!(flags & 8);
    m.count_enable = !!(flags & 4);
    m.valve1 = !!(outs & 1);
    m.pump = !!(outs & 2);
    m.valve2 = !!(outs & 4);
    m.set_pressure = hex_field(rq + 6, 2);
    m.set_shocks = hex_field(rq + 9, 4);
    m.frequency = hex_field(rq + 14, 4);
    m.pulse_len = hex_field(rq + 19, 2);
    m.coor_read = hex_field(rq + 22, 2);
    update_count();                   /* a reset flag clears the count at once */

    int inputs = (m.pressed[1] ? 0 : 1) | (m.pressed[2] ? 0 : 2);   /* active low */
    memset(ans, ';', ANS_LEN);
    ans[0] = 0x01; ans[1] = 0x4F; ans[2] = 0x02;
    ans[3] = rq[3];                                     /* flags, echoed */
    ans[4] = rq[4];                                     /* valves/pump, echoed */
    put_hex(ans + 6, inputs, 2);
    put_hex(ans + 9, valve_open() ? m.set_pressure : 0, 2);
    put_hex(ans + 12, plug_ohms[m.plugged[1]], 4);
    put_hex(ans + 17, plug_ohms[m.plugged[2]], 4);
    put_hex(ans + 22, m.count, 4);
    put_hex(ans + 27, m.set_shocks, 4);                 /* set shocks, echoed */
    put_hex(ans + 32, m.frequency, 4);                  /* frequency, echoed */
    put_hex(ans + 37, SW_VERSION, 2);
    put_hex(ans + 40, m.pulse_len, 2);                  /* pulse length, echoed */
    ans[43] = 0x03;
    put_hex(ans + 44, checksum(ans, ANS_LEN - 2), 2);
}

/* Is rq[0..27] a well-formed request? */
static int valid_request(const unsigned char *rq)
{
    static const int semis[] = { 5, 8, 13, 18, 21, 24 };
    if (rq[0] != 0x01 || rq[1] != 0x4F || rq[2] != 0x02 || rq[25] != 0x03)
        return 0;
    for (int i = 0; i < 6; i++)
        if (rq[semis[i]] != ';') return 0;
    if (hex_value(rq[3]) < 0 || hex_value(rq[4]) < 0 || hex_field(rq + 6, 2) < 0 ||
        hex_field(rq + 9, 4) < 0 || hex_field(rq + 14, 4) < 0 || hex_field(rq + 19, 2) < 0 ||
        hex_field(rq + 22, 2) < 0)
        return 0;
    return hex_field(rq + 26, 2) == checksum(rq, REQ_LEN - 2);
}

/* Bytes from the pty: collect, resynchronise on 0x01 0x4F, answer every good frame. */
static void serve(int master, const unsigned char *data, int n)
{
    static unsigned char buf[256];
    static int len;
    for (int i = 0; i < n; i++) {
        if (len == sizeof buf) {            /* only garbage gets this far: drop it */
            memmove(buf, buf + 1, --len);
        }
        buf[len++] = data[i];
    }
    for (;;) {
        int start = 0;                       /* find 0x01 0x4F (or a trailing 0x01) */
        while (start < len && !(buf[start] == 0x01 && (start + 1 == len || buf[start + 1] == 0x4F)))
            start++;
        if (start > 0 && verbose)
            log_hex("skip", buf, start);
        memmove(buf, buf + start, len - start);
        len -= start;
        if (len < REQ_LEN)
            return;
        if (!valid_request(buf)) {
            log_hex("bad ", buf, REQ_LEN);
            memmove(buf, buf + 1, --len);    /* look for the next start marker */
            continue;
        }
        unsigned char ans[ANS_LEN];
        log_hex("rx  ", buf, REQ_LEN);
        handle_request(buf, ans);
        log_hex("tx  ", ans, ANS_LEN);
        if (write(master, ans, ANS_LEN) != ANS_LEN)
            perror("module: write");
        memmove(buf, buf + REQ_LEN, len - REQ_LEN);
        len -= REQ_LEN;
    }
}

static void print_status(void)
{
    update_count();
    printf("status out1=%s out2=%s button1=%s button2=%s valve1=%d pump=%d valve2=%d "
           "pressure=%d count=%d set=%d freq=%d reset=%d countenable=%d\n",
           plug_name[m.plugged[1]], plug_name[m.plugged[2]],
           m.pressed[1] ? "pressed" : "released", m.pressed[2] ? "pressed" : "released",
           m.valve1, m.pump, m.valve2, valve_open() ? m.set_pressure : 0,
           m.count, m.set_shocks, m.frequency, m.reset, m.count_enable);
}

/* One line from standard input.  Returns 0 on quit. */
static int command(char *line)
{
    char verb[16] = "", what[16] = "";
    int n = 0;
    int k = sscanf(line, "%15s %d %15s", verb, &n, what);
    if (k < 1)
        return 1;
    if (!strcmp(verb, "quit"))
        return 0;
    if (!strcmp(verb, "status")) {
        print_status();
    } else if (k >= 2 && (n == 1 || n == 2) && !strcmp(verb, "press")) {
        m.pressed[n] = 1;
        printf("ok\n");
    } else if (k >= 2 && (n == 1 || n == 2) && !strcmp(verb, "release")) {
        m.pressed[n] = 0;
        printf("ok\n");
    } else if (k >= 2 && (n == 1 || n == 2) && !strcmp(verb, "unplug")) {
        m.plugged[n] = NONE;
        printf("ok\n");
    } else if (k == 3 && (n == 1 || n == 2) && !strcmp(verb, "plug") &&
               (!strcmp(what, "standard") || !strcmp(what, "vactor"))) {
        m.plugged[n] = what[0] == 's' ? STANDARD : VACTOR;
        printf("ok\n");
    } else {
        printf("error: commands are press N, release N, plug N standard|vactor, unplug N, "
               "status, quit (N = 1 or 2)\n");
    }
    fflush(stdout);
    return 1;
}

/* ---- pty and links ---- */

static void remove_links(void)
{
    char target[sizeof slave_name];
    for (int i = 0; i < 2; i++) {
        ssize_t n = readlink(links[i], target, sizeof target - 1);
        if (n < 0) continue;
        target[n] = 0;
        if (!strcmp(target, slave_name))     /* only our own links */
            unlink(links[i]);
    }
}

static int make_links(void)
{
    for (int i = 0; i < 2; i++) {
        struct stat st;
        if (lstat(links[i], &st) == 0) {
            if (!S_ISLNK(st.st_mode)) {
                fprintf(stderr, "module: %s exists and is no link; not replacing it\n", links[i]);
                return -1;
            }
            unlink(links[i]);                /* stale link of an earlier run */
        }
        if (symlink(slave_name, links[i]) < 0) {
            fprintf(stderr, "module: symlink %s: %s\n", links[i], strerror(errno));
            return -1;
        }
    }
    return 0;
}

static void on_signal(int sig) { (void)sig; stop = 1; }

int main(int argc, char **argv)
{
    for (int i = 1; i < argc; i++) {
        if (!strcmp(argv[i], "-v")) verbose = 1;
        else { fprintf(stderr, "usage: %s [-v]\n", argv[0]); return 2; }
    }

    int master = posix_openpt(O_RDWR | O_NOCTTY);
    if (master < 0 || grantpt(master) < 0 || unlockpt(master) < 0 || !ptsname(master)) {
        perror("module: pty");
        return 1;
    }
    snprintf(slave_name, sizeof slave_name, "%s", ptsname(master));

    /* Our own slave fd: keeps the line up between program runs (no hangup on the master). */
    int slave = open(slave_name, O_RDWR | O_NOCTTY);
    struct termios tio;
    if (slave < 0 || tcgetattr(slave, &tio) < 0) {
        perror("module: slave");
        return 1;
    }
    cfmakeraw(&tio);
    cfsetispeed(&tio, B19200);
    cfsetospeed(&tio, B19200);
    tcsetattr(slave, TCSANOW, &tio);

    struct sigaction sa = { .sa_handler = on_signal };   /* no SA_RESTART: poll returns */
    sigaction(SIGINT, &sa, NULL);
    sigaction(SIGTERM, &sa, NULL);
    sigaction(SIGHUP, &sa, NULL);
    signal(SIGPIPE, SIG_IGN);

    if (make_links() < 0) {
        remove_links();
        return 1;
    }
    atexit(remove_links);
    m.last = now();
    if (verbose)
        fprintf(stderr, "module: %s as COM1: and COM4:\n", slave_name);
    printf("ready\n");
    fflush(stdout);

    char line[256];
    size_t line_len = 0;
    int stdin_open = 1;
    while (!stop) {
        struct pollfd p[2] = { { master, POLLIN, 0 }, { stdin_open ? 0 : -1, POLLIN, 0 } };
        if (poll(p, 2, -1) < 0) {
            if (errno == EINTR) continue;
            perror("module: poll");
            break;
        }
        if (p[0].revents & POLLIN) {
            unsigned char data[256];
            ssize_t n = read(master, data, sizeof data);
            if (n > 0) serve(master, data, (int)n);
        }
        if (p[1].revents & (POLLIN | POLLHUP)) {
            ssize_t n = read(0, line + line_len, sizeof line - 1 - line_len);
            if (n <= 0) {
                stdin_open = 0;              /* keep serving; end with a signal */
                continue;
            }
            line_len += n;
            char *nl;
            while ((nl = memchr(line, '\n', line_len))) {
                *nl = 0;
                if (!command(line)) stop = 1;
                line_len -= nl + 1 - line;
                memmove(line, nl + 1, line_len);
            }
            if (line_len == sizeof line - 1) line_len = 0;   /* overlong line: drop */
        }
    }
    close(slave);
    close(master);
    return 0;                                /* atexit removes the links */
}
