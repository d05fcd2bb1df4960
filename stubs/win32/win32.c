/*
 * Stand-in for the Windows GDI/USER/WGL functions that GLCore calls, over Xlib and GLX;
 * not a Windows emulation.
 *
 * libwin32.so implements only the functions GLCore reaches through P/Invoke (their C# signatures are
 * the externs in src/NativeMethods.cs), with the Windows structure layouts, on the 64-bit Linux ABI:
 * handles are pointers, BOOL is int, LONG is 32 bits.
 *
 * - One X connection (XOpenDisplay(NULL), after XInitThreads), opened on first use. X errors on it
 *   are recorded instead of ending the process; errors of other connections go to the previous handler.
 * - DCs: GetDC(NULL) is the screen; CreateCompatibleDC makes a memory DC, into which a DIB section
 *   (24 or 32 bpp, BI_RGB, rows 4-byte aligned, bottom-up unless the height is negative) is selected.
 *   A context made current on a memory DC draws into a GLX pbuffer of the DIB's size;
 *   wglMakeCurrent(NULL, NULL) (or making another context current, or deleting it) reads the pbuffer
 *   back into the DIB bits. The DIB's earlier contents are not uploaded to the pbuffer.
 * - Pixel formats are the X server's RGBA GLXFBConfigs, numbered from 1. DRAW_TO_BITMAP means the
 *   config can make pbuffers, DRAW_TO_WINDOW that it has an X visual. On a window DC only the configs
 *   of the window's visual can be chosen or set.
 * - Accumulation buffers: Mesa (llvmpipe, under Xvfb) offers configs with 16 bits per accumulation
 *   channel, for windows and pbuffers alike (marked GLX_SLOW_CONFIG); they are chosen when the
 *   descriptor asks for cAccumBits. Windows made by CreateWindowExA take such a config, so a window DC
 *   can honour an accumulation request too. Where a server offers none, the best config without one
 *   is chosen and DescribePixelFormat reports cAccumBits 0.
 * - Windows: an HWND is the X window id. CreateWindowExA makes a mapped X child window of hWndParent
 *   with a double-buffered GLX visual, selecting no input, so mouse events go to the parent. Messages
 *   are sent synchronously to the class's WNDPROC: WM_PAINT by InvalidateRect, WM_DESTROY by
 *   DestroyWindow, anything by SendMessageA. No WM_CREATE, WM_SIZE or Expose-driven painting.
 *   Each window has one DC (as with CS_OWNDC) that lives until DestroyWindow.
 * - SwapBuffers works when no context is current, as GLCore calls it after wglMakeCurrent(NULL,
 *   NULL): Mesa's software swap needs a current context, so the window's last context is bound for
 *   the swap and the thread's previous binding restored.
 * - GetPixel reads memory DCs only. Palettes just keep their entries (used on 8-bit screens only).
 * - Registries of handles are locked; the objects themselves are meant for one thread at a time.
 */
#include <X11/Xlib.h>
#include <X11/Xutil.h>
#include <X11/cursorfont.h>
#include <GL/gl.h>
#include <GL/glx.h>
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define API __attribute__((visibility("default")))

typedef int BOOL;
typedef uint8_t BYTE;
typedef uint16_t WORD;
typedef uint32_t DWORD, UINT, COLORREF;
typedef int32_t LONG;
typedef intptr_t (*WNDPROC)(void *hwnd, UINT msg, uintptr_t wParam, intptr_t lParam);

typedef struct {
    WORD nSize, nVersion;
    DWORD dwFlags;
    BYTE iPixelType, cColorBits, cRedBits, cRedShift, cGreenBits, cGreenShift, cBlueBits, cBlueShift;
    BYTE cAlphaBits, cAlphaShift, cAccumBits, cAccumRedBits, cAccumGreenBits, cAccumBlueBits;
    BYTE cAccumAlphaBits, cDepthBits, cStencilBits, cAuxBuffers, iLayerType, bReserved;
    DWORD dwLayerMask, dwVisibleMask, dwDamageMask;
} PIXELFORMATDESCRIPTOR;

typedef struct {
    DWORD biSize;
    LONG biWidth, biHeight;
    WORD biPlanes, biBitCount;
    DWORD biCompression, biSizeImage;
    LONG biXPelsPerMeter, biYPelsPerMeter;
    DWORD biClrUsed, biClrImportant;
} BITMAPINFOHEADER; /* first member of BITMAPINFO */

typedef struct { BYTE peRed, peGreen, peBlue, peFlags; } PALETTEENTRY;
typedef struct { WORD palVersion, palNumEntries; PALETTEENTRY palPalEntry[1]; } LOGPALETTE;

typedef struct {
    UINT style;
    WNDPROC lpfnWndProc;
    int cbClsExtra, cbWndExtra;
    void *hInstance, *hIcon, *hCursor, *hbrBackground;
    const char *lpszMenuName, *lpszClassName;
} WNDCLASSA;

typedef struct { LONG left, top, right, bottom; } RECT;

_Static_assert(sizeof(PIXELFORMATDESCRIPTOR) == 40, "PIXELFORMATDESCRIPTOR layout");
_Static_assert(sizeof(BITMAPINFOHEADER) == 40, "BITMAPINFOHEADER layout");
_Static_assert(sizeof(LOGPALETTE) == 8, "LOGPALETTE layout");
_Static_assert(sizeof(WNDCLASSA) == 72, "WNDCLASSA layout");
_Static_assert(sizeof(RECT) == 16, "RECT layout");

#define PFD_DOUBLEBUFFER 0x1
#define PFD_DRAW_TO_WINDOW 0x4
#define PFD_DRAW_TO_BITMAP 0x8
#define PFD_SUPPORT_OPENGL 0x20
#define PFD_DEPTH_DONTCARE 0x20000000
#define PFD_DOUBLEBUFFER_DONTCARE 0x40000000
#define CLR_INVALID 0xFFFFFFFFu
#define WM_DESTROY 0x0002
#define WM_PAINT 0x000F

/* ---- handle registry ------------------------------------------------------------------------ */

enum { T_DC = 1, T_BMP, T_PAL, T_RC, T_WND, T_CLASS };
enum { K_SCREEN, K_MEMORY, K_WINDOW };

typedef struct obj { int type; struct obj *next; } obj;

typedef struct bmp { obj o; int w, h, topdown, bpp, stride, stock; BYTE *bits; struct dc *in; } bmp;
typedef struct pal { obj o; int n; PALETTEENTRY e[]; } pal;
typedef struct rc { obj o; GLXContext ctx; int fmt; } rc;
typedef struct wclass { obj o; char *name; WNDPROC proc; WORD atom; } wclass;
typedef struct wnd {
    obj o; Window xid; WNDPROC proc; VisualID vid; Colormap cmap; struct dc *dc;
    int painting, destroying; LONG longs[4];
} wnd;
typedef struct dc {
    obj o; int kind, fmt; wnd *w; bmp *bmp; pal *pal;
    GLXPbuffer pbuf; int pbw, pbh; GLXWindow glxwin; rc *last;
} dc;

static obj *objs;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

static void *add(int type, size_t size)
{
    obj *o = calloc(1, size);
    if (!o) return NULL;
    o->type = type;
    pthread_mutex_lock(&lock);
    o->next = objs, objs = o;
    pthread_mutex_unlock(&lock);
    return o;
}

static void del(void *h)
{
    pthread_mutex_lock(&lock);
    for (obj **p = &objs; *p; p = &(*p)->next)
        if (*p == h) { *p = (*p)->next; break; }
    pthread_mutex_unlock(&lock);
    free(h);
}

/* The object of handle h if it is a live one of this type, else NULL. */
static void *find(const void *h, int type)
{
    obj *o;
    pthread_mutex_lock(&lock);
    for (o = objs; o && !(o == h && o->type == type); o = o->next) ;
    pthread_mutex_unlock(&lock);
    return o;
}

/* The next object of a type after o (from the start when o is NULL), to walk the registry. */
static void *next_of(void *o, int type)
{
    pthread_mutex_lock(&lock);
    obj *p = o ? ((obj *)o)->next : objs;
    while (p && p->type != type) p = p->next;
    pthread_mutex_unlock(&lock);
    return p;
}

static wnd *find_wnd(const void *hwnd)
{
    wnd *w = NULL;
    while (hwnd && (w = next_of(w, T_WND)) && w->xid != (Window)(uintptr_t)hwnd) ;
    return hwnd ? w : NULL;
}

static wclass *find_class(const char *name)
{
    wclass *k = NULL;
    while ((k = next_of(k, T_CLASS)))
        if ((uintptr_t)name < 0x10000 ? k->atom == (uintptr_t)name : !strcasecmp(k->name, name)) break;
    return k;
}

/* ---- display, X errors, pixel formats -------------------------------------------------------- */

static Display *dpy;
static int scr;
static dc *screen_dc;
static bmp *stock_bmp; /* the 1x1 bitmap a new memory DC holds */
static pthread_once_t once = PTHREAD_ONCE_INIT;
static volatile int xerr;
static XErrorHandler prev_handler;

static int on_xerror(Display *d, XErrorEvent *e)
{
    if (d == dpy) { xerr = e->error_code ? e->error_code : 1; return 0; }
    return prev_handler ? prev_handler(d, e) : 0;
}

/* trap() ... untrap(): did the X requests in between succeed? (Also keeps our handler installed.) */
static void trap(void)
{
    XErrorHandler p = XSetErrorHandler(on_xerror);
    if (p != on_xerror) prev_handler = p;
    XSync(dpy, False);
    xerr = 0;
}

static int untrap(void) { XSync(dpy, False); return xerr == 0; }

/* One pixel format: a GLXFBConfig and the attributes read from it. */
enum { VID, DT, DB, RS, GS, BS, AS, ZS, SS, ARS, AGS, ABS, AAS, MS, NATTR };
static const int fb_attr[NATTR] = {
    GLX_VISUAL_ID, GLX_DRAWABLE_TYPE, GLX_DOUBLEBUFFER, GLX_RED_SIZE, GLX_GREEN_SIZE, GLX_BLUE_SIZE,
    GLX_ALPHA_SIZE, GLX_DEPTH_SIZE, GLX_STENCIL_SIZE, GLX_ACCUM_RED_SIZE, GLX_ACCUM_GREEN_SIZE,
    GLX_ACCUM_BLUE_SIZE, GLX_ACCUM_ALPHA_SIZE, GLX_SAMPLE_BUFFERS };
typedef struct { GLXFBConfig c; int vdepth; int v[NATTR]; } fmt;
static fmt *fmts;
static int nfmts;

static void init_once(void)
{
    XInitThreads();
    if (!(dpy = XOpenDisplay(NULL))) return;
    scr = DefaultScreen(dpy);
    prev_handler = XSetErrorHandler(on_xerror);
    int n = 0;
    GLXFBConfig *all = glXGetFBConfigs(dpy, scr, &n);
    fmts = calloc(n > 0 ? n : 1, sizeof *fmts);
    for (int i = 0; i < n && fmts; i++) {
        fmt *f = &fmts[nfmts];
        int rt = 0;
        glXGetFBConfigAttrib(dpy, all[i], GLX_RENDER_TYPE, &rt);
        for (int a = 0; a < NATTR; a++) glXGetFBConfigAttrib(dpy, all[i], fb_attr[a], &f->v[a]);
        if (!(rt & GLX_RGBA_BIT) || !(f->v[DT] & (GLX_WINDOW_BIT | GLX_PBUFFER_BIT))) continue;
        XVisualInfo *vi = f->v[VID] ? glXGetVisualFromFBConfig(dpy, all[i]) : NULL;
        if (vi) { f->vdepth = vi->depth; XFree(vi); } else f->v[VID] = 0;
        f->c = all[i];
        nfmts++;
    }
    if (all) XFree(all);
    screen_dc = add(T_DC, sizeof(dc));
    screen_dc->kind = K_SCREEN;
    stock_bmp = add(T_BMP, sizeof(bmp));
    stock_bmp->w = stock_bmp->h = stock_bmp->bpp = stock_bmp->stock = 1;
}

static int up(void) { pthread_once(&once, init_once); return dpy != NULL; }

static int can_window(const fmt *f) { return (f->v[DT] & GLX_WINDOW_BIT) && f->v[VID]; }
static int can_bitmap(const fmt *f) { return f->v[DT] & GLX_PBUFFER_BIT; }

static void describe(const fmt *f, PIXELFORMATDESCRIPTOR *p)
{
    const int *v = f->v;
    memset(p, 0, sizeof *p);
    p->nSize = sizeof *p, p->nVersion = 1, p->iPixelType = 0 /* PFD_TYPE_RGBA */;
    p->dwFlags = PFD_SUPPORT_OPENGL | (v[DB] ? PFD_DOUBLEBUFFER : 0) |
                 (can_window(f) ? PFD_DRAW_TO_WINDOW : 0) | (can_bitmap(f) ? PFD_DRAW_TO_BITMAP : 0);
    p->cColorBits = v[RS] + v[GS] + v[BS];
    p->cRedBits = v[RS];   p->cRedShift = v[GS] + v[BS];
    p->cGreenBits = v[GS]; p->cGreenShift = v[BS];
    p->cBlueBits = v[BS];  p->cBlueShift = 0;
    p->cAlphaBits = v[AS]; p->cAlphaShift = v[AS] ? p->cColorBits : 0;
    p->cAccumRedBits = v[ARS]; p->cAccumGreenBits = v[AGS];
    p->cAccumBlueBits = v[ABS]; p->cAccumAlphaBits = v[AAS];
    p->cAccumBits = v[ARS] + v[AGS] + v[ABS] + v[AAS];
    p->cDepthBits = v[ZS], p->cStencilBits = v[SS];
}

/* How far config f is from descriptor p on DC d (lower is better); -1 when it cannot serve. */
static int score(const fmt *f, const PIXELFORMATDESCRIPTOR *p, const dc *d)
{
    const int *v = f->v;
    DWORD fl = p->dwFlags;
    int win = (fl & PFD_DRAW_TO_WINDOW) || d->kind == K_WINDOW;
    if (win && !can_window(f)) return -1;
    if (((fl & PFD_DRAW_TO_BITMAP) || d->kind == K_MEMORY) && !can_bitmap(f)) return -1;
    if (d->kind == K_WINDOW && d->w && d->w->vid != (VisualID)v[VID]) return -1;
    int s = 0, want, have;
    if (!(fl & PFD_DOUBLEBUFFER_DONTCARE) && !(fl & PFD_DOUBLEBUFFER) != !v[DB]) s += 1000;
    if (!(fl & PFD_DEPTH_DONTCARE))
        s += v[ZS] < (want = p->cDepthBits) ? 500 + want - v[ZS] : (v[ZS] - want) / 8;
    have = v[ARS] + v[AGS] + v[ABS] + v[AAS];
    want = p->cAccumBits;
    s += want ? (have ? abs(have - want) / 8 : 400) : (have ? 20 : 0);
    want = p->cColorBits ? p->cColorBits : DefaultDepth(dpy, scr);
    have = v[RS] + v[GS] + v[BS];
    s += 4 * (abs(have - want) < abs(have + v[AS] - want) ? abs(have - want) : abs(have + v[AS] - want));
    s += p->cAlphaBits ? (v[AS] ? 0 : 100) : (v[AS] ? 2 : 0);
    s += p->cStencilBits ? (v[SS] < p->cStencilBits ? 200 : 0) : (v[SS] ? 3 : 0);
    s += v[MS] ? 300 : 0;
    if (win && f->vdepth != DefaultDepth(dpy, scr)) s += 50;
    return s;
}

static int choose(const PIXELFORMATDESCRIPTOR *p, const dc *d)
{
    int best = 0, best_score = 0;
    for (int i = 0; i < nfmts; i++) {
        int s = score(&fmts[i], p, d);
        if (s >= 0 && (!best || s < best_score)) { best = i + 1; best_score = s; }
    }
    return best;
}

/* ---- DCs, bitmaps, palettes ---------------------------------------------------------------- */

API void *GetDC(void *hwnd)
{
    if (!up()) return NULL;
    if (!hwnd) return screen_dc;
    wnd *w = find_wnd(hwnd);
    return w ? w->dc : NULL;
}

API int ReleaseDC(void *hwnd, void *hdc)
{
    (void)hwnd;
    dc *d = find(hdc, T_DC);
    return d && d->kind != K_MEMORY; /* screen and window DCs stay valid */
}

API int GetDeviceCaps(void *hdc, int index)
{
    if (!up() || !find(hdc, T_DC)) return 0;
    int depth = DefaultDepth(dpy, scr);
    switch (index) {
    case 4:  return DisplayWidthMM(dpy, scr);             /* HORZSIZE */
    case 6:  return DisplayHeightMM(dpy, scr);            /* VERTSIZE */
    case 8:  return DisplayWidth(dpy, scr);               /* HORZRES */
    case 10: return DisplayHeight(dpy, scr);              /* VERTRES */
    case 12: return depth;                                /* BITSPIXEL */
    case 14: return 1;                                    /* PLANES */
    case 24: return depth <= 8 ? 1 << depth : -1;         /* NUMCOLORS */
    case 38: return 0x2A89 | (depth <= 8 ? 0x100 : 0);    /* RASTERCAPS: BITBLT BITMAP64 DI_BITMAP
                                                             DIBTODEV STRETCHBLT STRETCHDIB (PALETTE) */
    case 88: case 90: return 96;                          /* LOGPIXELSX, LOGPIXELSY */
    case 104: return depth <= 8 ? 1 << depth : 0;         /* SIZEPALETTE */
    default: return 0;
    }
}

API void *CreateCompatibleDC(void *hdc)
{
    if (!up() || (hdc && !find(hdc, T_DC))) return NULL;
    dc *d = add(T_DC, sizeof(dc));
    if (d) { d->kind = K_MEMORY; d->bmp = stock_bmp; }
    return d;
}

API void *CreateDIBSection(void *hdc, const void *pbmi, UINT usage, void **ppvBits, void *hSection,
                           DWORD offset)
{
    (void)hdc; (void)usage; (void)offset;
    const BITMAPINFOHEADER *h = pbmi;
    bmp *b = NULL;
    if (ppvBits) *ppvBits = NULL;
    if (!up() || !h || hSection || h->biWidth <= 0 || h->biHeight == 0 || h->biCompression != 0 /* BI_RGB */
        || (h->biBitCount != 24 && h->biBitCount != 32) || !(b = add(T_BMP, sizeof(bmp))))
        return NULL;
    b->w = h->biWidth, b->h = h->biHeight < 0 ? -h->biHeight : h->biHeight;
    b->topdown = h->biHeight < 0, b->bpp = h->biBitCount;
    b->stride = (b->w * b->bpp + 31) / 32 * 4;
    if (!(b->bits = calloc((size_t)b->stride, (size_t)b->h))) { del(b); return NULL; }
    if (ppvBits) *ppvBits = b->bits;
    return b;
}

API void *SelectObject(void *hdc, void *h)
{
    dc *d = find(hdc, T_DC);
    bmp *b = find(h, T_BMP);
    if (!d || !b || d->kind != K_MEMORY || (b->in && b->in != d)) return NULL;
    bmp *old = d->bmp;
    old->in = NULL;
    if (!b->stock) b->in = d;
    d->bmp = b;
    return old;
}

API COLORREF GetPixel(void *hdc, int x, int y)
{
    dc *d = find(hdc, T_DC);
    if (!d || d->kind != K_MEMORY) return CLR_INVALID;
    bmp *b = d->bmp;
    if (!b->bits || x < 0 || y < 0 || x >= b->w || y >= b->h) return CLR_INVALID;
    const BYTE *p = b->bits + (size_t)(b->topdown ? y : b->h - 1 - y) * b->stride + (size_t)x * (b->bpp / 8);
    return p[2] | p[1] << 8 | (COLORREF)p[0] << 16; /* BGR in memory, 0x00BBGGRR out */
}

API void *CreatePalette(const LOGPALETTE *lp)
{
    if (!lp) return NULL;
    pal *p = add(T_PAL, sizeof(pal) + lp->palNumEntries * sizeof(PALETTEENTRY));
    if (p) { p->n = lp->palNumEntries; memcpy(p->e, lp->palPalEntry, p->n * sizeof(PALETTEENTRY)); }
    return p;
}

API UINT GetPaletteEntries(void *hpal, UINT start, UINT n, PALETTEENTRY *out)
{
    pal *p = find(hpal, T_PAL);
    if (!p) return 0;
    if (!out) return p->n;
    if (start >= (UINT)p->n) return 0;
    if (n > p->n - start) n = p->n - start;
    memcpy(out, p->e + start, n * sizeof(PALETTEENTRY));
    return n;
}

API void *SelectPalette(void *hdc, void *hpal, BOOL force_background)
{
    (void)force_background;
    dc *d = find(hdc, T_DC);
    pal *p = find(hpal, T_PAL);
    if (!d || (hpal && !p)) return NULL;
    pal *old = d->pal;
    d->pal = p;
    return old;
}

API UINT RealizePalette(void *hdc)
{
    dc *d = find(hdc, T_DC);
    return d && d->pal ? (UINT)d->pal->n : 0;
}

API BOOL DeleteObject(void *h)
{
    bmp *b = find(h, T_BMP);
    if (b) {
        if (b->stock) return 1;
        if (b->in) return 0; /* still selected in a DC, as GDI refuses */
        free(b->bits);
        del(b);
        return 1;
    }
    pal *p = find(h, T_PAL);
    if (!p) return 0;
    for (dc *d = NULL; (d = next_of(d, T_DC)); )
        if (d->pal == p) d->pal = NULL;
    del(p);
    return 1;
}

/* ---- pixel formats and WGL ------------------------------------------------------------------ */

API int ChoosePixelFormat(void *hdc, const PIXELFORMATDESCRIPTOR *ppfd)
{
    dc *d = up() ? find(hdc, T_DC) : NULL;
    return d && ppfd ? choose(ppfd, d) : 0;
}

API int DescribePixelFormat(void *hdc, int i, UINT nBytes, PIXELFORMATDESCRIPTOR *ppfd)
{
    if (!up() || !find(hdc, T_DC)) return 0;
    if (ppfd) {
        PIXELFORMATDESCRIPTOR p;
        if (i < 1 || i > nfmts) return 0;
        describe(&fmts[i - 1], &p);
        memcpy(ppfd, &p, nBytes < sizeof p ? nBytes : sizeof p);
    }
    return nfmts;
}

API BOOL SetPixelFormat(void *hdc, int i, const PIXELFORMATDESCRIPTOR *ppfd)
{
    (void)ppfd;
    static const PIXELFORMATDESCRIPTOR any;
    dc *d = up() ? find(hdc, T_DC) : NULL;
    if (!d || i < 1 || i > nfmts || d->kind == K_SCREEN || score(&fmts[i - 1], &any, d) < 0) return 0;
    if (d->fmt && d->fmt != i) return 0; /* a DC's pixel format is set once */
    d->fmt = i;
    return 1;
}

static __thread rc *cur_rc; /* what this thread made current through wglMakeCurrent */
static __thread dc *cur_dc;

/* Copy the pbuffer of the current memory DC into its DIB, in the DIB's row order. */
static void read_back(dc *d)
{
    bmp *b = d->bmp;
    if (!b->bits || d->pbw != b->w || d->pbh != b->h) return;
    glFinish();
    glPushClientAttrib(GL_CLIENT_PIXEL_STORE_BIT);
    glPixelStorei(GL_PACK_ALIGNMENT, 4); /* DIB rows are DWORD aligned */
    glPixelStorei(GL_PACK_ROW_LENGTH, 0);
    glPixelStorei(GL_PACK_SKIP_ROWS, 0);
    glPixelStorei(GL_PACK_SKIP_PIXELS, 0);
    glPixelStorei(GL_PACK_SWAP_BYTES, 0);
    glReadPixels(0, 0, b->w, b->h, b->bpp == 32 ? GL_BGRA : GL_BGR, GL_UNSIGNED_BYTE, b->bits);
    glPopClientAttrib();
    if (b->topdown) { /* GL rows come bottom first, as a bottom-up DIB has them */
        BYTE *tmp = malloc(b->stride);
        for (int y = 0; tmp && y < b->h / 2; y++) {
            BYTE *r0 = b->bits + (size_t)y * b->stride, *r1 = b->bits + (size_t)(b->h - 1 - y) * b->stride;
            memcpy(tmp, r0, b->stride); memcpy(r0, r1, b->stride); memcpy(r1, tmp, b->stride);
        }
        free(tmp);
    }
}

static void release_current(void)
{
    if (cur_rc && cur_dc && cur_dc->kind == K_MEMORY) read_back(cur_dc);
    glXMakeContextCurrent(dpy, None, None, NULL);
    cur_rc = NULL, cur_dc = NULL;
}

/* The GLX drawable of a DC with a pixel format: a pbuffer of the selected DIB's size (remade
   when the size changes) or a GLX window; created on demand. */
static GLXDrawable drawable(dc *d)
{
    fmt *f = &fmts[d->fmt - 1];
    if (d->kind == K_MEMORY) {
        bmp *b = d->bmp;
        if (!b->bits) return None;
        if (d->pbuf && (d->pbw != b->w || d->pbh != b->h)) { glXDestroyPbuffer(dpy, d->pbuf); d->pbuf = None; }
        if (!d->pbuf) {
            int at[] = { GLX_PBUFFER_WIDTH, b->w, GLX_PBUFFER_HEIGHT, b->h, GLX_PRESERVED_CONTENTS, True, None };
            trap();
            d->pbuf = glXCreatePbuffer(dpy, f->c, at);
            if (!untrap()) d->pbuf = None;
            d->pbw = b->w, d->pbh = b->h;
        }
        return d->pbuf;
    }
    if (d->kind == K_WINDOW && !d->glxwin) {
        trap();
        d->glxwin = glXCreateWindow(dpy, f->c, d->w->xid, NULL);
        if (!untrap()) d->glxwin = None;
    }
    return d->kind == K_WINDOW ? d->glxwin : None;
}

API void *wglCreateContext(void *hdc)
{
    dc *d = up() ? find(hdc, T_DC) : NULL;
    if (!d || !d->fmt || !drawable(d)) return NULL;
    trap();
    GLXContext ctx = glXCreateNewContext(dpy, fmts[d->fmt - 1].c, GLX_RGBA_TYPE, NULL, True);
    if (!untrap() || !ctx) return NULL;
    rc *r = add(T_RC, sizeof(rc));
    if (!r) { glXDestroyContext(dpy, ctx); return NULL; }
    r->ctx = ctx, r->fmt = d->fmt;
    return r;
}

API BOOL wglMakeCurrent(void *hdc, void *hglrc)
{
    if (!up()) return 0;
    if (!hglrc) { release_current(); return 1; }
    rc *r = find(hglrc, T_RC);
    dc *d = find(hdc, T_DC);
    if (!r || !d || d->fmt != r->fmt) return 0;
    if (r == cur_rc && d == cur_dc &&
        (d->kind != K_MEMORY || (d->pbw == d->bmp->w && d->pbh == d->bmp->h)))
        return 1;
    release_current();
    GLXDrawable dr = drawable(d);
    if (!dr) return 0;
    trap();
    Bool ok = glXMakeContextCurrent(dpy, dr, dr, r->ctx);
    if (!untrap() || !ok) { glXMakeContextCurrent(dpy, None, None, NULL); return 0; }
    cur_rc = r, cur_dc = d, d->last = r;
    return 1;
}

API BOOL wglDeleteContext(void *hglrc)
{
    rc *r = find(hglrc, T_RC);
    if (!r) return 0;
    if (r == cur_rc) release_current();
    for (dc *d = NULL; (d = next_of(d, T_DC)); )
        if (d->last == r) d->last = NULL;
    glXDestroyContext(dpy, r->ctx);
    del(r);
    return 1;
}

API BOOL DeleteDC(void *hdc)
{
    dc *d = find(hdc, T_DC);
    if (!d || d->kind != K_MEMORY) return 0;
    if (d == cur_dc) release_current();
    if (d->pbuf) glXDestroyPbuffer(dpy, d->pbuf);
    d->bmp->in = NULL;
    del(d);
    return 1;
}

API BOOL SwapBuffers(void *hdc)
{
    dc *d = find(hdc, T_DC);
    if (!d || d->kind != K_WINDOW || !d->glxwin) return 0;
    if (d == cur_dc) { glXSwapBuffers(dpy, d->glxwin); return 1; }
    if (!d->last) return 0;
    /* No context of ours is current on the window: bind its last one for the swap, then restore. */
    GLXContext oc = glXGetCurrentContext();
    GLXDrawable od = glXGetCurrentDrawable(), orr = glXGetCurrentReadDrawable();
    trap();
    Bool ok = glXMakeContextCurrent(dpy, d->glxwin, d->glxwin, d->last->ctx);
    if (ok) glXSwapBuffers(dpy, d->glxwin);
    glXMakeContextCurrent(dpy, od, orr, oc);
    return untrap() && ok;
}

/* ---- windows -------------------------------------------------------------------------------- */

static void *capture;

API WORD RegisterClassA(const WNDCLASSA *wc)
{
    static WORD next_atom = 0xC000;
    if (!wc || (uintptr_t)wc->lpszClassName < 0x10000 || find_class(wc->lpszClassName)) return 0;
    wclass *k = add(T_CLASS, sizeof(wclass));
    if (!k || !(k->name = strdup(wc->lpszClassName))) { if (k) del(k); return 0; }
    k->proc = wc->lpfnWndProc;
    k->atom = __atomic_fetch_add(&next_atom, 1, __ATOMIC_RELAXED);
    return k->atom;
}

API void *CreateWindowExA(DWORD exStyle, const char *className, const char *windowName, DWORD style,
                          int x, int y, int width, int height, void *hWndParent, void *hMenu,
                          void *hInstance, void *lpParam)
{
    (void)exStyle; (void)windowName; (void)style; (void)hMenu; (void)hInstance; (void)lpParam;
    wclass *k = up() && className ? find_class(className) : NULL;
    if (!k) return NULL;
    /* The window's visual: RGB, double buffered, with depth and (where offered) accumulation. */
    PIXELFORMATDESCRIPTOR want = { .dwFlags = PFD_DRAW_TO_WINDOW | PFD_SUPPORT_OPENGL | PFD_DOUBLEBUFFER,
                                   .cColorBits = 24, .cDepthBits = 24, .cAccumBits = 64 };
    dc probe = { .kind = K_WINDOW };
    int i = choose(&want, &probe);
    XVisualInfo *vi = i ? glXGetVisualFromFBConfig(dpy, fmts[i - 1].c) : NULL;
    if (!vi) return NULL;
    Window root = RootWindow(dpy, scr), parent = hWndParent ? (Window)(uintptr_t)hWndParent : root;
    XSetWindowAttributes a = { .background_pixmap = None, .border_pixel = 0, .event_mask = NoEventMask };
    a.colormap = XCreateColormap(dpy, root, vi->visual, AllocNone);
    trap();
    Window xid = XCreateWindow(dpy, parent, x, y, width > 0 ? width : 1, height > 0 ? height : 1, 0,
                               vi->depth, InputOutput, vi->visual,
                               CWBackPixmap | CWBorderPixel | CWColormap | CWEventMask, &a);
    XMapWindow(dpy, xid);
    int ok = untrap();
    XFree(vi);
    wnd *w = ok ? add(T_WND, sizeof(wnd)) : NULL;
    dc *d = w ? add(T_DC, sizeof(dc)) : NULL;
    if (!d) {
        if (w) del(w);
        if (ok) XDestroyWindow(dpy, xid);
        XFreeColormap(dpy, a.colormap);
        return NULL;
    }
    w->xid = xid, w->proc = k->proc, w->vid = fmts[i - 1].v[VID], w->cmap = a.colormap, w->dc = d;
    d->kind = K_WINDOW, d->w = w;
    return (void *)(uintptr_t)xid;
}

API int SendMessageA(void *hwnd, UINT msg, UINT wParam, int lParam)
{
    wnd *w = find_wnd(hwnd);
    return w && w->proc ? (int)w->proc(hwnd, msg, wParam, lParam) : 0;
}

API BOOL DestroyWindow(void *hwnd)
{
    wnd *w = find_wnd(hwnd);
    if (!w || w->destroying) return 0;
    w->destroying = 1;
    if (w->proc) w->proc(hwnd, WM_DESTROY, 0, 0); /* the window and its DC are still usable here */
    if (w->dc == cur_dc) release_current();
    trap();
    if (w->dc->glxwin) glXDestroyWindow(dpy, w->dc->glxwin);
    XDestroyWindow(dpy, w->xid);
    XFreeColormap(dpy, w->cmap);
    untrap();
    if (capture == hwnd) capture = NULL;
    del(w->dc);
    del(w);
    return 1;
}

API BOOL MoveWindow(void *hwnd, int x, int y, int width, int height, BOOL repaint)
{
    (void)repaint;
    wnd *w = find_wnd(hwnd);
    if (!w) return 0;
    XMoveResizeWindow(dpy, w->xid, x, y, width > 0 ? width : 1, height > 0 ? height : 1);
    XFlush(dpy);
    return 1;
}

API BOOL InvalidateRect(void *hwnd, const RECT *rect, BOOL erase)
{
    (void)rect; (void)erase;
    wnd *w = find_wnd(hwnd);
    if (!w || !w->proc) return 0;
    if (w->painting) return 1; /* already painting: that paint covers it */
    w->painting = 1;
    w->proc(hwnd, WM_PAINT, 0, 0);
    if ((w = find_wnd(hwnd))) w->painting = 0; /* the WNDPROC may have destroyed it */
    return 1;
}

API BOOL IsWindow(void *hwnd) { return find_wnd(hwnd) != NULL; }

API void *GetParent(void *hwnd)
{
    Window root = None, parent = None, *kids = NULL;
    unsigned n;
    if (!hwnd || !up()) return NULL;
    trap();
    Status ok = XQueryTree(dpy, (Window)(uintptr_t)hwnd, &root, &parent, &kids, &n);
    ok = untrap() && ok;
    if (kids) XFree(kids);
    return ok && parent != root ? (void *)(uintptr_t)parent : NULL;
}

API void *SetCapture(void *hwnd) { void *old = capture; capture = hwnd; return old; }

API BOOL ReleaseCapture(void) { capture = NULL; return 1; }

/* Keeps GWL_USERDATA, GWL_EXSTYLE, GWL_STYLE and GWL_ID; a 32-bit value cannot hold a WNDPROC here. */
API LONG SetWindowLongA(void *hwnd, int index, LONG value)
{
    static const int slots[4] = { -21, -20, -16, -12 };
    wnd *w = find_wnd(hwnd);
    for (int i = 0; w && i < 4; i++)
        if (slots[i] == index) { LONG old = w->longs[i]; w->longs[i] = value; return old; }
    return 0;
}

/* An X font cursor for the IDC_ id (IDC_ARROW for those not listed). */
API void *LoadCursorA(void *hInstance, const char *name)
{
    (void)hInstance;
    static const unsigned ids[][2] = { { 32513, XC_xterm }, { 32514, XC_watch }, { 32515, XC_crosshair },
                                       { 32646, XC_fleur }, { 32649, XC_hand2 } };
    static Cursor cache[XC_num_glyphs];
    unsigned shape = XC_left_ptr;
    for (size_t i = 0; i < sizeof ids / sizeof ids[0]; i++)
        if (ids[i][0] == (uintptr_t)name) shape = ids[i][1];
    if (!up()) return NULL;
    if (!cache[shape]) cache[shape] = XCreateFontCursor(dpy, shape);
    return (void *)(uintptr_t)cache[shape];
}
