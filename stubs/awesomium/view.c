/*
 * view.c - plain stand-in for the native renderer, engine side: web views. A view keeps its
 * size, type, URL, history, title, loading flag, focus, transparency, zoom and input state;
 * it loads about:blank, file:// pages and pages of the asset protocol (through the session's
 * data source for the host), takes the title from <title>, paints a white BGRA buffer of its
 * size into its surface, and calls its listeners only from WebCore_Update, in the order:
 * begin loading frame, address, title, document ready, paint, finish (or fail) loading frame.
 * It is not the real engine: it runs no script and renders nothing, so a print to file writes one
 * blank page and the page info of every page is that of a page without TLS.
 */
#define _DEFAULT_SOURCE                 /* strncasecmp, dirent, stat */
#include "engine.h"
#include "values.h"

#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>

enum { NAV_NONE, NAV_START, NAV_WAIT, NAV_READY };

/* network error codes the stand-in reports (NetError values) */
enum { NET_FAILED = -2, NET_ABORTED = -3, NET_FILE_NOT_FOUND = -6, NET_NAME_NOT_RESOLVED = -105,
       NET_UNKNOWN_URL_SCHEME = -302 };

typedef struct JSCall {                  /* a queued call of the JS method handler */
	uint32_t remote_id;
	awchar *method;
	void *args;
	int with_result;
	struct JSCall *next;
} JSCall;

struct View {
	int32_t type, width, height, process_id, routing_id, zoom, sync_timeout;
	int64_t frame_id;
	Session *session;
	AweDirector *view_l, *load_l, *process_l, *menu_l, *dialog_l, *print_l, *download_l, *ime_l, *js;
	void *parent_window;
	awchar *url, *title;
	awchar **history;
	int nhistory, current;               /* current: committed history index, -1 before any */
	/* the navigation under way */
	int nav, gen, target_index;          /* target_index: history entry it goes to, -1 = new entry */
	awchar *target;
	ResourceRequest *request;
	uint8_t *content;
	uint32_t content_size;
	int32_t error;
	const char *error_text;
	int loading, crashed, transparent, paused, focused, focus_changed, dead, launched, need_surface, need_paint;
	int32_t mouse_x, mouse_y, mouse_buttons, wheel_x, wheel_y, key_events;
	int32_t print_request;               /* a print to file under way (its id), 0 = none */
	awchar *print_dir;                   /* the folder it writes to */
	int32_t print_width, print_height;   /* its page size in points */
	int page_info_requested;
	int context_menu_requested;          /* the right button was released */
	uint8_t *pixels;                     /* BGRA, width * 4 bytes per row */
	Surface *surface;
	int surface_from_factory;
	JSCall *calls;                       /* in the order queued */
};

typedef void (*ProcessSlot)(void *view);
typedef void (*BeginSlot)(void *view, int64_t frame, awbool main, void *url, awbool error_page);
typedef void (*FailSlot)(void *view, int64_t frame, awbool main, void *url, int32_t code, const awchar *text);
typedef void (*FinishSlot)(void *view, int64_t frame, awbool main, void *url);
typedef void (*UrlSlot)(void *view, void *url);
typedef void (*TextSlot)(void *view, const awchar *text);
typedef void (*IntSlot)(void *view, int32_t value);
typedef void (*PrintFinishSlot)(void *view, int32_t request, void *files);
typedef void (*PageInfoSlot)(void *view, void *info);
typedef void (*ContextMenuSlot)(void *view, void *info);
typedef struct PrintConfig { AweRect page_size, margins; int32_t dpi; awbool split_pages, selection_only; } PrintConfig;
typedef void *(*CreateSurfaceSlot)(void *view, int32_t w, int32_t h);
typedef void (*DestroySurfaceSlot)(void *surface);
typedef void (*PaintSlot)(const uint8_t *src, int32_t row_span, AweRect src_rect, AweRect dest_rect);
typedef void *(*RequestSlot)(void *request);
typedef awbool (*FilterSlot)(int32_t proc, int32_t route, const awchar *method, void *url, awbool main);
typedef void (*DataRequestSlot)(int32_t id, void *request, const awchar *path);

int32_t Awe_WebView_focused_element_type(void *self);
void *Awe_new_JSValue_0(void);

#define SLOT(d, i) ((d) ? (d)->slot[i] : NULL)

/* ---------------------------------------------------------------- pixels and surfaces */

static void fill_pixels(View *v)
{
	size_t i, n = (size_t)v->width * v->height;
	free(v->pixels);
	v->pixels = malloc(n * 4 + 1);
	for (i = 0; i < n; i++) {                /* white; alpha 0 when the view is transparent */
		v->pixels[i * 4] = v->pixels[i * 4 + 1] = v->pixels[i * 4 + 2] = 0xFF;
		v->pixels[i * 4 + 3] = v->transparent ? 0 : 0xFF;
	}
}

static void paint(View *v)
{
	AweRect all = { 0, 0, v->width, v->height };
	Surface *s = v->surface;
	v->need_paint = 0;
	if (!s || v->paused || v->width == 0 || v->height == 0)
		return;
	if (s->d.slot[0])
		((PaintSlot)s->d.slot[0])(v->pixels, v->width * 4, all, all);
	else if (s->d.kind == AWE_DIR_BITMAP)
		awe_paint_bitmap(s, v->pixels, v->width * 4, all, all);
}

static void drop_surface(View *v, int with_callbacks)
{
	AweDirector *f = awe_core_factory();
	Surface *s = v->surface;
	v->surface = NULL;
	if (!s)
		return;
	if (!v->surface_from_factory)
		free(s->buf), free(s);
	else if (with_callbacks && SLOT(f, 1))
		((DestroySurfaceSlot)f->slot[1])(s); /* the managed factory deletes it */
}

static void make_surface(View *v)
{
	AweDirector *f = awe_core_factory();
	v->need_surface = 0;
	drop_surface(v, 1);
	v->surface_from_factory = SLOT(f, 0) != NULL;
	if (v->surface_from_factory)
		v->surface = ((CreateSurfaceSlot)f->slot[0])(v, v->width, v->height);
	else
		v->surface = Awe_new_BitmapSurface(v->width, v->height);
	v->need_paint = 1;
}

/* ---------------------------------------------------------------- creation and freeing */

View *awe_view_new(int32_t w, int32_t h, Session *session, int32_t type)
{
	View *v = calloc(1, sizeof *v);
	v->width = w;
	v->height = h;
	v->type = type;
	v->session = session;
	awe_session_addref(session);
	v->process_id = awe_next_id();
	v->routing_id = awe_next_id();
	v->frame_id = awe_next_id();
	v->zoom = 100;
	v->current = -1;
	fill_pixels(v);
	return v;
}

int awe_view_dead(View *v)
{
	return v->dead;
}

static void clear_nav(View *v)
{
	if (v->request) {
		awe_pending_drop(v->request->id);
		awe_request_free(v->request);
		v->request = NULL;
	}
	free(v->content);
	free(v->target);
	v->content = NULL;
	v->target = NULL;
	v->content_size = 0;
	v->error = 0;
	v->nav = NAV_NONE;
	v->gen++;
}

static JSCall *next_call(View *v)
{
	JSCall *c = v->calls;
	if (c)
		v->calls = c->next;
	return c;
}

static void free_call(JSCall *c)
{
	Awe_delete_JSArray(c->args);
	free(c->method);
	free(c);
}

void awe_view_free(View *v, int with_callbacks)
{
	int i;
	JSCall *c;
	while ((c = next_call(v)) != NULL)
		free_call(c);
	awe_js_view_destroyed(v);
	clear_nav(v);
	drop_surface(v, with_callbacks);
	awe_session_release(v->session);
	for (i = 0; i < v->nhistory; i++)
		free(v->history[i]);
	free(v->history);
	free(v->url);
	free(v->title);
	free(v->print_dir);
	free(v->pixels);
	free(v);
}

/* ---------------------------------------------------------------- loading */

static void fail(View *v, int32_t code, const char *text)
{
	v->error = code;
	v->error_text = text;
	v->nav = NAV_READY;
}

static void got_content(View *v, uint8_t *data, uint32_t size)
{
	free(v->content);
	v->content = data;
	v->content_size = size;
	v->nav = NAV_READY;
}

/* scheme of a spec in lower case ASCII ("file", "about", ...), at most 31 characters */
static void scheme_of(const awchar *spec, char *out)
{
	int i;
	for (i = 0; spec && spec[i] && spec[i] != ':' && i < 31; i++)
		out[i] = (char)(spec[i] >= 'A' && spec[i] <= 'Z' ? spec[i] + 32 : spec[i] < 128 ? spec[i] : '?');
	out[spec && spec[i] == ':' ? i : 0] = 0;
}

static int hex(int c)
{
	return c >= '0' && c <= '9' ? c - '0' : c >= 'a' && c <= 'f' ? c - 'a' + 10 : c >= 'A' && c <= 'F' ? c - 'A' + 10 : -1;
}

/* file:///a/b%20c.html?x#y -> "/a/b c.html" (malloc'd UTF-8) */
static char *file_path_of(const awchar *spec)
{
	char *s = aw_to_utf8(spec), *p, *o, *path;
	p = strstr(s, "://");
	p = p ? p + 3 : s + 5;
	if (*p != '/') {                     /* a host: "localhost" or none is all we serve */
		char *slash = strchr(p, '/');
		p = slash ? slash : p + strlen(p);
	}
	path = o = malloc(strlen(p) + 1);
	for (; *p && *p != '?' && *p != '#'; p++) {
		if (*p == '%' && hex(p[1]) >= 0 && hex(p[2]) >= 0) {
			*o++ = (char)(hex(p[1]) * 16 + hex(p[2]));
			p += 2;
		} else {
			*o++ = *p;
		}
	}
	*o = 0;
	free(s);
	return path;
}

static int read_file(const char *path, uint8_t **data, uint32_t *size)
{
	struct stat st;
	FILE *f = stat(path, &st) == 0 && S_ISREG(st.st_mode) ? fopen(path, "rb") : NULL;
	long n;
	if (!f)
		return 0;
	if (fseek(f, 0, SEEK_END) != 0 || (n = ftell(f)) < 0 || fseek(f, 0, SEEK_SET) != 0) {
		fclose(f);
		return 0;
	}
	*data = malloc((size_t)n + 1);
	*size = (uint32_t)fread(*data, 1, (size_t)n, f);
	fclose(f);
	return 1;
}

/* Asks the session's data source for an asset URL: <protocol>://<host>/<path>. */
static void fetch_asset(View *v)
{
	const awchar *spec = v->target, *p = spec;
	awchar *host, *path;
	size_t n, h, e;
	DataSource *ds;
	while (*p && *p != ':')
		p++;
	p += (p[0] && p[1] == '/' && p[2] == '/') ? 3 : (*p ? 1 : 0);
	for (h = 0; p[h] && p[h] != '/' && p[h] != ':' && p[h] != '?' && p[h] != '#'; h++)
		;
	host = malloc((h + 1) * sizeof(awchar));
	memcpy(host, p, h * sizeof(awchar));
	host[h] = 0;
	p += h;
	while (*p == ':' || (*p >= '0' && *p <= '9'))    /* a port */
		p++;
	while (*p == '/')
		p++;
	for (n = aw_len(p), e = 0; e < n && p[e] != '#'; e++)
		;
	path = malloc((e + 1) * sizeof(awchar));         /* "dir/page.html?query" */
	memcpy(path, p, e * sizeof(awchar));
	path[e] = 0;
	ds = awe_session_source(v->session, host);
	if (!ds || !ds->d.slot[0]) {
		fail(v, NET_NAME_NOT_RESOLVED, "No data source for this host");
	} else {
		v->nav = NAV_WAIT;
		awe_pending_add(v->request);
		((DataRequestSlot)ds->d.slot[0])(v->request->id, v->request, path);
	}
	free(host);
	free(path);
}

static void start(View *v)
{
	AweDirector *in = awe_core_interceptor();
	int gen = v->gen;
	char scheme[32];
	void *url = Awe_new_WebURL_1(v->target);
	static const awchar get[] = { 'G', 'E', 'T', 0 };

	if (SLOT(in, 1) && ((FilterSlot)in->slot[1])(v->process_id, v->routing_id, get, url, 1)) {
		Awe_delete_WebURL(url);
		if (gen == v->gen && !v->dead)
			fail(v, NET_ABORTED, "Navigation blocked");
		return;
	}
	if (gen == v->gen && !v->dead && SLOT(v->load_l, 0))
		((BeginSlot)v->load_l->slot[0])(v, v->frame_id, 1, url, 0);
	Awe_delete_WebURL(url);
	if (gen != v->gen || v->dead)        /* stopped, or another load began, in the handler */
		return;

	scheme_of(v->target, scheme);
	v->nav = NAV_NONE;
	if (aw_eq_ascii(v->target, "about:blank")) {
		got_content(v, NULL, 0);
		return;
	}
	v->request = awe_request_new(v->target, v->process_id, v->routing_id);
	if (SLOT(in, 0)) {
		ResourceResponse *r = ((RequestSlot)in->slot[0])(v->request);
		if (gen != v->gen || v->dead) {
			awe_response_free(r);
			return;
		}
		if (v->request->cancelled) {
			awe_response_free(r);
			fail(v, NET_ABORTED, "Request canceled");
			return;
		}
		if (r) {                         /* the interceptor answered instead of the page */
			got_content(v, r->data, r->size);
			r->data = NULL;
			awe_response_free(r);
			return;
		}
	}
	if (strcmp(scheme, "file") == 0) {
		char *path = file_path_of(v->target);
		uint8_t *data = NULL;
		uint32_t size = 0;
		if (read_file(path, &data, &size))
			got_content(v, data, size);
		else
			fail(v, NET_FILE_NOT_FOUND, "File not found");
		free(path);
	} else {
		char *asset = aw_to_utf8(awe_core_asset_protocol());
		if (asset && strcasecmp(scheme, asset) == 0)
			fetch_asset(v);
		else
			fail(v, NET_UNKNOWN_URL_SCHEME, "Unknown URL scheme");
		free(asset);
	}
}

static void poll(View *v)
{
	uint8_t *data = NULL;
	uint32_t size = 0;
	awchar *mime = NULL;
	if (!awe_pending_take(v->request->id, &data, &size, &mime))
		return;
	free(mime);
	if (size == 0) {
		free(data);
		fail(v, NET_FILE_NOT_FOUND, "The data source sent no data");
	} else {
		got_content(v, data, size);
	}
}

/* the text of <title>...</title>, trimmed, with the usual entities decoded; "" when none */
static awchar *title_of(const uint8_t *content, uint32_t size)
{
	const char *s = (const char *)content, *b = NULL, *e = NULL;
	char *t, *o;
	uint32_t i;
	awchar *title;
	for (i = 0; s && i + 6 < size; i++) {
		if (strncasecmp(s + i, "<title", 6) == 0 && (s[i + 6] == '>' || s[i + 6] == ' ')) {
			const char *gt = memchr(s + i, '>', size - i);
			b = gt ? gt + 1 : NULL;
			break;
		}
	}
	for (i = b ? (uint32_t)(b - s) : size; b && i + 8 <= size; i++) {
		if (strncasecmp(s + i, "</title>", 8) == 0) {
			e = s + i;
			break;
		}
	}
	if (!b || !e)
		return aw_ret(NULL);
	while (b < e && (*b == ' ' || *b == '\t' || *b == '\r' || *b == '\n'))
		b++;
	while (e > b && (e[-1] == ' ' || e[-1] == '\t' || e[-1] == '\r' || e[-1] == '\n'))
		e--;
	t = o = malloc((size_t)(e - b) + 1);
	while (b < e) {
		static const char *ent[][2] = { { "&amp;", "&" }, { "&lt;", "<" }, { "&gt;", ">" },
		                                { "&quot;", "\"" }, { "&#39;", "'" }, { "&nbsp;", " " } };
		size_t k, done = 0;
		for (k = 0; *b == '&' && k < sizeof ent / sizeof ent[0]; k++) {
			size_t l = strlen(ent[k][0]);
			if ((size_t)(e - b) >= l && strncmp(b, ent[k][0], l) == 0) {
				*o++ = ent[k][1][0];
				b += l;
				done = 1;
				break;
			}
		}
		if (!done)
			*o++ = *b++;
	}
	*o = 0;
	title = aw_from_utf8(t, (size_t)-1);
	free(t);
	return title;
}

/* Delivers the end of a navigation: failure, or commit, address, title, ready, paint, finish. */
static void deliver(View *v)
{
	int gen = v->gen;
	void *url;
	v->nav = NAV_NONE;
	if (v->request) {
		awe_request_free(v->request);
		v->request = NULL;
	}
	url = Awe_new_WebURL_1(v->target);
	if (v->error) {
		awchar *text = aw_from_utf8(v->error_text, (size_t)-1);
		v->loading = 0;                  /* nothing committed: the address is the last page's */
		aw_set(&v->url, v->current >= 0 ? v->history[v->current] : NULL);
		if (SLOT(v->load_l, 1))
			((FailSlot)v->load_l->slot[1])(v, v->frame_id, 1, url, v->error, text);
		free(text);
		Awe_delete_WebURL(url);
		return;
	}
	/* commit into the history */
	if (v->target_index >= 0 && v->target_index < v->nhistory) {
		v->current = v->target_index;
	} else {
		while (v->nhistory > v->current + 1)
			free(v->history[--v->nhistory]);
		v->history = realloc(v->history, (v->nhistory + 1) * sizeof(awchar *));
		v->history[v->nhistory++] = aw_dup(v->target);
		v->current = v->nhistory - 1;
	}
	aw_set(&v->url, v->target);
	free(v->title);
	v->title = title_of(v->content, v->content_size);

	if (SLOT(v->view_l, 1))
		((UrlSlot)v->view_l->slot[1])(v, url);
	if (gen == v->gen && !v->dead && SLOT(v->view_l, 0))
		((TextSlot)v->view_l->slot[0])(v, v->title);
	if (gen == v->gen && !v->dead && SLOT(v->load_l, 3))
		((UrlSlot)v->load_l->slot[3])(v, url);
	if (gen == v->gen && !v->dead)
		paint(v);
	if (gen == v->gen && !v->dead) {
		v->loading = 0;
		if (SLOT(v->load_l, 2))
			((FinishSlot)v->load_l->slot[2])(v, v->frame_id, 1, url);
	}
	Awe_delete_WebURL(url);
}

/* Writes the print of request id into its folder: one blank page of the asked size, as the
 * plainest valid PDF. Returns the list of the files written, or NULL when the folder cannot be
 * written. */
static void *print_pdf(View *v, int32_t id)
{
	char *dir = aw_to_utf8(v->print_dir), *path = malloc(strlen(dir) + 32);
	long offsets[3], xref;
	awchar *name;
	void *files = NULL;
	FILE *f;
	int i;
	sprintf(path, "%s/print-%d.pdf", dir, (int)id);
	f = fopen(path, "wb");
	if (f) {
		fputs("%PDF-1.4\n", f);
		offsets[0] = ftell(f);
		fputs("1 0 obj\n<< /Type /Catalog /Pages 2 0 R >>\nendobj\n", f);
		offsets[1] = ftell(f);
		fputs("2 0 obj\n<< /Type /Pages /Kids [3 0 R] /Count 1 >>\nendobj\n", f);
		offsets[2] = ftell(f);
		fprintf(f, "3 0 obj\n<< /Type /Page /Parent 2 0 R /Resources << >> /MediaBox [0 0 %d %d] >>\nendobj\n",
			(int)v->print_width, (int)v->print_height);
		xref = ftell(f);
		fputs("xref\n0 4\n0000000000 65535 f \n", f);
		for (i = 0; i < 3; i++)
			fprintf(f, "%010ld 00000 n \n", offsets[i]);
		fprintf(f, "trailer\n<< /Size 4 /Root 1 0 R >>\nstartxref\n%ld\n%%%%EOF\n", xref);
		if (fclose(f) == 0) {
			files = Awe_new_WebStringArray_0();
			name = aw_from_utf8(path, (size_t)-1);
			Awe_WebStringArray_Push(files, name);
			free(name);
		}
	}
	free(dir);
	free(path);
	return files;
}

/* The page info of the current page: its address; no TLS, so not secure (status 1) with no
 * certificate. */
static void show_page_info(View *v)
{
	static const awchar none[] = { 0 };
	AwePageInfo info = { Awe_new_WebURL_1(v->url ? v->url : none), 1, 0, 0, (awchar *)none, (awchar *)none };
	v->page_info_requested = 0;
	if (SLOT(v->dialog_l, 3))
		((PageInfoSlot)v->dialog_l->slot[3])(v, &info);
	Awe_delete_WebURL(info.page_url);
}

/* The context menu of a right click: at the last mouse point, for the current page and its
 * main frame. The stand-in has no page content to hit-test, so no link, media, selection or
 * editing. */
static void show_context_menu(View *v)
{
	static const awchar none[] = { 0 };
	const awchar *url = v->url ? v->url : none;
	AweContextMenuInfo info = { v->mouse_x, v->mouse_y, 0, 0, NULL, NULL,
		Awe_new_WebURL_1(url), Awe_new_WebURL_1(url), v->frame_id, (awchar *)none, 0 };
	v->context_menu_requested = 0;
	if (SLOT(v->menu_l, 1))
		((ContextMenuSlot)v->menu_l->slot[1])(v, &info);
	Awe_delete_WebURL(info.page_url);
	Awe_delete_WebURL(info.frame_url);
}

void awe_view_step(View *v)
{
	int rounds;
	JSCall *c, *next;
	if (!v->launched) {
		v->launched = 1;
		make_surface(v);
		if (v->dead)
			return;
		if (SLOT(v->process_l, 0))
			((ProcessSlot)v->process_l->slot[0])(v);
	}
	if (!v->dead && v->need_surface)
		make_surface(v);
	if (!v->dead && v->focus_changed) {
		v->focus_changed = 0;
		if (SLOT(v->view_l, 5))
			((IntSlot)v->view_l->slot[5])(v, Awe_WebView_focused_element_type(v));
	}
	/* a handler may start another load; a few rounds per update are enough for that */
	for (rounds = 0; rounds < 8 && !v->dead; rounds++) {
		if (v->nav == NAV_START)
			start(v);
		if (v->nav == NAV_WAIT)          /* a data source may have answered at once */
			poll(v);
		if (v->nav == NAV_READY)
			deliver(v);
		if (v->nav == NAV_NONE || v->nav == NAV_WAIT)
			break;
	}
	/* the calls queued before this update; a handler may queue more for the next one */
	for (c = v->calls, v->calls = NULL; c && !v->dead; c = next) {
		void *args = c->args ? c->args : (c->args = Awe_new_JSArray_0());
		next = c->next;
		Awe_delete_JSValue(awe_view_call_js_method(v, c->remote_id, c->method, args, c->with_result));
		free_call(c);
	}
	for (; c; c = next) {
		next = c->next;
		free_call(c);
	}
	if (!v->dead && v->need_paint)
		paint(v);
	/* a print to file finishes (print slot 2) with the list of its files, or fails (slot 1) */
	if (!v->dead && v->print_request) {
		int32_t id = v->print_request;
		void *files = print_pdf(v, id);
		v->print_request = 0;
		if (files && SLOT(v->print_l, 2))
			((PrintFinishSlot)v->print_l->slot[2])(v, id, files);
		else if (!files && SLOT(v->print_l, 1))
			((IntSlot)v->print_l->slot[1])(v, id);
		Awe_delete_WebStringArray(files);
	}
	if (!v->dead && v->page_info_requested)
		show_page_info(v);
	if (!v->dead && v->context_menu_requested)
		show_context_menu(v);
}

static void navigate(View *v, const awchar *spec, int index)
{
	clear_nav(v);
	v->target = aw_ret(spec);
	v->target_index = index;
	v->nav = NAV_START;
	v->loading = 1;
	aw_set(&v->url, v->target);
}

/* ---------------------------------------------------------------- exports: identity */

/* every export checks that the view is live: a destroyed view, or one of a core that was
 * shut down, is left alone */
#define LIVE awe_view_is_live(self)
#define V ((View *)self)

AWE_EXPORT void Awe_WebView_Destroy(void *self) { if (LIVE) V->dead = 1; }
AWE_EXPORT int32_t Awe_WebView_type(void *self) { return LIVE ? V->type : 0; }
AWE_EXPORT int32_t Awe_WebView_process_id(void *self) { return LIVE ? V->process_id : 0; }
AWE_EXPORT int32_t Awe_WebView_routing_id(void *self) { return LIVE ? V->routing_id : 0; }
/* the routing id the next view will get */
AWE_EXPORT int32_t Awe_WebView_next_routing_id(void *self)
{
	(void)self;
	return awe_next_id_peek();
}
/* no renderer process and no native window: the view renders offscreen in this process */
AWE_EXPORT void *Awe_WebView_process_handle(void *self) { (void)self; return NULL; }
AWE_EXPORT void *Awe_WebView_window(void *self) { (void)self; return NULL; }
AWE_EXPORT void Awe_WebView_set_parent_window(void *self, void *w) { if (LIVE) V->parent_window = w; }
AWE_EXPORT void *Awe_WebView_parent_window(void *self) { return LIVE ? V->parent_window : NULL; }
AWE_EXPORT void *Awe_WebView_session(void *self) { return LIVE ? V->session : NULL; }
AWE_EXPORT awbool Awe_WebView_IsCrashed(void *self) { return LIVE && V->crashed; }

#define SET_LISTENER(name, field) \
	AWE_EXPORT void Awe_WebView_set_##name(void *self, void *listener) { if (LIVE) V->field = listener; }
SET_LISTENER(view_listener, view_l)
SET_LISTENER(load_listener, load_l)
SET_LISTENER(process_listener, process_l)
SET_LISTENER(menu_listener, menu_l)
SET_LISTENER(dialog_listener, dialog_l)
SET_LISTENER(print_listener, print_l)
SET_LISTENER(download_listener, download_l)
SET_LISTENER(input_method_editor_listener, ime_l)
SET_LISTENER(js_method_handler, js)

/* ---------------------------------------------------------------- exports: navigation */

AWE_EXPORT void Awe_WebView_LoadURL(void *self, void *url)
{
	awchar *spec;
	if (!LIVE || V->dead)
		return;
	spec = url ? Awe_WebURL_spec(url) : NULL;
	navigate(V, spec, -1);
	free(spec);
}

static void go_to(View *v, int index)
{
	if (index >= 0 && index < v->nhistory && !v->dead)
		navigate(v, v->history[index], index);
}

AWE_EXPORT void Awe_WebView_GoBack(void *self) { if (LIVE) go_to(V, V->current - 1); }
AWE_EXPORT void Awe_WebView_GoForward(void *self) { if (LIVE) go_to(V, V->current + 1); }
AWE_EXPORT awbool Awe_WebView_CanGoBack(void *self) { return LIVE && V->current > 0; }
AWE_EXPORT awbool Awe_WebView_CanGoForward(void *self) { return LIVE && V->current + 1 < V->nhistory; }
/* an offset that leaves the history does nothing */
AWE_EXPORT void Awe_WebView_GoToHistoryOffset(void *self, int32_t offset) { if (LIVE) go_to(V, V->current + offset); }

AWE_EXPORT void Awe_WebView_Reload(void *self, awbool ignore_cache)
{
	(void)ignore_cache;                  /* there is no cache */
	if (!LIVE || V->dead)
		return;
	if (V->current >= 0)
		go_to(V, V->current);
	else if (aw_len(V->url) > 0)
		navigate(V, V->url, -1);
}

/* A load under way ends with an "aborted" failure, delivered by the next update (or by this
 * one, when a handler stops the load it is told of). */
AWE_EXPORT void Awe_WebView_Stop(void *self)
{
	View *v = self;
	awchar *target;
	if (!awe_view_is_live(v) || !v->loading || (v->nav == NAV_READY && v->error))
		return;
	target = v->target;
	v->target = NULL;
	clear_nav(v);
	v->target = target;
	fail(v, NET_ABORTED, "Aborted");
}

AWE_EXPORT void *Awe_WebView_url(void *self) { return LIVE ? Awe_new_WebURL_1(V->url ? V->url : (const awchar[]){ 0 }) : NULL; }
AWE_EXPORT awchar *Awe_WebView_title(void *self) { return LIVE ? aw_ret(V->title) : NULL; }
AWE_EXPORT awbool Awe_WebView_IsLoading(void *self) { return LIVE && V->loading; }

/* ---------------------------------------------------------------- exports: rendering */

AWE_EXPORT void Awe_WebView_Resize(void *self, int32_t w, int32_t h)
{
	if (!LIVE || w < 0 || h < 0 || (w == V->width && h == V->height))
		return;
	V->width = w;
	V->height = h;
	fill_pixels(V);
	if (V->launched)
		V->need_surface = 1;
}

AWE_EXPORT void Awe_WebView_SetTransparent(void *self, awbool on)
{
	if (!LIVE || V->transparent == (on != 0))
		return;
	V->transparent = on != 0;
	fill_pixels(V);
	V->need_paint = 1;
}

AWE_EXPORT awbool Awe_WebView_IsTransparent(void *self) { return LIVE && V->transparent; }
AWE_EXPORT void Awe_WebView_PauseRendering(void *self) { if (LIVE) V->paused = 1; }
AWE_EXPORT void Awe_WebView_ResumeRendering(void *self) { if (LIVE) { V->paused = 0; V->need_paint = 1; } }

/* ---------------------------------------------------------------- exports: focus, zoom, input */

/* a change of focus is told to the view listener (slot 5) by the next update */
static void set_focus(View *v, int on)
{
	if (v->focused != on)
		v->focused = on, v->focus_changed = 1;
}

AWE_EXPORT void Awe_WebView_Focus(void *self) { if (LIVE) set_focus(V, 1); }
AWE_EXPORT void Awe_WebView_Unfocus(void *self) { if (LIVE) set_focus(V, 0); }
/* a page without script and forms has no focused element: None */
AWE_EXPORT int32_t Awe_WebView_focused_element_type(void *self) { (void)self; return 0; }
AWE_EXPORT void Awe_WebView_SetZoom(void *self, int32_t percent) { if (LIVE && percent > 0) V->zoom = percent; }
AWE_EXPORT int32_t Awe_WebView_GetZoom(void *self) { return LIVE ? V->zoom : 100; }
/* zoom steps of ten percent, up to the 500 percent the managed side allows */
AWE_EXPORT void Awe_WebView_ZoomIn(void *self) { if (LIVE) V->zoom = V->zoom + 10 > 500 ? 500 : V->zoom + 10; }
AWE_EXPORT void Awe_WebView_ResetZoom(void *self) { if (LIVE) V->zoom = 100; }
AWE_EXPORT void Awe_WebView_InjectMouseMove(void *self, int32_t x, int32_t y) { if (LIVE) V->mouse_x = x, V->mouse_y = y; }
AWE_EXPORT void Awe_WebView_InjectMouseDown(void *self, int32_t b) { if (LIVE && b >= 0 && b < 31) V->mouse_buttons |= 1 << b; }
/* releasing the right button (2) asks for the context menu on the next update */
AWE_EXPORT void Awe_WebView_InjectMouseUp(void *self, int32_t b)
{
	if (!LIVE || b < 0 || b >= 31)
		return;
	V->mouse_buttons &= ~(1 << b);
	if (b == 2)
		V->context_menu_requested = 1;
}
AWE_EXPORT void Awe_WebView_InjectMouseWheel(void *self, int32_t v, int32_t h) { if (LIVE) V->wheel_y += v, V->wheel_x += h; }
/* keyboard events are counted; a page without script and forms has nothing to type into */
AWE_EXPORT void Awe_WebView_InjectKeyboardEvent(void *self, void *event) { if (LIVE && event) V->key_events++; }
/* a touch by value, field for field as WebTouchEventImpl: it moves the input point like the mouse */
typedef struct { int32_t type, modifiers, pointer_id, x, y; } TouchEvent;
AWE_EXPORT void Awe_WebView_InjectTouchEvent(void *self, TouchEvent e) { if (LIVE) V->mouse_x = e.x, V->mouse_y = e.y; }
AWE_EXPORT int32_t Awe_WebView_last_error(void *self) { return LIVE ? V->error : 0; }

/* editing: the stand-in's pages have no selection and no editable text */
AWE_EXPORT void Awe_WebView_Cut(void *self) { (void)self; }
AWE_EXPORT void Awe_WebView_Copy(void *self) { (void)self; }
AWE_EXPORT void Awe_WebView_CopyImageAt(void *self, int32_t x, int32_t y) { (void)self; (void)x; (void)y; }
AWE_EXPORT void Awe_WebView_Paste(void *self) { (void)self; }
AWE_EXPORT void Awe_WebView_SelectAll(void *self) { (void)self; }
AWE_EXPORT void Awe_WebView_Redo(void *self) { (void)self; }

/* ---------------------------------------------------------------- exports: JavaScript */

AWE_EXPORT void *Awe_WebView_CreateGlobalJavascriptObject(void *self, const awchar *name)
{
	return LIVE && !V->dead ? awe_js_new_global_object(self, name) : NULL;
}

/* no script runs */
AWE_EXPORT void Awe_WebView_ExecuteJavascript(void *self, const awchar *script, const awchar *frame)
{
	(void)self; (void)script; (void)frame;
}

/* a print to file gets a request id; the next update writes it */
AWE_EXPORT int32_t Awe_WebView_PrintToFile(void *self, const awchar *dir, PrintConfig config)
{
	if (!LIVE || V->dead || aw_len(dir) == 0)
		return 0;
	aw_set(&V->print_dir, dir);
	V->print_width = config.page_size.width;
	V->print_height = config.page_size.height;
	return V->print_request = awe_next_id();
}

/* no script runs: the result is always undefined */
AWE_EXPORT void *Awe_WebView_ExecuteJavascriptWithResult(void *self, const awchar *script, const awchar *frame)
{
	(void)script; (void)frame;
	return LIVE ? Awe_new_JSValue_0() : NULL;
}

AWE_EXPORT void Awe_WebView_set_sync_message_timeout(void *self, int32_t ms) { if (LIVE) V->sync_timeout = ms; }
AWE_EXPORT int32_t Awe_WebView_sync_message_timeout(void *self) { return LIVE ? V->sync_timeout : 0; }

void *awe_view_call_js_method(void *view, uint32_t remote_id, const awchar *method, void *args, int with_result)
{
	View *v = view;
	if (!awe_view_is_live(view) || !SLOT(v->js, with_result ? 1 : 0))
		return NULL;
	if (with_result)
		return ((AweJSMethodCallRet)v->js->slot[1])(view, remote_id, method, args);
	((AweJSMethodCall)v->js->slot[0])(view, remote_id, method, args);
	return NULL;
}

void awe_view_queue_js_method(void *view, uint32_t remote_id, const awchar *method, void *args, int with_result)
{
	View *v = view;
	JSCall *c, **end;
	if (!awe_view_is_live(view)) {
		Awe_delete_JSArray(args);
		return;
	}
	c = calloc(1, sizeof *c);
	c->remote_id = remote_id;
	c->method = aw_ret(method);
	c->args = args;
	c->with_result = with_result;
	for (end = &v->calls; *end; end = &(*end)->next)
		;
	*end = c;
}

/* the next update answers with the page info */
AWE_EXPORT void Awe_WebView_RequestPageInfo(void *self) { if (LIVE) V->page_info_requested = 1; }

/* ---------------------------------------------------------------- exports: answers to dialogs
 * The stand-in runs no script and has no network: it never asks for a popup menu, file
 * chooser, login, download or certificate error, so these have no question to answer. */

AWE_EXPORT void Awe_WebView_DidSelectPopupMenuItem(void *self, int32_t i) { (void)self; (void)i; }
AWE_EXPORT void Awe_WebView_DidCancelPopupMenu(void *self) { (void)self; }
AWE_EXPORT void Awe_WebView_DidChooseFiles(void *self, void *files, awbool write) { (void)self; (void)files; (void)write; }
AWE_EXPORT void Awe_WebView_DidLogin(void *self, int32_t id, const awchar *user, const awchar *pass) { (void)self; (void)id; (void)user; (void)pass; }
AWE_EXPORT void Awe_WebView_DidCancelLogin(void *self, int32_t id) { (void)self; (void)id; }
AWE_EXPORT void Awe_WebView_DidChooseDownloadPath(void *self, int32_t id, const awchar *path) { (void)self; (void)id; (void)path; }
AWE_EXPORT void Awe_WebView_DidCancelDownload(void *self, int32_t id) { (void)self; (void)id; }
AWE_EXPORT void Awe_WebView_DidOverrideCertificateError(void *self) { (void)self; }
AWE_EXPORT void Awe_WebView_Stop_Frame(void *self, int32_t frame) { (void)frame; Awe_WebView_Stop(self); }
AWE_EXPORT void Awe_WebView_Touch_Cancel_Event(void *self, int32_t pointer) { (void)self; (void)pointer; }
AWE_EXPORT void Awe_WebView_ExpandToken(void *self, void *matches, awbool strip) { (void)self; (void)matches; (void)strip; }
AWE_EXPORT void Awe_WebView_ShowContextMenu(void *self, int32_t request) { (void)self; (void)request; }
AWE_EXPORT void Awe_WebView_LoadPageFinished(void *self, int32_t result, const awchar *url) { (void)self; (void)result; (void)url; }
