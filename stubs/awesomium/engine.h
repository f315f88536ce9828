/*
 * engine.h - plain stand-in for the native renderer: types shared by core.c and view.c only
 * (the engine side). Not the real engine; see awe.h.
 */
#ifndef AWE_ENGINE_H
#define AWE_ENGINE_H

#include "awe.h"
#include <pthread.h>

/* A surface: Surface (managed paint/scroll slots only) or BitmapSurface (also a pixel buffer). */
typedef struct Surface {
	AweDirector d;                       /* kind AWE_DIR_SURFACE or AWE_DIR_BITMAP; slot 0 Paint, 1 Scroll */
	uint8_t *buf;                        /* BGRA, row_span bytes per row (bitmap only) */
	int32_t width, height, row_span;
	int dirty;
} Surface;

typedef struct DataSource {
	AweDirector d;                       /* kind AWE_DIR_DATASOURCE or AWE_DIR_DATAPAK; slot 0 OnRequest */
	char *pak_path;                      /* DataPakSource: the pak file it serves */
} DataSource;

typedef struct ResourceRequest {
	int32_t id, origin_process_id, origin_routing_id;
	awchar *url, *method, *referrer, *extra_headers;
	int cancelled;
} ResourceRequest;

typedef struct ResourceResponse {
	uint8_t *data;
	uint32_t size;
	awchar *mime;
} ResourceResponse;

typedef struct Session {
	int refs;
	awchar *data_path;
	void *prefs;                         /* WebPreferences* owned by the session */
	int nsrc;
	struct { awchar *host; DataSource *ds; } *src;
	int ncookies;
	awchar **cookies;                    /* "url\ncookie" pairs as set */
} Session;

typedef struct View View;

/* core.c */
extern pthread_mutex_t awe_lock;          /* guards answers to data source requests and the log */
int awe_core_running(void);
const awchar *awe_core_asset_protocol(void);
AweDirector *awe_core_factory(void);
AweDirector *awe_core_interceptor(void);
void awe_core_add_view(View *v);
void awe_session_addref(Session *s);
void awe_session_release(Session *s);
DataSource *awe_session_source(Session *s, const awchar *host);
int32_t awe_next_id(void);               /* request ids, process/routing ids, frame ids */
int32_t awe_next_id_peek(void);          /* the id awe_next_id will give next */
void *Awe_new_BitmapSurface(int32_t w, int32_t h);
/* a data source request waiting for SendResponse */
int32_t awe_pending_add(ResourceRequest *req);
/* 1 when answered: data, size and mime taken over (size 0 = failed); the entry is removed */
int awe_pending_take(int32_t id, uint8_t **data, uint32_t *size, awchar **mime);
void awe_pending_drop(int32_t id);
ResourceRequest *awe_request_new(const awchar *url, int32_t proc, int32_t route);
void awe_request_free(ResourceRequest *r);
void awe_response_free(ResourceResponse *r);
int awe_pak_read(const char *pak, const awchar *path, uint8_t **data, uint32_t *size);
void awe_paint_bitmap(Surface *s, const uint8_t *src, int32_t src_row_span, AweRect src_rect, AweRect dest_rect);

/* view.c */
View *awe_view_new(int32_t w, int32_t h, Session *session, int32_t type);
void awe_view_step(View *v);             /* deliver what is due, from WebCore_Update only */
int awe_view_dead(View *v);
void awe_view_free(View *v, int with_callbacks);
void Awe_WebView_Destroy(void *view);

#endif
