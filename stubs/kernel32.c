/* Stand-in for the two Windows kernel32.dll calls that IniLoad makes, GetPrivateProfileString and
 * WritePrivateProfileString, so the program runs under Mono on Linux (built into libkernel32.so,
 * mapped by the dllmap in App.config). Sections and keys are matched without case, values are
 * trimmed, and a backslash in the file name is read as '/'. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

static char *unix_path(const char *path)
{
    char *p = strdup(path), *c;
    for (c = p; *c; c++)
        if (*c == '\\')
            *c = '/';
    return p;
}

/* The whole file, or NULL when it can't be read. */
static char *read_all(const char *path)
{
    char *p = unix_path(path), *text = NULL;
    FILE *f = fopen(p, "rb");
    free(p);
    if (f == NULL)
        return NULL;
    fseek(f, 0, SEEK_END);
    long size = ftell(f);
    fseek(f, 0, SEEK_SET);
    text = calloc(1, size + 1);
    fread(text, 1, size, f);
    fclose(f);
    return text;
}

/* Trims [*start, *end) in place of the pointers. */
static void trim(const char **start, const char **end)
{
    while (*start < *end && isspace((unsigned char)**start))
        (*start)++;
    while (*end > *start && isspace((unsigned char)(*end)[-1]))
        (*end)--;
}

static int same(const char *start, const char *end, const char *name)
{
    size_t len = strlen(name);
    return (size_t)(end - start) == len && strncasecmp(start, name, len) == 0;
}

/* Finds the key in the section. On success sets the value's span and the line's span (the line
 * includes its '\n'); section_end is set to where the named section's last line ends, or NULL
 * when the section is missing. */
static int find_key(const char *text, const char *section, const char *key,
                    const char **value, const char **value_end,
                    const char **line, const char **line_end, const char **section_end)
{
    int in_section = 0;
    const char *p = text;
    *section_end = NULL;
    while (*p) {
        const char *next = strchr(p, '\n');
        next = next ? next + 1 : p + strlen(p);
        const char *s = p, *e = next;
        trim(&s, &e);
        if (s < e && *s == '[') {
            const char *close = memchr(s, ']', e - s);
            const char *ns = s + 1, *ne = close ? close : e;
            trim(&ns, &ne);
            in_section = same(ns, ne, section);
        } else if (in_section) {
            const char *eq = memchr(s, '=', e - s);
            if (eq != NULL) {
                const char *ks = s, *ke = eq, *vs = eq + 1, *ve = e;
                trim(&ks, &ke);
                trim(&vs, &ve);
                if (same(ks, ke, key)) {
                    *value = vs;
                    *value_end = ve;
                    *line = p;
                    *line_end = next;
                    return 1;
                }
            }
        }
        if (in_section)
            *section_end = next;
        p = next;
    }
    return 0;
}

unsigned int GetPrivateProfileString(const char *section, const char *key, const char *def,
                                     char *result, unsigned int size, const char *file)
{
    const char *value = def ? def : "", *value_end = value + strlen(value);
    const char *line, *line_end, *section_end;
    char *text = read_all(file);
    if (text != NULL && section != NULL && key != NULL)
        find_key(text, section, key, &value, &value_end, &line, &line_end, &section_end);
    unsigned int len = 0;
    if (size > 0) {
        len = (unsigned int)(value_end - value);
        if (len > size - 1)
            len = size - 1;
        memcpy(result, value, len);
        result[len] = '\0';
    }
    free(text);
    return len;
}

int WritePrivateProfileString(const char *section, const char *key, const char *value, const char *file)
{
    const char *v, *ve, *line = NULL, *line_end = NULL, *section_end = NULL;
    char *text = read_all(file);
    if (text == NULL)
        text = calloc(1, 1);
    char *p = unix_path(file);
    FILE *f = fopen(p, "wb");
    free(p);
    if (f == NULL) {
        free(text);
        return 0;
    }
    if (find_key(text, section, key, &v, &ve, &line, &line_end, &section_end)) {
        fwrite(text, 1, line - text, f);
        fprintf(f, "%s=%s\n", key, value);
        fputs(line_end, f);
    } else if (section_end != NULL) {
        fwrite(text, 1, section_end - text, f);
        if (section_end > text && section_end[-1] != '\n')
            fputs("\n", f);
        fprintf(f, "%s=%s\n", key, value);
        fputs(section_end, f);
    } else {
        fputs(text, f);
        if (*text && text[strlen(text) - 1] != '\n')
            fputs("\n", f);
        fprintf(f, "[%s]\n%s=%s\n", section, key, value);
    }
    fclose(f);
    free(text);
    return 1;
}
