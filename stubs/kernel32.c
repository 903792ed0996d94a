/*
 * Stand-in for the two INI calls of Windows' kernel32 that ElleRa.Base.IO.IniFile imports
 * (GetPrivateProfileString, WritePrivateProfileString). Built as libkernel32.so beside ElleRa.dll,
 * where Mono finds [DllImport("kernel32")]. It reads and writes the INI file at the given path:
 * "[section]" lines and "key=value" lines, names compared without regard to case.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

static char *trim(char *s)
{
    char *e;
    while (isspace((unsigned char)*s)) s++;
    e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1])) *--e = '\0';
    return s;
}

/* The section name of a "[name]" line, or NULL for any other line (cut in place). */
static char *section_of(char *line)
{
    char *s = trim(line), *e;
    if (*s != '[' || !(e = strchr(s, ']'))) return NULL;
    *e = '\0';
    return trim(s + 1);
}

/* The key of a "key=value" line, with *value set to the value, or NULL (cut in place). */
static char *key_of(char *line, char **value)
{
    char *eq = strchr(line, '=');
    if (!eq) return NULL;
    *eq = '\0';
    *value = trim(eq + 1);
    return trim(line);
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *ret, int size, const char *path)
{
    char line[4096], *value, *name;
    const char *found = def ? def : "";
    char buf[4096];
    int in = 0, n;
    FILE *f = fopen(path, "r");

    if (f) {
        while (fgets(line, sizeof line, f)) {
            if ((name = section_of(strcpy(buf, line))) != NULL) {
                in = strcasecmp(name, section) == 0;
            } else if (in && key && (name = key_of(line, &value)) && strcasecmp(name, key) == 0) {
                found = value;
                break;
            }
        }
        fclose(f);
    }
    if (size <= 0) return 0;
    n = (int)strlen(found);
    if (n > size - 1) n = size - 1;
    memcpy(ret, found, n);
    ret[n] = '\0';
    return n;
}

/* A NULL key removes the whole section; a NULL value removes the key. Nonzero when written. */
int WritePrivateProfileString(const char *section, const char *key, const char *val, const char *path)
{
    char line[4096], buf[4096], *value, *name;
    char *out = NULL;
    size_t len = 0;
    int in = 0, done = 0;
    FILE *f = fopen(path, "r");
    FILE *mem = open_memstream(&out, &len);

    if (!mem) return 0;
    if (f) {
        while (fgets(line, sizeof line, f)) {
            if ((name = section_of(strcpy(buf, line))) != NULL) {
                if (in && !done && key && val) {
                    fprintf(mem, "%s=%s\n", key, val);
                    done = 1;
                }
                in = strcasecmp(name, section) == 0;
                if (in && !key) continue;
            } else if (in) {
                if (!key) continue;
                strcpy(buf, line);
                if ((name = key_of(buf, &value)) && strcasecmp(name, key) == 0) {
                    if (val && !done) fprintf(mem, "%s=%s\n", key, val);
                    done = 1;
                    continue;
                }
            }
            fputs(line, mem);
            if (line[strlen(line) - 1] != '\n') fputc('\n', mem);
        }
        fclose(f);
    }
    if (key && val && !done) {
        if (!in) fprintf(mem, "[%s]\n", section);
        fprintf(mem, "%s=%s\n", key, val);
    }
    fclose(mem);

    f = fopen(path, "w");
    if (!f) {
        free(out);
        return 0;
    }
    fwrite(out, 1, len, f);
    free(out);
    return fclose(f) == 0;
}
