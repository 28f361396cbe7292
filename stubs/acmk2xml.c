/*
 * Stand-in for the pattern-design CAD host's acmk2xml library (not the host itself): it lists
 * and converts the items of the store on disk described in hoststore.h as ArrayOfDataItem XML
 * documents, and stores an XML file's content as an item.
 */
#define _GNU_SOURCE
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <time.h>
#include "hoststore.h"

#define CUT_TYPE 4
#define MARKER_TYPE 9
#define MODEL_TYPE 12
#define ORDER_TYPE 13
#define PLOT_TYPE 22

struct enumeration
{
    FILE *xml;
    const int *types;
    int numberOfTypes;
    int keep;
};

static void begin_document(FILE *xml)
{
    fprintf(xml, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<ArrayOfDataItem version=\"1.0\">\n");
}

static void end_document(FILE *xml)
{
    fprintf(xml, "</ArrayOfDataItem>\n");
}

static void write_item(FILE *xml, const char *name, int type, const char *path)
{
    struct stat st;
    char created[32], modified[32];

    stat(path, &st);
    strftime(created, sizeof created, "%Y-%m-%dT%H:%M:%S", localtime(&st.st_ctime));
    strftime(modified, sizeof modified, "%Y-%m-%dT%H:%M:%S", localtime(&st.st_mtime));
    fprintf(xml, "  <DataItem>\n    <name>%s</name>\n    <type>%d</type>\n    <size>%lld</size>\n"
        "    <created>%s</created>\n    <modified>%s</modified>\n  </DataItem>\n",
        name, type, (long long)st.st_size, created, modified);
}

/* Without types every item; else the items of the types (keep) or of the other types. */
static void enumerate_item(const char *name, int type, const char *path, void *ctx)
{
    struct enumeration *e = ctx;
    int listed = 0, i;

    for (i = 0; i < e->numberOfTypes; i++)
        if (e->types[i] == type)
            listed = 1;
    if (!e->types || listed == e->keep)
        write_item(e->xml, name, type, path);
}

static int enumerate(const int *types, int numberOfTypes, int keep, const char *drive, const char *area, const char *xmlFileName)
{
    char *folder = area_folder(drive, area);
    struct enumeration e;
    int status = 1;

    e.types = types;
    e.numberOfTypes = numberOfTypes;
    e.keep = keep;
    if (folder_exists(folder) && (e.xml = fopen(xmlFileName, "w")) != NULL)
    {
        begin_document(e.xml);
        for_each_item(folder, enumerate_item, &e);
        end_document(e.xml);
        fclose(e.xml);
        status = 0;
    }
    free(folder);
    return status;
}

int EnumerateItems(const char *drive, const char *area, const char *xmlFileName, const char *xmlSchema)
{
    (void)xmlSchema;
    return enumerate(NULL, 0, 1, drive, area, xmlFileName);
}

int EnumerateItemsOfType(int dataType, const char *drive, const char *area, const char *xmlFileName, const char *xmlSchema)
{
    (void)xmlSchema;
    return enumerate(&dataType, 1, 1, drive, area, xmlFileName);
}

int EnumerateItemsOfTypes(const int *dataTypes, int numberOfTypes, const char *drive, const char *area, const char *xmlFileName, const char *xmlSchema)
{
    (void)xmlSchema;
    return enumerate(dataTypes, numberOfTypes, 1, drive, area, xmlFileName);
}

int EnumerateItemsNotOfTypes(const int *dataTypes, int numberOfTypes, const char *drive, const char *area, const char *xmlFileName, const char *xmlSchema)
{
    (void)xmlSchema;
    return enumerate(dataTypes, numberOfTypes, 0, drive, area, xmlFileName);
}

static int item_to_xml(int type, const char *drive, const char *area, const char *item, const char *xmlFileName)
{
    char *folder = area_folder(drive, area);
    char *file = item_file(folder, item, type);
    FILE *xml;
    int status = 1;

    if (file_exists(file) && (xml = fopen(xmlFileName, "w")) != NULL)
    {
        begin_document(xml);
        write_item(xml, item, type, file);
        end_document(xml);
        fclose(xml);
        status = 0;
    }
    free(folder);
    free(file);
    return status;
}

static int xml_to_item(int type, const char *xmlFileName, const char *drive, const char *area, const char *item)
{
    char *folder = area_folder(drive, area);
    char *file = item_file(folder, item, type);
    FILE *in = fopen(xmlFileName, "rb");
    FILE *out = in ? fopen(file, "wb") : NULL;
    char buffer[4096];
    size_t n;

    free(folder);
    free(file);
    if (out)
        while ((n = fread(buffer, 1, sizeof buffer, in)) > 0)
            fwrite(buffer, 1, n, out);
    if (in)
        fclose(in);
    if (!out)
        return 1;
    fclose(out);
    return 0;
}

int ConvertOrderToXML(const char *drive, const char *area, const char *order, const char *xmlfilename, const char *xmlschema)
{
    (void)xmlschema;
    return item_to_xml(ORDER_TYPE, drive, area, order, xmlfilename);
}

int ConvertXMLtoOrder(const char *xmlfilename, const char *xmlschema, const char *drive, const char *area, const char *order)
{
    (void)xmlschema;
    return xml_to_item(ORDER_TYPE, xmlfilename, drive, area, order);
}

int ConvertModelToXML(const char *drive, const char *area, const char *model, const char *xmlfilename, const char *xmlschema)
{
    (void)xmlschema;
    return item_to_xml(MODEL_TYPE, drive, area, model, xmlfilename);
}

int ConvertXMLtoModel(const char *xmlfilename, const char *xmlschema, const char *drive, const char *area, const char *model)
{
    (void)xmlschema;
    return xml_to_item(MODEL_TYPE, xmlfilename, drive, area, model);
}

int ConvertMarkerToXML(const char *drive, const char *area, const char *marker, const char *xmlfilename, const char *xmlschema)
{
    (void)xmlschema;
    return item_to_xml(MARKER_TYPE, drive, area, marker, xmlfilename);
}

int ConvertXMLtoMarker(const char *xmlfilename, const char *xmlschema, const char *drive, const char *area, const char *marker)
{
    (void)xmlschema;
    return xml_to_item(MARKER_TYPE, xmlfilename, drive, area, marker);
}

int ConvertCutToXML(const char *drive, const char *area, const char *cut, const char *xmlfilename, const char *xmlschema)
{
    (void)xmlschema;
    return item_to_xml(CUT_TYPE, drive, area, cut, xmlfilename);
}

int ConvertXMLtoCut(const char *xmlfilename, const char *xmlschema, const char *drive, const char *area, const char *cut)
{
    (void)xmlschema;
    return xml_to_item(CUT_TYPE, xmlfilename, drive, area, cut);
}

int ConvertPlotToXML(const char *drive, const char *area, const char *item, const char *xmlfile, const char *xmlschema)
{
    (void)xmlschema;
    return item_to_xml(PLOT_TYPE, drive, area, item, xmlfile);
}
