/*
 * Stand-in for the pattern-design CAD host's native libraries (not the host itself): the
 * helpers that every stand-in library shares. The store is a folder named by the environment
 * variable TALNONEX_HOST_STORE: its subfolders are the storage devices ("C:", "0:"), theirs the
 * storage areas, and an item is a file NAME.N, N being its data type number. The host's
 * settings are NAME=VALUE lines in the store's settings.txt.
 */
#ifndef HOSTSTORE_H
#define HOSTSTORE_H

/* The string-array header that DataInterface reads as NET_SA. */
typedef struct
{
    int length;
    char **stringArray;
} NET_SA;

typedef void (*item_fn)(const char *name, int type, const char *path, void *ctx);

const char *store_root(void);
char *store_setting(const char *name);
char *join_path(const char *folder, const char *name);
char *area_folder(const char *device, const char *area);
char *storage_folder(const char *storage);
char *item_file(const char *folder, const char *name, int type);
int file_exists(const char *path);
int folder_exists(const char *path);
int for_each_item(const char *folder, item_fn fn, void *ctx);
NET_SA *list_folders(const char *folder);
NET_SA *list_items(const char *folder, int type);

#endif
