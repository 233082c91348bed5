/*
 * Stand-in for Windows CE's coredll.dll, for running Shockmaster under Mono on Linux/X11.
 *
 * Mono resolves [DllImport("coredll.dll")] to libcoredll.so when this folder is on
 * LD_LIBRARY_PATH.  Exports, with the C# signatures the program declares:
 *
 *   void   keybd_event(byte bVk, byte bScan, int dwFlags, int dwExtraInfo)
 *            synthesises the key on $DISPLAY (opened once, kept) with XTest; Alt + numpad
 *            digits type the character of that code (see the notes at keybd_event).
 *   IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam)
 *            only EM_LINESCROLL (0xB6) does something: one mouse-wheel notch per line on
 *            the window hWnd (see the notes at SendMessage); returns 0.
 *   IntPtr CreateFontIndirect(LOGFONT *lf)   returns 0 (the program falls back to the default font)
 *   int    HideCaret(IntPtr hWnd)            returns 1, does nothing
 *   int    TouchCalibrate(void)              returns 1, there is no touch panel
 *   int    SetLocalTime(SYSTEMTIME *st)      prints the requested local date and time on stderr
 *            ("SetLocalTime: 2026-12-14 13:26:00"); returns 1, never changes this machine's clock
 *
 * Build: gcc -shared -fPIC -O2 -o libcoredll.so coredll.c -lX11 -lXtst
 */
#include <stdint.h>
#include <string.h>
#include <stdio.h>
#include <stdlib.h>
#include <time.h>
#include <X11/Xlib.h>
#include <X11/keysym.h>
#include <X11/extensions/XTest.h>

#define KEYEVENTF_KEYUP 2
#define EM_LINESCROLL   0xB6

static Display *dpy;        /* opened on first use, kept for the life of the process */
static int shift_held;      /* X Shift_L is down because the program sent VK_SHIFT down */
static int alt_held;        /* VK_MENU is down: numpad digits collect an Alt code */
static char alt_digits[8];
static int alt_len;

static Display *display(void)
{
    if (!dpy) {
        dpy = XOpenDisplay(NULL);
        if (!dpy)
            fprintf(stderr, "coredll stand-in: cannot open X display '%s'\n",
                    getenv("DISPLAY") ? getenv("DISPLAY") : "");
    }
    return dpy;
}

static void key(KeyCode kc, int down)
{
    XTestFakeKeyEvent(dpy, kc, down ? True : False, CurrentTime);
    XFlush(dpy);
}

/* Find keysym ks on level 0 or 1 (Shift) of the current keymap, fresh from the server.
 * The lowest keycode wins: the main keys come first, and Mono's X11Keyboard knows those
 * (extra keys such as a second "parenleft" at keycode 187 type something else on Mono). */
static int find_keysym(KeySym ks, KeyCode *kc, int *level)
{
    int min, max, per, found = 0;
    XDisplayKeycodes(dpy, &min, &max);
    KeySym *map = XGetKeyboardMapping(dpy, min, max - min + 1, &per);
    for (int k = min; k <= max && !found; k++)
        for (int lv = 0; lv < 2 && lv < per && !found; lv++)
            if (map[(k - min) * per + lv] == ks) {
                *kc = k;
                *level = lv;
                found = 1;
            }
    XFree(map);
    return found;
}

/*
 * Characters that are not in the keymap (é, ², §, € ... on a US map) are typed through
 * "scratch" keycodes.  Mono's X11Keyboard maps each keycode to a virtual key once, at start,
 * and later gets the character by looking up the first keycode of that virtual key, on the
 * UI thread, after keybd_event has returned.  So a scratch keycode must be one that Mono
 * already knows under a virtual key of its own (keys the program never uses: F13-F16,
 * Pause, Cancel, Muhenkan, Henkan), and the binding has to outlive this call: it is put
 * back to the original keysyms on a later call once it is more than 2 s old, or at exit.
 */
static const KeySym scratch_keysyms[] = {
    XK_F13, XK_F14, XK_F15, XK_F16, XK_Pause, XK_Cancel, XK_Muhenkan, XK_Henkan_Mode,
};
#define NSCRATCH (sizeof scratch_keysyms / sizeof scratch_keysyms[0])
static struct {
    KeyCode kc;             /* 0: this key is not in the keymap */
    KeySym orig[8];         /* its keysyms as found */
    int nsyms;
    KeySym bound;           /* NoSymbol: not rebound now */
    double since;
} scratch[NSCRATCH];
static int scratch_ready;

static double now(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return ts.tv_sec + ts.tv_nsec / 1e9;
}

static void restore_scratch(double older_than)
{
    double t = now();
    for (unsigned i = 0; i < NSCRATCH; i++)
        if (scratch[i].bound != NoSymbol && t - scratch[i].since >= older_than) {
            XChangeKeyboardMapping(dpy, scratch[i].kc, scratch[i].nsyms, scratch[i].orig, 1);
            scratch[i].bound = NoSymbol;
        }
    XFlush(dpy);
}

static void restore_all_at_exit(void)
{
    if (dpy) {
        restore_scratch(0);
        XSync(dpy, False);
    }
}

static void init_scratch(void)
{
    int min, max, per;
    scratch_ready = 1;
    XDisplayKeycodes(dpy, &min, &max);
    KeySym *map = XGetKeyboardMapping(dpy, min, max - min + 1, &per);
    if (per > 8)
        per = 8;
    for (unsigned i = 0; i < NSCRATCH; i++)
        for (int k = min; k <= max && !scratch[i].kc; k++)
            if (map[(k - min) * per] == scratch_keysyms[i]) {    /* level 0: Mono's key */
                scratch[i].kc = k;
                scratch[i].nsyms = per;
                for (int j = 0; j < per; j++)
                    scratch[i].orig[j] = map[(k - min) * per + j];
            }
    XFree(map);
    atexit(restore_all_at_exit);
}

/* Bind ks to a free (or the longest-bound) scratch keycode; 0 if there is none. */
static KeyCode bind_scratch(KeySym ks)
{
    int pick = -1;
    if (!scratch_ready)
        init_scratch();
    for (unsigned i = 0; i < NSCRATCH; i++) {
        if (!scratch[i].kc)
            continue;
        if (pick < 0 || (scratch[pick].bound != NoSymbol &&
                         (scratch[i].bound == NoSymbol || scratch[i].since < scratch[pick].since)))
            pick = i;
    }
    if (pick < 0)
        return 0;
    KeySym syms[8];
    for (int j = 0; j < scratch[pick].nsyms; j++)
        syms[j] = j < 2 ? ks : NoSymbol;        /* same character with and without Shift */
    XChangeKeyboardMapping(dpy, scratch[pick].kc, scratch[pick].nsyms, syms, 1);
    scratch[pick].bound = ks;
    scratch[pick].since = now();
    return scratch[pick].kc;
}

/* Press and release the key that produces keysym ks, with Shift if the keymap needs it. */
static void type_keysym(KeySym ks)
{
    KeyCode kc;
    int level;
    if (!find_keysym(ks, &kc, &level)) {
        kc = bind_scratch(ks);
        level = 0;
        if (!kc) {
            fprintf(stderr, "coredll stand-in: no key to type keysym 0x%lx on\n", ks);
            return;
        }
    }
    KeyCode shift = XKeysymToKeycode(dpy, XK_Shift_L);
    int need_shift = level == 1 && !shift_held;
    if (need_shift) key(shift, 1);
    key(kc, 1);
    key(kc, 0);
    if (need_shift) key(shift, 0);
}

/* Windows-1252 0x80..0x9F as Unicode (0 = unassigned). */
static const unsigned short cp1252_80[32] = {
    0x20AC, 0, 0x201A, 0x0192, 0x201E, 0x2026, 0x2020, 0x2021,
    0x02C6, 0x2030, 0x0160, 0x2039, 0x0152, 0, 0x017D, 0,
    0, 0x2018, 0x2019, 0x201C, 0x201D, 0x2022, 0x2013, 0x2014,
    0x02DC, 0x2122, 0x0161, 0x203A, 0x0153, 0, 0x017E, 0,
};

/* Alt released after numpad digits: type the character with that decimal code.
 * Leading 0: ANSI (cp1252) code; otherwise ASCII below 128.  Codes from 128 up without
 * a leading 0 are OEM (cp437) on Windows; they are taken as cp1252 here. */
static void type_alt_code(void)
{
    alt_digits[alt_len] = 0;
    unsigned code = (unsigned)atoi(alt_digits) % 256;  /* Windows wraps at 256 */
    unsigned cp = code;
    if (code >= 0x80 && code < 0xA0)
        cp = cp1252_80[code - 0x80];

    KeySym ks;
    switch (cp) {
    case 0:    return;
    case 8:    ks = XK_BackSpace; break;
    case 9:    ks = XK_Tab;       break;
    case 13:   ks = XK_Return;    break;
    case 27:   ks = XK_Escape;    break;
    default:
        if (cp < 0x20 || cp == 0x7F)
            return;                      /* other control codes type nothing */
        ks = cp < 0x100 ? cp : 0x01000000 | cp;  /* Latin-1 keysym = code point */
    }
    type_keysym(ks);
}

/* Virtual-key code -> keysym of a key that is pressed and released on key-down. */
static KeySym vk_keysym(unsigned vk)
{
    if (vk >= 'A' && vk <= 'Z') return XK_a + (vk - 'A');   /* lowercase unless Shift is held */
    if (vk >= '0' && vk <= '9') return XK_0 + (vk - '0');
    if (vk >= 0x60 && vk <= 0x69) return XK_KP_0 + (vk - 0x60);
    switch (vk) {
    case 0x08: return XK_BackSpace;
    case 0x09: return XK_Tab;
    case 0x0D: return XK_Return;
    case 0x1B: return XK_Escape;
    case 0x20: return XK_space;
    case 0x24: return XK_Home;
    case 0x23: return XK_End;
    case 0x25: return XK_Left;
    case 0x26: return XK_Up;
    case 0x27: return XK_Right;
    case 0x28: return XK_Down;
    case 0x2E: return XK_Delete;
    }
    return NoSymbol;
}

/*
 * The program sends only key-down for letters, digits, keypad digits, Back, Return, Space
 * and the arrows, so their key-down is a full press+release and their key-up is ignored.
 * Shift (VK_SHIFT 0x10, VK_LSHIFT 0xA0, VK_RSHIFT 0xA1) is held on X between down and up.
 * Alt (VK_MENU 0x12, 0xA4, 0xA5) down, numpad digits, Alt up = the Windows Alt code: the
 * character is typed by keysym when Alt goes up; X's Alt itself is never pressed.
 */
void keybd_event(unsigned char bVk, unsigned char bScan, int dwFlags, int dwExtraInfo)
{
    (void)bScan; (void)dwExtraInfo;
    int up = dwFlags & KEYEVENTF_KEYUP;
    if (!display())
        return;
    if (scratch_ready)
        restore_scratch(2.0);

    if (bVk == 0x10 || bVk == 0xA0 || bVk == 0xA1) {
        if (up == !shift_held)
            return;                                  /* already in that state */
        key(XKeysymToKeycode(dpy, XK_Shift_L), !up);
        shift_held = !up;
        return;
    }
    if (bVk == 0x12 || bVk == 0xA4 || bVk == 0xA5) {
        if (!up) {
            alt_held = 1;
            alt_len = 0;
        } else if (alt_held) {
            if (alt_len > 0)
                type_alt_code();
            alt_held = 0;
            alt_len = 0;
        }
        return;
    }
    if (up)
        return;
    if (alt_held && bVk >= 0x60 && bVk <= 0x69) {
        if (alt_len < (int)sizeof alt_digits - 1)
            alt_digits[alt_len++] = '0' + (bVk - 0x60);
        return;
    }
    KeySym ks = vk_keysym(bVk);
    if (ks == NoSymbol) {
        fprintf(stderr, "coredll stand-in: keybd_event: virtual key 0x%02X not mapped\n", bVk);
        return;
    }
    KeyCode kc = XKeysymToKeycode(dpy, ks);
    if (kc && (bVk < 0x60 || bVk > 0x69)) {
        key(kc, 1);                 /* typed under whatever Shift the program holds */
        key(kc, 0);
    } else {
        type_keysym(ks);            /* keypad digits need their level (NumLock) */
    }
}

static int ignore_x_error(Display *d, XErrorEvent *e)
{
    (void)d; (void)e;
    return 0;
}

/*
 * EM_LINESCROLL: hWnd is the control's X window on Mono; lParam lines down (> 0) or up (< 0),
 * one wheel notch (WM_MOUSEWHEEL, delta -120 down / +120 up) per line.
 *
 * Mono gives a wheel event from the X server to the control that has the focus, or to the
 * one holding the mouse capture -- while the program calls this from a MouseDown handler,
 * that is the control just touched, not the text box.  So for a Mono program the wheel
 * message is posted straight to hWnd: a ClientMessage of Mono's own "_SWF_PostMessageAtom"
 * (hwnd, msg, wParam, lParam), which Mono's event loop turns into that message for hWnd.
 * Without that atom on the display (not a Mono program) the pointer is put on the centre
 * of the window and the wheel is turned with XTest (button 4 up, 5 down), then put back.
 */
intptr_t SendMessage(intptr_t hWnd, int Msg, intptr_t wParam, intptr_t lParam)
{
    (void)wParam;
    if (Msg != EM_LINESCROLL || lParam == 0 || !display())
        return 0;

    Window win = (Window)hWnd, root = DefaultRootWindow(dpy), child, r, c;
    XWindowAttributes wa;
    int rx = 0, ry = 0, px, py, wx, wy;
    unsigned mask;
    long lines = lParam < 0 ? -(long)lParam : (long)lParam;
    if (lines > 100)
        lines = 100;
    Atom post = XInternAtom(dpy, "_SWF_PostMessageAtom", True);

    /* A bad handle must not end the process through Xlib's default error handler. */
    XSync(dpy, False);
    int (*old)(Display *, XErrorEvent *) = XSetErrorHandler(ignore_x_error);
    Status ok = XGetWindowAttributes(dpy, win, &wa);
    if (ok)
        ok = XTranslateCoordinates(dpy, win, root, wa.width / 2, wa.height / 2, &rx, &ry, &child);
    if (ok && post != None) {
        XEvent ev;
        memset(&ev, 0, sizeof ev);
        ev.xclient.type = ClientMessage;
        ev.xclient.window = win;
        ev.xclient.message_type = post;
        ev.xclient.format = 32;
        ev.xclient.data.l[0] = (long)win;                                 /* hwnd */
        ev.xclient.data.l[1] = 0x020A;                                    /* WM_MOUSEWHEEL */
        ev.xclient.data.l[2] = (long)((lParam < 0 ? 120 : 0xFF88) << 16); /* delta +-120 */
        ev.xclient.data.l[3] = (long)((ry & 0xFFFF) << 16 | (rx & 0xFFFF)); /* screen x, y */
        for (long i = 0; i < lines; i++)
            XSendEvent(dpy, win, False, NoEventMask, &ev);
    }
    XSync(dpy, False);
    XSetErrorHandler(old);
    if (!ok || post != None)
        return 0;

    int have_pointer = XQueryPointer(dpy, root, &r, &c, &px, &py, &wx, &wy, &mask);
    int screen = XScreenNumberOfScreen(wa.screen);
    unsigned button = lParam < 0 ? 4 : 5;
    XTestFakeMotionEvent(dpy, screen, rx, ry, CurrentTime);
    XFlush(dpy);
    for (long i = 0; i < lines; i++) {
        XTestFakeButtonEvent(dpy, button, True, CurrentTime);
        XFlush(dpy);
        XTestFakeButtonEvent(dpy, button, False, CurrentTime);
        XFlush(dpy);
    }
    if (have_pointer) {
        XTestFakeMotionEvent(dpy, screen, px, py, CurrentTime);
        XFlush(dpy);
    }
    return 0;
}

intptr_t CreateFontIndirect(void *logfont)
{
    (void)logfont;
    return 0;   /* Font.FromHfont(IntPtr.Zero) gives Mono's default font */
}

int HideCaret(intptr_t hWnd)
{
    (void)hWnd;
    return 1;
}

int TouchCalibrate(void)
{
    return 1;   /* no touch panel to calibrate */
}

/* SYSTEMTIME: eight WORDs, year, month, day of week, day, hour, minute, second, milliseconds. */
int SetLocalTime(const uint16_t *st)
{
    fprintf(stderr, "SetLocalTime: %04u-%02u-%02u %02u:%02u:%02u\n",
            st[0], st[1], st[3], st[4], st[5], st[6]);
    fflush(stderr);
    return 1;   /* report success; this machine's clock is never touched */
}
