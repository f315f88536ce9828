/*
 * info.c - plain stand-in for the native renderer (libawesomium_stub.so): the records the
 * engine hands to request, dialog and menu callbacks (upload elements, file chooser, login
 * dialog, page info, context menu, popup menu and its items). It is not the real engine.
 * Only the readers the managed side calls are here: each answers the field of the record
 * (structs in values.h); strings come back as malloc'd copies, URLs as pointers the record owns.
 */
#include <stdlib.h>

#include "values.h"

#define GET(Kind, Type, field, name, ret_type) \
	AWE_EXPORT ret_type Awe_##Kind##_##name(void *p) \
	{ \
		return p ? ((Type *)p)->field : 0; \
	}
#define GET_BOOL(Kind, Type, field, name) \
	AWE_EXPORT awbool Awe_##Kind##_##name(void *p) \
	{ \
		return p && ((Type *)p)->field ? 1 : 0; \
	}
#define GET_TEXT(Kind, Type, field) \
	AWE_EXPORT awchar *Awe_##Kind##_##field##_get(void *p) \
	{ \
		return aw_ret(p ? ((Type *)p)->field : NULL); \
	}
#define GET_URL(Kind, Type, field) \
	AWE_EXPORT void *Awe_##Kind##_##field##_get(void *p) \
	{ \
		return p ? ((Type *)p)->field : NULL; \
	}

/* ---- UploadElement (of a ResourceRequest) ---- */
GET_BOOL(UploadElement, AweUploadElement, is_file, IsFilePath)
AWE_EXPORT awbool Awe_UploadElement_IsBytes(void *p)
{
	return p && !((AweUploadElement *)p)->is_file ? 1 : 0;
}
GET(UploadElement, AweUploadElement, num_bytes, num_bytes, uint32_t)
GET(UploadElement, AweUploadElement, bytes, bytes, void *)
AWE_EXPORT awchar *Awe_UploadElement_file_path(void *p)
{
	return aw_ret(p ? ((AweUploadElement *)p)->file_path : NULL);
}

/* ---- WebFileChooserInfo ---- */
GET(WebFileChooserInfo, AweFileChooserInfo, mode, mode_get, int32_t)
GET_TEXT(WebFileChooserInfo, AweFileChooserInfo, title)
GET_TEXT(WebFileChooserInfo, AweFileChooserInfo, default_file_name)
GET_URL(WebFileChooserInfo, AweFileChooserInfo, accept_types)

AWE_EXPORT void Awe_delete_WebFileChooserInfo(void *p)
{
	AweFileChooserInfo *f = p;
	if (!f)
		return;
	free(f->title);
	free(f->default_file_name);
	Awe_delete_WebStringArray(f->accept_types);
	free(f);
}

/* ---- WebContextMenuInfo ---- */
#define CONTEXT_INT(field) \
	AWE_EXPORT int32_t Awe_WebContextMenuInfo_##field##_get(void *p) \
	{ \
		return p ? ((AweContextMenuInfo *)p)->field : 0; \
	}
CONTEXT_INT(pos_x)
CONTEXT_INT(pos_y)
CONTEXT_INT(media_type)
CONTEXT_INT(edit_flags)
GET_URL(WebContextMenuInfo, AweContextMenuInfo, link_url)
GET_URL(WebContextMenuInfo, AweContextMenuInfo, src_url)
GET_URL(WebContextMenuInfo, AweContextMenuInfo, page_url)
GET_URL(WebContextMenuInfo, AweContextMenuInfo, frame_url)
AWE_EXPORT int64_t Awe_WebContextMenuInfo_frame_id_get(void *p)
{
	return p ? ((AweContextMenuInfo *)p)->frame_id : 0;
}
GET_TEXT(WebContextMenuInfo, AweContextMenuInfo, selection_text)
GET_BOOL(WebContextMenuInfo, AweContextMenuInfo, is_editable, is_editable_get)

/* ---- WebLoginDialogInfo ---- */
AWE_EXPORT int32_t Awe_WebLoginDialogInfo_request_id_get(void *p)
{
	return p ? ((AweLoginDialogInfo *)p)->request_id : 0;
}
GET_TEXT(WebLoginDialogInfo, AweLoginDialogInfo, request_url)
GET_BOOL(WebLoginDialogInfo, AweLoginDialogInfo, is_proxy, is_proxy_get)
GET_TEXT(WebLoginDialogInfo, AweLoginDialogInfo, host)
AWE_EXPORT uint16_t Awe_WebLoginDialogInfo_port_get(void *p)
{
	return p ? ((AweLoginDialogInfo *)p)->port : 0;
}
GET_TEXT(WebLoginDialogInfo, AweLoginDialogInfo, scheme)
GET_TEXT(WebLoginDialogInfo, AweLoginDialogInfo, realm)

/* ---- WebPageInfo ---- */
GET_URL(WebPageInfo, AwePageInfo, page_url)
#define PAGE_INT(field) \
	AWE_EXPORT int32_t Awe_WebPageInfo_##field##_get(void *p) \
	{ \
		return p ? ((AwePageInfo *)p)->field : 0; \
	}
PAGE_INT(security_status)
PAGE_INT(content_status)
PAGE_INT(cert_error)
GET_TEXT(WebPageInfo, AwePageInfo, cert_subject)
GET_TEXT(WebPageInfo, AwePageInfo, cert_issuer)

/* ---- WebPopupMenuInfo and its items ---- */
AWE_EXPORT void *Awe_WebPopupMenuInfo_bounds_get(void *p)
{
	return p ? &((AwePopupMenuInfo *)p)->bounds : NULL;
}
AWE_EXPORT int32_t Awe_WebPopupMenuInfo_item_height_get(void *p)
{
	return p ? ((AwePopupMenuInfo *)p)->item_height : 0;
}
AWE_EXPORT double Awe_WebPopupMenuInfo_item_font_size_get(void *p)
{
	return p ? ((AwePopupMenuInfo *)p)->item_font_size : 0;
}
AWE_EXPORT int32_t Awe_WebPopupMenuInfo_selected_item_get(void *p)
{
	return p ? ((AwePopupMenuInfo *)p)->selected_item : -1;
}
AWE_EXPORT void *Awe_WebPopupMenuInfo_items_get(void *p)
{
	return p ? &((AwePopupMenuInfo *)p)->items : NULL;
}
GET_BOOL(WebPopupMenuInfo, AwePopupMenuInfo, right_aligned, right_aligned_get)

AWE_EXPORT uint32_t Awe_WebMenuItemArray_size(void *p)
{
	return p ? ((AweMenuItemArray *)p)->n : 0;
}
AWE_EXPORT void *Awe_WebMenuItemArray_At_0(void *p, uint32_t index)
{
	AweMenuItemArray *a = p;
	return a && index < a->n ? &a->items[index] : NULL;
}

AWE_EXPORT int32_t Awe_WebMenuItem_type_get(void *p)
{
	return p ? ((AweMenuItem *)p)->type : 0;
}
GET_TEXT(WebMenuItem, AweMenuItem, label)
GET_TEXT(WebMenuItem, AweMenuItem, tooltip)
AWE_EXPORT uint32_t Awe_WebMenuItem_action_get(void *p)
{
	return p ? ((AweMenuItem *)p)->action : 0;
}
GET_BOOL(WebMenuItem, AweMenuItem, right_to_left, right_to_left_get)
GET_BOOL(WebMenuItem, AweMenuItem, has_directional_override, has_directional_override_get)
GET_BOOL(WebMenuItem, AweMenuItem, enabled, enabled_get)
GET_BOOL(WebMenuItem, AweMenuItem, checked, checked_get)
