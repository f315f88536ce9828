/*
 * awe.h - plain stand-in for the native renderer (libawesomium_stub.so): the internal header
 * shared by its C files. It is not the real engine: it keeps the state the managed library
 * sets and reads, loads about:blank, file:// and asset pages, runs no script and paints white.
 *
 * Conventions (see /work/shared/gaps/native.md): strings cross as NUL-terminated UTF-16
 * (awchar, never wchar_t); every string an export returns is a fresh malloc'd copy the caller
 * frees; BOOL is an int32_t that is exactly 0 or 1; AweRect crosses by value. Only functions
 * marked AWE_EXPORT leave the library (it is built with -fvisibility=hidden).
 *
 * core.c and view.c (engine side) write the helpers below; url.c, keyboard.c and js.c
 * (value side) declare their own types in values.h.
 */
#ifndef AWE_H
#define AWE_H

#include <stddef.h>
#include <stdint.h>

#define AWE_EXPORT __attribute__((visibility("default")))

typedef uint16_t awchar;                 /* one UTF-16 code unit */
typedef int32_t awbool;                  /* Win32 BOOL as the managed side reads it: 0 or 1 */
typedef struct AweRect { int32_t x, y, width, height; } AweRect;

/* ---- UTF-16 string helpers (core.c) ---- */
size_t aw_len(const awchar *s);                       /* NULL -> 0 */
awchar *aw_dup(const awchar *s);                      /* malloc'd copy; NULL -> NULL */
awchar *aw_ret(const awchar *s);                      /* malloc'd copy to return; NULL -> "" */
awchar *aw_from_utf8(const char *s, size_t n);        /* n = (size_t)-1: up to the NUL */
char *aw_to_utf8(const awchar *s);                    /* malloc'd UTF-8; NULL -> NULL */
int aw_eq(const awchar *a, const awchar *b);          /* equal (NULL equals "") */
int aw_eq_ascii(const awchar *a, const char *b);      /* equal to ASCII b, ignoring ASCII case */
void aw_set(awchar **field, const awchar *s);         /* free *field, store a copy of s */

/* ---- Directors: managed callback objects whose delegates sit in slots by position ---- */
#define AWE_MAX_SLOTS 8
typedef void (*AweSlot)(void);           /* cast to the slot's real type before calling */
typedef struct AweDirector {
	int kind;                            /* AWE_DIR_* below */
	AweSlot slot[AWE_MAX_SLOTS];
} AweDirector;

enum {
	AWE_DIR_VIEW = 1, AWE_DIR_LOAD, AWE_DIR_PROCESS, AWE_DIR_MENU, AWE_DIR_DIALOG,
	AWE_DIR_PRINT, AWE_DIR_DOWNLOAD, AWE_DIR_IME, AWE_DIR_JSMETHOD, AWE_DIR_INTERCEPTOR,
	AWE_DIR_FACTORY, AWE_DIR_SURFACE, AWE_DIR_BITMAP, AWE_DIR_DATASOURCE, AWE_DIR_DATAPAK
};

/* Slot types of the JS method handler (WebView_set_js_method_handler), for js.c */
typedef void (*AweJSMethodCall)(void *view, uint32_t remote_id, const awchar *method, void *args);
typedef void *(*AweJSMethodCallRet)(void *view, uint32_t remote_id, const awchar *method, void *args);

/* ---- What view.c offers the value side ---- */
int awe_view_is_live(void *view);        /* 1 while view is a WebView* not yet destroyed */
/* Calls the view's JS method handler: slot 0 (with_result 0, returns NULL) or slot 1
 * (with_result 1, returns the JSValue* the handler answered, or NULL). args is a JSArray*
 * that stays owned by the caller. Does nothing and returns NULL for a dead view or when
 * no handler is set. */
void *awe_view_call_js_method(void *view, uint32_t remote_id, const awchar *method,
                              void *args, int with_result);
/* The same call, queued: made by the next WebCore_Update (for JSObject_InvokeAsync). The queue
 * takes over args (a JSArray* the value side made for it, or NULL for none) and deletes it with
 * Awe_delete_JSArray after the call, as it deletes the handler's answer with Awe_delete_JSValue;
 * calls of a view destroyed meanwhile are dropped. */
void awe_view_queue_js_method(void *view, uint32_t remote_id, const awchar *method,
                              void *args, int with_result);

/* ---- What the value side (N2: url.c, js.c) offers the engine side ----
 * The engine uses the value side's own exports for URLs: Awe_new_WebURL_1, Awe_delete_WebURL,
 * Awe_WebURL_spec/scheme/host/path/IsValid (returns malloc'd as for the managed side). */
void *Awe_new_WebURL_1(const awchar *spec);
void Awe_delete_WebURL(void *url);
awbool Awe_WebURL_IsValid(void *url);
awchar *Awe_WebURL_spec(void *url);
awchar *Awe_WebURL_scheme(void *url);
awchar *Awe_WebURL_host(void *url);
awchar *Awe_WebURL_path(void *url);
uint32_t Awe_WebStringArray_size(void *array);
awchar *Awe_WebStringArray_At_0(void *array, uint32_t index);
/* js.c: a NEW JSValue* (the managed side deletes it) holding an object of the page of `view`
 * named `name`: owner = view, remote id unique and non-zero; its custom methods, when
 * invoked, go to awe_view_call_js_method. */
void *awe_js_new_global_object(void *view, const awchar *name);
void *Awe_new_JSArray_0(void);
void Awe_delete_JSArray(void *array);
void Awe_delete_JSValue(void *value);

#endif
