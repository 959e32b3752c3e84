/*
 * Stand-in for the two Windows GDI calls that DjController.LoadFont makes. Mono maps gdi32.dll to
 * libgdiplus, which lacks them; the program's App.config maps gdi32.dll to this library instead.
 * There is no GDI font table here: the font is used through PrivateFontCollection, so adding only
 * counts the one font in the block and hands back a handle for it, and removing releases nothing.
 */
#include <stddef.h>
#include <stdint.h>

static int font_handle;

void *AddFontMemResourceEx(void *font_data, int length, void *reserved, uint32_t *font_count)
{
    (void)reserved;
    if (font_data == NULL || length <= 0)
    {
        *font_count = 0;
        return NULL;
    }
    *font_count = 1;
    return &font_handle;
}

int RemoveFontMemResourceEx(void *handle)
{
    return handle != NULL;
}
