/*
 * Stand-in for the pattern-design CAD host's DataExchanger library (not the host itself): it
 * answers DataInterface's calls from the store on disk described in hoststore.h.
 */
#define _GNU_SOURCE
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include "hoststore.h"

#define NOTCH_TABLE_TYPE 17
#define RULE_TABLE_TYPE 23

/* The layouts that DataInterface reads as _NET_InternalLayer and _NET_DrillHoleGridData. */
typedef struct
{
    char *layer;
    char *label;
} NET_InternalLayer;

typedef struct
{
    char **layerNames;
    int layerItemCount;
    NET_InternalLayer *internalLayers;
    int internalLayersItemCount;
} NET_DrillHoleGridData;

static char lastNotchTable[256];

static NET_SA *area_items(const char *dev, const char *SA, int type)
{
    char *folder = area_folder(dev, SA);
    NET_SA *items = list_items(folder, type);
    free(folder);
    return items;
}

NET_SA *GetStorageDevices(void)
{
    return list_folders(store_root());
}

NET_SA *GetStorageAreas(const char *device)
{
    char *folder = join_path(store_root(), device);
    NET_SA *areas = list_folders(folder);
    free(folder);
    return areas;
}

NET_SA *GetNotchTables(const char *dev, const char *SA)
{
    return area_items(dev, SA, NOTCH_TABLE_TYPE);
}

NET_SA *GetRulesTables(const char *dev, const char *SA)
{
    return area_items(dev, SA, RULE_TABLE_TYPE);
}

char *GetStoragePath(const char *storage)
{
    return storage_folder(storage);
}

char *GetDefaultStoragePath(void)
{
    char *storage = store_setting("DefaultStorage");
    char *folder = storage_folder(storage);
    free(storage);
    return folder;
}

/* The item when it exists in the storage, else the default. */
char *VerifyAndGetItem(const char *storage, const char *searchedItem, const char *defaultItemValue, int searchedTableItem)
{
    char *folder = storage_folder(storage);
    char *file = folder ? item_file(folder, searchedItem, searchedTableItem) : NULL;
    int found = file_exists(file);

    free(folder);
    free(file);
    return strdup(found ? searchedItem : defaultItemValue);
}

/* Comma-separated values of a setting, split in place. */
static int split_list(char *value, char **parts, int max)
{
    int count = 0;
    char *part = value ? strtok(value, ",") : NULL;
    while (part && count < max)
    {
        parts[count++] = part;
        part = strtok(NULL, ",");
    }
    return count;
}

/* DrillHoleLayers=NAME,NAME and InternalLayers=LAYER:LABEL,LAYER:LABEL from settings.txt. */
NET_DrillHoleGridData *GetDrillHoleGridData(void)
{
    NET_DrillHoleGridData *data = calloc(1, sizeof(NET_DrillHoleGridData));
    char *parts[64];
    int i;

    data->layerItemCount = split_list(store_setting("DrillHoleLayers"), parts, 64);
    data->layerNames = calloc(data->layerItemCount + 1, sizeof(char *));
    for (i = 0; i < data->layerItemCount; i++)
        data->layerNames[i] = parts[i];

    data->internalLayersItemCount = split_list(store_setting("InternalLayers"), parts, 64);
    data->internalLayers = calloc(data->internalLayersItemCount + 1, sizeof(NET_InternalLayer));
    for (i = 0; i < data->internalLayersItemCount; i++)
    {
        char *colon = strchr(parts[i], ':');
        data->internalLayers[i].layer = parts[i];
        data->internalLayers[i].label = colon ? colon + 1 : "";
        if (colon)
            *colon = '\0';
    }
    return data;
}

static int int_setting(const char *name)
{
    char *value = store_setting(name);
    int number = value ? atoi(value) : 0;
    free(value);
    return number;
}

int GetUOM(void)
{
    return int_setting("UOM");
}

int GetMaxCircularAngle(void)
{
    return int_setting("MaxCircularAngle");
}

int GetMinCircularAngle(void)
{
    return int_setting("MinCircularAngle");
}

int GetInsertNonSmoothAngle(void)
{
    return int_setting("InsertNonSmoothAngle");
}

double GetBezierChordHeight(void)
{
    char *value = store_setting("BezierChordHeight");
    double height = value ? strtod(value, NULL) : 0;
    free(value);
    return height;
}

/* The notch editors show no window: they write the table they would open. */
void OpenNotchEditor(const char *notchTable)
{
    snprintf(lastNotchTable, sizeof lastNotchTable, "%s", notchTable);
    printf("Notch editor: %s\n", notchTable);
    fflush(stdout);
}

/* Opens the table that the notch editor had last. */
void OpenSelectedNotchEditor(void)
{
    printf("Notch editor: %s\n", lastNotchTable);
    fflush(stdout);
}
