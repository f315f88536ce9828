/*
 * keyboard.c - plain stand-in for the native renderer (libawesomium_stub.so): WebKeyboardEvent.
 * It is not the real engine. A keyboard event keeps the fields the managed side sets. Strings
 * returned are malloc'd copies.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#include "values.h"

static char *dup_utf8(const char *s)
{
	char *r;
	if (!s)
		return NULL;
	r = malloc(strlen(s) + 1);
	if (r)
		strcpy(r, s);
	return r;
}

AWE_EXPORT void *Awe_new_WebKeyboardEvent_0(void)
{
	return calloc(1, sizeof(AweKeyboardEvent));
}

AWE_EXPORT void Awe_delete_WebKeyboardEvent(void *event)
{
	AweKeyboardEvent *e = event;
	if (!e)
		return;
	free(e->key_identifier);
	free(e->text);
	free(e->unmodified_text);
	free(e);
}

#define KEY_INT(field) \
	AWE_EXPORT void Awe_WebKeyboardEvent_##field##_set(void *event, int32_t value) \
	{ \
		if (event) \
			((AweKeyboardEvent *)event)->field = value; \
	} \
	AWE_EXPORT int32_t Awe_WebKeyboardEvent_##field##_get(void *event) \
	{ \
		return event ? ((AweKeyboardEvent *)event)->field : 0; \
	}

KEY_INT(type)
KEY_INT(modifiers)
KEY_INT(virtual_key_code)
KEY_INT(native_key_code)

AWE_EXPORT void Awe_WebKeyboardEvent_key_identifier_set(void *event, const char *value)
{
	AweKeyboardEvent *e = event;
	if (!e)
		return;
	free(e->key_identifier);
	e->key_identifier = dup_utf8(value);
}

AWE_EXPORT char *Awe_WebKeyboardEvent_key_identifier_get(void *event)
{
	AweKeyboardEvent *e = event;
	return dup_utf8(e && e->key_identifier ? e->key_identifier : "");
}

#define KEY_TEXT(field) \
	AWE_EXPORT void Awe_WebKeyboardEvent_##field##_set(void *event, const awchar *value) \
	{ \
		if (event) \
			aw_set(&((AweKeyboardEvent *)event)->field, value); \
	} \
	AWE_EXPORT awchar *Awe_WebKeyboardEvent_##field##_get(void *event) \
	{ \
		return aw_ret(event ? ((AweKeyboardEvent *)event)->field : NULL); \
	}

KEY_TEXT(text)
KEY_TEXT(unmodified_text)

AWE_EXPORT void Awe_WebKeyboardEvent_is_system_key_set(void *event, awbool value)
{
	if (event)
		((AweKeyboardEvent *)event)->is_system_key = value ? 1 : 0;
}

AWE_EXPORT awbool Awe_WebKeyboardEvent_is_system_key_get(void *event)
{
	return event && ((AweKeyboardEvent *)event)->is_system_key ? 1 : 0;
}
