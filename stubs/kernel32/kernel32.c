/* Stand-in for the two Windows INI calls used by src/Ini/IniFile.cs, built as libkernel32.so for Linux. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

/* Where a section and a key sit in the file text (byte offsets; -1 when not found). */
typedef struct {
    long sec_start, sec_end;   /* "[section]" line start; start of the next section or EOF */
    long sec_last;             /* just past the last non-blank line of the section */
    long key_start, key_end;   /* "key=value" line start; end of its text (before \r\n) */
    long name_e;               /* end of the key name as written in the file */
    long val_b, val_e;         /* trimmed value */
} where;

static char *read_file(const char *path, long *len)
{
    FILE *f = fopen(path, "rb");
    char *buf = NULL, *more;
    long n = 0, cap = 0;
    size_t got;
    if (!f) return NULL;
    do {
        if (cap - n < 4096) {
            if (!(more = realloc(buf, cap += 65536))) { free(buf); fclose(f); return NULL; }
            buf = more;
        }
        got = fread(buf + n, 1, cap - n - 1, f);
        n += (long)got;
    } while (got > 0);
    fclose(f);
    buf[n] = 0;
    *len = n;
    return buf;
}

static int is_space(char c) { return c == ' ' || c == '\t' || c == '\r' || c == '\n' || c == '\v' || c == '\f'; }

static void trim(const char *s, long *b, long *e)
{
    while (*b < *e && is_space(s[*b])) (*b)++;
    while (*e > *b && is_space(s[*e - 1])) (*e)--;
}

/* Case-insensitive compare of s[b..e) with name, whitespace around name ignored. */
static int same(const char *s, long b, long e, const char *name)
{
    long nb = 0, ne = (long)strlen(name);
    trim(name, &nb, &ne);
    return e - b == ne - nb && strncasecmp(s + b, name + nb, (size_t)(ne - nb)) == 0;
}

static where find(const char *buf, long len, const char *section, const char *key)
{
    where w = { -1, -1, -1, -1, -1, -1, -1, -1 };
    long pos = 0, in_sec = 0;
    while (pos < len) {
        long start = pos, end, b, e;
        const char *nl = memchr(buf + pos, '\n', (size_t)(len - pos));
        end = nl ? nl - buf : len;
        pos = nl ? end + 1 : len;
        b = start, e = end;
        trim(buf, &b, &e);
        if (b < e && buf[b] == '[') {                    /* section header */
            const char *close = memchr(buf + b, ']', (size_t)(e - b));
            long ne = close ? close - buf : e, nb = b + 1;
            if (in_sec) { w.sec_end = start; break; }
            trim(buf, &nb, &ne);
            if (same(buf, nb, ne, section)) { in_sec = 1; w.sec_start = start; w.sec_last = pos; }
        } else if (in_sec && b < e) {
            const char *eq = memchr(buf + b, '=', (size_t)(e - b));
            w.sec_last = pos;
            if (eq && key && w.key_start < 0) {
                long kb = b, ke = eq - buf, vb = ke + 1, ve = e;
                trim(buf, &kb, &ke);
                if (same(buf, kb, ke, key)) {
                    trim(buf, &vb, &ve);
                    w.key_start = start; w.key_end = (end > start && buf[end - 1] == '\r') ? end - 1 : end;
                    w.name_e = ke; w.val_b = vb; w.val_e = ve;
                }
            }
        }
    }
    if (in_sec && w.sec_end < 0) w.sec_end = len;
    return w;
}

/* Copies the value of key in [section] (or def) into ret, at most size-1 bytes plus a NUL. */
int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *ret, int size, const char *path)
{
    const char *v = def ? def : "";
    long len = 0, n;
    char *buf = (section && key && path) ? read_file(path, &len) : NULL;
    if (!ret || size <= 0) { free(buf); return 0; }
    if (buf) {
        where w = find(buf, len, section, key);
        if (w.key_start >= 0) v = buf + w.val_b;
        n = w.key_start >= 0 ? w.val_e - w.val_b : (long)strlen(v);
    } else {
        n = (long)strlen(v);
    }
    if (n > size - 1) {                                  /* truncate, never mid UTF-8 character */
        n = size - 1;
        while (n > 0 && ((unsigned char)v[n] & 0xC0) == 0x80) n--;
    }
    memcpy(ret, v, (size_t)n);
    ret[n] = 0;
    free(buf);
    return (int)n;
}

/* Rewrites path as buf[0..a) + s1 + s2 + s3 + buf[b..len). Returns 1 on success. */
static int splice(const char *path, const char *buf, long len, long a, long b,
                  const char *s1, const char *s2, const char *s3)
{
    FILE *f = fopen(path, "wb");
    int ok;
    if (!f) return 0;
    fwrite(buf, 1, (size_t)a, f);
    fputs(s1, f); fputs(s2, f); fputs(s3, f);
    fwrite(buf + b, 1, (size_t)(len - b), f);
    ok = !ferror(f);
    return (fclose(f) == 0) && ok;
}

/* Sets key=val in [section]; val NULL deletes the key, key NULL deletes the section.
   Returns long because IniFile.cs declares it so (64-bit on Linux). */
long WritePrivateProfileString(const char *section, const char *key, const char *val, const char *path)
{
    long len = 0, ok;
    char *buf, *line;
    const char *nl;
    where w;
    if (!section || !path) return 0;
    if (!(buf = read_file(path, &len))) {
        if (!key || !val) return 1;                      /* nothing to delete */
        if (!(buf = calloc(1, 1))) return 0;
    }
    nl = strstr(buf, "\r\n") ? "\r\n" : "\n";            /* follow the file's line endings */
    w = find(buf, len, section, key);
    if (!key) {
        ok = w.sec_start < 0 || splice(path, buf, len, w.sec_start, w.sec_end, "", "", "");
    } else if (!val) {
        long e = w.key_end;
        while (e >= 0 && e < len && buf[e] != '\n') e++; /* drop the whole line */
        ok = w.key_start < 0 || splice(path, buf, len, w.key_start, e < len ? e + 1 : e, "", "", "");
    } else if (!(line = malloc(strlen(section) + strlen(key) + strlen(val) + 8))) {
        ok = 0;
    } else {
        const char *lead = (len > 0 && buf[len - 1] != '\n') ? nl : "";
        if (w.key_start >= 0) {                          /* replace the value, keep the name */
            ok = splice(path, buf, len, w.name_e, w.key_end, "=", val, "");
        } else if (w.sec_start >= 0) {                   /* append to the section */
            sprintf(line, "%s=%s", key, val);
            ok = splice(path, buf, len, w.sec_last, w.sec_last,
                        (w.sec_last > 0 && buf[w.sec_last - 1] != '\n') ? nl : "", line, nl);
        } else {                                         /* append a new section */
            sprintf(line, "[%s]%s%s=%s", section, nl, key, val);
            ok = splice(path, buf, len, len, len, lead, line, nl);
        }
        free(line);
    }
    free(buf);
    return ok;
}
