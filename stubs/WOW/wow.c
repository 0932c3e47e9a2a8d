/*
 * Stand-in for the native licence library "WOW" (libWOW.so) that Mivatix.Lic's LinuxToolkit
 * imports. The real library cannot be had here. This one cannot validate a licence, so it always
 * refuses: no licence file loads, no trial key is valid and no module is activated.
 * Only the entry points LicenseManager reaches are here.
 */
#include <stdio.h>
#include <string.h>
#include <unistd.h>

#define STAND_IN_VERSION "2026-12-14"

/* 2: the file does not exist, 30: it cannot be read, 1: invalid licence (any other file). */
int LoadLicense(const char *path)
{
    FILE *file;

    if (path == NULL || access(path, F_OK) != 0)
        return 2;
    file = fopen(path, "rb");
    if (file == NULL)
        return 30;
    fclose(file);
    return 1;
}

/* -2: the trial key is invalid, for every key. */
int ValidateTrialKey(const char *key)
{
    (void)key;
    return -2;
}

/* 0: the module is not activated. */
int CheckLicense(int categoryId, int moduleId)
{
    (void)categoryId;
    (void)moduleId;
    return 0;
}

/* This machine's own ID: the hexadecimal digits of /etc/machine-id, upper case, else the host
 * name, padded with zeros to 12 characters; at most length characters are written, the last of
 * them the terminating zero, so the caller never reads past its buffer. */
void GetHardwareID(char *buffer, int length)
{
    char id[64] = "";
    int count = 0;
    int c;
    FILE *file = fopen("/etc/machine-id", "r");

    if (file != NULL) {
        while (count < (int)sizeof(id) - 1 && (c = fgetc(file)) != EOF)
            if ((c >= '0' && c <= '9') || (c >= 'a' && c <= 'f'))
                id[count++] = (char)(c >= 'a' ? c - 'a' + 'A' : c);
        fclose(file);
    }
    id[count] = '\0';
    if (count < 12)
        gethostname(id, sizeof(id) - 1);
    for (count = (int)strlen(id); count < 12; count++)
        id[count] = '0';
    id[count] = '\0';
    strncpy(buffer, id, (size_t)length - 1);
    buffer[length - 1] = '\0';
}

/* The stand-in's version as yyyy-MM-dd. */
void GetDllVersion(char *buffer, int length)
{
    strncpy(buffer, STAND_IN_VERSION, (size_t)length);
}
