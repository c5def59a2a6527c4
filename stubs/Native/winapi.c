/*
 * Stands in for the Windows DLL entry points that 003_Dalvonia calls through DllImport:
 *   shell32.dll   CommandLineToArgvW, SetCurrentProcessExplicitAppUserModelID
 *   user32.dll    ExitWindowsEx, SetForegroundWindow, SendMessage, SetProcessDPIAware, GetLastInputInfo
 *   SHCore.dll    SetProcessDpiAwareness, GetProcessDpiAwareness
 *   advapi32.dll  SetNamedSecurityInfoW, ConvertStringSidToSid
 *   dwmapi.dll    DwmExtendFrameIntoClientArea, DwmSetWindowAttribute
 * Built with gcc into libwinapi.so beside Dalvonia.dll; the <dllmap> lines of 003_Dalvonia/App.config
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
#include <time.h>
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

/* The windows here are mono's, whose messages the native side cannot reach: the message (a
 * WM_PAINT to repaint at once) is not delivered and the answer is 0; the window paints itself
 * on its own turn. */
intptr_t SendMessage(void *hWnd, int Msg, intptr_t wParam, intptr_t lParam)
{
    (void)hWnd;
    (void)Msg;
    (void)wParam;
    (void)lParam;
    return 0;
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

__attribute__((constructor)) static void on_load(void)
{
    s_loadTick = tick_count();
}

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
    static void *x11, *xss;
    void *(*open_display)(const char *);
    int (*close_display)(void *);
    unsigned long (*root_window)(void *);
    int (*query_ext)(void *, int *, int *);
    XssInfo *(*alloc_info)(void);
    int (*query_info)(void *, unsigned long, XssInfo *);
    int (*x_free)(void *);
    void *dpy;
    XssInfo *info;
    int ev, er;
    long idle = -1;

    if (!getenv("DISPLAY"))
        return -1;
    if (!x11)
        x11 = dlopen("libX11.so.6", RTLD_LAZY);
    if (!xss)
        xss = dlopen("libXss.so.1", RTLD_LAZY);
    if (!x11 || !xss)
        return -1;
    open_display = (void *(*)(const char *))dlsym(x11, "XOpenDisplay");
    close_display = (int (*)(void *))dlsym(x11, "XCloseDisplay");
    root_window = (unsigned long (*)(void *))dlsym(x11, "XDefaultRootWindow");
    x_free = (int (*)(void *))dlsym(x11, "XFree");
    query_ext = (int (*)(void *, int *, int *))dlsym(xss, "XScreenSaverQueryExtension");
    alloc_info = (XssInfo *(*)(void))dlsym(xss, "XScreenSaverAllocInfo");
    query_info = (int (*)(void *, unsigned long, XssInfo *))dlsym(xss, "XScreenSaverQueryInfo");
    if (!open_display || !close_display || !root_window || !x_free || !query_ext || !alloc_info || !query_info)
        return -1;
    if (!(dpy = open_display(NULL)))
        return -1;
    if (query_ext(dpy, &ev, &er) && (info = alloc_info()))
    {
        if (query_info(dpy, root_window(dpy), info))
            idle = (long)info->idle;
        x_free(info);
    }
    close_display(dpy);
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
