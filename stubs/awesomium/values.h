/*
 * values.h - plain stand-in for the native renderer (libawesomium_stub.so): the value kinds.
 * It is not the real engine. url.c keeps URLs parsed into their parts and string arrays,
 * keyboard.c keyboard events (also built from a Win32-style key message), js.c Javascript
 * values, arrays and objects (property bags; custom methods call the view's JS method
 * handler), info.c the small records the engine hands to dialog and menu callbacks.
 * The structs are visible so the engine side (core.c, view.c) may read them.
 */
#ifndef AWE_VALUES_H
#define AWE_VALUES_H

#include "awe.h"

/* ---- WebURL (url.c) ---- */
typedef struct AweURL {
	awchar *spec;                        /* the text as given (scheme and host lower-cased) */
	awchar *scheme, *username, *password, *host, *port, *path, *query, *anchor, *filename;
	int valid;                           /* a scheme was found */
} AweURL;

AweURL *awe_url_new_utf8(const char *spec);          /* as Awe_new_WebURL_1, from UTF-8 */

/* ---- WebStringArray (url.c) ---- */
typedef struct AweStringArray {
	uint32_t n, cap;
	awchar **s;
} AweStringArray;

void *Awe_new_WebStringArray_0(void);
void Awe_WebStringArray_Push(void *array, const awchar *s);   /* copies s */
void Awe_delete_WebStringArray(void *array);

/* ---- WebKeyboardEvent (keyboard.c) ---- */
typedef struct AweKeyboardEvent {
	int32_t type;                        /* 0 KeyDown, 1 KeyUp, 2 Char */
	int32_t modifiers;                   /* managed Modifiers bit field */
	int32_t virtual_key_code, native_key_code;
	char *key_identifier;                /* UTF-8 ("Enter", "U+0041") */
	awchar *text, *unmodified_text;
	awbool is_system_key;
} AweKeyboardEvent;

/* ---- Javascript values (js.c) ---- */
enum { AWE_JS_UNDEFINED, AWE_JS_NULL, AWE_JS_BOOL, AWE_JS_INT, AWE_JS_DOUBLE,
       AWE_JS_STRING, AWE_JS_OBJECT, AWE_JS_ARRAY };
enum { AWE_JSOBJ_LOCAL = 0, AWE_JSOBJ_REMOTE = 1, AWE_JSOBJ_REMOTE_GLOBAL = 2 };

typedef struct AweJSValue AweJSValue;
typedef struct AweJSStore AweJSStore;            /* the shared property bag of an object */

typedef struct AweJSArray {                      /* holds its own values */
	uint32_t n, cap;
	AweJSValue **v;
} AweJSArray;

typedef struct AweJSObject {                     /* one reference to a shared bag */
	AweJSStore *store;
} AweJSObject;

struct AweJSValue {
	int kind;                                    /* AWE_JS_* */
	int32_t i;                                   /* bool, int */
	double d;
	awchar *s;
	AweJSObject obj;                             /* JSValue_ToObject_0 points here */
	AweJSArray arr;                              /* JSValue_ToArray_0 points here */
};

void *Awe_new_JSValue_0(void);                   /* NEW undefined value (caller deletes) */
void Awe_delete_JSValue(void *value);
/* Drops the global objects of a view that is being destroyed (call from WebView_Destroy). */
void awe_js_view_destroyed(void *view);

/* ---- Records handed to dialog, menu and request callbacks (info.c) ---- */
typedef struct AweUploadElement {
	awbool is_file;
	uint8_t *bytes;
	uint32_t num_bytes;
	awchar *file_path;
} AweUploadElement;

typedef struct AweFileChooserInfo {
	int32_t mode;
	awchar *title, *default_file_name;
	AweStringArray *accept_types;
} AweFileChooserInfo;

typedef struct AweContextMenuInfo {
	int32_t pos_x, pos_y, media_type, edit_flags;
	AweURL *link_url, *src_url, *page_url, *frame_url;
	int64_t frame_id;
	awchar *selection_text;
	awbool is_editable;
} AweContextMenuInfo;

typedef struct AweLoginDialogInfo {
	int32_t request_id;
	awchar *request_url, *host, *scheme, *realm;
	awbool is_proxy;
	uint16_t port;
} AweLoginDialogInfo;

typedef struct AwePageInfo {
	AweURL *page_url;
	int32_t security_status, content_status, cert_error;
	awchar *cert_subject, *cert_issuer;
} AwePageInfo;

typedef struct AweMenuItem {
	int32_t type;
	awchar *label, *tooltip;
	uint32_t action;
	awbool right_to_left, has_directional_override, enabled, checked;
} AweMenuItem;

typedef struct AweMenuItemArray {
	uint32_t n;
	AweMenuItem *items;
} AweMenuItemArray;

typedef struct AwePopupMenuInfo {
	AweRect bounds;
	int32_t item_height, selected_item;
	double item_font_size;
	AweMenuItemArray items;
	awbool right_aligned;
} AwePopupMenuInfo;

#endif
