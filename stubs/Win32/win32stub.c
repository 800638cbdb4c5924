/*
 * Stands in for the Windows DLLs user32, gdi32, kernel32, dwmapi and ole32 under mono on Linux.
 * It exports the functions that the project's DllImports name. Tables kept here answer what
 * needs a stored value (registered messages, hooks, window long values); what concerns Mono's
 * own windows goes through the functions that Win32Stub.Win32Host registers with w32s_register.
 */
#define _GNU_SOURCE
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>
#include <pthread.h>
#include <sys/syscall.h>

typedef intptr_t LRESULT;
typedef void *HWND;
typedef uint16_t WCHAR;
typedef struct { int32_t left, top, right, bottom; } RECT;
typedef struct { int32_t x, y; } POINT;

typedef LRESULT (*WNDPROC)(HWND, uint32_t, intptr_t, intptr_t);
typedef int32_t (*HOOKPROC)(int32_t, intptr_t, intptr_t);
typedef int32_t (*WNDENUMPROC)(HWND, intptr_t);
typedef int32_t (*MONITORENUMPROC)(void *, void *, RECT *, intptr_t);

/* what w32s_query answers */
enum {
	Q_ISWINDOW = 1, Q_VISIBLE, Q_ENABLED, Q_OWNER, Q_PARENT, Q_STYLE, Q_EXSTYLE, Q_THREAD,
	Q_ACTIVE, Q_SETACTIVE, Q_ENABLE, Q_SETOWNER, Q_NEXTCHILD, Q_GETDC, Q_RELEASEDC, Q_DESTROY, Q_LCID
};

/* functions of the managed part */
enum { F_DELIVER, F_POST, F_QUERY, F_RECT, F_TEXT, F_SETPOS, F_MEASURE, F_COUNT };
static void *host[F_COUNT];

typedef LRESULT (*deliver_fn)(HWND, uint32_t, intptr_t, intptr_t);
typedef int32_t (*post_fn)(HWND, uint32_t, intptr_t, intptr_t);
typedef intptr_t (*query_fn)(HWND, int32_t, intptr_t);
typedef int32_t (*rect_fn)(HWND, int32_t, RECT *);
typedef int32_t (*text_fn)(HWND, int32_t, WCHAR *, int32_t);
typedef int32_t (*measure_fn)(void *, const char *, int32_t, int32_t *);
typedef int32_t (*setpos_fn)(HWND, HWND, int32_t, int32_t, int32_t, int32_t, int32_t);

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static RECT screen = { 0, 0, 1024, 768 };
static RECT workArea = { 0, 0, 1024, 768 };

void w32s_register(int32_t slot, void *fn)
{
	if (slot >= 0 && slot < F_COUNT) host[slot] = fn;
}

void w32s_set_screen(int32_t l, int32_t t, int32_t r, int32_t b, int32_t wl, int32_t wt, int32_t wr, int32_t wb)
{
	screen.left = l; screen.top = t; screen.right = r; screen.bottom = b;
	workArea.left = wl; workArea.top = wt; workArea.right = wr; workArea.bottom = wb;
}

static intptr_t query(HWND hwnd, int32_t what, intptr_t arg)
{
	return host[F_QUERY] ? ((query_fn)host[F_QUERY])(hwnd, what, arg) : 0;
}

/* ---------- kernel32 ---------- */

uint32_t GetCurrentThreadId(void) { return (uint32_t)syscall(SYS_gettid); }
uint32_t GetCurrentProcessId(void) { return (uint32_t)getpid(); }
int32_t GetUserDefaultLCID(void) { return (int32_t)query(NULL, Q_LCID, 0); }

/* ---------- registered messages ---------- */

#define MAX_ATOMS 256
static WCHAR *atoms[MAX_ATOMS];
static int atomCount;

static int wlen(const WCHAR *s) { int n = 0; while (s[n]) n++; return n; }

static int wsame(const WCHAR *a, const WCHAR *b, int ignoreCase)
{
	for (;; a++, b++) {
		WCHAR x = *a, y = *b;
		if (ignoreCase) {
			if (x >= 'a' && x <= 'z') x -= 32;
			if (y >= 'a' && y <= 'z') y -= 32;
		}
		if (x != y) return 0;
		if (!x) return 1;
	}
}

uint32_t RegisterWindowMessageW(const WCHAR *name)
{
	uint32_t id = 0;
	int i;
	if (!name || !*name) return 0;
	pthread_mutex_lock(&lock);
	for (i = 0; i < atomCount; i++)
		if (wsame(atoms[i], name, 1)) { id = 0xC000 + i; break; }
	if (!id && atomCount < MAX_ATOMS) {
		int n = wlen(name);
		atoms[atomCount] = malloc((n + 1) * sizeof(WCHAR));
		memcpy(atoms[atomCount], name, (n + 1) * sizeof(WCHAR));
		id = 0xC000 + atomCount++;
	}
	pthread_mutex_unlock(&lock);
	return id;
}

/* ---------- hooks ---------- */

#define MAX_HOOKS 256
typedef struct { int32_t type; HOOKPROC proc; uint32_t thread; int32_t active; } HOOK;
static HOOK hooks[MAX_HOOKS];
static int hookCount;

#define HOOK_BASE 0x4000

void *SetWindowsHookExW(int32_t type, HOOKPROC proc, void *hMod, int32_t thread)
{
	int i;
	if (!proc) return NULL;
	pthread_mutex_lock(&lock);
	for (i = 0; i < hookCount && hooks[i].active; i++);
	if (i == hookCount && hookCount < MAX_HOOKS) hookCount++;
	if (i < MAX_HOOKS) {
		hooks[i].type = type;
		hooks[i].proc = proc;
		hooks[i].thread = thread ? (uint32_t)thread : 0;
		hooks[i].active = 1;
	}
	pthread_mutex_unlock(&lock);
	return i < MAX_HOOKS ? (void *)(intptr_t)(HOOK_BASE + i) : NULL;
}

int32_t UnhookWindowsHookEx(void *hhk)
{
	intptr_t i = (intptr_t)hhk - HOOK_BASE;
	if (i < 0 || i >= hookCount || !hooks[i].active) return 0;
	hooks[i].active = 0;
	return 1;
}

/* Newest first, as Windows calls them: the hook below index 'from' of that type on that thread. */
static int next_hook(int from, int32_t type, uint32_t thread)
{
	int i;
	for (i = from - 1; i >= 0; i--)
		if (hooks[i].active && hooks[i].type == type && (!hooks[i].thread || hooks[i].thread == thread))
			return i;
	return -1;
}

static uint32_t hookThread;

int32_t CallNextHookEx(void *hhk, int32_t code, intptr_t wParam, intptr_t lParam)
{
	intptr_t i = (intptr_t)hhk - HOOK_BASE;
	int n;
	if (i < 0 || i >= hookCount) return 0;
	n = next_hook((int)i, hooks[i].type, hookThread ? hookThread : GetCurrentThreadId());
	return n < 0 ? 0 : hooks[n].proc(code, wParam, lParam);
}

/* Calls the hook chain of a type for a thread (0 = the calling thread). */
int32_t w32s_call_hooks(int32_t type, uint32_t thread, int32_t code, intptr_t wParam, intptr_t lParam)
{
	uint32_t saved = hookThread;
	int32_t ret;
	int n;
	if (!thread) thread = GetCurrentThreadId();
	n = next_hook(hookCount, type, thread);
	if (n < 0) return 0;
	hookThread = thread;
	ret = hooks[n].proc(code, wParam, lParam);
	hookThread = saved;
	return ret;
}

/* ---------- window long values ---------- */

#define GWL_WNDPROC (-4)
#define GWL_HWNDPARENT (-8)
#define GWL_STYLE (-16)
#define GWL_EXSTYLE (-20)

#define MAX_LONGS 1024
typedef struct { HWND hwnd; int32_t index; intptr_t value; } LONGVALUE;
static LONGVALUE longs[MAX_LONGS];
static int longCount;

static LONGVALUE *find_long(HWND hwnd, int32_t index, int create)
{
	int i;
	for (i = 0; i < longCount; i++)
		if (longs[i].hwnd == hwnd && longs[i].index == index) return &longs[i];
	if (!create || longCount >= MAX_LONGS) return NULL;
	longs[longCount].hwnd = hwnd;
	longs[longCount].index = index;
	longs[longCount].value = 0;
	return &longs[longCount++];
}

/* The window procedure every window starts with: delivery to Mono's window. */
static LRESULT mono_wndproc(HWND hwnd, uint32_t msg, intptr_t wParam, intptr_t lParam)
{
	return host[F_DELIVER] ? ((deliver_fn)host[F_DELIVER])(hwnd, msg, wParam, lParam) : 0;
}

intptr_t GetWindowLongPtrW(HWND hwnd, int32_t index)
{
	LONGVALUE *v;
	intptr_t value = 0;
	switch (index) {
	case GWL_HWNDPARENT: return query(hwnd, Q_OWNER, 0);
	case GWL_STYLE: return query(hwnd, Q_STYLE, 0);
	case GWL_EXSTYLE: return query(hwnd, Q_EXSTYLE, 0);
	}
	pthread_mutex_lock(&lock);
	v = find_long(hwnd, index, 0);
	if (v) value = v->value;
	else if (index == GWL_WNDPROC && query(hwnd, Q_ISWINDOW, 0)) value = (intptr_t)mono_wndproc;
	pthread_mutex_unlock(&lock);
	return value;
}

intptr_t SetWindowLongPtrW(HWND hwnd, int32_t index, intptr_t value)
{
	LONGVALUE *v;
	intptr_t old;
	if (index == GWL_HWNDPARENT) return query(hwnd, Q_SETOWNER, value);
	old = GetWindowLongPtrW(hwnd, index);
	pthread_mutex_lock(&lock);
	v = find_long(hwnd, index, 1);
	if (v) v->value = value;
	pthread_mutex_unlock(&lock);
	return old;
}

intptr_t GetWindowLongPtrA(HWND hwnd, int32_t index) { return GetWindowLongPtrW(hwnd, index); }
intptr_t SetWindowLongPtrA(HWND hwnd, int32_t index, intptr_t value) { return SetWindowLongPtrW(hwnd, index, value); }
int32_t GetWindowLongW(HWND hwnd, int32_t index) { return (int32_t)GetWindowLongPtrW(hwnd, index); }
int32_t GetWindowLongA(HWND hwnd, int32_t index) { return (int32_t)GetWindowLongPtrW(hwnd, index); }
int32_t SetWindowLongW(HWND hwnd, int32_t index, int32_t value) { return (int32_t)SetWindowLongPtrW(hwnd, index, value); }
int32_t SetWindowLongA(HWND hwnd, int32_t index, int32_t value) { return (int32_t)SetWindowLongPtrW(hwnd, index, value); }

/* class long values are stored under their own (negative, below -100) keys */
uint32_t SetClassLongW(HWND hwnd, int32_t index, uint32_t value)
{
	return (uint32_t)SetWindowLongPtrW(hwnd, index - 1000, value);
}

int32_t IsWindowUnicode(HWND hwnd) { return 1; }

/* ---------- messages ---------- */

#define WH_CALLWNDPROC 4
#define WH_CALLWNDPROCRET 12

typedef struct { intptr_t lParam; intptr_t wParam; uint32_t message; HWND hwnd; } CWPSTRUCT;
typedef struct { LRESULT lResult; intptr_t lParam; intptr_t wParam; uint32_t message; HWND hwnd; } CWPRETSTRUCT;

LRESULT CallWindowProcW(WNDPROC proc, HWND hwnd, uint32_t msg, intptr_t wParam, intptr_t lParam)
{
	return proc ? proc(hwnd, msg, wParam, lParam) : 0;
}

LRESULT DefWindowProcW(HWND hwnd, uint32_t msg, intptr_t wParam, intptr_t lParam) { return 0; }

/* Sent messages pass the window thread's CallWndProc hooks, the window procedure, then its
   CallWndProcRet hooks. */
LRESULT SendMessageW(HWND hwnd, uint32_t msg, intptr_t wParam, intptr_t lParam)
{
	CWPSTRUCT cwp = { lParam, wParam, msg, hwnd };
	CWPRETSTRUCT ret;
	uint32_t thread;
	WNDPROC proc;
	LRESULT result;
	if (!query(hwnd, Q_ISWINDOW, 0)) return 0;
	thread = (uint32_t)query(hwnd, Q_THREAD, 0);
	w32s_call_hooks(WH_CALLWNDPROC, thread, 0, 0, (intptr_t)&cwp);
	proc = (WNDPROC)GetWindowLongPtrW(hwnd, GWL_WNDPROC);
	result = proc ? proc(hwnd, msg, wParam, lParam) : 0;
	ret.lResult = result; ret.lParam = lParam; ret.wParam = wParam; ret.message = msg; ret.hwnd = hwnd;
	w32s_call_hooks(WH_CALLWNDPROCRET, thread, 0, 0, (intptr_t)&ret);
	return result;
}

LRESULT SendMessageA(HWND hwnd, uint32_t msg, intptr_t wParam, intptr_t lParam) { return SendMessageW(hwnd, msg, wParam, lParam); }

int32_t PostMessageW(HWND hwnd, uint32_t msg, intptr_t wParam, intptr_t lParam)
{
	return host[F_POST] ? ((post_fn)host[F_POST])(hwnd, msg, wParam, lParam) : 0;
}

int32_t PostMessageA(HWND hwnd, uint32_t msg, intptr_t wParam, intptr_t lParam) { return PostMessageW(hwnd, msg, wParam, lParam); }

/* ---------- windows ---------- */

uint32_t GetWindowThreadProcessId(HWND hwnd, uint32_t *pid)
{
	uint32_t thread = query(hwnd, Q_ISWINDOW, 0) ? (uint32_t)query(hwnd, Q_THREAD, 0) : 0;
	if (pid) *pid = thread ? (uint32_t)getpid() : 0;
	return thread;
}

int32_t IsWindow(HWND hwnd) { return hwnd && query(hwnd, Q_ISWINDOW, 0) ? 1 : 0; }
int32_t IsWindowVisible(HWND hwnd) { return (int32_t)query(hwnd, Q_VISIBLE, 0); }
int32_t IsWindowEnabled(HWND hwnd) { return (int32_t)query(hwnd, Q_ENABLED, 0); }
int32_t EnableWindow(HWND hwnd, int32_t enable) { return (int32_t)query(hwnd, Q_ENABLE, enable); }
HWND SetActiveWindow(HWND hwnd) { return (HWND)query(hwnd, Q_SETACTIVE, 0); }
HWND GetActiveWindow(void) { return (HWND)query(NULL, Q_ACTIVE, 0); }
HWND GetParent(HWND hwnd) { return (HWND)query(hwnd, Q_PARENT, 0); }
HWND GetDesktopWindow(void) { return NULL; }

static void *cursor;
void *SetCursor(void *hCursor) { void *old = cursor; cursor = hCursor; return old; }

static HWND locked;
int32_t LockWindowUpdate(HWND hwnd)
{
	if (hwnd && locked) return 0;
	locked = hwnd;
	return 1;
}

static int32_t window_rect(HWND hwnd, int32_t client, RECT *r)
{
	memset(r, 0, sizeof(RECT));
	return host[F_RECT] ? ((rect_fn)host[F_RECT])(hwnd, client, r) : 0;
}

int32_t GetWindowRect(HWND hwnd, RECT *r) { return window_rect(hwnd, 0, r); }

typedef struct {
	uint32_t cbSize; RECT rcWindow; RECT rcClient; uint32_t dwStyle; uint32_t dwExStyle;
	uint32_t dwWindowStatus; uint32_t cxWindowBorders; uint32_t cyWindowBorders;
	uint16_t atomWindowType; uint16_t wCreatorVersion;
} WINDOWINFO;

int32_t GetWindowInfo(HWND hwnd, WINDOWINFO *info)
{
	memset(info, 0, sizeof(WINDOWINFO));
	info->cbSize = sizeof(WINDOWINFO);
	if (!window_rect(hwnd, 0, &info->rcWindow)) return 0;
	window_rect(hwnd, 1, &info->rcClient);
	info->dwStyle = (uint32_t)query(hwnd, Q_STYLE, 0);
	info->dwExStyle = (uint32_t)query(hwnd, Q_EXSTYLE, 0);
	info->cxWindowBorders = info->rcClient.left - info->rcWindow.left;
	info->cyWindowBorders = info->rcClient.top - info->rcWindow.top;
	return 1;
}

int32_t SetWindowPos(HWND hwnd, HWND after, int32_t x, int32_t y, int32_t cx, int32_t cy, int32_t flags)
{
	return host[F_SETPOS] ? ((setpos_fn)host[F_SETPOS])(hwnd, after, x, y, cx, cy, flags) : 0;
}

static int32_t window_text(HWND hwnd, int32_t what, WCHAR *buf, int32_t max)
{
	return host[F_TEXT] ? ((text_fn)host[F_TEXT])(hwnd, what, buf, max) : 0;
}

int32_t GetClassNameW(HWND hwnd, WCHAR *buf, int32_t max) { return window_text(hwnd, 0, buf, max); }
int32_t GetWindowTextW(HWND hwnd, WCHAR *buf, int32_t max) { return window_text(hwnd, 1, buf, max); }
int32_t GetWindowTextLengthW(HWND hwnd) { return window_text(hwnd, 1, NULL, 0); }

int32_t EnumWindows(WNDENUMPROC proc, intptr_t lParam)
{
	HWND hwnd = (HWND)query(NULL, Q_NEXTCHILD, 0);
	while (hwnd) {
		if (!proc(hwnd, lParam)) return 0;
		hwnd = (HWND)query(NULL, Q_NEXTCHILD, (intptr_t)hwnd);
	}
	return 1;
}

static int matches(HWND hwnd, int32_t what, const WCHAR *text)
{
	WCHAR buf[512];
	if (!text) return 1;
	window_text(hwnd, what, buf, 512);
	return wsame(buf, text, 1);
}

HWND FindWindowExW(HWND parent, HWND after, const WCHAR *className, const WCHAR *caption)
{
	HWND hwnd = (HWND)query(parent, Q_NEXTCHILD, (intptr_t)after);
	while (hwnd && !(matches(hwnd, 0, className) && matches(hwnd, 1, caption)))
		hwnd = (HWND)query(parent, Q_NEXTCHILD, (intptr_t)hwnd);
	return hwnd;
}

/* Windows made by RegisterClassW/CreateWindowExW would not be Mono's; none are made here. */
uint16_t RegisterClassW(void *wndClass) { return 0; }
HWND CreateWindowExW(uint32_t exStyle, const WCHAR *cls, const WCHAR *title, uint32_t style, int32_t x, int32_t y,
	int32_t w, int32_t h, HWND parent, void *menu, void *inst, void *param) { return NULL; }
int32_t DestroyWindow(HWND hwnd) { return (int32_t)query(hwnd, Q_DESTROY, 0); }

/* ---------- rectangles, metrics, monitors ---------- */

int32_t OffsetRect(RECT *r, int32_t dx, int32_t dy)
{
	if (!r) return 0;
	r->left += dx; r->right += dx; r->top += dy; r->bottom += dy;
	return 1;
}

int32_t InflateRect(RECT *r, int32_t dx, int32_t dy)
{
	if (!r) return 0;
	r->left -= dx; r->right += dx; r->top -= dy; r->bottom += dy;
	return 1;
}

#define SM_CXSCREEN 0
#define SM_CYSCREEN 1
#define SM_CXSIZEFRAME 32
#define SM_CYSIZEFRAME 33

int32_t GetSystemMetrics(int32_t index)
{
	switch (index) {
	case SM_CXSCREEN: return screen.right - screen.left;
	case SM_CYSCREEN: return screen.bottom - screen.top;
	case SM_CXSIZEFRAME: case SM_CYSIZEFRAME: return 4;
	}
	return 0;
}

#define MONITOR ((void *)1)

int32_t EnumDisplayMonitors(void *hdc, RECT *clip, MONITORENUMPROC proc, intptr_t data)
{
	RECT r = screen;
	proc(MONITOR, NULL, &r, data);
	return 1;
}

typedef struct { uint32_t cbSize; RECT rcMonitor; RECT rcWork; uint32_t dwFlags; WCHAR szDevice[32]; } MONITORINFOEXW;

int32_t GetMonitorInfoW(void *monitor, MONITORINFOEXW *info)
{
	static const char device[] = "\\\\.\\DISPLAY1";
	int i;
	if (monitor != MONITOR || !info) return 0;
	info->rcMonitor = screen;
	info->rcWork = workArea;
	info->dwFlags = 1;
	if (info->cbSize >= sizeof(MONITORINFOEXW))
		for (i = 0; i < (int)sizeof(device); i++) info->szDevice[i] = (WCHAR)device[i];
	return 1;
}

void *MonitorFromWindow(HWND hwnd, uint32_t flags) { return MONITOR; }
void *MonitorFromRect(RECT *r, uint32_t flags) { return MONITOR; }

/* ---------- painting ---------- */

/* A window's DC is a real one of Mono's drawing layer, so System.Drawing can draw on it. */
void *GetDC(HWND hwnd) { return (void *)query(hwnd, Q_GETDC, 0); }
void *GetWindowDC(HWND hwnd) { return (void *)query(hwnd, Q_GETDC, 1); }
int32_t ReleaseDC(HWND hwnd, void *hdc) { return (int32_t)query(hwnd, Q_RELEASEDC, (intptr_t)hdc); }

/* The screen has Windows' default 96 dots per inch. */
#define LOGPIXELSX 88
#define LOGPIXELSY 90
int32_t GetDeviceCaps(void *hdc, int32_t index) { return (index == LOGPIXELSX || index == LOGPIXELSY) ? 96 : 0; }

static intptr_t gdiHandles = 0x6000;
static void *new_gdi(void) { return (void *)__sync_add_and_fetch(&gdiHandles, 1); }

void *CreateCompatibleDC(void *hdc) { return new_gdi(); }
int32_t DeleteDC(void *hdc) { return 1; }
void *CreateCompatibleBitmap(void *hdc, int32_t cx, int32_t cy) { return new_gdi(); }
void *SelectObject(void *hdc, void *obj) { return new_gdi(); }
int32_t DeleteObject(void *obj) { return 1; }
void *CreateSolidBrush(uint32_t color) { return new_gdi(); }

/* Measured in the default GUI font; size is a SIZE (cx, cy). */
int32_t GetTextExtentPoint32A(void *hdc, const char *text, int32_t count, int32_t *size)
{
	size[0] = size[1] = 0;
	return host[F_MEASURE] && text ? ((measure_fn)host[F_MEASURE])(hdc, text, count, size) : 0;
}

int32_t GetTextExtentPoint32(void *hdc, const char *text, int32_t count, int32_t *size) { return GetTextExtentPoint32A(hdc, text, count, size); }

#define SIMPLEREGION 2
int32_t ExcludeClipRect(void *hdc, int32_t l, int32_t t, int32_t r, int32_t b) { return SIMPLEREGION; }
int32_t SelectClipRgn(void *hdc, void *rgn) { return SIMPLEREGION; }

int32_t UpdateLayeredWindow(HWND hwnd, void *hdcDst, POINT *pos, void *size, void *hdcSrc, POINT *src,
	uint32_t key, void *blend, uint32_t flags) { return 1; }

/* ---------- dwmapi, ole32 ---------- */

int32_t DwmSetWindowAttribute(HWND hwnd, uint32_t attr, void *value, uint32_t size) { return 0; }

/* There is no running object table: both calls fail with E_NOTIMPL. */
#define E_NOTIMPL ((int32_t)0x80004001)
int32_t CreateItemMoniker(const WCHAR *delim, const WCHAR *item, void **moniker) { *moniker = NULL; return E_NOTIMPL; }
int32_t GetRunningObjectTable(int32_t reserved, void **table) { *table = NULL; return E_NOTIMPL; }
