/*
 * Stands in for the Windows DLL entry points that 003_Dalvonia calls through DllImport:
 *   shell32.dll   CommandLineToArgvW, SetCurrentProcessExplicitAppUserModelID
 *   user32.dll    ExitWindowsEx, SetForegroundWindow, FindWindow, SendMessage, SetProcessDPIAware,
 *                 GetLastInputInfo, ReleaseCapture
 *   SHCore.dll    SetProcessDpiAwareness, GetProcessDpiAwareness
 *   advapi32.dll  SetNamedSecurityInfoW, ConvertStringSidToSid
 *   dwmapi.dll    DwmExtendFrameIntoClientArea, DwmSetWindowAttribute
 * Built with gcc into libwinapi.so beside Dalvonia.exe; the <dllmap> lines of 003_Dalvonia/App.config
 * send the DLL names there under mono.
 *
 * Shapes follow the C# declarations as mono marshals them on Linux: LPWStr and CharSet.Unicode strings
 * arrive as UTF-16, other strings as UTF-8, bool is a 4-byte int, out/ref parameters are pointers.
 * Where a declaration has SetLastError = true, mono reads errno after the call, so failures set errno to
 * the Windows error code.
 *
 * Nothing here acts on the machine's session: ExitWindowsEx logs nobody off and powers nothing down, it
 * returns 0 (failure); SetForegroundWindow and the two DWM calls accept their arguments and change no
 * window (the X11 window manager owns the frames here).
 */
#define _GNU_SOURCE
#include <ctype.h>
#include <dlfcn.h>
#include <errno.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <time.h>
#include <pthread.h>
#include <stddef.h>
#include <stdio.h>
#include <sys/mman.h>
#include <sys/socket.h>
#include <sys/uio.h>
#include <sys/un.h>
#include <unistd.h>

typedef uint16_t WCHAR;
typedef int32_t HRESULT;

#define S_OK                    ((HRESULT)0)
#define E_ACCESSDENIED          ((HRESULT)0x80070005)
#define E_HANDLE                ((HRESULT)0x80070006)
#define E_INVALIDARG            ((HRESULT)0x80070057)

#define ERROR_SUCCESS           0
#define ERROR_NOT_ENOUGH_MEMORY 8
#define ERROR_INVALID_PARAMETER 87
#define ERROR_CALL_NOT_IMPLEMENTED 120
#define ERROR_INVALID_SID       1337

static size_t wlen(const WCHAR *s)
{
    size_t n = 0;
    while (s[n])
        n++;
    return n;
}

static int is_blank(WCHAR c)
{
    return c == ' ' || c == '\t';
}

/* ---- shell32 ---------------------------------------------------------------------------------- */

/*
 * Splits the command line with the shell's rules into one malloc'd block: argc+1 pointers (the last
 * NULL) followed by the strings, so the caller frees it with one Marshal.FreeHGlobal (free here).
 * The first argument is the program path: it ends at the next quote when it starts with one, else at
 * the first blank, and backslashes are plain there. In the others, 2n backslashes before a quote give
 * n backslashes and the quote opens or closes quoting; 2n+1 give n backslashes and a literal quote;
 * backslashes before anything else stay as they are; inside quotes "" gives a literal quote and ends
 * the quoting. An empty line gives the path of the running program.
 */
static int split_args(const WCHAR *s, WCHAR **argv, WCHAR *d)
{
    int argc = 0;

    /* program path */
    if (argv)
        argv[argc] = d;
    if (*s == '"')
    {
        s++;
        while (*s && *s != '"')
        {
            if (d)
                *d++ = *s;
            s++;
        }
        if (*s == '"')
            s++;
    }
    else
    {
        while (*s && !is_blank(*s))
        {
            if (d)
                *d++ = *s;
            s++;
        }
    }
    if (d)
        *d++ = 0;
    argc++;

    for (;;)
    {
        int quoted = 0;
        size_t bs = 0;

        while (is_blank(*s))
            s++;
        if (!*s)
            break;
        if (argv)
            argv[argc] = d;
        argc++;
        while (*s && (quoted || !is_blank(*s)))
        {
            if (*s == '\\')
            {
                bs++;
                s++;
                continue;
            }
            if (*s == '"')
            {
                size_t keep = bs / 2;
                if (d)
                    while (keep--)
                        *d++ = '\\';
                s++;
                if (bs % 2)
                {
                    if (d)
                        *d++ = '"';
                }
                else if (quoted && *s == '"')
                {
                    if (d)
                        *d++ = '"';
                    s++;
                    quoted = 0;
                }
                else
                {
                    quoted = !quoted;
                }
                bs = 0;
                continue;
            }
            if (d)
                while (bs)
                {
                    *d++ = '\\';
                    bs--;
                }
            bs = 0;
            if (d)
                *d++ = *s;
            s++;
        }
        if (d)
        {
            while (bs--)
                *d++ = '\\';
            *d++ = 0;
        }
    }
    return argc;
}

/* Decodes UTF-8 into UTF-16 (at most max-1 units, then a terminator). */
static void utf8_to_utf16(const unsigned char *s, size_t n, WCHAR *d, size_t max)
{
    size_t i = 0, o = 0;

    while (i < n && o + 2 < max)
    {
        uint32_t c = s[i];
        int more = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        if (more)
            c &= 0x3F >> more;
        i++;
        while (more-- && i < n)
            c = (c << 6) | (s[i++] & 0x3F);
        if (c >= 0x10000)
        {
            c -= 0x10000;
            d[o++] = (WCHAR)(0xD800 | (c >> 10));
            d[o++] = (WCHAR)(0xDC00 | (c & 0x3FF));
        }
        else
            d[o++] = (WCHAR)c;
    }
    d[o] = 0;
}

WCHAR **CommandLineToArgvW(const WCHAR *lpCmdLine, int *pNumArgs)
{
    WCHAR **argv;
    size_t chars;
    int argc;

    if (!pNumArgs)
    {
        errno = ERROR_INVALID_PARAMETER;
        return NULL;
    }
    if (!lpCmdLine || !*lpCmdLine)
    {
        char path[4096];
        ssize_t n = readlink("/proc/self/exe", path, sizeof(path));
        argv = malloc(2 * sizeof(WCHAR *) + sizeof(path) * sizeof(WCHAR));
        if (!argv)
        {
            errno = ERROR_NOT_ENOUGH_MEMORY;
            return NULL;
        }
        argv[0] = (WCHAR *)(argv + 2);
        argv[1] = NULL;
        utf8_to_utf16((const unsigned char *)path, n < 0 ? 0 : (size_t)n, argv[0], sizeof(path));
        *pNumArgs = 1;
        return argv;
    }

    /* every string is at most as long as the line, plus its terminator */
    argc = split_args(lpCmdLine, NULL, NULL);
    chars = wlen(lpCmdLine) + (size_t)argc;
    argv = malloc((size_t)(argc + 1) * sizeof(WCHAR *) + chars * sizeof(WCHAR));
    if (!argv)
    {
        errno = ERROR_NOT_ENOUGH_MEMORY;
        return NULL;
    }
    split_args(lpCmdLine, argv, (WCHAR *)(argv + argc + 1));
    argv[argc] = NULL;
    *pNumArgs = argc;
    return argv;
}

static WCHAR s_appUserModelId[129];

/* Keeps the ID (at most 128 characters); nothing on this desktop groups windows by it. */
int SetCurrentProcessExplicitAppUserModelID(const WCHAR *appId)
{
    size_t n;

    if (!appId || !*appId || (n = wlen(appId)) > 128)
        return E_INVALIDARG;
    memcpy(s_appUserModelId, appId, (n + 1) * sizeof(WCHAR));
    return S_OK;
}

/* ---- user32 / SHCore -------------------------------------------------------------------------- */

/* Logs nobody off and shuts nothing down: always 0, as when the caller lacks the privilege. */
int ExitWindowsEx(int uFlags, int dwReason)
{
    (void)uFlags;
    (void)dwReason;
    return 0;
}

int SetForegroundWindow(void *hWnd)
{
    return hWnd != NULL;
}

/* Mono's X11 driver holds the pointer grab of a pressed button and lets it go on release: nothing to free. */
int ReleaseCapture(void)
{
    return 1;
}

/* -1 until the process sets it; then 0 unaware, 1 system aware, 2 per-monitor aware. It is set once. */
static int s_dpiAwareness = -1;

int SetProcessDPIAware(void)
{
    if (s_dpiAwareness < 0)
        s_dpiAwareness = 1;
    return 1;
}

HRESULT SetProcessDpiAwareness(int awareness)
{
    if (awareness < 0 || awareness > 2)
        return E_INVALIDARG;
    if (s_dpiAwareness >= 0)
        return E_ACCESSDENIED;
    s_dpiAwareness = awareness;
    return S_OK;
}

/* hprocess NULL or the pseudo handle -1 is this process; no other process can be asked here. */
HRESULT GetProcessDpiAwareness(void *hprocess, int *awareness)
{
    if (!awareness || (hprocess && hprocess != (void *)(intptr_t)-1))
        return E_INVALIDARG;
    *awareness = s_dpiAwareness < 0 ? 0 : s_dpiAwareness;
    return S_OK;
}

typedef struct
{
    uint32_t cbSize;
    uint32_t dwTime;
} LASTINPUTINFO;

/* Milliseconds of the monotonic clock, the count mono's Environment.TickCount reads. */
static uint32_t tick_count(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return (uint32_t)((uint64_t)ts.tv_sec * 1000u + (uint64_t)ts.tv_nsec / 1000000u);
}

static uint32_t s_loadTick;

static void start_copydata_listener(void);

__attribute__((constructor)) static void on_load(void)
{
    s_loadTick = tick_count();
    start_copydata_listener();
}

/* ---- user32: window messages between programs ------------------------------------------------- */

/*
 * On Windows, FindWindow finds another program's top-level window by its title, and SendMessage with
 * WM_COPYDATA copies a COPYDATASTRUCT into that program, whose window procedure gets a pointer valid in
 * its own memory. Here the windows are mono's X11 windows. A mono Form's Handle is its client window,
 * the only child of the X window that carries the title, and mono's X11 driver hands a ClientMessage of
 * type _SWF_PostMessageAtom (data: hwnd, message, wParam, lParam) to the window procedure of hwnd.
 * So every process that loads this library listens on the abstract Unix socket
 * "winapi-copydata-<pid>" (same user only). The sender asks the X server (X-Resource extension) for the
 * pid of the window's owner and writes the text there; that process's listener copies it into its own
 * memory below 2 GB (a ClientMessage carries 32-bit values) and posts WM_COPYDATA to its window.
 * SendMessage answers 1 when the text was handed over and 0 when not; the window procedure's own answer
 * is not carried back. Other messages (MainSmall's WM_PAINT to repaint at once) are not delivered
 * and answer 0; the window paints itself on its own turn.
 */

#define WM_COPYDATA 0x004A
#ifndef MAP_32BIT
#define MAP_32BIT 0   /* where there is no such flag, the address hint asks for low memory */
#endif

typedef unsigned long XID;

typedef struct
{
    intptr_t dwData;
    int32_t cbData;
    void *lpData;
} COPYDATASTRUCT;

/* What the sender writes to the listener, followed by cbData bytes. */
typedef struct
{
    uint32_t window;
    int32_t wParam;
    int64_t dwData;
    int32_t cbData;
} CopyDataHead;

/* The XClientMessageEvent of Xlib in an XEvent-sized buffer, so no X headers are needed to build. */
typedef union
{
    struct
    {
        int type;
        unsigned long serial;
        int send_event;
        void *display;
        XID window;
        XID message_type;
        int format;
        long l[5];
    } c;
    long pad[24];
} XClientEvent;

static struct
{
    void *(*OpenDisplay)(const char *);
    int (*CloseDisplay)(void *);
    XID (*DefaultRootWindow)(void *);
    int (*QueryTree)(void *, XID, XID *, XID *, XID **, unsigned int *);
    int (*GetWindowProperty)(void *, XID, XID, long, long, int, XID, XID *, int *, unsigned long *,
                             unsigned long *, unsigned char **);
    XID (*InternAtom)(void *, const char *, int);
    int (*SendEvent)(void *, XID, int, long, XClientEvent *);
    int (*Sync)(void *, int);
    int (*Free)(void *);
    void *(*SetErrorHandler)(void *);
} X;
static int s_xLoaded;

static void load_x11_once(void)
{
    void *lib = dlopen("libX11.so.6", RTLD_LAZY);

#define LOAD_X(f) (*(void **)&X.f = lib ? dlsym(lib, "X" #f) : NULL)
    s_xLoaded = LOAD_X(OpenDisplay) && LOAD_X(CloseDisplay) && LOAD_X(DefaultRootWindow) && LOAD_X(QueryTree)
        && LOAD_X(GetWindowProperty) && LOAD_X(InternAtom) && LOAD_X(SendEvent) && LOAD_X(Sync)
        && LOAD_X(Free) && LOAD_X(SetErrorHandler);
#undef LOAD_X
}

/* libX11 loaded once; 0 when it is not there. */
static int load_x11(void)
{
    static pthread_once_t s_once = PTHREAD_ONCE_INIT;
    pthread_once(&s_once, load_x11_once);
    return s_xLoaded;
}

/* An X error (a window that went away while it was read) is skipped, not fatal. */
static int ignore_x_error(void *dpy, void *error)
{
    (void)dpy;
    (void)error;
    return 0;
}

/* True when the text property atomName of w is text (for WM_CLASS: its second part, the class). */
static int x_property_is(void *dpy, XID w, const char *atomName, const char *text, int classPart)
{
    XID atom = X.InternAtom(dpy, atomName, 1), type;
    int format, match = 0;
    unsigned long n, after;
    unsigned char *data = NULL;
    const char *s;

    if (!atom || X.GetWindowProperty(dpy, w, atom, 0, 1024, 0, 0, &type, &format, &n, &after, &data) != 0)
        return 0;
    if (data && format == 8)
    {
        s = (const char *)data;
        if (classPart)
            s = strlen(s) + 1 < n ? s + strlen(s) + 1 : "";
        match = strcasecmp(s, text) == 0;
    }
    if (data)
        X.Free(data);
    return match;
}

/* The first window under w, searched level by level to the given depth, with that class and title. */
static XID x_find(void *dpy, XID w, const char *className, const char *windowName, int depth)
{
    XID root, parent, *kids = NULL, found = 0;
    unsigned int n = 0, i;

    if (!X.QueryTree(dpy, w, &root, &parent, &kids, &n))
        return 0;
    for (i = 0; i < n && !found; i++)
        if ((!windowName || x_property_is(dpy, kids[i], "_NET_WM_NAME", windowName, 0)
                || x_property_is(dpy, kids[i], "WM_NAME", windowName, 0))
            && (!className || x_property_is(dpy, kids[i], "WM_CLASS", className, 1)))
            found = kids[i];
    for (i = 0; i < n && !found && depth > 1; i++)
        found = x_find(dpy, kids[i], className, windowName, depth - 1);
    if (kids)
        X.Free(kids);
    return found;
}

/*
 * The top-level window with this class (WM_CLASS) and title, either NULL for any, compared without
 * case; window-manager frames are looked through. The answer is the handle mono gives that Form: the
 * titled window's only child, else the titled window. 0 when there is none or no display.
 */
int FindWindow(const char *lpClassName, const char *lpWindowName)
{
    void *dpy, *oldHandler;
    XID found, root, parent, *kids = NULL;
    unsigned int n = 0;

    if (!getenv("DISPLAY") || !load_x11() || !(dpy = X.OpenDisplay(NULL)))
        return 0;
    oldHandler = X.SetErrorHandler((void *)ignore_x_error);
    found = x_find(dpy, X.DefaultRootWindow(dpy), lpClassName, lpWindowName, 3);
    if (found && X.QueryTree(dpy, found, &root, &parent, &kids, &n) && n == 1)
        found = kids[0];
    if (kids)
        X.Free(kids);
    X.Sync(dpy, 0);
    X.SetErrorHandler(oldHandler);
    X.Sync(dpy, 0);
    X.CloseDisplay(dpy);
    return (int)found;
}

/* xcb's extension and request descriptions, as libxcb declares them. */
typedef struct
{
    const char *name;
    int global_id;
} XcbExtension;

typedef struct
{
    size_t count;
    XcbExtension *ext;
    uint8_t opcode;
    uint8_t isvoid;
} XcbRequest;

/* The pid of the X client that created window w (X-Resource QueryClientIds with the PID mask), or 0. */
static long x_window_pid(uint32_t w)
{
    static XcbExtension s_xres = { "X-Resource", 0 };
    void *xcb = dlopen("libxcb.so.1", RTLD_LAZY);
    void *(*connect_)(const char *, int *);
    int (*has_error)(void *);
    unsigned int (*send_request)(void *, int, struct iovec *, const XcbRequest *);
    void *(*wait_for_reply)(void *, unsigned int, void **);
    void (*disconnect)(void *);
    uint32_t body[4] = { 0, 1, w, 2 };   /* header (xcb fills it), one spec: client of w, PID mask */
    struct iovec iov[3];
    XcbRequest req = { 1, &s_xres, 4, 0 };   /* minor opcode 4: QueryClientIds */
    void *c, *error = NULL;
    uint8_t *reply = NULL, *p;
    uint32_t count;
    unsigned int seq;
    long pid = 0;

    if (!xcb)
        return 0;
    *(void **)&connect_ = dlsym(xcb, "xcb_connect");
    *(void **)&has_error = dlsym(xcb, "xcb_connection_has_error");
    *(void **)&send_request = dlsym(xcb, "xcb_send_request");
    *(void **)&wait_for_reply = dlsym(xcb, "xcb_wait_for_reply");
    *(void **)&disconnect = dlsym(xcb, "xcb_disconnect");
    if (!connect_ || !has_error || !send_request || !wait_for_reply || !disconnect)
        return 0;
    c = connect_(NULL, NULL);
    iov[2].iov_base = body;
    iov[2].iov_len = sizeof(body);
    /* xcb uses the two iovecs before the request for itself; 1 is XCB_REQUEST_CHECKED */
    if (!has_error(c) && (seq = send_request(c, 1, iov + 2, &req)) != 0)
        reply = wait_for_reply(c, seq, &error);
    if (reply)
    {
        /* 32-byte header with the count at 8, then per id: client, mask, value length in bytes, value */
        memcpy(&count, reply + 8, 4);
        for (p = reply + 32; count--; p += 12 + ((uint32_t *)p)[2])
            if (((uint32_t *)p)[1] == 2 && ((uint32_t *)p)[2] == 4)
                pid = ((uint32_t *)p)[3];
    }
    free(reply);
    free(error);
    disconnect(c);
    return pid;
}

static socklen_t copydata_address(struct sockaddr_un *addr, long pid)
{
    int n;

    memset(addr, 0, sizeof(*addr));
    addr->sun_family = AF_UNIX;
    n = snprintf(addr->sun_path + 1, sizeof(addr->sun_path) - 1, "winapi-copydata-%ld", pid);
    return (socklen_t)(offsetof(struct sockaddr_un, sun_path) + 1 + (size_t)n);
}

static int io_all(int fd, void *buf, size_t n, int writing)
{
    ssize_t done;

    while (n)
    {
        done = writing ? send(fd, buf, n, MSG_NOSIGNAL) : recv(fd, buf, n, 0);
        if (done < 0 && errno == EINTR)
            continue;
        if (done <= 0)
            return 0;
        buf = (char *)buf + done;
        n -= (size_t)done;
    }
    return 1;
}

static int send_copydata(uint32_t window, int32_t wParam, const COPYDATASTRUCT *cds)
{
    CopyDataHead head = { window, wParam, cds->dwData, cds->lpData && cds->cbData > 0 ? cds->cbData : 0 };
    struct sockaddr_un addr;
    socklen_t len;
    char ok = 0;
    long pid;
    int fd;

    if (!window || (pid = x_window_pid(window)) <= 0 || (fd = socket(AF_UNIX, SOCK_STREAM | SOCK_CLOEXEC, 0)) < 0)
        return 0;
    len = copydata_address(&addr, pid);
    if (connect(fd, (struct sockaddr *)&addr, len) == 0 && io_all(fd, &head, sizeof(head), 1)
        && io_all(fd, cds->lpData, (size_t)head.cbData, 1))
        io_all(fd, &ok, 1, 0);
    close(fd);
    return ok == 1;
}

/* hWnd and wParam are 32-bit on the C# side, so only their low halves are read. */
intptr_t SendMessage(void *hWnd, int Msg, intptr_t wParam, intptr_t lParam)
{
    if (Msg == WM_COPYDATA && lParam)
        return send_copydata((uint32_t)(uintptr_t)hWnd, (int32_t)wParam, (const COPYDATASTRUCT *)lParam);
    return 0;
}

/* Posts WM_COPYDATA with cds to window, through this process's own X connection to mono's queue. */
static int post_copydata(uint32_t window, int32_t wParam, COPYDATASTRUCT *cds)
{
    static void *s_dpy;
    static XID s_postAtom;
    XClientEvent ev;
    int ok;

    if (!s_dpy && load_x11() && (s_dpy = X.OpenDisplay(NULL)))
        s_postAtom = X.InternAtom(s_dpy, "_SWF_PostMessageAtom", 0);
    if (!s_dpy)
        return 0;
    memset(&ev, 0, sizeof(ev));
    ev.c.type = 33;   /* ClientMessage */
    ev.c.window = window;
    ev.c.message_type = s_postAtom;
    ev.c.format = 32;
    ev.c.l[0] = (long)window;
    ev.c.l[1] = WM_COPYDATA;
    ev.c.l[2] = wParam;
    ev.c.l[3] = (long)(intptr_t)cds;
    ok = X.SendEvent(s_dpy, window, 0, 0, &ev);
    X.Sync(s_dpy, 0);
    return ok != 0;
}

/*
 * Takes one sender at a time. Each text lives in its own block until eight later ones have come, long
 * after the window procedure has read it.
 */
static void *copydata_listener(void *arg)
{
    static COPYDATASTRUCT *s_blocks[8];
    static size_t s_sizes[8];
    static int s_next;
    int server = (int)(intptr_t)arg, fd;
    struct ucred peer;
    socklen_t peerLen;
    CopyDataHead head;
    COPYDATASTRUCT *cds;
    size_t size;
    char ok;

    for (;;)
    {
        if ((fd = accept4(server, NULL, NULL, SOCK_CLOEXEC)) < 0)
        {
            if (errno == EINTR || errno == ECONNABORTED)
                continue;
            return NULL;
        }
        ok = 0;
        peerLen = sizeof(peer);
        if (getsockopt(fd, SOL_SOCKET, SO_PEERCRED, &peer, &peerLen) == 0 && peer.uid == getuid()
            && io_all(fd, &head, sizeof(head), 0) && head.cbData >= 0)
        {
            size = sizeof(COPYDATASTRUCT) + (size_t)head.cbData;
            cds = mmap((void *)0x40000000, size, PROT_READ | PROT_WRITE, MAP_PRIVATE | MAP_ANONYMOUS | MAP_32BIT, -1, 0);
            if (cds != MAP_FAILED && (uintptr_t)cds + size > 0x7FFFFFFF)
            {
                munmap(cds, size);
                cds = MAP_FAILED;
            }
            if (cds != MAP_FAILED)
            {
                cds->dwData = (intptr_t)head.dwData;
                cds->cbData = head.cbData;
                cds->lpData = head.cbData ? (void *)(cds + 1) : NULL;
                if (io_all(fd, cds + 1, (size_t)head.cbData, 0) && post_copydata(head.window, head.wParam, cds))
                {
                    ok = 1;
                    if (s_blocks[s_next])
                        munmap(s_blocks[s_next], s_sizes[s_next]);
                    s_blocks[s_next] = cds;
                    s_sizes[s_next] = size;
                    s_next = (s_next + 1) % 8;
                }
                else
                    munmap(cds, size);
            }
        }
        io_all(fd, &ok, 1, 1);
        close(fd);
    }
}

static void start_copydata_listener(void)
{
    struct sockaddr_un addr;
    socklen_t len = copydata_address(&addr, (long)getpid());
    pthread_t thread;
    int fd;

    if (!getenv("DISPLAY") || (fd = socket(AF_UNIX, SOCK_STREAM | SOCK_CLOEXEC, 0)) < 0)
        return;
    if (bind(fd, (struct sockaddr *)&addr, len) != 0 || listen(fd, 8) != 0
        || pthread_create(&thread, NULL, copydata_listener, (void *)(intptr_t)fd) != 0)
    {
        close(fd);
        return;
    }
    pthread_detach(thread);
}

/* ---- user32: last input (on the libX11 of the section above) ---------------------------------- */

/* XScreenSaverInfo of libXss, declared here so no X headers are needed to build. */
typedef struct
{
    unsigned long window;
    int state;
    int kind;
    unsigned long til_or_since;
    unsigned long idle;
    unsigned long eventMask;
} XssInfo;

/* Milliseconds since the display's last keyboard or mouse input, or -1 without a display or libXss. */
static long x_idle_ms(void)
{
    static void *xss;
    int (*query_ext)(void *, int *, int *);
    XssInfo *(*alloc_info)(void);
    int (*query_info)(void *, XID, XssInfo *);
    void *dpy;
    XssInfo *info;
    int ev, er;
    long idle = -1;

    if (!getenv("DISPLAY") || !load_x11())
        return -1;
    if (!xss)
        xss = dlopen("libXss.so.1", RTLD_LAZY);
    if (!xss)
        return -1;
    query_ext = (int (*)(void *, int *, int *))dlsym(xss, "XScreenSaverQueryExtension");
    alloc_info = (XssInfo *(*)(void))dlsym(xss, "XScreenSaverAllocInfo");
    query_info = (int (*)(void *, XID, XssInfo *))dlsym(xss, "XScreenSaverQueryInfo");
    if (!query_ext || !alloc_info || !query_info)
        return -1;
    if (!(dpy = X.OpenDisplay(NULL)))
        return -1;
    if (query_ext(dpy, &ev, &er) && (info = alloc_info()))
    {
        if (query_info(dpy, X.DefaultRootWindow(dpy), info))
            idle = (long)info->idle;
        X.Free(info);
    }
    X.CloseDisplay(dpy);
    return idle;
}

/*
 * dwTime is the tick count of the last input: now minus the display's idle time. Without a display
 * no input reaches this session, so it is the tick at which this library was loaded.
 */
int GetLastInputInfo(LASTINPUTINFO *plii)
{
    long idle;

    if (!plii || plii->cbSize != sizeof(LASTINPUTINFO))
        return 0;
    idle = x_idle_ms();
    plii->dwTime = idle < 0 ? s_loadTick : tick_count() - (uint32_t)idle;
    return 1;
}

/* ---- advapi32 --------------------------------------------------------------------------------- */

/*
 * Turns "S-1-<authority>-<sub>..." into a binary SID (revision, count, 6-byte big-endian authority,
 * 32-bit sub-authorities) in a malloc'd block that the caller owns.
 */
int ConvertStringSidToSid(const char *stringSid, void **sid)
{
    uint32_t subs[15];
    unsigned long long authority;
    const char *p;
    char *end;
    uint8_t *out;
    int count = 0;

    if (!stringSid || !sid)
    {
        errno = ERROR_INVALID_PARAMETER;
        return 0;
    }
    if (stringSid[0] != 'S' || stringSid[1] != '-' || stringSid[2] != '1'
        || stringSid[3] != '-')
        goto invalid;
    p = stringSid + 4;
    errno = 0;
    if (p[0] == '0' && (p[1] == 'x' || p[1] == 'X') && isxdigit((unsigned char)p[2]))
        authority = strtoull(p + 2, &end, 16);
    else if (isdigit((unsigned char)p[0]))
        authority = strtoull(p, &end, 10);
    else
        goto invalid;
    if (errno || authority > 0xFFFFFFFFFFFFull)
        goto invalid;
    p = end;
    while (*p == '-')
    {
        unsigned long long v;
        p++;
        if (count == 15 || !isdigit((unsigned char)*p))
            goto invalid;
        errno = 0;
        v = strtoull(p, &end, 10);
        if (errno || v > 0xFFFFFFFFull)
            goto invalid;
        subs[count++] = (uint32_t)v;
        p = end;
    }
    if (*p)
        goto invalid;

    out = malloc(8 + 4 * (size_t)count);
    if (!out)
    {
        errno = ERROR_NOT_ENOUGH_MEMORY;
        return 0;
    }
    out[0] = 1;
    out[1] = (uint8_t)count;
    for (int i = 0; i < 6; i++)
        out[2 + i] = (uint8_t)(authority >> (8 * (5 - i)));
    memcpy(out + 8, subs, 4 * (size_t)count);
    *sid = out;
    return 1;

invalid:
    errno = ERROR_INVALID_SID;
    return 0;
}

/*
 * Object types 0-12 as SE_OBJECT_TYPE numbers them. The only kind the code sets is a named kernel object
 * (SE_KERNEL_OBJECT, 6); mono keeps named mutexes, events and mappings inside the process, so no other
 * user can reach them and there is no access list to change: the call succeeds. Other kinds are not
 * carried out here.
 */
uint32_t SetNamedSecurityInfoW(const WCHAR *pObjectName, int objectType, uint32_t securityInfo,
                               void *psidOwner, void *psidGroup, void *pDacl, void *pSacl)
{
    (void)securityInfo;
    (void)psidOwner;
    (void)psidGroup;
    (void)pDacl;
    (void)pSacl;
    if (!pObjectName || objectType < 0 || objectType > 12)
        return ERROR_INVALID_PARAMETER;
    if (objectType != 6)
        return ERROR_CALL_NOT_IMPLEMENTED;
    return ERROR_SUCCESS;
}

/* ---- dwmapi ----------------------------------------------------------------------------------- */

typedef struct
{
    int leftWidth;
    int rightWidth;
    int topHeight;
    int bottomHeight;
} MARGINS;

HRESULT DwmExtendFrameIntoClientArea(void *hWnd, const MARGINS *pMarInset)
{
    if (!hWnd)
        return E_HANDLE;
    if (!pMarInset)
        return E_INVALIDARG;
    return S_OK;
}

/*
 * Takes the attributes the code sets, each a 4-byte value: 19 and 20 (dark mode), 34 (border colour),
 * 35 (caption colour); others are refused as the system refuses unknown ones.
 */
HRESULT DwmSetWindowAttribute(void *hwnd, int attr, const void *attrValue, int attrSize)
{
    if (!hwnd)
        return E_HANDLE;
    if (!attrValue || attrSize != 4 || (attr != 19 && attr != 20 && attr != 34 && attr != 35))
        return E_INVALIDARG;
    return S_OK;
}
