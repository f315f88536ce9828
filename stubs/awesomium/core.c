/*
 * core.c - plain stand-in for the native renderer, engine side: the core (start, update,
 * shutdown, log), the WebConfig and WebPreferences bags, sessions with their data sources,
 * the director objects the managed side fills with callbacks, surfaces, data sources and
 * data paks, and the resource interceptor with its requests and responses.
 * It is not the real engine: it keeps what it is given and answers from that state.
 */
#define _DEFAULT_SOURCE                 /* strncasecmp, dirent, stat */
#include "engine.h"

#include <dirent.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>

/* ---------------------------------------------------------------- UTF-16 strings */

size_t aw_len(const awchar *s)
{
	size_t n = 0;
	while (s && s[n])
		n++;
	return n;
}

awchar *aw_dup(const awchar *s)
{
	size_t n;
	awchar *d;
	if (!s)
		return NULL;
	n = aw_len(s);
	d = malloc((n + 1) * sizeof(awchar));
	if (d)
		memcpy(d, s, (n + 1) * sizeof(awchar));
	return d;
}

awchar *aw_ret(const awchar *s)
{
	static const awchar empty[1] = { 0 };
	return aw_dup(s ? s : empty);
}

awchar *aw_from_utf8(const char *s, size_t n)
{
	const unsigned char *p = (const unsigned char *)s;
	awchar *d;
	size_t i = 0, o = 0;
	if (!s)
		return NULL;
	if (n == (size_t)-1)
		n = strlen(s);
	d = malloc((n + 1) * sizeof(awchar));   /* never more units than bytes */
	if (!d)
		return NULL;
	while (i < n) {
		uint32_t c = p[i], extra = 0;
		if (c >= 0xF0) { c &= 0x07; extra = 3; }
		else if (c >= 0xE0) { c &= 0x0F; extra = 2; }
		else if (c >= 0xC0) { c &= 0x1F; extra = 1; }
		else if (c >= 0x80) { c = 0xFFFD; }
		i++;
		while (extra-- && i < n && (p[i] & 0xC0) == 0x80)
			c = (c << 6) | (p[i++] & 0x3F);
		if (c >= 0x10000) {
			c -= 0x10000;
			d[o++] = (awchar)(0xD800 + (c >> 10));
			d[o++] = (awchar)(0xDC00 + (c & 0x3FF));
		} else {
			d[o++] = (awchar)c;
		}
	}
	d[o] = 0;
	return d;
}

char *aw_to_utf8(const awchar *s)
{
	size_t n, i, o = 0;
	char *d;
	if (!s)
		return NULL;
	n = aw_len(s);
	d = malloc(n * 3 + 1);
	if (!d)
		return NULL;
	for (i = 0; i < n; i++) {
		uint32_t c = s[i];
		if (c >= 0xD800 && c < 0xDC00 && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000) {
			c = 0x10000 + ((c - 0xD800) << 10) + (s[i + 1] - 0xDC00);
			i++;
		}
		if (c < 0x80) {
			d[o++] = (char)c;
		} else if (c < 0x800) {
			d[o++] = (char)(0xC0 | (c >> 6));
			d[o++] = (char)(0x80 | (c & 0x3F));
		} else if (c < 0x10000) {
			d[o++] = (char)(0xE0 | (c >> 12));
			d[o++] = (char)(0x80 | ((c >> 6) & 0x3F));
			d[o++] = (char)(0x80 | (c & 0x3F));
		} else {
			d[o++] = (char)(0xF0 | (c >> 18));
			d[o++] = (char)(0x80 | ((c >> 12) & 0x3F));
			d[o++] = (char)(0x80 | ((c >> 6) & 0x3F));
			d[o++] = (char)(0x80 | (c & 0x3F));
		}
	}
	d[o] = 0;
	return d;
}

int aw_eq(const awchar *a, const awchar *b)
{
	size_t n = aw_len(a);
	if (n != aw_len(b))
		return 0;
	return n == 0 || memcmp(a, b, n * sizeof(awchar)) == 0;
}

static awchar aw_lower(awchar c)
{
	return (c >= 'A' && c <= 'Z') ? (awchar)(c + 32) : c;
}

int aw_eq_ascii(const awchar *a, const char *b)
{
	size_t i;
	for (i = 0; b[i]; i++)
		if (!a || aw_lower(a[i]) != aw_lower((awchar)(unsigned char)b[i]))
			return 0;
	return !a ? b[0] == 0 : a[i] == 0;
}

void aw_set(awchar **field, const awchar *s)
{
	awchar *copy = aw_dup(s);
	free(*field);
	*field = copy;
}

/* ---------------------------------------------------------------- WebConfig */

typedef struct WebConfig {
	int32_t log_level, remote_debugging_port, reduce_memory_usage_on_navigation;
	awchar *package_path, *plugin_path, *log_path, *child_process_path, *user_agent,
	       *remote_debugging_host, *user_script, *user_stylesheet, *asset_protocol;
	int32_t noptions;
	awchar **additional_options;
} WebConfig;

#define CONFIG_STRINGS(X) X(package_path) X(plugin_path) X(log_path) X(child_process_path) \
	X(user_agent) X(remote_debugging_host) X(user_script) X(user_stylesheet) X(asset_protocol)

static void config_clear(WebConfig *c)
{
	int i;
#define FREE_FIELD(f) free(c->f);
	CONFIG_STRINGS(FREE_FIELD)
	for (i = 0; i < c->noptions; i++)
		free(c->additional_options[i]);
	free(c->additional_options);
	memset(c, 0, sizeof *c);
}

static void config_copy(WebConfig *to, const WebConfig *from)
{
	int i;
	*to = *from;
#define DUP_FIELD(f) to->f = aw_dup(from->f);
	CONFIG_STRINGS(DUP_FIELD)
	to->additional_options = calloc(from->noptions + 1, sizeof(awchar *));
	for (i = 0; i < from->noptions; i++)
		to->additional_options[i] = aw_dup(from->additional_options[i]);
}

AWE_EXPORT void *Awe_new_WebConfig(void)
{
	static const awchar asset[] = { 'a', 's', 's', 'e', 't', 0 };
	WebConfig *c = calloc(1, sizeof *c);
	c->log_level = 1;
	c->asset_protocol = aw_dup(asset);
	return c;
}

AWE_EXPORT void Awe_delete_WebConfig(void *self)
{
	if (!self)
		return;
	config_clear(self);
	free(self);
}

#define CONFIG_STRING_ACCESSORS(f) \
	AWE_EXPORT void Awe_WebConfig_##f##_set(void *self, const awchar *v) { if (self) aw_set(&((WebConfig *)self)->f, v); } \
	AWE_EXPORT awchar *Awe_WebConfig_##f##_get(void *self) { return self ? aw_ret(((WebConfig *)self)->f) : NULL; }
CONFIG_STRINGS(CONFIG_STRING_ACCESSORS)

#define CONFIG_INT_ACCESSORS(f, bool01) \
	AWE_EXPORT void Awe_WebConfig_##f##_set(void *self, int32_t v) { if (self) ((WebConfig *)self)->f = bool01 ? v != 0 : v; } \
	AWE_EXPORT int32_t Awe_WebConfig_##f##_get(void *self) { return self ? ((WebConfig *)self)->f : 0; }
CONFIG_INT_ACCESSORS(log_level, 0)
CONFIG_INT_ACCESSORS(remote_debugging_port, 0)
CONFIG_INT_ACCESSORS(reduce_memory_usage_on_navigation, 1)

AWE_EXPORT void Awe_WebConfig_additional_options_set(void *self, void *array)
{
	WebConfig *c = self;
	uint32_t i, n = array ? Awe_WebStringArray_size(array) : 0;
	int k;
	if (!c)
		return;
	for (k = 0; k < c->noptions; k++)
		free(c->additional_options[k]);
	free(c->additional_options);
	c->additional_options = calloc(n + 1, sizeof(awchar *));
	for (i = 0; i < n; i++)
		c->additional_options[i] = Awe_WebStringArray_At_0(array, i);
	c->noptions = (int32_t)n;
}

/* ---------------------------------------------------------------- WebPreferences */

#define PREF_INTS(X) X(max_http_cache_storage, 0) X(enable_javascript, 1) X(enable_dart, 1) \
	X(enable_plugins, 1) X(enable_local_storage, 1) X(enable_databases, 1) X(enable_app_cache, 1) \
	X(enable_web_audio, 1) X(enable_web_gl, 1) X(enable_web_security, 1) X(enable_remote_fonts, 1) \
	X(enable_smooth_scrolling, 1) X(enable_gpu_acceleration, 1) X(shrink_standalone_images_to_fit, 1) \
	X(load_images_automatically, 1) X(allow_scripts_to_open_windows, 1) \
	X(allow_scripts_to_close_windows, 1) X(allow_scripts_to_access_clipboard, 1) \
	X(allow_universal_access_from_file_url, 1) X(allow_file_access_from_file_url, 1) \
	X(allow_running_insecure_content, 1)
#define PREF_STRINGS(X) X(user_stylesheet) X(user_script) X(proxy_config) X(accept_language) \
	X(accept_charset) X(default_encoding)

typedef struct WebPreferences {
#define PREF_INT_FIELD(f, b) int32_t f;
	PREF_INTS(PREF_INT_FIELD)
#define PREF_STRING_FIELD(f) awchar *f;
	PREF_STRINGS(PREF_STRING_FIELD)
} WebPreferences;

/* the flag column says whether the value is a bool (kept as 0/1) */
#define PREF_INT_ACCESSORS(f, b) \
	AWE_EXPORT void Awe_WebPreferences_##f##_set(void *self, int32_t v) { if (self) ((WebPreferences *)self)->f = b ? v != 0 : v; } \
	AWE_EXPORT int32_t Awe_WebPreferences_##f##_get(void *self) { return self ? ((WebPreferences *)self)->f : 0; }
PREF_INTS(PREF_INT_ACCESSORS)
#define PREF_STRING_ACCESSORS(f) \
	AWE_EXPORT void Awe_WebPreferences_##f##_set(void *self, const awchar *v) { if (self) aw_set(&((WebPreferences *)self)->f, v); } \
	AWE_EXPORT awchar *Awe_WebPreferences_##f##_get(void *self) { return self ? aw_ret(((WebPreferences *)self)->f) : NULL; }
PREF_STRINGS(PREF_STRING_ACCESSORS)

static WebPreferences *prefs_copy(const WebPreferences *from)
{
	WebPreferences *p = calloc(1, sizeof *p);
	if (from) {
		*p = *from;
#define PREF_DUP(f) p->f = aw_dup(from->f);
		PREF_STRINGS(PREF_DUP)
	} else {
		p->enable_javascript = p->enable_local_storage = p->enable_databases = 1;
		p->enable_web_security = p->enable_remote_fonts = p->load_images_automatically = 1;
		p->shrink_standalone_images_to_fit = p->enable_app_cache = 1;
	}
	return p;
}

AWE_EXPORT void *Awe_new_WebPreferences(void)
{
	return prefs_copy(NULL);
}

AWE_EXPORT void Awe_delete_WebPreferences(void *self)
{
	WebPreferences *p = self;
	if (!p)
		return;
#define PREF_FREE(f) free(p->f);
	PREF_STRINGS(PREF_FREE)
	free(p);
}

/* ---------------------------------------------------------------- the core */

typedef struct Core {
	WebConfig config;
	AweDirector *factory, *interceptor;
	int nviews, nsessions;
	View **views;
	Session **sessions;
	int updating, shutdown_pending;
} Core;

pthread_mutex_t awe_lock = PTHREAD_MUTEX_INITIALIZER;
static int session_known(void *s);
static Core *core;
static int32_t last_id = 0;

typedef struct Pending {
	int32_t id;
	int answered;
	uint8_t *data;
	uint32_t size;
	awchar *mime;
	struct Pending *next;
} Pending;
static Pending *pending;

int32_t awe_next_id(void)
{
	int32_t id;
	pthread_mutex_lock(&awe_lock);
	id = ++last_id;
	pthread_mutex_unlock(&awe_lock);
	return id;
}

int32_t awe_next_id_peek(void)
{
	int32_t id;
	pthread_mutex_lock(&awe_lock);
	id = last_id + 1;
	pthread_mutex_unlock(&awe_lock);
	return id;
}

int awe_core_running(void) { return core != NULL; }
const awchar *awe_core_asset_protocol(void) { return core ? core->config.asset_protocol : NULL; }
AweDirector *awe_core_factory(void) { return core ? core->factory : NULL; }
AweDirector *awe_core_interceptor(void) { return core ? core->interceptor : NULL; }

void awe_core_add_view(View *v)
{
	core->views = realloc(core->views, (core->nviews + 1) * sizeof(View *));
	core->views[core->nviews++] = v;
}

int awe_view_is_live(void *view)
{
	int i;
	for (i = 0; core && view && i < core->nviews; i++)
		if (core->views[i] == view)
			return !awe_view_dead(view);
	return 0;
}

static void remove_dead_views(int with_callbacks)
{
	int i, n = 0;
	for (i = 0; i < core->nviews; i++) {
		if (awe_view_dead(core->views[i]))
			awe_view_free(core->views[i], with_callbacks);
		else
			core->views[n++] = core->views[i];
	}
	core->nviews = n;
}

AWE_EXPORT void *Awe_WebCore_Initialize(void *config)
{
	if (core)
		return core;
	core = calloc(1, sizeof *core);
	if (config)
		config_copy(&core->config, config);
	else {
		WebConfig *c = Awe_new_WebConfig();
		config_copy(&core->config, c);
		Awe_delete_WebConfig(c);
	}
	if (aw_len(core->config.asset_protocol) == 0)
		aw_set(&core->config.asset_protocol, (const awchar[]){ 'a', 's', 's', 'e', 't', 0 });
	return core;
}

AWE_EXPORT void *Awe_WebCore_instance(void)
{
	return core && !core->shutdown_pending ? core : NULL;
}

AWE_EXPORT void Awe_WebCore_Shutdown(void)
{
	int i;
	Pending *p;
	if (!core)
		return;
	if (core->updating) {                    /* called by a handler: done when the update ends */
		core->shutdown_pending = 1;
		for (i = 0; i < core->nviews; i++)
			Awe_WebView_Destroy(core->views[i]);
		return;
	}
	for (i = 0; i < core->nviews; i++)
		awe_view_free(core->views[i], 0);
	free(core->views);
	core->views = NULL;
	core->nviews = 0;
	for (i = 0; i < core->nsessions; i++) {
		core->sessions[i]->refs = 1;         /* the core goes, its sessions with it */
		awe_session_release(core->sessions[i]);
		i--;                                 /* release removed it from the list */
	}
	free(core->sessions);
	config_clear(&core->config);
	free(core);
	core = NULL;
	pthread_mutex_lock(&awe_lock);
	while ((p = pending) != NULL) {
		pending = p->next;
		free(p->data);
		free(p->mime);
		free(p);
	}
	pthread_mutex_unlock(&awe_lock);
}

AWE_EXPORT void Awe_WebCore_Update(void *self)
{
	int i;
	if (!core || self != core || core->updating)
		return;
	core->updating = 1;
	/* views created by a callback are stepped in this same pass; the array may move */
	for (i = 0; i < core->nviews; i++)
		if (!awe_view_dead(core->views[i]))
			awe_view_step(core->views[i]);
	remove_dead_views(1);
	core->updating = 0;
	if (core->shutdown_pending)
		Awe_WebCore_Shutdown();
}

AWE_EXPORT void Awe_WebCore_Log(void *self, const awchar *message, int32_t severity,
                                const awchar *file, int32_t line)
{
	static const char *names[] = { "INFO", "WARNING", "ERROR" };
	char *path, *msg, *src;
	FILE *f;
	if (!core || self != core || core->config.log_level == 0 || aw_len(core->config.log_path) == 0)
		return;
	path = aw_to_utf8(core->config.log_path);
	msg = aw_to_utf8(message);
	src = aw_to_utf8(file);
	pthread_mutex_lock(&awe_lock);
	f = fopen(path, "a");
	if (f) {
		fprintf(f, "[%s:%s(%d)] %s\n", severity >= 0 && severity <= 2 ? names[severity] : "LOG",
		        src ? src : "", (int)line, msg ? msg : "");
		fclose(f);
	}
	pthread_mutex_unlock(&awe_lock);
	free(path);
	free(msg);
	free(src);
}

AWE_EXPORT void Awe_WebCore_set_surface_factory(void *self, void *factory)
{
	if (core && self == core)
		core->factory = factory;
}

AWE_EXPORT void Awe_WebCore_set_resource_interceptor(void *self, void *interceptor)
{
	if (core && self == core)
		core->interceptor = interceptor;
}

AWE_EXPORT void *Awe_WebCore_CreateWebView_0(void *self, int32_t w, int32_t h, void *session, int32_t type)
{
	View *v;
	if (!core || self != core || w < 0 || h < 0 || !session_known(session))
		return NULL;
	v = awe_view_new(w, h, session, type);
	awe_core_add_view(v);
	return v;
}

/* ---------------------------------------------------------------- sessions */

AWE_EXPORT void *Awe_WebCore_CreateWebSession(void *self, const awchar *data_path, void *prefs)
{
	Session *s;
	if (!core || self != core)
		return NULL;
	s = calloc(1, sizeof *s);
	s->refs = 1;
	s->data_path = aw_ret(data_path);
	s->prefs = prefs_copy(prefs);
	core->sessions = realloc(core->sessions, (core->nsessions + 1) * sizeof(Session *));
	core->sessions[core->nsessions++] = s;
	return s;
}

/* a session of the running core (not one released, nor one of a core shut down) */
static int session_known(void *s)
{
	int i;
	for (i = 0; core && s && i < core->nsessions; i++)
		if (core->sessions[i] == s)
			return 1;
	return 0;
}

void awe_session_addref(Session *s)
{
	s->refs++;
}

void awe_session_release(Session *s)
{
	int i, n = 0;
	if (!s || --s->refs > 0)
		return;
	for (i = 0; core && i < core->nsessions; i++)
		if (core->sessions[i] != s)
			core->sessions[n++] = core->sessions[i];
	if (core)
		core->nsessions = n;
	for (i = 0; i < s->nsrc; i++)
		free(s->src[i].host);
	for (i = 0; i < s->ncookies; i++)
		free(s->cookies[i]);
	free(s->src);
	free(s->cookies);
	free(s->data_path);
	Awe_delete_WebPreferences(s->prefs);
	free(s);
}

AWE_EXPORT void Awe_WebSession_Release(void *self)
{
	if (session_known(self))
		awe_session_release(self);
}

AWE_EXPORT awbool Awe_WebSession_IsOnDisk(void *self)
{
	return session_known(self) && aw_len(((Session *)self)->data_path) > 0;
}

AWE_EXPORT awchar *Awe_WebSession_data_path(void *self)
{
	return session_known(self) ? aw_ret(((Session *)self)->data_path) : NULL;
}

AWE_EXPORT void *Awe_WebSession_preferences(void *self)
{
	return session_known(self) ? ((Session *)self)->prefs : NULL;
}

AWE_EXPORT void Awe_WebSession_AddDataSource(void *self, const awchar *host, void *source)
{
	Session *s = self;
	int i;
	if (!session_known(s) || !source || aw_len(host) == 0)
		return;
	for (i = 0; i < s->nsrc; i++) {
		if (aw_eq(s->src[i].host, host)) {   /* a host has one source: the last one set */
			s->src[i].ds = source;
			return;
		}
	}
	s->src = realloc(s->src, (s->nsrc + 1) * sizeof *s->src);
	s->src[s->nsrc].host = aw_dup(host);
	s->src[s->nsrc++].ds = source;
}

DataSource *awe_session_source(Session *s, const awchar *host)
{
	int i;
	for (i = 0; s && i < s->nsrc; i++) {
		char *h = aw_to_utf8(s->src[i].host);
		int same = aw_eq_ascii(host, h);
		free(h);
		if (same)
			return s->src[i].ds;
	}
	return NULL;
}

AWE_EXPORT void Awe_WebSession_SetCookie(void *self, void *url, const awchar *cookie,
                                         awbool http_only, awbool force_session)
{
	Session *s = self;
	awchar *spec, *entry;
	size_t a, b;
	(void)http_only;
	(void)force_session;
	if (!session_known(s) || !url)
		return;
	spec = Awe_WebURL_spec(url);
	a = aw_len(spec);
	b = aw_len(cookie);
	entry = malloc((a + b + 2) * sizeof(awchar));
	memcpy(entry, spec, a * sizeof(awchar));
	entry[a] = '\n';
	if (b)
		memcpy(entry + a + 1, cookie, b * sizeof(awchar));
	entry[a + b + 1] = 0;
	free(spec);
	s->cookies = realloc(s->cookies, (s->ncookies + 1) * sizeof(awchar *));
	s->cookies[s->ncookies++] = entry;
}

/* ---------------------------------------------------------------- directors */

static AweDirector *director_new(int kind)
{
	AweDirector *d = calloc(1, sizeof *d);
	d->kind = kind;
	return d;
}

static void director_connect(void *self, int n, AweSlot *slots)
{
	AweDirector *d = self;
	int i;
	if (!d)
		return;
	for (i = 0; i < n && i < AWE_MAX_SLOTS; i++)
		d->slot[i] = slots[i];
}

#define DIRECTOR_NEW(name, kind) AWE_EXPORT void *Awe_new_##name(void) { return director_new(kind); }
DIRECTOR_NEW(View, AWE_DIR_VIEW)
DIRECTOR_NEW(Load, AWE_DIR_LOAD)
DIRECTOR_NEW(Process, AWE_DIR_PROCESS)
DIRECTOR_NEW(Menu, AWE_DIR_MENU)
DIRECTOR_NEW(Dialog, AWE_DIR_DIALOG)
DIRECTOR_NEW(Print, AWE_DIR_PRINT)
DIRECTOR_NEW(Download, AWE_DIR_DOWNLOAD)
DIRECTOR_NEW(InputMethodEditor, AWE_DIR_IME)
DIRECTOR_NEW(JSMethodHandler, AWE_DIR_JSMETHOD)
DIRECTOR_NEW(ResourceInterceptor, AWE_DIR_INTERCEPTOR)
DIRECTOR_NEW(SurfaceFactory, AWE_DIR_FACTORY)

AWE_EXPORT void Awe_View_director_connect(void *self, AweSlot a, AweSlot b, AweSlot c, AweSlot d,
                                          AweSlot e, AweSlot f, AweSlot g, AweSlot h)
{
	AweSlot s[] = { a, b, c, d, e, f, g, h };
	director_connect(self, 8, s);
}

#define CONNECT4(name) AWE_EXPORT void Awe_##name##_director_connect(void *self, AweSlot a, AweSlot b, AweSlot c, AweSlot d) \
	{ AweSlot s[] = { a, b, c, d }; director_connect(self, 4, s); }
#define CONNECT3(name) AWE_EXPORT void Awe_##name##_director_connect(void *self, AweSlot a, AweSlot b, AweSlot c) \
	{ AweSlot s[] = { a, b, c }; director_connect(self, 3, s); }
#define CONNECT2(name) AWE_EXPORT void Awe_##name##_director_connect(void *self, AweSlot a, AweSlot b) \
	{ AweSlot s[] = { a, b }; director_connect(self, 2, s); }
#define CONNECT1(name) AWE_EXPORT void Awe_##name##_director_connect(void *self, AweSlot a) \
	{ director_connect(self, 1, &a); }
CONNECT4(Load)
CONNECT4(Process)
CONNECT2(Menu)
CONNECT4(Dialog)
CONNECT3(Print)
CONNECT3(Download)
CONNECT3(InputMethodEditor)
CONNECT2(JSMethodHandler)
CONNECT3(ResourceInterceptor)
CONNECT2(SurfaceFactory)
CONNECT2(Surface)
CONNECT2(BitmapSurface)
CONNECT1(DataSource)
CONNECT1(DataPakSource)

/* the core forgets a callback object the managed side deletes */
static void director_delete(void *self)
{
	if (!self)
		return;
	if (core && core->factory == self)
		core->factory = NULL;
	if (core && core->interceptor == self)
		core->interceptor = NULL;
	free(self);
}

AWE_EXPORT void Awe_delete_ResourceInterceptor(void *self) { director_delete(self); }
AWE_EXPORT void Awe_delete_SurfaceFactory(void *self) { director_delete(self); }

/* ---------------------------------------------------------------- surfaces */

AWE_EXPORT void *Awe_new_Surface(void)
{
	Surface *s = calloc(1, sizeof *s);
	s->d.kind = AWE_DIR_SURFACE;
	return s;
}

AWE_EXPORT void *Awe_new_BitmapSurface(int32_t w, int32_t h)
{
	Surface *s = calloc(1, sizeof *s);
	s->d.kind = AWE_DIR_BITMAP;
	s->width = w > 0 ? w : 0;
	s->height = h > 0 ? h : 0;
	s->row_span = s->width * 4;
	s->buf = calloc((size_t)s->row_span * s->height + 1, 1);
	return s;
}

static void surface_delete(void *self)
{
	Surface *s = self;
	if (!s)
		return;
	free(s->buf);
	free(s);
}

AWE_EXPORT void Awe_delete_Surface(void *self) { surface_delete(self); }
AWE_EXPORT void Awe_delete_BitmapSurface(void *self) { surface_delete(self); }
AWE_EXPORT void *Awe_BitmapSurface_Upcast(void *self) { return self; }
AWE_EXPORT void *Awe_BitmapSurface_buffer(void *self) { return self ? ((Surface *)self)->buf : NULL; }
AWE_EXPORT int32_t Awe_BitmapSurface_width(void *self) { return self ? ((Surface *)self)->width : 0; }
AWE_EXPORT int32_t Awe_BitmapSurface_height(void *self) { return self ? ((Surface *)self)->height : 0; }
AWE_EXPORT int32_t Awe_BitmapSurface_row_span(void *self) { return self ? ((Surface *)self)->row_span : 0; }

/* clips r to the w x h area */
static AweRect clip(AweRect r, int32_t w, int32_t h)
{
	if (r.x < 0) { r.width += r.x; r.x = 0; }
	if (r.y < 0) { r.height += r.y; r.y = 0; }
	if (r.x + r.width > w) r.width = w - r.x;
	if (r.y + r.height > h) r.height = h - r.y;
	if (r.width < 0) r.width = 0;
	if (r.height < 0) r.height = 0;
	return r;
}

void awe_paint_bitmap(Surface *s, const uint8_t *src, int32_t src_row_span, AweRect src_rect, AweRect dest_rect)
{
	int32_t y, w, h;
	AweRect d;
	if (!s || !s->buf || !src)
		return;
	d = clip(dest_rect, s->width, s->height);
	/* the source part starts where the clipped destination starts */
	src_rect.x += d.x - dest_rect.x;
	src_rect.y += d.y - dest_rect.y;
	w = d.width < src_rect.width ? d.width : src_rect.width;
	h = d.height < src_rect.height ? d.height : src_rect.height;
	for (y = 0; y < h; y++)
		memcpy(s->buf + (size_t)(d.y + y) * s->row_span + (size_t)d.x * 4,
		       src + (size_t)(src_rect.y + y) * src_row_span + (size_t)src_rect.x * 4, (size_t)w * 4);
	if (w > 0 && h > 0)
		s->dirty = 1;
}

AWE_EXPORT void Awe_BitmapSurface_PaintExplicitBitmapSurface(void *self, const uint8_t *src, int32_t src_row_span,
                                                             AweRect src_rect, AweRect dest_rect)
{
	awe_paint_bitmap(self, src, src_row_span, src_rect, dest_rect);
}

AWE_EXPORT void Awe_BitmapSurface_ScrollExplicitBitmapSurface(void *self, int32_t dx, int32_t dy, AweRect clip_rect)
{
	Surface *s = self;
	uint8_t *copy;
	AweRect c;
	if (!s || !s->buf)
		return;
	c = clip(clip_rect, s->width, s->height);
	if (c.width == 0 || c.height == 0)
		return;
	/* copy the clip area, then paint it back moved by (dx, dy) inside the clip area */
	copy = malloc((size_t)c.width * c.height * 4);
	for (int32_t y = 0; y < c.height; y++)
		memcpy(copy + (size_t)y * c.width * 4, s->buf + (size_t)(c.y + y) * s->row_span + (size_t)c.x * 4,
		       (size_t)c.width * 4);
	for (int32_t y = 0; y < c.height; y++) {
		int32_t ty = c.y + y + dy, x0 = c.x + dx, sx = 0, w = c.width;
		if (ty < c.y || ty >= c.y + c.height)
			continue;
		if (x0 < c.x) { sx = c.x - x0; w -= sx; x0 = c.x; }
		if (x0 + w > c.x + c.width) w = c.x + c.width - x0;
		if (w > 0)
			memcpy(s->buf + (size_t)ty * s->row_span + (size_t)x0 * 4,
			       copy + (size_t)y * c.width * 4 + (size_t)sx * 4, (size_t)w * 4);
	}
	free(copy);
	s->dirty = 1;
}

/* ---------------------------------------------------------------- data sources and paks */

AWE_EXPORT void *Awe_new_DataSource(void)
{
	DataSource *d = calloc(1, sizeof *d);
	d->d.kind = AWE_DIR_DATASOURCE;
	return d;
}

AWE_EXPORT void *Awe_new_DataPakSource(const awchar *pak_path)
{
	DataSource *d = calloc(1, sizeof *d);
	d->d.kind = AWE_DIR_DATAPAK;
	d->pak_path = aw_to_utf8(pak_path);
	return d;
}

static void source_delete(void *self)
{
	DataSource *d = self;
	int i, k;
	if (!d)
		return;
	/* sessions forget the source */
	for (i = 0; core && i < core->nsessions; i++)
		for (k = 0; k < core->sessions[i]->nsrc; k++)
			if (core->sessions[i]->src[k].ds == d)
				core->sessions[i]->src[k].ds = NULL;
	free(d->pak_path);
	free(d);
}

AWE_EXPORT void Awe_delete_DataSource(void *self) { source_delete(self); }
AWE_EXPORT void Awe_delete_DataPakSource(void *self) { source_delete(self); }
AWE_EXPORT void *Awe_DataPakSource_Upcast(void *self) { return self; }

int32_t awe_pending_add(ResourceRequest *req)
{
	Pending *p = calloc(1, sizeof *p);
	p->id = req->id;
	pthread_mutex_lock(&awe_lock);
	p->next = pending;
	pending = p;
	pthread_mutex_unlock(&awe_lock);
	return p->id;
}

static Pending **pending_find(int32_t id)
{
	Pending **pp;
	for (pp = &pending; *pp; pp = &(*pp)->next)
		if ((*pp)->id == id)
			return pp;
	return NULL;
}

int awe_pending_take(int32_t id, uint8_t **data, uint32_t *size, awchar **mime)
{
	Pending **pp, *p = NULL;
	pthread_mutex_lock(&awe_lock);
	pp = pending_find(id);
	if (pp && (*pp)->answered) {
		p = *pp;
		*pp = p->next;
	}
	pthread_mutex_unlock(&awe_lock);
	if (!p)
		return 0;
	*data = p->data;
	*size = p->size;
	*mime = p->mime;
	free(p);
	return 1;
}

void awe_pending_drop(int32_t id)
{
	Pending **pp, *p = NULL;
	pthread_mutex_lock(&awe_lock);
	pp = pending_find(id);
	if (pp) {
		p = *pp;
		*pp = p->next;
	}
	pthread_mutex_unlock(&awe_lock);
	if (p) {
		free(p->data);
		free(p->mime);
		free(p);
	}
}

/* May come from any thread; the bytes are copied, the view takes them in WebCore_Update. */
AWE_EXPORT void Awe_DataSource_SendResponse(void *self, int32_t request_id, uint32_t size,
                                            const uint8_t *buffer, const awchar *mime)
{
	Pending **pp;
	uint8_t *copy = NULL;
	if (!self)
		return;
	if (size && buffer) {
		copy = malloc(size);
		memcpy(copy, buffer, size);
	} else {
		size = 0;
	}
	pthread_mutex_lock(&awe_lock);
	pp = pending_find(request_id);
	if (pp && !(*pp)->answered) {
		(*pp)->answered = 1;
		(*pp)->data = copy;
		(*pp)->size = size;
		(*pp)->mime = aw_ret(mime);
		copy = NULL;
	}
	pthread_mutex_unlock(&awe_lock);
	free(copy);
}

/*
 * Data paks of this stand-in: "AWEPAK1\n", then per file: its path relative to the packed
 * folder (UTF-8, '/' separated, NUL-terminated), its size as 4 bytes little-endian, its bytes.
 */
static const char pak_magic[8] = { 'A', 'W', 'E', 'P', 'A', 'K', '1', '\n' };

int awe_pak_read(const char *pak, const awchar *path, uint8_t **data, uint32_t *size)
{
	FILE *f = pak ? fopen(pak, "rb") : NULL;
	char magic[8], name[4096], *want = aw_to_utf8(path);
	const char *w = want ? want : "";
	int found = 0;
	if (!f) {
		free(want);
		return 0;
	}
	while (*w == '/')
		w++;
	if (fread(magic, 1, 8, f) == 8 && memcmp(magic, pak_magic, 8) == 0) {
		for (;;) {
			size_t n = 0;
			int c;
			unsigned char len[4];
			uint32_t l;
			while ((c = fgetc(f)) > 0 && n < sizeof name - 1)
				name[n++] = (char)c;
			name[n] = 0;
			if (c != 0 || fread(len, 1, 4, f) != 4)
				break;
			l = len[0] | (len[1] << 8) | ((uint32_t)len[2] << 16) | ((uint32_t)len[3] << 24);
			if (strcmp(name, w) == 0) {
				*data = malloc(l + 1);
				found = fread(*data, 1, l, f) == l;
				*size = l;
				if (!found)
					free(*data);
				break;
			}
			if (fseek(f, l, SEEK_CUR) != 0)
				break;
		}
	}
	fclose(f);
	free(want);
	return found;
}

/* The base request handler of a data pak: answers with the file of the pak, or fails. */
AWE_EXPORT void Awe_DataPakSource_OnRequestExplicitDataPakSource(void *self, int32_t request_id,
                                                                 void *request, const awchar *path)
{
	DataSource *d = self;
	uint8_t *data = NULL;
	uint32_t size = 0;
	awchar *file = NULL;
	size_t n = aw_len(path), i;
	(void)request;
	if (!d)
		return;
	/* the file part of the path: up to '?' or '#' */
	for (i = 0; i < n && path[i] != '?' && path[i] != '#'; i++)
		;
	file = malloc((i + 1) * sizeof(awchar));
	memcpy(file, path, i * sizeof(awchar));
	file[i] = 0;
	if (!awe_pak_read(d->pak_path, file, &data, &size))
		size = 0;
	Awe_DataSource_SendResponse(d, request_id, size, data, NULL);
	free(data);
	free(file);
}

static int ends_with_ignored(const char *name, const char *ignored)
{
	/* ignored: extensions separated by ',' or ';' or ' ', with or without the dot */
	const char *p = ignored, *dot = strrchr(name, '.');
	if (!dot || !ignored)
		return 0;
	dot++;
	while (*p) {
		size_t n;
		while (*p == ',' || *p == ';' || *p == ' ' || *p == '.' || *p == '*')
			p++;
		n = strcspn(p, ",; ");
		if (n && strlen(dot) == n && strncasecmp(dot, p, n) == 0)
			return 1;
		p += n;
	}
	return 0;
}

static int pak_add_folder(FILE *out, const char *root, const char *rel, const char *ignored, uint16_t *count)
{
	char dir[4096], full[8200], name[4096];
	DIR *dp;
	struct dirent *e;
	int ok = 1;
	snprintf(dir, sizeof dir, "%s%s%s", root, *rel ? "/" : "", rel);
	dp = opendir(dir);
	if (!dp)
		return 0;
	while (ok && (e = readdir(dp)) != NULL) {
		struct stat st;
		if (strcmp(e->d_name, ".") == 0 || strcmp(e->d_name, "..") == 0)
			continue;
		snprintf(name, sizeof name, "%s%s%s", rel, *rel ? "/" : "", e->d_name);
		snprintf(full, sizeof full, "%s/%s", root, name);
		if (stat(full, &st) != 0)
			continue;
		if (S_ISDIR(st.st_mode)) {
			ok = pak_add_folder(out, root, name, ignored, count);
		} else if (S_ISREG(st.st_mode) && !ends_with_ignored(name, ignored)) {
			FILE *in = fopen(full, "rb");
			uint32_t l = (uint32_t)st.st_size;
			unsigned char len[4] = { l & 0xFF, (l >> 8) & 0xFF, (l >> 16) & 0xFF, (l >> 24) & 0xFF };
			char buf[8192];
			size_t n;
			if (!in)
				continue;
			fwrite(name, 1, strlen(name) + 1, out);
			fwrite(len, 1, 4, out);
			while ((n = fread(buf, 1, sizeof buf, in)) > 0)
				fwrite(buf, 1, n, out);
			fclose(in);
			(*count)++;
		}
	}
	closedir(dp);
	return ok;
}

/* Packs the files of a folder (minus ignored extensions) into a data pak. */
AWE_EXPORT awbool Awe_WriteDataPak(const awchar *out_file, const awchar *in_dir, const awchar *ignored,
                                   uint16_t *num_files)
{
	char *out = aw_to_utf8(out_file), *dir = aw_to_utf8(in_dir), *ign = aw_to_utf8(ignored);
	FILE *f = out ? fopen(out, "wb") : NULL;
	uint16_t count = 0;
	int ok = 0;
	if (f && dir) {
		size_t n = strlen(dir);
		while (n > 1 && dir[n - 1] == '/')
			dir[--n] = 0;
		fwrite(pak_magic, 1, 8, f);
		ok = pak_add_folder(f, dir, "", ign, &count);
	}
	if (f)
		ok = (fclose(f) == 0) && ok;
	if (num_files)
		*num_files = ok ? count : 0;
	free(out);
	free(dir);
	free(ign);
	return ok ? 1 : 0;
}

/* ---------------------------------------------------------------- requests and responses */

ResourceRequest *awe_request_new(const awchar *url, int32_t proc, int32_t route)
{
	static const awchar get[] = { 'G', 'E', 'T', 0 };
	ResourceRequest *r = calloc(1, sizeof *r);
	r->id = awe_next_id();
	r->url = aw_ret(url);
	r->method = aw_dup(get);
	r->origin_process_id = proc;
	r->origin_routing_id = route;
	return r;
}

void awe_request_free(ResourceRequest *r)
{
	if (!r)
		return;
	free(r->url);
	free(r->method);
	free(r->referrer);
	free(r->extra_headers);
	free(r);
}

AWE_EXPORT void Awe_ResourceRequest_Cancel(void *self) { if (self) ((ResourceRequest *)self)->cancelled = 1; }
AWE_EXPORT int32_t Awe_ResourceRequest_origin_process_id(void *self) { return self ? ((ResourceRequest *)self)->origin_process_id : 0; }
AWE_EXPORT int32_t Awe_ResourceRequest_origin_routing_id(void *self) { return self ? ((ResourceRequest *)self)->origin_routing_id : 0; }
AWE_EXPORT void *Awe_ResourceRequest_url(void *self) { return self ? Awe_new_WebURL_1(((ResourceRequest *)self)->url) : NULL; }
AWE_EXPORT awchar *Awe_ResourceRequest_method(void *self) { return self ? aw_ret(((ResourceRequest *)self)->method) : NULL; }
AWE_EXPORT void Awe_ResourceRequest_set_method(void *self, const awchar *v) { if (self) aw_set(&((ResourceRequest *)self)->method, v); }
AWE_EXPORT awchar *Awe_ResourceRequest_referrer(void *self) { return self ? aw_ret(((ResourceRequest *)self)->referrer) : NULL; }
AWE_EXPORT void Awe_ResourceRequest_set_referrer(void *self, const awchar *v) { if (self) aw_set(&((ResourceRequest *)self)->referrer, v); }
AWE_EXPORT awchar *Awe_ResourceRequest_extra_headers(void *self) { return self ? aw_ret(((ResourceRequest *)self)->extra_headers) : NULL; }
AWE_EXPORT void Awe_ResourceRequest_set_extra_headers(void *self, const awchar *v) { if (self) aw_set(&((ResourceRequest *)self)->extra_headers, v); }
/* the stand-in sends no request bodies: no upload elements */
AWE_EXPORT uint32_t Awe_ResourceRequest_num_upload_elements(void *self) { (void)self; return 0; }
AWE_EXPORT void *Awe_ResourceRequest_GetUploadElement(void *self, uint32_t i) { (void)self; (void)i; return NULL; }

/* appends "name: value" as a line of the extra headers */
AWE_EXPORT void Awe_ResourceRequest_AppendExtraHeader(void *self, const awchar *name, const awchar *value)
{
	ResourceRequest *r = self;
	size_t a, b, c, o = 0;
	awchar *h;
	if (!r || aw_len(name) == 0)
		return;
	a = aw_len(r->extra_headers);
	b = aw_len(name);
	c = aw_len(value);
	h = malloc((a + b + c + 5) * sizeof(awchar));
	if (a) {
		memcpy(h, r->extra_headers, a * sizeof(awchar));
		o = a;
		h[o++] = '\r';
		h[o++] = '\n';
	}
	memcpy(h + o, name, b * sizeof(awchar));
	o += b;
	h[o++] = ':';
	h[o++] = ' ';
	if (c)
		memcpy(h + o, value, c * sizeof(awchar));
	h[o + c] = 0;
	free(r->extra_headers);
	r->extra_headers = h;
}

AWE_EXPORT void *Awe_ResourceResponse_Create_0(uint32_t size, const uint8_t *buffer, const awchar *mime)
{
	ResourceResponse *r = calloc(1, sizeof *r);
	r->data = malloc(size + 1);
	if (size && buffer)
		memcpy(r->data, buffer, size);
	r->size = buffer ? size : 0;
	r->mime = aw_ret(mime);
	return r;
}

/* a response with the bytes of a file (read now; a missing file gives an empty response) */
AWE_EXPORT void *Awe_ResourceResponse_Create_1(const awchar *file_path)
{
	char *path = aw_to_utf8(file_path);
	FILE *f = path ? fopen(path, "rb") : NULL;
	ResourceResponse *r = calloc(1, sizeof *r);
	long n = 0;
	if (f && fseek(f, 0, SEEK_END) == 0 && (n = ftell(f)) > 0 && fseek(f, 0, SEEK_SET) == 0) {
		r->data = malloc((size_t)n);
		r->size = (uint32_t)fread(r->data, 1, (size_t)n, f);
	}
	if (f)
		fclose(f);
	r->mime = aw_ret(NULL);
	free(path);
	return r;
}

void awe_response_free(ResourceResponse *r)
{
	if (!r)
		return;
	free(r->data);
	free(r->mime);
	free(r);
}
