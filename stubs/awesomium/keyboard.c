/*
 * keyboard.c - plain stand-in for the native renderer (libawesomium_stub.so): WebKeyboardEvent.
 * It is not the real engine. A keyboard event keeps the fields the managed side sets; one can
 * also be built from a Win32-style key message (WM_KEYDOWN, WM_KEYUP, WM_CHAR and their
 * WM_SYS* forms): the key from wParam, the scan code, repeat and Alt bits from lParam, the DOM
 * key identifier from the virtual key code. Strings returned are malloc'd copies.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#include "values.h"

enum { KEY_DOWN = 0, KEY_UP = 1, KEY_CHAR = 2 };
enum { MOD_ALT = 1 << 2, MOD_AUTOREPEAT = 1 << 5 };
enum {
	WM_KEYDOWN = 0x100, WM_KEYUP = 0x101, WM_CHAR = 0x102,
	WM_SYSKEYDOWN = 0x104, WM_SYSKEYUP = 0x105, WM_SYSCHAR = 0x106
};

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

/* The DOM key identifier of a Win32 virtual key code ("Enter", "F5", "U+0041"). */
static char *key_identifier(int vk)
{
	static const struct { int vk; const char *id; } names[] = {
		{ 0x12, "Alt" }, { 0x11, "Control" }, { 0x10, "Shift" }, { 0x14, "CapsLock" },
		{ 0x5B, "Win" }, { 0x5C, "Win" }, { 0x0C, "Clear" }, { 0x28, "Down" },
		{ 0x23, "End" }, { 0x0D, "Enter" }, { 0x2B, "Execute" }, { 0x2F, "Help" },
		{ 0x24, "Home" }, { 0x2D, "Insert" }, { 0x25, "Left" }, { 0x22, "PageDown" },
		{ 0x21, "PageUp" }, { 0x13, "Pause" }, { 0x2C, "PrintScreen" }, { 0x27, "Right" },
		{ 0x91, "Scroll" }, { 0x29, "Select" }, { 0x26, "Up" }, { 0x2E, "U+007F" }
	};
	char buf[16];
	size_t i;

	for (i = 0; i < sizeof(names) / sizeof(names[0]); i++)
		if (names[i].vk == vk)
			return dup_utf8(names[i].id);
	if (vk >= 0x70 && vk <= 0x87)                    /* F1 .. F24 */
		snprintf(buf, sizeof(buf), "F%d", vk - 0x70 + 1);
	else
		snprintf(buf, sizeof(buf), "U+%04X", (unsigned)vk & 0xFFFF);
	return dup_utf8(buf);
}

AWE_EXPORT void *Awe_new_WebKeyboardEvent_0(void)
{
	return calloc(1, sizeof(AweKeyboardEvent));
}

AWE_EXPORT void *Awe_new_WebKeyboardEvent_1(uint32_t msg, intptr_t wparam, intptr_t lparam)
{
	AweKeyboardEvent *e = calloc(1, sizeof(AweKeyboardEvent));
	awchar ch[2] = { (awchar)wparam, 0 };

	if (!e)
		return NULL;
	switch (msg) {
	case WM_KEYDOWN: case WM_SYSKEYDOWN: e->type = KEY_DOWN; break;
	case WM_KEYUP: case WM_SYSKEYUP: e->type = KEY_UP; break;
	case WM_CHAR: case WM_SYSCHAR: e->type = KEY_CHAR; break;
	default: free(e); return NULL;              /* not a key message */
	}
	e->is_system_key = (msg == WM_SYSKEYDOWN || msg == WM_SYSKEYUP || msg == WM_SYSCHAR);
	e->virtual_key_code = (int32_t)wparam;
	e->native_key_code = (int32_t)((lparam >> 16) & 0xFF);   /* scan code */
	if (lparam & (1L << 29))                                  /* context code: Alt held */
		e->modifiers |= MOD_ALT;
	if (e->type == KEY_DOWN && (lparam & (1L << 30)))        /* key was already down */
		e->modifiers |= MOD_AUTOREPEAT;
	if (e->type == KEY_CHAR) {
		e->text = aw_dup(ch);
		e->unmodified_text = aw_dup(ch);
		e->key_identifier = dup_utf8("");
	} else {
		e->text = aw_ret(NULL);
		e->unmodified_text = aw_ret(NULL);
		e->key_identifier = key_identifier((int)wparam);
	}
	return e;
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
