/*
 * Stand-in for the pattern-design CAD host's DotNETCallSupport library (not the host itself):
 * the file dialog shows no window but selects from the store on disk described in hoststore.h.
 */
#define _GNU_SOURCE
#include <ctype.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include "hoststore.h"

/* The layouts that DataInterface reads as SelectedObject and AMDialogResult (UTF-16 strings). */
typedef struct
{
    char *name;
} SelectedObject;

typedef struct
{
    char result;
    int dataType;
    uint16_t *device;
    uint16_t *storage;
    uint16_t *dosPath;
    int count;
    SelectedObject *objects;
} AMDialogResult;

/* The name trimmed and upper-cased. */
char *NormalizeAMItemName(const char *InputBuffer)
{
    const char *start = InputBuffer;
    size_t length;
    char *result;
    size_t i;

    while (isspace((unsigned char)*start))
        start++;
    length = strlen(start);
    while (length > 0 && isspace((unsigned char)start[length - 1]))
        length--;
    result = strndup(start, length);
    for (i = 0; i < length; i++)
        result[i] = (char)toupper((unsigned char)result[i]);
    return result;
}

static uint16_t *to_utf16(const char *text)
{
    size_t length = text ? strlen(text) : 0, i;
    uint16_t *wide = calloc(length + 1, sizeof(uint16_t));
    for (i = 0; i < length; i++)
        wide[i] = (unsigned char)text[i];
    return wide;
}

struct selection
{
    AMDialogResult *result;
    const char *name;
    unsigned int shown;
};

/* Whether the SHOW_ flags name the data type: types 1 to 9 are bits 0 to 8, types 11 to 25 bits 9 to 23. */
static int shows(unsigned int flags, int type)
{
    return type >= 1 && type <= 25 && type != 10 && (flags >> (type < 10 ? type - 1 : type - 2) & 1);
}

static void select_item(const char *name, int type, const char *path, void *ctx)
{
    struct selection *selection = ctx;
    AMDialogResult *result = selection->result;
    (void)path;

    if (selection->shown && !shows(selection->shown, type))
        return;
    /* A named selection takes the first item of that name only. */
    if (selection->name && (result->count > 0 || strcmp(name, selection->name) != 0))
        return;
    if (result->count == 0)
        result->dataType = type;
    result->objects = realloc(result->objects, (result->count + 1) * sizeof(SelectedObject));
    result->objects[result->count++].name = strdup(name);
}

/*
 * Selects in iDevice/iStorage the item iName when it exists or, with an empty iName and
 * iMultiselect, every item there, of the types whose SHOW_ flags iDataTypes sets (every type
 * when it sets none). A save (iSaveAs) selects iName whether it exists or not, typed by the
 * lowest SHOW_ flag set.
 */
AMDialogResult *DCU_Open(const char *iTitle, unsigned int iDataTypes, const char *iDevice, const char *iStorage,
    const char *iDosPath, const char *iName, int iMultiselect, int iSaveAs, void *iHandle)
{
    AMDialogResult *result = calloc(1, sizeof(AMDialogResult));
    char *folder = area_folder(iDevice, iStorage);
    struct selection selection;
    int type;
    (void)iTitle; (void)iDosPath; (void)iHandle;

    selection.result = result;
    selection.name = (iName && *iName) ? iName : NULL;
    selection.shown = iDataTypes & 0xFFFFFF;
    if (iSaveAs && selection.name)
    {
        for (type = 1; type <= 25 && !shows(selection.shown, type); type++)
            ;
        result->dataType = type <= 25 ? type : 0;
        result->objects = calloc(1, sizeof(SelectedObject));
        result->objects[result->count++].name = strdup(selection.name);
    }
    else if (selection.name || iMultiselect)
        for_each_item(folder, select_item, &selection);

    result->result = result->count > 0;
    result->device = to_utf16(iDevice);
    result->storage = to_utf16(iStorage);
    result->dosPath = to_utf16(folder);
    free(folder);
    return result;
}
