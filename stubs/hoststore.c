/*
 * Stand-in for the pattern-design CAD host's native libraries (not the host itself): the store
 * on disk that the stand-in libraries share. See hoststore.h.
 */
#define _GNU_SOURCE
#include <dirent.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include "hoststore.h"

const char *store_root(void)
{
    const char *root = getenv("TALNONEX_HOST_STORE");
    return root ? root : ".";
}

char *join_path(const char *folder, const char *name)
{
    char *path = malloc(strlen(folder) + strlen(name) + 2);
    sprintf(path, "%s/%s", folder, name);
    return path;
}

/* The value of the NAME=VALUE line in settings.txt, or NULL. */
char *store_setting(const char *name)
{
    char *file = join_path(store_root(), "settings.txt");
    FILE *f = fopen(file, "r");
    char line[1024], *value = NULL;
    size_t n = strlen(name);

    free(file);
    if (!f)
        return NULL;
    while (!value && fgets(line, sizeof line, f))
    {
        if (strncmp(line, name, n) == 0 && line[n] == '=')
        {
            line[strcspn(line, "\r\n")] = '\0';
            value = strdup(line + n + 1);
        }
    }
    fclose(f);
    return value;
}

char *area_folder(const char *device, const char *area)
{
    char *deviceFolder = join_path(store_root(), device);
    char *path = join_path(deviceFolder, area);
    free(deviceFolder);
    return path;
}

/* "SD:SA", such as "C:DATA": the device keeps its colon. NULL without a colon. */
char *storage_folder(const char *storage)
{
    const char *colon = storage ? strchr(storage, ':') : NULL;
    char *device, *path;

    if (!colon)
        return NULL;
    device = strndup(storage, colon - storage + 1);
    path = area_folder(device, colon + 1);
    free(device);
    return path;
}

char *item_file(const char *folder, const char *name, int type)
{
    char *path = malloc(strlen(folder) + strlen(name) + 16);
    sprintf(path, "%s/%s.%d", folder, name, type);
    return path;
}

int file_exists(const char *path)
{
    struct stat st;
    return path && stat(path, &st) == 0 && S_ISREG(st.st_mode);
}

int folder_exists(const char *path)
{
    struct stat st;
    return stat(path, &st) == 0 && S_ISDIR(st.st_mode);
}

static int by_name(const struct dirent **a, const struct dirent **b)
{
    return strcmp((*a)->d_name, (*b)->d_name);
}

/* Calls fn for each item of the folder, in name order; -1 when the folder is missing. */
int for_each_item(const char *folder, item_fn fn, void *ctx)
{
    struct dirent **entries;
    int count = scandir(folder, &entries, NULL, by_name);
    int i, type;

    if (count < 0)
        return -1;
    for (i = 0; i < count; i++)
    {
        char *dot = strrchr(entries[i]->d_name, '.');
        char *path = join_path(folder, entries[i]->d_name);
        char *end;

        if (dot && dot != entries[i]->d_name && file_exists(path))
        {
            type = (int)strtol(dot + 1, &end, 10);
            if (end != dot + 1 && *end == '\0')
            {
                char *name = strndup(entries[i]->d_name, dot - entries[i]->d_name);
                fn(name, type, path, ctx);
                free(name);
            }
        }
        free(path);
        free(entries[i]);
    }
    free(entries);
    return 0;
}

static void add_name(NET_SA *sa, const char *name)
{
    sa->stringArray = realloc(sa->stringArray, (sa->length + 1) * sizeof(char *));
    sa->stringArray[sa->length++] = strdup(name);
}

/* The names of the subfolders, in name order; none when the folder is missing. */
NET_SA *list_folders(const char *folder)
{
    NET_SA *sa = calloc(1, sizeof(NET_SA));
    struct dirent **entries;
    int count = scandir(folder, &entries, NULL, by_name);
    int i;

    for (i = 0; i < count; i++)
    {
        char *path = join_path(folder, entries[i]->d_name);
        if (entries[i]->d_name[0] != '.' && folder_exists(path))
            add_name(sa, entries[i]->d_name);
        free(path);
        free(entries[i]);
    }
    if (count >= 0)
        free(entries);
    return sa;
}

struct type_filter
{
    NET_SA *sa;
    int type;
};

static void add_item_of_type(const char *name, int type, const char *path, void *ctx)
{
    struct type_filter *filter = ctx;
    (void)path;
    if (type == filter->type)
        add_name(filter->sa, name);
}

/* The names of the items of one type in the folder. */
NET_SA *list_items(const char *folder, int type)
{
    struct type_filter filter;
    filter.sa = calloc(1, sizeof(NET_SA));
    filter.type = type;
    for_each_item(folder, add_item_of_type, &filter);
    return filter.sa;
}
