/*
 * Stand-in for the Indigo renderer SDK's native material-editor library (indigo_sdk_extras).
 * It shows no editor window: it keeps the material XML given to init_material_editor and
 * hands the same XML back from result_material_editor. Strings are UTF-16, as the
 * managed side marshals them (LPWStr in, PtrToStringUni out).
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

typedef struct
{
    void *window;
    int width, height;
    uint16_t *xml;
} material_editor;

static int initialised = 0;

int sdk_extras_global_init(void) { initialised = 1; return 0; }

int sdk_extras_global_shutdown(void) { initialised = 0; return 0; }

int create_material_editor(material_editor **info, void *window_handle, int width, int height)
{
    if (!initialised || info == NULL) return 1;
    *info = calloc(1, sizeof(material_editor));
    if (*info == NULL) return 1;
    (*info)->window = window_handle;
    (*info)->width = width;
    (*info)->height = height;
    return 0;
}

int init_material_editor(material_editor *info, const uint16_t *mat_xml)
{
    size_t n = 0;
    if (info == NULL) return 1;
    while (mat_xml != NULL && mat_xml[n] != 0) n++;
    free(info->xml);
    info->xml = malloc((n + 1) * sizeof(uint16_t));
    if (info->xml == NULL) return 1;
    if (n > 0) memcpy(info->xml, mat_xml, n * sizeof(uint16_t));
    info->xml[n] = 0;
    return 0;
}

int result_material_editor(material_editor *info, uint16_t **result)
{
    if (info == NULL || result == NULL) return 1;
    *result = info->xml;
    return 0;
}

int resize_material_editor_widget(material_editor *info, int width, int height)
{
    if (info == NULL) return 1;
    info->width = width;
    info->height = height;
    return 0;
}

int delete_material_editor(material_editor *info)
{
    if (info == NULL) return 1;
    free(info->xml);
    free(info);
    return 0;
}
