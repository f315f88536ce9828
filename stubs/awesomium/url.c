/*
 * url.c - plain stand-in for the native renderer (libawesomium_stub.so): WebURL and
 * WebStringArray. It is not the real engine. A URL is split into scheme, user name, password,
 * host, port, path, query, anchor and file name, and its text is rebuilt from those parts
 * (scheme and host lower-cased, "/" for an empty path after a host); a string array keeps
 * copies of the strings pushed into it. Strings returned to the caller are malloc'd copies.
 */
#include <stdlib.h>
#include <string.h>

#include "values.h"

/* A malloc'd UTF-16 copy of s[0..n). */
static awchar *sub(const awchar *s, size_t n)
{
	awchar *r = malloc((n + 1) * sizeof(awchar));
	if (!r)
		return NULL;
	memcpy(r, s, n * sizeof(awchar));
	r[n] = 0;
	return r;
}

static void lower(awchar *s)
{
	for (; s && *s; s++)
		if (*s >= 'A' && *s <= 'Z')
			*s += 'a' - 'A';
}

/* Index of the first of `stops` (ASCII) in s[0..n), or n. */
static size_t find(const awchar *s, size_t n, const char *stops)
{
	size_t i;
	for (i = 0; i < n; i++)
		if (s[i] < 128 && s[i] && strchr(stops, (char)s[i]))
			return i;
	return n;
}

static int is_alpha(awchar c)
{
	return (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z');
}

/* Length of the scheme of s (the part before ':'), or 0 when s has none. */
static size_t scheme_len(const awchar *s, size_t n)
{
	size_t i;
	if (n == 0 || !is_alpha(s[0]))
		return 0;
	for (i = 1; i < n; i++) {
		awchar c = s[i];
		if (c == ':')
			return i;
		if (!is_alpha(c) && !(c >= '0' && c <= '9') && c != '+' && c != '-' && c != '.')
			return 0;
	}
	return 0;
}

/* Appends src to the buffer (grown as needed). */
static void put(awchar **buf, size_t *len, size_t *cap, const awchar *src, size_t n)
{
	if (*len + n + 1 > *cap) {
		size_t c = (*len + n + 1) * 2;
		awchar *b = realloc(*buf, c * sizeof(awchar));
		if (!b)
			return;
		*buf = b;
		*cap = c;
	}
	memcpy(*buf + *len, src, n * sizeof(awchar));
	*len += n;
	(*buf)[*len] = 0;
}

static void put_ascii(awchar **buf, size_t *len, size_t *cap, const char *a)
{
	for (; *a; a++) {
		awchar c = (awchar)*a;
		put(buf, len, cap, &c, 1);
	}
}

static void put_str(awchar **buf, size_t *len, size_t *cap, const awchar *s)
{
	put(buf, len, cap, s, aw_len(s));
}

static const awchar root[] = { '/', 0 };

static void url_parse(AweURL *u, const awchar *text)
{
	size_t n = aw_len(text), i = 0, k, end, slash;
	size_t sl = scheme_len(text, n);
	int has_host = 0;
	awchar *buf = NULL;
	size_t len = 0, cap = 0;

	if (sl == 0) {                       /* no scheme: not a valid URL, kept as given */
		u->spec = aw_ret(text);
		u->valid = 0;
		return;
	}
	u->valid = 1;
	u->scheme = sub(text, sl);
	lower(u->scheme);
	i = sl + 1;

	if (n - i >= 2 && text[i] == '/' && text[i + 1] == '/') {
		size_t at, colon;
		i += 2;
		has_host = 1;
		end = i + find(text + i, n - i, "/?#");
		/* user[:password]@ */
		for (at = end; at > i && text[at - 1] != '@'; at--)
			;
		if (at > i) {
			colon = i + find(text + i, at - 1 - i, ":");
			u->username = sub(text + i, colon - i);
			if (colon < at - 1)
				u->password = sub(text + colon + 1, at - 1 - colon - 1);
			i = at;
		}
		/* host[:port]; an IPv6 host is in brackets */
		k = i;
		if (k < end && text[k] == '[')
			k += find(text + k, end - k, "]");
		colon = k + find(text + k, end - k, ":");
		u->host = sub(text + i, colon - i);
		lower(u->host);
		if (colon < end)
			u->port = sub(text + colon + 1, end - colon - 1);
		i = end;
	}

	end = i + find(text + i, n - i, "?#");
	if (end == i && has_host)
		u->path = sub(root, 1);
	else
		u->path = sub(text + i, end - i);
	i = end;
	if (i < n && text[i] == '?') {
		end = i + 1 + find(text + i + 1, n - i - 1, "#");
		u->query = sub(text + i + 1, end - i - 1);
		i = end;
	}
	if (i < n && text[i] == '#')
		u->anchor = sub(text + i + 1, n - i - 1);

	/* the file name is the last segment of the path */
	slash = aw_len(u->path);
	while (slash > 0 && u->path[slash - 1] != '/')
		slash--;
	u->filename = aw_dup(u->path + slash);

	/* the text, rebuilt from the parts */
	put_str(&buf, &len, &cap, u->scheme);
	put_ascii(&buf, &len, &cap, ":");
	if (has_host) {
		put_ascii(&buf, &len, &cap, "//");
		if (u->username) {
			put_str(&buf, &len, &cap, u->username);
			if (u->password) {
				put_ascii(&buf, &len, &cap, ":");
				put_str(&buf, &len, &cap, u->password);
			}
			put_ascii(&buf, &len, &cap, "@");
		}
		put_str(&buf, &len, &cap, u->host);
		if (u->port) {
			put_ascii(&buf, &len, &cap, ":");
			put_str(&buf, &len, &cap, u->port);
		}
	}
	put_str(&buf, &len, &cap, u->path);
	if (u->query) {
		put_ascii(&buf, &len, &cap, "?");
		put_str(&buf, &len, &cap, u->query);
	}
	if (u->anchor) {
		put_ascii(&buf, &len, &cap, "#");
		put_str(&buf, &len, &cap, u->anchor);
	}
	u->spec = buf;
}

AWE_EXPORT void *Awe_new_WebURL_0(void)
{
	AweURL *u = calloc(1, sizeof(AweURL));
	if (u)
		u->spec = aw_ret(NULL);
	return u;
}

AWE_EXPORT void *Awe_new_WebURL_1(const awchar *spec)
{
	AweURL *u = calloc(1, sizeof(AweURL));
	if (u)
		url_parse(u, spec);
	return u;
}

AweURL *awe_url_new_utf8(const char *spec)
{
	awchar *s = aw_from_utf8(spec, (size_t)-1);
	AweURL *u = Awe_new_WebURL_1(s);
	free(s);
	return u;
}

AWE_EXPORT void Awe_delete_WebURL(void *url)
{
	AweURL *u = url;
	if (!u)
		return;
	free(u->spec);
	free(u->scheme);
	free(u->username);
	free(u->password);
	free(u->host);
	free(u->port);
	free(u->path);
	free(u->query);
	free(u->anchor);
	free(u->filename);
	free(u);
}

AWE_EXPORT awbool Awe_WebURL_IsValid(void *url)
{
	return url && ((AweURL *)url)->valid ? 1 : 0;
}

AWE_EXPORT awbool Awe_WebURL_IsEmpty(void *url)
{
	return !url || aw_len(((AweURL *)url)->spec) == 0 ? 1 : 0;
}

#define URL_PART(part) \
	AWE_EXPORT awchar *Awe_WebURL_##part(void *url) \
	{ \
		return aw_ret(url ? ((AweURL *)url)->part : NULL); \
	}

URL_PART(spec)
URL_PART(scheme)
URL_PART(username)
URL_PART(password)
URL_PART(host)
URL_PART(port)
URL_PART(path)
URL_PART(query)
URL_PART(anchor)
URL_PART(filename)

/* ---- WebStringArray ---- */

AWE_EXPORT void *Awe_new_WebStringArray_0(void)
{
	return calloc(1, sizeof(AweStringArray));
}

AWE_EXPORT void Awe_delete_WebStringArray(void *array)
{
	AweStringArray *a = array;
	uint32_t i;
	if (!a)
		return;
	for (i = 0; i < a->n; i++)
		free(a->s[i]);
	free(a->s);
	free(a);
}

AWE_EXPORT uint32_t Awe_WebStringArray_size(void *array)
{
	return array ? ((AweStringArray *)array)->n : 0;
}

AWE_EXPORT awchar *Awe_WebStringArray_At_0(void *array, uint32_t index)
{
	AweStringArray *a = array;
	return aw_ret(a && index < a->n ? a->s[index] : NULL);
}

AWE_EXPORT void Awe_WebStringArray_Push(void *array, const awchar *s)
{
	AweStringArray *a = array;
	if (!a)
		return;
	if (a->n == a->cap) {
		uint32_t cap = a->cap ? a->cap * 2 : 4;
		awchar **p = realloc(a->s, cap * sizeof(awchar *));
		if (!p)
			return;
		a->s = p;
		a->cap = cap;
	}
	a->s[a->n++] = s ? aw_dup(s) : aw_ret(NULL);
}
