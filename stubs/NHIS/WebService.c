/*
 * Stand-in written for this project (EMRAgent on Mono/Linux). It stands in for the NHIS
 * (National Health Insurance Service) "WebService.dll" native library that EMRAgent's
 * ClsWebServiceDLL binds to for the QR-code eligibility check (NHISLinkageHp.QRCodeVerification).
 * It is written only from how the program calls it; it talks to no service. It answers a QR
 * token from a small table file instead:
 *
 *   qr_tokens.txt beside this library, UTF-8, one entry a line:  token<TAB>resident number<TAB>name
 *   Blank lines and lines starting with '#' are skipped.
 *
 * Calls (strings are char* in UTF-8, as Mono marshals them by default):
 *   short WS_AddParam(key, value)    adds/replaces a request value; 1 = ok, -1 = error
 *   short WS_Qualify(url)            answers the request from the table; 1 = a reply is ready
 *                                    (also for an unknown token, which gets an error messagecode),
 *                                    negative = no reply (no token given, table not readable)
 *   (WS_Approval and WS_Cancel, declared in ClsWebServiceDLL.cs but never called, are left out)
 *   int   WS_GetValue(seq, key, buf) copies reply value `key` of record `seq` (only record 1) into
 *                                    buf (the caller gives 1024 chars; at most 1023 bytes are
 *                                    written plus NUL) and returns its length in bytes; an
 *                                    unknown key or record writes "" and returns -1
 *   short WS_Close()                 clears request and reply; returns 1
 *
 * Reply values: sujinjaJuminNo, sujinjaJuminNm, ykiho (echo), messagecode, message,
 * msgType (echo), clientInfo (echo). For an unknown token sujinjaJuminNo is the token itself.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define MAX_ITEMS 32
#define MAX_KEY 64
#define MAX_VALUE 1024
#define OUT_CAPACITY 1024 /* what the program allocates: StringBuilder(1024) */

typedef struct {
    char key[MAX_KEY];
    char value[MAX_VALUE];
} Item;

typedef struct {
    Item items[MAX_ITEMS];
    int count;
} ItemList;

static ItemList request_items;
static ItemList reply_items;
static int reply_ready;
static pthread_mutex_t state_lock = PTHREAD_MUTEX_INITIALIZER;

static void copy_text(char *dst, size_t size, const char *src)
{
    size_t n = strlen(src);
    if (n >= size) {
        n = size - 1;
        /* do not cut a UTF-8 sequence in half */
        while (n > 0 && ((unsigned char)src[n] & 0xC0) == 0x80)
            n--;
    }
    memcpy(dst, src, n);
    dst[n] = '\0';
}

static const char *list_get(const ItemList *list, const char *key)
{
    for (int i = 0; i < list->count; i++)
        if (strcmp(list->items[i].key, key) == 0)
            return list->items[i].value;
    return NULL;
}

static int list_set(ItemList *list, const char *key, const char *value)
{
    Item *item = NULL;
    for (int i = 0; i < list->count; i++)
        if (strcmp(list->items[i].key, key) == 0)
            item = &list->items[i];
    if (item == NULL) {
        if (list->count >= MAX_ITEMS)
            return -1;
        item = &list->items[list->count++];
        copy_text(item->key, sizeof item->key, key);
    }
    copy_text(item->value, sizeof item->value, value ? value : "");
    return 1;
}

/* The table file: qr_tokens.txt in the folder of this library. */
static void table_path(char *path, size_t size)
{
    Dl_info info;
    const char *dir_end = NULL;
    if (dladdr((void *)&table_path, &info) && info.dli_fname != NULL)
        dir_end = strrchr(info.dli_fname, '/');
    if (dir_end == NULL) {
        copy_text(path, size, "qr_tokens.txt");
        return;
    }
    snprintf(path, size, "%.*s/qr_tokens.txt", (int)(dir_end - info.dli_fname), info.dli_fname);
}

static void trim_end(char *s)
{
    size_t n = strlen(s);
    while (n > 0 && (s[n - 1] == '\n' || s[n - 1] == '\r' || s[n - 1] == ' ' || s[n - 1] == '\t'))
        s[--n] = '\0';
}

/* Looks the token up. 1 = found (jumin/name filled), 0 = not in the table, -1 = no table. */
static int table_lookup(const char *token, char *jumin, size_t jumin_size, char *name, size_t name_size)
{
    char path[4096];
    table_path(path, sizeof path);
    FILE *f = fopen(path, "r");
    if (f == NULL) {
        fprintf(stderr, "WebService stand-in: cannot read the QR table %s\n", path);
        return -1;
    }
    char line[8192];
    int found = 0;
    while (!found && fgets(line, sizeof line, f) != NULL) {
        trim_end(line);
        char *p = line;
        if (strncmp(p, "\xEF\xBB\xBF", 3) == 0) /* UTF-8 BOM */
            p += 3;
        if (p[0] == '\0' || p[0] == '#')
            continue;
        char *tab1 = strchr(p, '\t');
        if (tab1 == NULL)
            continue;
        *tab1 = '\0';
        if (strcmp(p, token) != 0)
            continue;
        char *rest = tab1 + 1;
        char *tab2 = strchr(rest, '\t');
        if (tab2 != NULL)
            *tab2 = '\0';
        copy_text(jumin, jumin_size, rest);
        copy_text(name, name_size, tab2 != NULL ? tab2 + 1 : "");
        found = 1;
    }
    fclose(f);
    return found;
}

short WS_AddParam(const char *key, const char *value)
{
    if (key == NULL || key[0] == '\0')
        return -1;
    pthread_mutex_lock(&state_lock);
    int rc = list_set(&request_items, key, value);
    pthread_mutex_unlock(&state_lock);
    return (short)rc;
}

short WS_Qualify(const char *url)
{
    (void)url; /* no service is reached */
    short rc;
    pthread_mutex_lock(&state_lock);
    const char *token = list_get(&request_items, "sujinjaJuminNo");
    reply_items.count = 0;
    reply_ready = 0;
    if (token == NULL || token[0] == '\0') {
        rc = -2;
    } else {
        char jumin[MAX_VALUE], name[MAX_VALUE];
        int found = table_lookup(token, jumin, sizeof jumin, name, sizeof name);
        if (found < 0) {
            rc = -3;
        } else {
            const char *echo[] = { "ykiho", "msgType", "clientInfo" };
            for (int i = 0; i < 3; i++) {
                const char *v = list_get(&request_items, echo[i]);
                list_set(&reply_items, echo[i], v ? v : "");
            }
            if (found) {
                list_set(&reply_items, "sujinjaJuminNo", jumin);
                list_set(&reply_items, "sujinjaJuminNm", name);
                list_set(&reply_items, "messagecode", "0000");
                list_set(&reply_items, "message", "자격조회 성공 (stand-in)");
            } else {
                list_set(&reply_items, "sujinjaJuminNo", token);
                list_set(&reply_items, "sujinjaJuminNm", "");
                list_set(&reply_items, "messagecode", "9001");
                list_set(&reply_items, "message", "등록되지 않은 QR 코드입니다 (stand-in)");
            }
            reply_ready = 1;
            rc = 1;
        }
    }
    request_items.count = 0; /* the request is used up; the next one starts empty */
    pthread_mutex_unlock(&state_lock);
    return rc;
}

int WS_GetValue(int seq, const char *key, char *value)
{
    if (value == NULL)
        return -1;
    int rc = -1;
    pthread_mutex_lock(&state_lock);
    const char *v = (reply_ready && seq == 1 && key != NULL) ? list_get(&reply_items, key) : NULL;
    if (v != NULL) {
        copy_text(value, OUT_CAPACITY, v);
        rc = (int)strlen(value);
    } else {
        value[0] = '\0';
    }
    pthread_mutex_unlock(&state_lock);
    return rc;
}

short WS_Close(void)
{
    pthread_mutex_lock(&state_lock);
    request_items.count = 0;
    reply_items.count = 0;
    reply_ready = 0;
    pthread_mutex_unlock(&state_lock);
    return 1;
}
