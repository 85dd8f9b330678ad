/*
 * Stand-in for the Windows system libraries (crypt32, kernel32, gdi32, user32) that the libraries
 * call through P/Invoke. It is not Windows.
 * - crypt32: CryptProtectData / CryptUnprotectData are not DPAPI: they only apply a reversible
 *   transform keyed by the entropy blob, so data round-trips but NOTHING IS PROTECTED. The blob keeps
 *   a check value of the entropy, so that another entropy is refused, as DPAPI refuses it.
 * - gdi32 / user32: the few GDI calls the GUI library paints with, drawn through libgdiplus. Under
 *   Mono an HDC (Graphics.GetHdc) is the libgdiplus GpGraphics itself, which stays busy until
 *   ReleaseHdc, so every call draws through a second GpGraphics made from it (GdipCreateFromHDC),
 *   on the same surface. The DC state (pen, brush, font, text and background colour, current
 *   position, clip rectangle) is kept here per HDC; the background mode is always OPAQUE. A font
 *   handle is the GpFont of Font.ToHfont(), which is not ours to free. ExtFloodFill keeps no
 *   pixels: it fills the last outline drawn by Polyline in the border colour when the seed point
 *   lies inside it. GetWindowDC gives a DC on a small off-screen bitmap (there is no X border to
 *   draw on), GetScrollPos is always 0 (Mono keeps no native scroll bars) and ScreenToClient asks
 *   the X server (libX11).
 * Built by the build (stubs/win32/win32.targets) as libwin32.so; each assembly's .dll.config maps
 * the Windows DLL names to it.
 */
#include <stdlib.h>
#include <string.h>
#include <stdint.h>
#include <math.h>

typedef struct { int cbData; unsigned char *pbData; } DATA_BLOB;

/* Marks a blob made by this stand-in, so that a foreign or damaged blob is refused. */
static const unsigned char blob_magic[4] = { 'W', 'S', 'T', 'B' };
/* The magic, then the check value of the entropy, then the data. */
#define BLOB_HEADER (sizeof blob_magic + sizeof(uint32_t))

/* FNV-1a over the entropy blob (none counts as empty). */
static uint32_t entropy_check(const DATA_BLOB *entropy)
{
    uint32_t h = 2166136261u;
    int i;
    if (entropy != NULL && entropy->pbData != NULL)
        for (i = 0; i < entropy->cbData; i++)
            h = (h ^ entropy->pbData[i]) * 16777619u;
    return h;
}

static unsigned char key_byte(const DATA_BLOB *entropy, int i)
{
    if (entropy == NULL || entropy->cbData <= 0 || entropy->pbData == NULL)
        return (unsigned char)(0x5A + i);
    return (unsigned char)(entropy->pbData[i % entropy->cbData] ^ (unsigned char)(i * 31));
}

int CryptProtectData(DATA_BLOB *in, const uint16_t *description, DATA_BLOB *entropy, void *reserved,
                     void *prompt, int flags, DATA_BLOB *out)
{
    int i;
    uint32_t check = entropy_check(entropy);
    (void)description; (void)reserved; (void)prompt; (void)flags;
    if (in == NULL || out == NULL || in->cbData < 0)
        return 0;
    out->pbData = malloc((size_t)in->cbData + BLOB_HEADER);
    if (out->pbData == NULL)
        return 0;
    memcpy(out->pbData, blob_magic, sizeof blob_magic);
    memcpy(out->pbData + sizeof blob_magic, &check, sizeof check);
    for (i = 0; i < in->cbData; i++)
        out->pbData[BLOB_HEADER + i] = in->pbData[i] ^ key_byte(entropy, i);
    out->cbData = in->cbData + (int)BLOB_HEADER;
    return 1;
}

int CryptUnprotectData(DATA_BLOB *in, void *description, DATA_BLOB *entropy, void *reserved,
                       void *prompt, int flags, DATA_BLOB *out)
{
    int i, n;
    uint32_t check = entropy_check(entropy);
    (void)description; (void)reserved; (void)prompt; (void)flags;
    if (in == NULL || out == NULL || in->cbData < (int)BLOB_HEADER
        || memcmp(in->pbData, blob_magic, sizeof blob_magic) != 0
        || memcmp(in->pbData + sizeof blob_magic, &check, sizeof check) != 0)
        return 0;
    n = in->cbData - (int)BLOB_HEADER;
    out->pbData = malloc(n > 0 ? (size_t)n : 1);
    if (out->pbData == NULL)
        return 0;
    for (i = 0; i < n; i++)
        out->pbData[i] = in->pbData[BLOB_HEADER + i] ^ key_byte(entropy, i);
    out->cbData = n;
    return 1;
}

void *LocalFree(void *mem)
{
    free(mem);
    return NULL;
}

/* ---- gdi32 / user32 over libgdiplus ---- */

typedef struct { int left, top, right, bottom; } RECT;
typedef struct { int cx, cy; } SIZE;
typedef struct { int x, y; } POINT;
typedef struct { float x, y, width, height; } RECTF;
typedef uint16_t WCHAR;

int GdipCreateFromHDC(void *hdc, void **graphics);
int GdipDeleteGraphics(void *graphics);
int GdipGetImageGraphicsContext(void *image, void **graphics);
int GdipSetClipRectI(void *graphics, int x, int y, int width, int height, int combineMode);
int GdipCreateSolidFill(uint32_t argb, void **brush);
int GdipCreateTexture(void *image, int wrapMode, void **texture);
int GdipDeleteBrush(void *brush);
int GdipFillRectangleI(void *graphics, void *brush, int x, int y, int width, int height);
int GdipFillPolygonI(void *graphics, void *brush, const POINT *points, int count, int fillMode);
int GdipCreatePen1(uint32_t argb, float width, int unit, void **pen);
int GdipDeletePen(void *pen);
int GdipDrawLineI(void *graphics, void *pen, int x1, int y1, int x2, int y2);
int GdipDrawLinesI(void *graphics, void *pen, const POINT *points, int count);
int GdipGetGenericFontFamilySansSerif(void **family);
int GdipCreateFont(void *family, float size, int style, int unit, void **font);
int GdipGetFontHeight(void *font, void *graphics, float *height);
int GdipStringFormatGetGenericTypographic(void **format);
int GdipCloneStringFormat(void *format, void **clone);
int GdipSetStringFormatFlags(void *format, int flags);
int GdipMeasureString(void *graphics, const WCHAR *string, int length, void *font, const RECTF *layout,
                      void *format, RECTF *box, int *codepointsFitted, int *linesFilled);
int GdipDrawString(void *graphics, const WCHAR *string, int length, void *font, const RECTF *layout,
                   void *format, void *brush);
int GdipCreateBitmapFromScan0(int width, int height, int stride, int format, void *scan0, void **bitmap);
int GdipDisposeImage(void *image);

void *XOpenDisplay(const char *name);
unsigned long XDefaultRootWindow(void *display);
int XTranslateCoordinates(void *display, unsigned long src, unsigned long dest, int x, int y, int *dx, int *dy,
                          unsigned long *child);

enum { OBJ_PEN = 1, OBJ_BRUSH = 2 };
enum { DT_CENTER = 0x1, DT_RIGHT = 0x2, DT_VCENTER = 0x4, DT_BOTTOM = 0x8, DT_SINGLELINE = 0x20, DT_NOCLIP = 0x100 };
enum { ETO_OPAQUE = 0x2, ETO_CLIPPED = 0x4 };
enum { FLOODFILLBORDER = 0 };
enum { NULLREGION = 1, SIMPLEREGION = 2 };

/* A pen or brush made here; a brush is a solid colour or, from CreatePatternBrush, a GpTexture. */
typedef struct gdi_object {
    int kind;
    uint32_t color;
    int width;
    void *texture;
    struct gdi_object *next;
} gdi_object;

static gdi_object *objects;
static gdi_object stock_pen = { OBJ_PEN, 0x000000, 1, NULL, NULL };
static gdi_object stock_brush = { OBJ_BRUSH, 0xFFFFFF, 0, NULL, NULL };
static char stock_font;    /* the handle of the DC's default font */

#define MAX_OUTLINE 16
typedef struct {
    void *hdc;
    gdi_object *pen, *brush;
    void *font;
    uint32_t text_color, bk_color;
    POINT pos;
    int clipped;
    RECT clip;
    POINT outline[MAX_OUTLINE];
    int outline_count;
    uint32_t outline_color;
} dc_state;

#define MAX_DC 32
static dc_state dcs[MAX_DC];
static int next_dc;

static uint32_t argb(uint32_t colorref)
{
    return 0xFF000000u | ((colorref & 0xFF) << 16) | (colorref & 0xFF00) | ((colorref >> 16) & 0xFF);
}

static gdi_object *find_object(void *h)
{
    gdi_object *o;
    if (h == &stock_pen || h == &stock_brush)
        return (gdi_object *)h;
    for (o = objects; o != NULL; o = o->next)
        if (o == h)
            return o;
    return NULL;
}

static gdi_object *new_object(int kind, uint32_t color, int width, void *texture)
{
    gdi_object *o = calloc(1, sizeof *o);
    if (o == NULL)
        return NULL;
    o->kind = kind; o->color = color; o->width = width; o->texture = texture;
    o->next = objects;
    objects = o;
    return o;
}

/* The state of an HDC, starting from the defaults the first time it is seen. */
static dc_state *dc(void *hdc)
{
    int i;
    dc_state *s;
    for (i = 0; i < MAX_DC; i++)
        if (dcs[i].hdc == hdc)
            return &dcs[i];
    s = &dcs[next_dc];
    next_dc = (next_dc + 1) % MAX_DC;
    memset(s, 0, sizeof *s);
    s->hdc = hdc;
    s->pen = &stock_pen;
    s->brush = &stock_brush;
    s->font = &stock_font;
    s->text_color = 0x000000;
    s->bk_color = 0xFFFFFF;
    return s;
}

static void *font_of(dc_state *s)
{
    static void *default_font;
    void *family;
    if (s->font != &stock_font)
        return s->font;
    if (default_font == NULL && GdipGetGenericFontFamilySansSerif(&family) == 0)
        GdipCreateFont(family, 10.0f, 1, 3, &default_font);    /* bold 10 pt, like the system font */
    return default_font;
}

static void *text_format(void)
{
    static void *format;
    void *typographic;
    if (format == NULL && GdipStringFormatGetGenericTypographic(&typographic) == 0
        && GdipCloneStringFormat(typographic, &format) == 0)
        /* MeasureTrailingSpaces | NoWrap | NoClip */
        GdipSetStringFormatFlags(format, 0x0800 | 0x1000 | 0x4000);
    return format;
}

/* A GpGraphics on the HDC's surface with the DC's clip, to draw one call with. */
static void *begin_draw(dc_state *s)
{
    void *g = NULL;
    if (GdipCreateFromHDC(s->hdc, &g) != 0)
        return NULL;
    if (s->clipped)
        GdipSetClipRectI(g, s->clip.left, s->clip.top, s->clip.right - s->clip.left,
                         s->clip.bottom - s->clip.top, 0);
    return g;
}

static void fill(void *g, uint32_t colorref, int x, int y, int width, int height)
{
    void *brush;
    if (width <= 0 || height <= 0 || GdipCreateSolidFill(argb(colorref), &brush) != 0)
        return;
    GdipFillRectangleI(g, brush, x, y, width, height);
    GdipDeleteBrush(brush);
}

static SIZE extent(void *g, dc_state *s, const WCHAR *str, int len)
{
    SIZE size = { 0, 0 };
    RECTF layout = { 0, 0, 0, 0 }, box = { 0, 0, 0, 0 };
    float height = 0;
    void *font = font_of(s);
    if (len > 0)
        GdipMeasureString(g, str, len, font, &layout, text_format(), &box, NULL, NULL);
    GdipGetFontHeight(font, g, &height);
    size.cx = (int)ceilf(box.width);
    size.cy = (int)ceilf(height);
    return size;
}

/* Text at (x, y) in the text colour over a box of the background colour (OPAQUE mode). */
static void text_out(void *g, dc_state *s, int x, int y, const WCHAR *str, int len, SIZE size)
{
    void *brush;
    RECTF layout;
    fill(g, s->bk_color, x, y, size.cx, size.cy);
    if (len <= 0 || GdipCreateSolidFill(argb(s->text_color), &brush) != 0)
        return;
    layout.x = (float)x; layout.y = (float)y;
    layout.width = (float)size.cx + size.cy; layout.height = (float)size.cy;
    GdipDrawString(g, str, len, font_of(s), &layout, text_format(), brush);
    GdipDeleteBrush(brush);
}

static void line(void *g, gdi_object *pen, const POINT *points, int count)
{
    void *p;
    if (GdipCreatePen1(argb(pen->color), (float)(pen->width > 1 ? pen->width : 1), 2, &p) != 0)
        return;
    GdipDrawLinesI(g, p, points, count);
    GdipDeletePen(p);
}

void *CreatePen(int style, int width, uint32_t color)
{
    (void)style;
    return new_object(OBJ_PEN, color, width, NULL);
}

void *CreateSolidBrush(uint32_t color)
{
    return new_object(OBJ_BRUSH, color, 0, NULL);
}

void *CreatePatternBrush(void *bitmap)
{
    void *texture;
    if (GdipCreateTexture(bitmap, 0, &texture) != 0)
        return NULL;
    return new_object(OBJ_BRUSH, 0, 0, texture);
}

/* Stock objects and fonts (GpFonts owned by their Font) are not deleted. */
int DeleteObject(void *h)
{
    gdi_object **p;
    int i;
    for (p = &objects; *p != NULL; p = &(*p)->next)
        if (*p == h) {
            *p = (*p)->next;
            for (i = 0; i < MAX_DC; i++) {
                if (dcs[i].pen == h) dcs[i].pen = &stock_pen;
                if (dcs[i].brush == h) dcs[i].brush = &stock_brush;
            }
            if (((gdi_object *)h)->texture != NULL)
                GdipDeleteBrush(((gdi_object *)h)->texture);
            free(h);
            return 1;
        }
    return 1;
}

/* Pens and brushes are ours; any other handle is a font. Returns the previous one of that kind. */
void *SelectObject(void *hdc, void *h)
{
    dc_state *s = dc(hdc);
    gdi_object *o = find_object(h);
    void *previous;
    if (h == NULL)
        return NULL;
    if (o != NULL && o->kind == OBJ_PEN) {
        previous = s->pen; s->pen = o;
    } else if (o != NULL) {
        previous = s->brush; s->brush = o;
    } else {
        previous = s->font; s->font = h;
    }
    return previous;
}

uint32_t GetTextColor(void *hdc) { return dc(hdc)->text_color; }
uint32_t GetBkColor(void *hdc) { return dc(hdc)->bk_color; }

uint32_t SetTextColor(void *hdc, uint32_t color)
{
    dc_state *s = dc(hdc);
    uint32_t previous = s->text_color;
    s->text_color = color & 0xFFFFFF;
    return previous;
}

uint32_t SetBkColor(void *hdc, uint32_t color)
{
    dc_state *s = dc(hdc);
    uint32_t previous = s->bk_color;
    s->bk_color = color & 0xFFFFFF;
    return previous;
}

int MoveToEx(void *hdc, int x, int y, POINT *previous)
{
    dc_state *s = dc(hdc);
    if (previous != NULL)
        *previous = s->pos;
    s->pos.x = x; s->pos.y = y;
    return 1;
}

int LineTo(void *hdc, int x, int y)
{
    dc_state *s = dc(hdc);
    POINT points[2];
    void *g = begin_draw(s);
    if (g == NULL)
        return 0;
    points[0] = s->pos;
    points[1].x = x; points[1].y = y;
    line(g, s->pen, points, 2);
    GdipDeleteGraphics(g);
    s->pos = points[1];
    return 1;
}

int Polyline(void *hdc, const POINT *points, int count)
{
    dc_state *s = dc(hdc);
    void *g;
    if (count < 2 || (g = begin_draw(s)) == NULL)
        return 0;
    line(g, s->pen, points, count);
    GdipDeleteGraphics(g);
    s->outline_count = count <= MAX_OUTLINE ? count : 0;
    memcpy(s->outline, points, (size_t)s->outline_count * sizeof *points);
    s->outline_color = s->pen->color;
    return 1;
}

static int inside(const POINT *p, int count, int x, int y)
{
    int i, j, in = 0;
    for (i = 0, j = count - 1; i < count; j = i++)
        if ((p[i].y > y) != (p[j].y > y)
            && x < (p[j].x - p[i].x) * (double)(y - p[i].y) / (p[j].y - p[i].y) + p[i].x)
            in = !in;
    return in;
}

int ExtFloodFill(void *hdc, int x, int y, uint32_t color, unsigned type)
{
    dc_state *s = dc(hdc);
    void *g, *brush;
    gdi_object border = { OBJ_PEN, 0, 1, NULL, NULL };
    if (type != FLOODFILLBORDER || s->outline_count < 3 || s->outline_color != (color & 0xFFFFFF)
        || !inside(s->outline, s->outline_count, x, y) || (g = begin_draw(s)) == NULL)
        return 0;
    if (s->brush->texture != NULL)
        GdipFillPolygonI(g, s->brush->texture, s->outline, s->outline_count, 0);
    else if (GdipCreateSolidFill(argb(s->brush->color), &brush) == 0) {
        GdipFillPolygonI(g, brush, s->outline, s->outline_count, 0);
        GdipDeleteBrush(brush);
    }
    border.color = s->outline_color;
    line(g, &border, s->outline, s->outline_count);
    GdipDeleteGraphics(g);
    return 1;
}

int IntersectClipRect(void *hdc, int left, int top, int right, int bottom)
{
    dc_state *s = dc(hdc);
    if (s->clipped) {
        if (left < s->clip.left) left = s->clip.left;
        if (top < s->clip.top) top = s->clip.top;
        if (right > s->clip.right) right = s->clip.right;
        if (bottom > s->clip.bottom) bottom = s->clip.bottom;
    }
    s->clip.left = left; s->clip.top = top;
    s->clip.right = right > left ? right : left;
    s->clip.bottom = bottom > top ? bottom : top;
    s->clipped = 1;
    return s->clip.right > left && s->clip.bottom > top ? SIMPLEREGION : NULLREGION;
}

/* Only the reset (no region) is supported. */
int SelectClipRgn(void *hdc, void *region)
{
    (void)region;
    dc(hdc)->clipped = 0;
    return SIMPLEREGION;
}

/* FillRect takes an inverted rectangle like PatBlt does, as a span between the two edges. */
int FillRect(void *hdc, const RECT *rc, void *hbrush)
{
    dc_state *s = dc(hdc);
    gdi_object *o = find_object(hbrush);
    int x = rc->left < rc->right ? rc->left : rc->right, y = rc->top < rc->bottom ? rc->top : rc->bottom;
    int width = abs(rc->right - rc->left), height = abs(rc->bottom - rc->top);
    void *g;
    if (o == NULL || o->kind != OBJ_BRUSH || (g = begin_draw(s)) == NULL)
        return 0;
    if (o->texture != NULL)
        GdipFillRectangleI(g, o->texture, x, y, width, height);
    else
        fill(g, o->color, x, y, width, height);
    GdipDeleteGraphics(g);
    return 1;
}

int ExtTextOutW(void *hdc, int x, int y, unsigned options, const RECT *rc, const WCHAR *str, unsigned count,
                const int *dx)
{
    dc_state *s = dc(hdc);
    void *g = begin_draw(s);
    (void)dx;
    if (g == NULL)
        return 0;
    if (rc != NULL && (options & ETO_CLIPPED))
        GdipSetClipRectI(g, rc->left, rc->top, rc->right - rc->left, rc->bottom - rc->top, 1);
    if (rc != NULL && (options & ETO_OPAQUE))
        fill(g, s->bk_color, rc->left, rc->top, rc->right - rc->left, rc->bottom - rc->top);
    if (str != NULL && count > 0)
        text_out(g, s, x, y, str, (int)count, extent(g, s, str, (int)count));
    GdipDeleteGraphics(g);
    return 1;
}

int GetTextExtentPoint32W(void *hdc, const WCHAR *str, int len, SIZE *size)
{
    dc_state *s = dc(hdc);
    void *g = begin_draw(s);
    if (g == NULL)
        return 0;
    *size = extent(g, s, str, len);
    GdipDeleteGraphics(g);
    return 1;
}

int DrawTextW(void *hdc, const WCHAR *str, int len, RECT *rc, unsigned format)
{
    dc_state *s = dc(hdc);
    void *g = begin_draw(s);
    SIZE size;
    int x = rc->left, y = rc->top;
    if (g == NULL)
        return 0;
    if (len < 0)
        for (len = 0; str[len] != 0; len++)
            ;
    size = extent(g, s, str, len);
    if (format & DT_CENTER)
        x = (rc->left + rc->right - size.cx) / 2;
    else if (format & DT_RIGHT)
        x = rc->right - size.cx;
    if ((format & DT_SINGLELINE) && (format & DT_VCENTER))
        y = (rc->top + rc->bottom - size.cy) / 2;
    else if ((format & DT_SINGLELINE) && (format & DT_BOTTOM))
        y = rc->bottom - size.cy;
    if (!(format & DT_NOCLIP))
        GdipSetClipRectI(g, rc->left, rc->top, rc->right - rc->left, rc->bottom - rc->top, 1);
    text_out(g, s, x, y, str, len, size);
    GdipDeleteGraphics(g);
    return size.cy;
}

int GetScrollPos(void *hwnd, int bar)
{
    (void)hwnd; (void)bar;
    return 0;
}

/* Window DCs: an off-screen bitmap per DC, freed by ReleaseDC. */
#define MAX_WINDOW_DC 8
static struct { void *hdc, *bitmap; } window_dcs[MAX_WINDOW_DC];

void *GetWindowDC(void *hwnd)
{
    int i;
    void *bitmap, *g;
    (void)hwnd;
    for (i = 0; i < MAX_WINDOW_DC && window_dcs[i].hdc != NULL; i++)
        ;
    if (i == MAX_WINDOW_DC || GdipCreateBitmapFromScan0(16, 16, 0, 0x26200A, NULL, &bitmap) != 0)
        return NULL;
    if (GdipGetImageGraphicsContext(bitmap, &g) != 0) {
        GdipDisposeImage(bitmap);
        return NULL;
    }
    window_dcs[i].hdc = g;
    window_dcs[i].bitmap = bitmap;
    return g;
}

int ReleaseDC(void *hwnd, void *hdc)
{
    int i;
    (void)hwnd;
    for (i = 0; i < MAX_WINDOW_DC; i++)
        if (hdc != NULL && window_dcs[i].hdc == hdc) {
            GdipDeleteGraphics(hdc);
            GdipDisposeImage(window_dcs[i].bitmap);
            window_dcs[i].hdc = window_dcs[i].bitmap = NULL;
            return 1;
        }
    return 0;
}

/* hwnd is the X window id of the control (Control.Handle under Mono). */
int ScreenToClient(void *hwnd, POINT *p)
{
    static void *display;
    unsigned long child;
    if (display == NULL && (display = XOpenDisplay(NULL)) == NULL)
        return 0;
    return XTranslateCoordinates(display, XDefaultRootWindow(display), (unsigned long)hwnd, p->x, p->y,
                                 &p->x, &p->y, &child);
}
