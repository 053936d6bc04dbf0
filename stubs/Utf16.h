/* Shared by the native stand-ins (stubs/): UTF-16 text, as .NET hands it, to UTF-8. */
#ifndef STUBS_UTF16_H
#define STUBS_UTF16_H
#include <stdint.h>

/* UTF-16 (n units, or up to the terminator when n < 0) to UTF-8, at most cap-1 bytes */
static void seg(const uint16_t *s, int n, char *o, int cap)
{
    int j = 0;
    if (n < 0) for (n = 0; s && s[n]; n++) {}
    for (int i = 0; i < n; i++) {
        unsigned c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        int m = c < 0x80 ? 1 : c < 0x800 ? 2 : c < 0x10000 ? 3 : 4, k = m - 1;
        if (j + m >= cap) break;
        if (m == 1) { o[j++] = (char)c; continue; }
        o[j++] = (char)((0xF00 >> m) | (c >> 6 * k));
        while (k--) o[j++] = (char)(0x80 | ((c >> 6 * k) & 63));
    }
    o[j] = 0;
}

#endif
