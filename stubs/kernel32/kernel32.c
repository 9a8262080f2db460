/*
 * Stand-in for the Windows kernel32 profile functions that OperateINIFile calls, which Mono lacks.
 * Mapped by src/CommunicationController.dll.config. Reads and writes the INI file for real: section
 * and key names match whatever their case, and a write keeps every other line of the file.
 */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

typedef struct { char **line; int count; } Lines;

static void load(const char *file, Lines *l)
{
    char buf[4096];
    FILE *f = fopen(file, "r");
    l->line = NULL;
    l->count = 0;
    if (!f)
        return;
    while (fgets(buf, sizeof buf, f)) {
        buf[strcspn(buf, "\r\n")] = 0;
        l->line = realloc(l->line, (l->count + 1) * sizeof(char *));
        l->line[l->count++] = strdup(buf);
    }
    fclose(f);
}

static void release(Lines *l)
{
    for (int i = 0; i < l->count; i++)
        free(l->line[i]);
    free(l->line);
}

static const char *skip(const char *s)
{
    while (isspace((unsigned char)*s))
        s++;
    return s;
}

/* Whether the line is a section header; its name is copied to name. */
static int header(const char *line, char *name, size_t size)
{
    const char *s = skip(line), *end;
    if (*s != '[' || !(end = strchr(s, ']')))
        return 0;
    snprintf(name, size, "%.*s", (int)(end - s - 1), s + 1);
    return 1;
}

/* Whether the line sets the key; *value points past its '='. */
static int is_key(const char *line, const char *key, const char **value)
{
    const char *s = skip(line), *eq = strchr(s, '=');
    size_t n;
    if (!eq || *s == ';' || *s == '#')
        return 0;
    for (n = eq - s; n > 0 && isspace((unsigned char)s[n - 1]); n--)
        ;
    *value = eq + 1;
    return n == strlen(key) && strncasecmp(s, key, n) == 0;
}

/* Finds the section: its header line in *start and the line after its last one in *end. */
static int find_section(Lines *l, const char *app, int *start, int *end)
{
    char name[1024];
    *start = -1;
    for (int i = 0; i < l->count; i++) {
        if (!header(l->line[i], name, sizeof name))
            continue;
        if (*start >= 0) {
            *end = i;
            return 1;
        }
        if (strcasecmp(name, app) == 0)
            *start = i;
    }
    *end = l->count;
    return *start >= 0;
}

static const char *find_value(Lines *l, const char *app, const char *key)
{
    const char *value;
    int start, end;
    if (!find_section(l, app, &start, &end))
        return NULL;
    for (int i = start + 1; i < end; i++)
        if (is_key(l->line[i], key, &value))
            return skip(value);
    return NULL;
}

int GetPrivateProfileString(const char *app, const char *key, const char *def, char *buf, int size,
    const char *file)
{
    Lines l;
    const char *value;
    int n;
    load(file, &l);
    value = find_value(&l, app, key);
    if (!value)
        value = def ? def : "";
    n = strlen(value);
    while (n > 0 && isspace((unsigned char)value[n - 1]))
        n--;
    if (n > size - 1)
        n = size - 1;
    if (size > 0) {
        memcpy(buf, value, n);
        buf[n] = 0;
    }
    release(&l);
    return n;
}

int GetPrivateProfileInt(const char *app, const char *key, int def, const char *file)
{
    Lines l;
    const char *value;
    int result = def;
    load(file, &l);
    value = find_value(&l, app, key);
    if (value)
        result = (int)strtol(value, NULL, 10);
    release(&l);
    return result;
}

/* Each section's name followed by a 0, and one more 0 at the end; answers the count without it. */
int GetPrivateProfileSectionNames(char *buf, int size, const char *file)
{
    Lines l;
    char name[1024];
    int n = 0, len;
    load(file, &l);
    for (int i = 0; i < l.count; i++) {
        if (!header(l.line[i], name, sizeof name) || n + (len = strlen(name) + 1) > size - 1)
            continue;
        memcpy(buf + n, name, len);
        n += len;
    }
    if (size > 0)
        buf[n] = 0;
    release(&l);
    return n;
}

static void insert(Lines *l, int at, const char *text)
{
    l->line = realloc(l->line, (l->count + 1) * sizeof(char *));
    memmove(l->line + at + 1, l->line + at, (l->count - at) * sizeof(char *));
    l->line[at] = strdup(text);
    l->count++;
}

/* Removes lines from..to-1. */
static void cut(Lines *l, int from, int to)
{
    for (int i = from; i < to; i++)
        free(l->line[i]);
    memmove(l->line + from, l->line + to, (l->count - to) * sizeof(char *));
    l->count -= to - from;
}

/* A null section only flushes, which leaves the file as it is; a null key removes the section, a
 * null value the key. */
int WritePrivateProfileString(const char *app, const char *key, const char *value, const char *file)
{
    Lines l;
    char text[4096];
    const char *old;
    int start, end, at, ok;
    FILE *f;
    if (!app)
        return 1;
    load(file, &l);
    if (!find_section(&l, app, &start, &end)) {
        if (key && value) {
            snprintf(text, sizeof text, "[%s]", app);
            insert(&l, l.count, text);
            snprintf(text, sizeof text, "%s=%s", key, value);
            insert(&l, l.count, text);
        }
    } else if (!key) {
        cut(&l, start, end);
    } else {
        for (at = start + 1; at < end && !is_key(l.line[at], key, &old); at++)
            ;
        if (at < end)
            cut(&l, at, at + 1);
        else
            while (at > start + 1 && *skip(l.line[at - 1]) == 0)
                at--;
        if (value) {
            snprintf(text, sizeof text, "%s=%s", key, value);
            insert(&l, at, text);
        }
    }
    f = fopen(file, "w");
    ok = f != NULL;
    for (int i = 0; ok && i < l.count; i++)
        fprintf(f, "%s\n", l.line[i]);
    if (f)
        ok = fclose(f) == 0 && ok;
    release(&l);
    return ok;
}
