/*
 * js.c - plain stand-in for the native renderer (libawesomium_stub.so): Javascript values,
 * arrays and objects. It is not the real engine and runs no script. A value is undefined,
 * null, a boolean, an integer, a double, a string, an object or an array; an array holds its
 * own copies of its values; an object is a reference to a shared property bag (copies of an
 * object see the same properties). Global objects made for a view (awe_js_new_global_object)
 * are kept by view and name, so they keep their properties; their custom methods (set by
 * JSObject_SetCustomMethod), when invoked, call the view's JS method handler through view.c.
 * Any other method answers undefined. New values returned belong to the caller; the pointers
 * returned by JSValue_ToObject_0, JSValue_ToArray_0 and JSArray_At_0 point into a value.
 */
#include <math.h>
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#include "values.h"

typedef struct Prop {
	awchar *name;
	AweJSValue *value;
} Prop;

typedef struct Method {
	awchar *name;
	int has_return;
} Method;

struct AweJSStore {
	int refs;
	int type;                                /* AWE_JSOBJ_* */
	uint32_t remote_id;                      /* 0 for a local object */
	void *owner;                             /* the WebView* of a page object */
	uint32_t n, cap;
	Prop *props;
	uint32_t nm, capm;
	Method *methods;
};

typedef struct Global {
	void *view;
	awchar *name;
	AweJSStore *store;
} Global;

/* Guards reference counts, the global objects and the remote id counter. */
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static Global *globals;
static uint32_t nglobals, capglobals;
static uint32_t last_remote_id;

static AweJSValue null_value = { .kind = AWE_JS_NULL };   /* the shared null of JSValue_Null */

/* ---- property bags ---- */

static AweJSStore *store_new(int type, uint32_t remote_id, void *owner)
{
	AweJSStore *s = calloc(1, sizeof(AweJSStore));
	if (!s)
		return NULL;
	s->refs = 1;
	s->type = type;
	s->remote_id = remote_id;
	s->owner = owner;
	return s;
}

static AweJSStore *store_ref(AweJSStore *s)
{
	if (s) {
		pthread_mutex_lock(&lock);
		s->refs++;
		pthread_mutex_unlock(&lock);
	}
	return s;
}

static void store_release(AweJSStore *s)
{
	uint32_t i;
	int last;

	if (!s)
		return;
	pthread_mutex_lock(&lock);
	last = --s->refs == 0;
	pthread_mutex_unlock(&lock);
	if (!last)
		return;
	for (i = 0; i < s->n; i++) {
		free(s->props[i].name);
		Awe_delete_JSValue(s->props[i].value);
	}
	for (i = 0; i < s->nm; i++)
		free(s->methods[i].name);
	free(s->props);
	free(s->methods);
	free(s);
}

static Prop *find_prop(AweJSStore *s, const awchar *name)
{
	uint32_t i;
	for (i = 0; s && i < s->n; i++)
		if (aw_eq(s->props[i].name, name))
			return &s->props[i];
	return NULL;
}

static Method *find_method(AweJSStore *s, const awchar *name)
{
	uint32_t i;
	for (i = 0; s && i < s->nm; i++)
		if (aw_eq(s->methods[i].name, name))
			return &s->methods[i];
	return NULL;
}

/* ---- values ---- */

static AweJSValue *value_new(int kind)
{
	AweJSValue *v = calloc(1, sizeof(AweJSValue));
	if (v)
		v->kind = kind;
	return v;
}

static void array_push(AweJSArray *a, const AweJSValue *v);

/* Makes dst (zeroed) a copy of src: strings and arrays are copied, objects shared. */
static void value_copy(AweJSValue *dst, const AweJSValue *src)
{
	uint32_t i;

	if (!src) {
		dst->kind = AWE_JS_UNDEFINED;
		return;
	}
	dst->kind = src->kind;
	dst->i = src->i;
	dst->d = src->d;
	if (src->kind == AWE_JS_STRING)
		dst->s = aw_ret(src->s);
	else if (src->kind == AWE_JS_OBJECT)
		dst->obj.store = store_ref(src->obj.store);
	else if (src->kind == AWE_JS_ARRAY)
		for (i = 0; i < src->arr.n; i++)
			array_push(&dst->arr, src->arr.v[i]);
}

static AweJSValue *value_dup(const AweJSValue *src)
{
	AweJSValue *v = value_new(AWE_JS_UNDEFINED);
	if (v)
		value_copy(v, src);
	return v;
}

static void array_clear(AweJSArray *a)
{
	uint32_t i;
	for (i = 0; i < a->n; i++)
		Awe_delete_JSValue(a->v[i]);
	free(a->v);
	a->v = NULL;
	a->n = a->cap = 0;
}

static void array_push(AweJSArray *a, const AweJSValue *v)
{
	AweJSValue *copy;

	if (a->n == a->cap) {
		uint32_t cap = a->cap ? a->cap * 2 : 4;
		AweJSValue **p = realloc(a->v, cap * sizeof(AweJSValue *));
		if (!p)
			return;
		a->v = p;
		a->cap = cap;
	}
	copy = value_dup(v);
	if (copy)
		a->v[a->n++] = copy;
}

AWE_EXPORT void *Awe_new_JSValue_0(void)
{
	return value_new(AWE_JS_UNDEFINED);
}

AWE_EXPORT void *Awe_new_JSValue_1(awbool value)
{
	AweJSValue *v = value_new(AWE_JS_BOOL);
	if (v)
		v->i = value ? 1 : 0;
	return v;
}

AWE_EXPORT void *Awe_new_JSValue_2(int32_t value)
{
	AweJSValue *v = value_new(AWE_JS_INT);
	if (v)
		v->i = value;
	return v;
}

AWE_EXPORT void *Awe_new_JSValue_3(double value)
{
	AweJSValue *v = value_new(AWE_JS_DOUBLE);
	if (v)
		v->d = value;
	return v;
}

AWE_EXPORT void *Awe_new_JSValue_4(const awchar *value)
{
	AweJSValue *v = value_new(AWE_JS_STRING);
	if (v)
		v->s = aw_ret(value);
	return v;
}

AWE_EXPORT void *Awe_new_JSValue_5(void *object)
{
	AweJSObject *o = object;
	AweJSValue *v;

	if (!o || !o->store)
		return value_new(AWE_JS_NULL);
	v = value_new(AWE_JS_OBJECT);
	if (v)
		v->obj.store = store_ref(o->store);
	return v;
}

AWE_EXPORT void *Awe_new_JSValue_6(void *array)
{
	AweJSArray *a = array;
	AweJSValue *v = value_new(AWE_JS_ARRAY);
	uint32_t i;

	for (i = 0; v && a && i < a->n; i++)
		array_push(&v->arr, a->v[i]);
	return v;
}

AWE_EXPORT void *Awe_new_JSValue_7(void *value)
{
	return value_dup(value);
}

AWE_EXPORT void Awe_delete_JSValue(void *value)
{
	AweJSValue *v = value;

	if (!v || v == &null_value)
		return;
	free(v->s);
	store_release(v->obj.store);
	array_clear(&v->arr);
	free(v);
}

AWE_EXPORT void *Awe_JSValue_Null(void)
{
	return &null_value;
}

static int kind_of(void *value)
{
	return value ? ((AweJSValue *)value)->kind : AWE_JS_UNDEFINED;
}

AWE_EXPORT awbool Awe_JSValue_IsBoolean(void *v) { return kind_of(v) == AWE_JS_BOOL; }
AWE_EXPORT awbool Awe_JSValue_IsInteger(void *v) { return kind_of(v) == AWE_JS_INT; }
AWE_EXPORT awbool Awe_JSValue_IsNumber(void *v) { return kind_of(v) == AWE_JS_INT || kind_of(v) == AWE_JS_DOUBLE; }
AWE_EXPORT awbool Awe_JSValue_IsString(void *v) { return kind_of(v) == AWE_JS_STRING; }
AWE_EXPORT awbool Awe_JSValue_IsArray(void *v) { return kind_of(v) == AWE_JS_ARRAY; }
AWE_EXPORT awbool Awe_JSValue_IsObject(void *v) { return kind_of(v) == AWE_JS_OBJECT; }
AWE_EXPORT awbool Awe_JSValue_IsNull(void *v) { return kind_of(v) == AWE_JS_NULL; }
AWE_EXPORT awbool Awe_JSValue_IsUndefined(void *v) { return kind_of(v) == AWE_JS_UNDEFINED; }

/* Whether d has no fraction (every double from 2^53 on is whole). */
static int is_integral(double d)
{
	double a = d < 0 ? -d : d;
	return a >= 9007199254740992.0 || d == (double)(int64_t)d;
}

/* The number as Javascript writes it: "3", "1.5", "1e-7", "NaN", "Infinity". */
static void number_text(double d, char *buf, size_t size)
{
	int prec;
	char *e;

	if (isnan(d)) {
		snprintf(buf, size, "NaN");
		return;
	}
	if (isinf(d)) {
		snprintf(buf, size, d < 0 ? "-Infinity" : "Infinity");
		return;
	}
	if (is_integral(d) && d < 1e21 && d > -1e21) {
		snprintf(buf, size, "%.0f", d == 0 ? 0.0 : d);
		return;
	}
	for (prec = 15; prec < 17; prec++) {     /* the shortest text that reads back the same */
		snprintf(buf, size, "%.*g", prec, d);
		if (strtod(buf, NULL) == d)
			break;
	}
	if (prec == 17)
		snprintf(buf, size, "%.17g", d);
	e = strchr(buf, 'e');                    /* "1e-07" -> "1e-7" */
	if (e && (e[1] == '-' || e[1] == '+') && e[2] == '0')
		memmove(e + 2, e + 3, strlen(e + 3) + 1);
}

static awchar *ascii(const char *s)
{
	return aw_from_utf8(s, (size_t)-1);
}

static awchar *value_text(const AweJSValue *v)
{
	char buf[40];
	awchar *r, *item;
	size_t len = 0, n;
	uint32_t i;

	switch (v ? v->kind : AWE_JS_UNDEFINED) {
	case AWE_JS_NULL: return ascii("null");
	case AWE_JS_BOOL: return ascii(v->i ? "true" : "false");
	case AWE_JS_INT: snprintf(buf, sizeof(buf), "%d", (int)v->i); return ascii(buf);
	case AWE_JS_DOUBLE: number_text(v->d, buf, sizeof(buf)); return ascii(buf);
	case AWE_JS_STRING: return aw_ret(v->s);
	case AWE_JS_OBJECT: return ascii("[object Object]");
	case AWE_JS_ARRAY:                       /* elements joined by ","; null and undefined as "" */
		r = aw_ret(NULL);
		for (i = 0; r && i < v->arr.n; i++) {
			int empty = v->arr.v[i]->kind == AWE_JS_NULL || v->arr.v[i]->kind == AWE_JS_UNDEFINED;
			item = empty ? aw_ret(NULL) : value_text(v->arr.v[i]);
			n = aw_len(item);
			r = realloc(r, (len + n + 2) * sizeof(awchar));
			if (r) {
				if (i > 0)
					r[len++] = ',';
				memcpy(r + len, item, n * sizeof(awchar));
				len += n;
				r[len] = 0;
			}
			free(item);
		}
		return r;
	default: return ascii("undefined");
	}
}

static double value_number(const AweJSValue *v)
{
	char *s, *end;
	double d;

	switch (v ? v->kind : AWE_JS_UNDEFINED) {
	case AWE_JS_NULL: return 0;
	case AWE_JS_BOOL:
	case AWE_JS_INT: return v->i;
	case AWE_JS_DOUBLE: return v->d;
	case AWE_JS_STRING:
		s = aw_to_utf8(v->s);
		d = s ? strtod(s, &end) : 0;
		if (s && *s && *end)                 /* not all of it is a number */
			d = NAN;
		free(s);
		return d;
	default: return NAN;
	}
}

AWE_EXPORT awchar *Awe_JSValue_ToString(void *value)
{
	return value_text(value);
}

AWE_EXPORT int32_t Awe_JSValue_ToInteger(void *value)
{
	double d = value_number(value);
	if (isnan(d) || d >= 9.2e18 || d <= -9.2e18)
		return 0;
	return (int32_t)(uint32_t)(int64_t)d;   /* Javascript ToInt32: whole part modulo 2^32 */
}

AWE_EXPORT double Awe_JSValue_ToDouble(void *value)
{
	return value_number(value);
}

AWE_EXPORT awbool Awe_JSValue_ToBoolean(void *value)
{
	AweJSValue *v = value;
	double d;

	switch (v ? v->kind : AWE_JS_UNDEFINED) {
	case AWE_JS_BOOL:
	case AWE_JS_INT: return v->i != 0;
	case AWE_JS_DOUBLE: d = v->d; return d != 0 && !isnan(d);
	case AWE_JS_STRING: return aw_len(v->s) > 0;
	case AWE_JS_OBJECT:
	case AWE_JS_ARRAY: return 1;
	default: return 0;
	}
}

AWE_EXPORT void *Awe_JSValue_ToArray_0(void *value)
{
	return kind_of(value) == AWE_JS_ARRAY ? &((AweJSValue *)value)->arr : NULL;
}

AWE_EXPORT void *Awe_JSValue_ToObject_0(void *value)
{
	return kind_of(value) == AWE_JS_OBJECT ? &((AweJSValue *)value)->obj : NULL;
}

/* ---- arrays ---- */

AWE_EXPORT void *Awe_new_JSArray_0(void)
{
	return calloc(1, sizeof(AweJSArray));
}

AWE_EXPORT void Awe_delete_JSArray(void *array)
{
	if (!array)
		return;
	array_clear(array);
	free(array);
}

AWE_EXPORT uint32_t Awe_JSArray_size(void *array)
{
	return array ? ((AweJSArray *)array)->n : 0;
}

AWE_EXPORT void *Awe_JSArray_At_0(void *array, uint32_t index)
{
	AweJSArray *a = array;
	return a && index < a->n ? a->v[index] : NULL;
}

AWE_EXPORT void Awe_JSArray_Push(void *array, void *value)
{
	if (array)
		array_push(array, value);
}

/* ---- objects ---- */

static AweJSObject *object_new(AweJSStore *store)
{
	AweJSObject *o;
	if (!store)
		return NULL;
	o = malloc(sizeof(AweJSObject));
	if (o)
		o->store = store;
	else
		store_release(store);
	return o;
}

static AweJSStore *store_of(void *object)
{
	return object ? ((AweJSObject *)object)->store : NULL;
}

AWE_EXPORT void *Awe_new_JSObject_0(void)
{
	return object_new(store_new(AWE_JSOBJ_LOCAL, 0, NULL));
}

AWE_EXPORT void *Awe_new_JSObject_1(void *other)
{
	return object_new(store_ref(store_of(other)));
}

AWE_EXPORT void Awe_delete_JSObject(void *object)
{
	if (!object)
		return;
	store_release(store_of(object));
	free(object);
}

AWE_EXPORT uint32_t Awe_JSObject_remote_id(void *object)
{
	AweJSStore *s = store_of(object);
	return s ? s->remote_id : 0;
}

AWE_EXPORT int32_t Awe_JSObject_type(void *object)
{
	AweJSStore *s = store_of(object);
	return s ? s->type : AWE_JSOBJ_LOCAL;
}

AWE_EXPORT void *Awe_JSObject_owner(void *object)
{
	AweJSStore *s = store_of(object);
	return s ? s->owner : NULL;
}

AWE_EXPORT void *Awe_JSObject_GetProperty(void *object, const awchar *name)
{
	Prop *p = find_prop(store_of(object), name);
	return p ? value_dup(p->value) : Awe_new_JSValue_0();
}

AWE_EXPORT void Awe_JSObject_SetProperty(void *object, const awchar *name, void *value)
{
	AweJSStore *s = store_of(object);
	AweJSValue *copy;
	Prop *p;

	if (!s || !name)
		return;
	copy = value_dup(value);
	if (!copy)
		return;
	p = find_prop(s, name);
	if (p) {
		Awe_delete_JSValue(p->value);
		p->value = copy;
		return;
	}
	if (s->n == s->cap) {
		uint32_t cap = s->cap ? s->cap * 2 : 8;
		Prop *props = realloc(s->props, cap * sizeof(Prop));
		if (!props) {
			Awe_delete_JSValue(copy);
			return;
		}
		s->props = props;
		s->cap = cap;
	}
	s->props[s->n].name = aw_dup(name);
	s->props[s->n].value = copy;
	s->n++;
}

AWE_EXPORT void Awe_JSObject_SetPropertyAsync(void *object, const awchar *name, void *value)
{
	Awe_JSObject_SetProperty(object, name, value);
}

AWE_EXPORT void Awe_JSObject_RemoveProperty(void *object, const awchar *name)
{
	AweJSStore *s = store_of(object);
	Prop *p = find_prop(s, name);
	Method *m = find_method(s, name);

	if (p) {
		free(p->name);
		Awe_delete_JSValue(p->value);
		*p = s->props[--s->n];
	}
	if (m) {
		free(m->name);
		*m = s->methods[--s->nm];
	}
}

AWE_EXPORT awbool Awe_JSObject_HasMethod(void *object, const awchar *name)
{
	return find_method(store_of(object), name) ? 1 : 0;
}

AWE_EXPORT void Awe_JSObject_SetCustomMethod(void *object, const awchar *name, awbool has_return)
{
	AweJSStore *s = store_of(object);
	Method *m;

	if (!s || !name)
		return;
	m = find_method(s, name);
	if (!m) {
		if (s->nm == s->capm) {
			uint32_t cap = s->capm ? s->capm * 2 : 4;
			Method *methods = realloc(s->methods, cap * sizeof(Method));
			if (!methods)
				return;
			s->methods = methods;
			s->capm = cap;
		}
		m = &s->methods[s->nm++];
		m->name = aw_dup(name);
	}
	m->has_return = has_return ? 1 : 0;
}

/* Calls a custom method of a page object through its view's JS method handler; returns the
 * handler's answer (a new value) or NULL. Other methods are not run. */
static void *call_method(void *object, const awchar *name, void *args, int want_result)
{
	AweJSStore *s = store_of(object);
	Method *m = find_method(s, name);
	void *owner = s ? s->owner : NULL;
	AweJSArray *empty = NULL;
	void *result;

	if (!m || !owner || !awe_view_is_live(owner))
		return NULL;
	if (!args)
		args = empty = Awe_new_JSArray_0();
	result = awe_view_call_js_method(owner, s->remote_id, name, args, m->has_return);
	Awe_delete_JSArray(empty);
	if (!want_result) {
		Awe_delete_JSValue(result);
		result = NULL;
	}
	return result;
}

AWE_EXPORT void *Awe_JSObject_Invoke(void *object, const awchar *name, void *args)
{
	void *result = call_method(object, name, args, 1);
	return result ? result : Awe_new_JSValue_0();
}

/* The call is queued: the next WebCore_Update makes it, with a copy of the arguments. */
AWE_EXPORT void Awe_JSObject_InvokeAsync(void *object, const awchar *name, void *args)
{
	AweJSStore *s = store_of(object);
	Method *m = find_method(s, name);
	AweJSArray *copy;
	uint32_t i;

	if (!m || !s->owner || !awe_view_is_live(s->owner))
		return;
	copy = Awe_new_JSArray_0();
	for (i = 0; args && i < ((AweJSArray *)args)->n; i++)
		array_push(copy, ((AweJSArray *)args)->v[i]);
	awe_view_queue_js_method(s->owner, s->remote_id, name, copy, m->has_return);
}

AWE_EXPORT awchar *Awe_JSObject_ToString(void *object)
{
	return ascii(object ? "[object Object]" : "undefined");
}

/* ---- global objects of views ---- */

void *awe_js_new_global_object(void *view, const awchar *name)
{
	AweJSStore *store = NULL;
	AweJSValue *v;
	uint32_t i;

	pthread_mutex_lock(&lock);
	for (i = 0; i < nglobals; i++)
		if (globals[i].view == view && aw_eq(globals[i].name, name))
			store = globals[i].store;
	if (!store && nglobals == capglobals) {
		uint32_t cap = capglobals ? capglobals * 2 : 8;
		Global *g = realloc(globals, cap * sizeof(Global));
		if (g) {
			globals = g;
			capglobals = cap;
		}
	}
	if (!store && nglobals < capglobals) {
		store = store_new(AWE_JSOBJ_REMOTE_GLOBAL, ++last_remote_id, view);
		if (store) {
			globals[nglobals].view = view;
			globals[nglobals].name = aw_ret(name);
			globals[nglobals].store = store;
			nglobals++;
		}
	}
	if (store)
		store->refs++;                      /* the value's reference */
	pthread_mutex_unlock(&lock);

	if (!store)
		return NULL;
	v = value_new(AWE_JS_OBJECT);
	if (v)
		v->obj.store = store;
	else
		store_release(store);
	return v;
}

void awe_js_view_destroyed(void *view)
{
	uint32_t i = 0;
	AweJSStore *store;

	pthread_mutex_lock(&lock);
	while (i < nglobals) {
		if (globals[i].view != view) {
			i++;
			continue;
		}
		store = globals[i].store;
		store->owner = NULL;                /* copies held elsewhere no longer reach the view */
		free(globals[i].name);
		globals[i] = globals[--nglobals];
		pthread_mutex_unlock(&lock);
		store_release(store);
		pthread_mutex_lock(&lock);
	}
	pthread_mutex_unlock(&lock);
}
