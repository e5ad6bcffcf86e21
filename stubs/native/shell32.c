/*
 * shell32.c - libshell32.so, a stand-in for the Windows shell32 call FindExecutable (ANSI),
 * as Braletra.Core.Win32APIWrapper.Win32APICalls declares it. Mono resolves
 * DllImport("shell32") to libshell32.so when this folder is on LD_LIBRARY_PATH.
 *
 * FindExecutable(file, directory, result) names the program that opens a file on this
 * machine: an executable file opens itself (a bare name is looked up on PATH, as "vlc");
 * a document is opened by the desktop opener found on PATH (xdg-open). Like Windows it
 * returns a value above 32 on success with the program's path in result (MAX_PATH chars),
 * 2 (file not found) when the file does not exist, and 31 (no association) when there is
 * no opener.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>

#define MAX_PATH 260
#define SE_ERR_FNF 2
#define SE_ERR_NOASSOC 31
#define FOUND 42

static int IsExecutableFile(const char *path)
{
    struct stat st;
    return stat(path, &st) == 0 && S_ISREG(st.st_mode) && access(path, X_OK) == 0;
}

/* Looks name up in the folders of PATH; writes the full path to found. */
static int FindOnPath(const char *name, char *found, size_t size)
{
    const char *path = getenv("PATH");
    const char *start = path;
    const char *end;
    size_t length;

    if (path == NULL || strchr(name, '/') != NULL)
    {
        return 0;
    }

    while (*start != '\0')
    {
        end = strchr(start, ':');
        length = end != NULL ? (size_t)(end - start) : strlen(start);
        if (length > 0 && (size_t)snprintf(found, size, "%.*s/%s", (int)length, start, name) < size
            && IsExecutableFile(found))
        {
            return 1;
        }
        if (end == NULL)
        {
            break;
        }
        start = end + 1;
    }

    return 0;
}

intptr_t FindExecutable(const char *lpFile, const char *lpDirectory, char *lpResult)
{
    char file[4096];
    char opener[4096];
    struct stat st;

    if (lpResult != NULL)
    {
        lpResult[0] = '\0';
    }
    if (lpFile == NULL || lpResult == NULL)
    {
        return SE_ERR_FNF;
    }

    if (lpFile[0] != '/' && lpDirectory != NULL && lpDirectory[0] != '\0')
    {
        snprintf(file, sizeof(file), "%s/%s", lpDirectory, lpFile);
    }
    else
    {
        snprintf(file, sizeof(file), "%s", lpFile);
    }

    if (stat(file, &st) != 0)
    {
        /* a program name without a folder, e.g. "vlc" */
        if (FindOnPath(lpFile, opener, sizeof(opener)))
        {
            snprintf(lpResult, MAX_PATH, "%s", opener);
            return FOUND;
        }
        return SE_ERR_FNF;
    }

    if (IsExecutableFile(file))
    {
        snprintf(lpResult, MAX_PATH, "%s", file);
        return FOUND;
    }

    if (FindOnPath("xdg-open", opener, sizeof(opener)))
    {
        snprintf(lpResult, MAX_PATH, "%s", opener);
        return FOUND;
    }

    return SE_ERR_NOASSOC;
}
