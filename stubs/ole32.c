/*
 * Stand-in for ole32's CoCreateInstance and the urlmon Internet Security Manager that it creates,
 * which Linux lacks: loaded by Mono as libole32.so. The object answers IUnknown and
 * IInternetSecurityManager; only MapUrlToZone and SetZoneMapping work, on a table of
 * pattern -> zone mappings kept in this process, and every other method answers E_NOTIMPL.
 * Strings arrive as UTF-16.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

typedef int32_t HRESULT;
typedef uint16_t WCHAR;

typedef struct
{
    uint32_t Data1;
    uint16_t Data2;
    uint16_t Data3;
    uint8_t Data4[8];
} GUID;

#define S_OK ((HRESULT)0)
#define E_NOTIMPL ((HRESULT)0x80004001)
#define E_NOINTERFACE ((HRESULT)0x80004002)
#define E_POINTER ((HRESULT)0x80004003)
#define E_OUTOFMEMORY ((HRESULT)0x8007000E)
#define E_INVALIDARG ((HRESULT)0x80070057)
#define ERROR_FILE_NOT_FOUND ((HRESULT)0x80070002)
#define ERROR_FILE_EXISTS ((HRESULT)0x80070050)
#define REGDB_E_CLASSNOTREG ((HRESULT)0x80040154)
#define SZM_CREATE 0
#define SZM_DELETE 1
#define URLZONE_INTERNET 3

static const GUID CLSID_InternetSecurityManager =
    { 0x7b8a2d94, 0x0ac9, 0x11d1, { 0x89, 0x6c, 0x00, 0xc0, 0x4f, 0xb6, 0xbf, 0xc4 } };
static const GUID IID_IUnknown =
    { 0x00000000, 0x0000, 0x0000, { 0xc0, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x46 } };
static const GUID IID_IInternetSecurityManager =
    { 0x79eac9ee, 0xbaf9, 0x11ce, { 0x8c, 0x82, 0x00, 0xaa, 0x00, 0x4b, 0xa9, 0x0b } };

typedef struct
{
    void *const *vtbl;
    int refs;
} Manager;

typedef struct
{
    WCHAR *pattern;
    uint32_t zone;
} Mapping;

static Mapping *mappings;
static size_t mapping_count;

static size_t wide_length(const WCHAR *s)
{
    size_t n = 0;

    while (s[n] != 0)
        n++;
    return n;
}

/* Length of "scheme://host" at the start of s, or 0 when s has no "scheme://". */
static size_t site_length(const WCHAR *s)
{
    size_t n = 0;

    while (s[n] != 0 && s[n] != ':' && s[n] != '/')
        n++;
    if (n == 0 || s[n] != ':' || s[n + 1] != '/' || s[n + 2] != '/')
        return 0;
    n += 3;
    while (s[n] != 0 && s[n] != '/')
        n++;
    return n;
}

static Mapping *find_mapping(const WCHAR *site, size_t length)
{
    size_t i;

    for (i = 0; i < mapping_count; i++)
    {
        if (wide_length(mappings[i].pattern) == length
            && memcmp(mappings[i].pattern, site, length * sizeof(WCHAR)) == 0)
            return &mappings[i];
    }
    return NULL;
}

static HRESULT QueryInterface(Manager *self, const GUID *riid, void **ppv)
{
    if (ppv == NULL)
        return E_POINTER;
    if (memcmp(riid, &IID_IUnknown, sizeof(GUID)) != 0
        && memcmp(riid, &IID_IInternetSecurityManager, sizeof(GUID)) != 0)
    {
        *ppv = NULL;
        return E_NOINTERFACE;
    }
    self->refs++;
    *ppv = self;
    return S_OK;
}

static uint32_t AddRef(Manager *self)
{
    return ++self->refs;
}

static uint32_t Release(Manager *self)
{
    int refs = --self->refs;

    if (refs == 0)
        free(self);
    return refs;
}

static HRESULT NotImplemented(void)
{
    return E_NOTIMPL;
}

static HRESULT MapUrlToZone(Manager *self, const WCHAR *url, uint32_t *zone, uint32_t flags)
{
    size_t length;
    Mapping *mapping;

    (void)self;
    (void)flags;
    if (url == NULL || zone == NULL || (length = site_length(url)) == 0)
        return E_INVALIDARG;
    mapping = find_mapping(url, length);
    *zone = mapping != NULL ? mapping->zone : URLZONE_INTERNET;
    return S_OK;
}

static HRESULT SetZoneMapping(Manager *self, uint32_t zone, const WCHAR *pattern, uint32_t flags)
{
    size_t length;
    Mapping *mapping, *grown;

    (void)self;
    if (pattern == NULL || site_length(pattern) == 0)
        return E_INVALIDARG;
    length = wide_length(pattern);
    mapping = find_mapping(pattern, length);
    if (flags == SZM_DELETE)
    {
        if (mapping == NULL || mapping->zone != zone)
            return ERROR_FILE_NOT_FOUND;
        free(mapping->pattern);
        *mapping = mappings[--mapping_count];
        return S_OK;
    }
    if (flags != SZM_CREATE)
        return E_INVALIDARG;
    if (mapping != NULL)
        return mapping->zone == zone ? S_OK : ERROR_FILE_EXISTS;
    grown = realloc(mappings, (mapping_count + 1) * sizeof(Mapping));
    if (grown == NULL)
        return E_OUTOFMEMORY;
    mappings = grown;
    mappings[mapping_count].pattern = malloc((length + 1) * sizeof(WCHAR));
    memcpy(mappings[mapping_count].pattern, pattern, (length + 1) * sizeof(WCHAR));
    mappings[mapping_count++].zone = zone;
    return S_OK;
}

/* IUnknown's three methods, then IInternetSecurityManager's eight in their declared order. */
static void *const manager_vtbl[] =
{
    (void *)QueryInterface, (void *)AddRef, (void *)Release,
    (void *)NotImplemented, /* SetSecuritySite */
    (void *)NotImplemented, /* GetSecuritySite */
    (void *)MapUrlToZone,
    (void *)NotImplemented, /* GetSecurityId */
    (void *)NotImplemented, /* ProcessUrlAction */
    (void *)NotImplemented, /* QueryCustomPolicy */
    (void *)SetZoneMapping,
    (void *)NotImplemented  /* GetZoneMappings */
};

HRESULT CoCreateInstance(const GUID *rclsid, void *outer, uint32_t context, const GUID *riid, void **ppv)
{
    Manager *manager;
    HRESULT result;

    (void)outer;
    (void)context;
    if (ppv == NULL)
        return E_POINTER;
    *ppv = NULL;
    if (memcmp(rclsid, &CLSID_InternetSecurityManager, sizeof(GUID)) != 0)
        return REGDB_E_CLASSNOTREG;
    if ((manager = malloc(sizeof(Manager))) == NULL)
        return E_OUTOFMEMORY;
    manager->vtbl = manager_vtbl;
    manager->refs = 1;
    result = QueryInterface(manager, riid, ppv);
    Release(manager);
    return result;
}
