/*
 * Stand-in for Win32 user32's FindWindow and SendMessage, which Linux lacks: a plain window
 * manager and receiving program for WM_COPYDATA, loaded by Mono as libuser32.so.
 * A window exists while a file named as its title stands in the folder that the environment
 * variable USER32_STUB_WINDOWS names; the file's first line, if any, is the window's class.
 * A WM_COPYDATA message sent to it is appended to that file: the tag as a decimal line, then the
 * bytes, and the reply is the byte count.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define WM_COPYDATA 0x4A
#define MAX_WINDOWS 64

typedef struct
{
    uintptr_t dwData;
    int32_t cbData;
    void *lpData;
} COPYDATASTRUCT;

/* The file of each window handed out so far: handle N is windows[N - 1]. */
static char *windows[MAX_WINDOWS];
static int window_count;

static char *window_file(const char *title)
{
    const char *folder = getenv("USER32_STUB_WINDOWS");
    char *path;

    if (folder == NULL || title == NULL || strchr(title, '/') != NULL)
        return NULL;
    path = malloc(strlen(folder) + strlen(title) + 2);
    sprintf(path, "%s/%s", folder, title);
    return path;
}

intptr_t FindWindow(const char *className, const char *windowName)
{
    char *path = window_file(windowName);
    char line[256] = "";
    FILE *f;
    int i;

    if (path == NULL || (f = fopen(path, "rb")) == NULL)
    {
        free(path);
        return 0;
    }
    if (fgets(line, sizeof line, f) != NULL)
        line[strcspn(line, "\r\n")] = '\0';
    fclose(f);
    if (className != NULL && strcmp(className, line) != 0)
    {
        free(path);
        return 0;
    }
    for (i = 0; i < window_count; i++)
    {
        if (strcmp(windows[i], path) == 0)
        {
            free(path);
            return i + 1;
        }
    }
    if (window_count == MAX_WINDOWS)
    {
        free(path);
        return 0;
    }
    windows[window_count++] = path;
    return window_count;
}

intptr_t SendMessage(intptr_t hWnd, uint32_t msg, intptr_t wParam, intptr_t lParam)
{
    const COPYDATASTRUCT *cds = (const COPYDATASTRUCT *)lParam;
    FILE *f;

    (void)wParam;
    if (hWnd < 1 || hWnd > window_count || msg != WM_COPYDATA || cds == NULL)
        return 0;
    /* A window whose file has gone is closed: r+ does not create the file again. */
    if ((f = fopen(windows[hWnd - 1], "r+b")) == NULL)
        return 0;
    fseek(f, 0, SEEK_END);
    fprintf(f, "%lu\n", (unsigned long)cds->dwData);
    fwrite(cds->lpData, 1, cds->cbData, f);
    fclose(f);
    return cds->cbData;
}
