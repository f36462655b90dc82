/* Stand-in for the Windows Installer's MsiGetProductInfo (msi.dll), which does not exist here.
   Mono loads this as libmsi.so for [DllImport("msi.dll", CharSet=Unicode)]. It answers the
   property named, for any product, from the environment variable of that name (for example
   InstallLocation), and 1605 (unknown product) when that is unset. Strings are UTF-16; the
   length is counted in characters, without the terminator. */
#include <stdlib.h>
#include <stdint.h>

#define ERROR_SUCCESS 0
#define ERROR_MORE_DATA 234
#define ERROR_UNKNOWN_PRODUCT 1605

/* Decodes UTF-8 into UTF-16, writing at most max units; returns the number of units needed. */
static int utf8_to_utf16(const unsigned char *s, uint16_t *out, int max)
{
    int n = 0;
    while (*s) {
        uint32_t c = *s++;
        int more = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        c &= more == 3 ? 0x07 : more == 2 ? 0x0F : more == 1 ? 0x1F : 0x7F;
        while (more-- > 0 && (*s & 0xC0) == 0x80)
            c = (c << 6) | (*s++ & 0x3F);
        if (c >= 0x10000) {
            c -= 0x10000;
            if (n < max) out[n] = (uint16_t)(0xD800 + (c >> 10));
            n++;
            c = 0xDC00 + (c & 0x3FF);
        }
        if (n < max) out[n] = (uint16_t)c;
        n++;
    }
    return n;
}

unsigned int MsiGetProductInfo(const uint16_t *product, const uint16_t *property, uint16_t *value, int *length)
{
    char name[256];
    int i, needed;
    const char *setting;

    for (i = 0; property[i] != 0 && i < 255; i++)
        name[i] = (char)property[i];
    name[i] = 0;
    setting = getenv(name);
    if (setting == NULL)
        return ERROR_UNKNOWN_PRODUCT;

    needed = utf8_to_utf16((const unsigned char *)setting, value, value != NULL ? *length : 0);
    if (value == NULL || needed >= *length) {
        *length = needed;
        return value == NULL ? ERROR_SUCCESS : ERROR_MORE_DATA;
    }
    value[needed] = 0;
    *length = needed;
    return ERROR_SUCCESS;
}
