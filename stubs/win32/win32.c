/*
 * Stand-in for the Windows system libraries (crypt32, kernel32) that the libraries call through
 * P/Invoke. It is not Windows and not DPAPI: CryptProtectData / CryptUnprotectData only apply a
 * reversible transform keyed by the entropy blob, so data round-trips but NOTHING IS PROTECTED.
 * Built by the build (stubs/win32/win32.targets) as libwin32.so; each assembly's .dll.config maps
 * the Windows DLL names to it.
 */
#include <stdlib.h>
#include <string.h>
#include <stdint.h>

typedef struct { int cbData; unsigned char *pbData; } DATA_BLOB;

/* Marks a blob made by this stand-in, so that a foreign or damaged blob is refused. */
static const unsigned char blob_magic[4] = { 'W', 'S', 'T', 'B' };

static unsigned char key_byte(const DATA_BLOB *entropy, int i)
{
    if (entropy == NULL || entropy->cbData <= 0 || entropy->pbData == NULL)
        return (unsigned char)(0x5A + i);
    return (unsigned char)(entropy->pbData[i % entropy->cbData] ^ (unsigned char)(i * 31));
}

int CryptProtectData(DATA_BLOB *in, const uint16_t *description, DATA_BLOB *entropy, void *reserved,
                     void *prompt, int flags, DATA_BLOB *out)
{
    int i;
    (void)description; (void)reserved; (void)prompt; (void)flags;
    if (in == NULL || out == NULL || in->cbData < 0)
        return 0;
    out->pbData = malloc((size_t)in->cbData + sizeof blob_magic);
    if (out->pbData == NULL)
        return 0;
    memcpy(out->pbData, blob_magic, sizeof blob_magic);
    for (i = 0; i < in->cbData; i++)
        out->pbData[sizeof blob_magic + i] = in->pbData[i] ^ key_byte(entropy, i);
    out->cbData = in->cbData + (int)sizeof blob_magic;
    return 1;
}

int CryptUnprotectData(DATA_BLOB *in, void *description, DATA_BLOB *entropy, void *reserved,
                       void *prompt, int flags, DATA_BLOB *out)
{
    int i, n;
    (void)description; (void)reserved; (void)prompt; (void)flags;
    if (in == NULL || out == NULL || in->cbData < (int)sizeof blob_magic
        || memcmp(in->pbData, blob_magic, sizeof blob_magic) != 0)
        return 0;
    n = in->cbData - (int)sizeof blob_magic;
    out->pbData = malloc(n > 0 ? (size_t)n : 1);
    if (out->pbData == NULL)
        return 0;
    for (i = 0; i < n; i++)
        out->pbData[i] = in->pbData[sizeof blob_magic + i] ^ key_byte(entropy, i);
    out->cbData = n;
    return 1;
}

void *LocalFree(void *mem)
{
    free(mem);
    return NULL;
}
