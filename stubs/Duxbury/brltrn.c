/*
 * Stand-in for the Duxbury braille translation engine (brltrn64.dll), which can't be had here.
 * It exports the functions 017's TranslationEngines/Duxbury/Duxbury.cs declares, with the same
 * signatures, and translates letter for cell over the 64 six-dot cells of ASCII braille: no
 * contractions, no tables or licence file read, every grade translated the same way.
 *
 * - A handle mapped with BRLTRN_Map2800(onInput) reads braille (U+2800 cells or ASCII braille)
 *   and gives text back; any other handle turns text into braille, as U+2800 cells once mapped
 *   with onOutput, else as ASCII braille. Back gives lower-case letters and, where two signs
 *   share a cell, the one LaTeX uses: { } \ ^ @. Text with no cell gives the full cell.
 * - Codes the translators put in front of the input, each led by char 28: ".-5" (as is) and
 *   ".  " (no capitals) give no output; "!#..#!" (language) is copied as it is; a lone char 28
 *   (grade 1) gives the 4-char macro 28 "g1" 31.
 * - Positions count each code at the width the translators take off for it (as is 7, no
 *   capitals 8, grade 1 5, language its own length) and each other character as 1.
 *   TranslateStringEx's outputLen counts the output with its closing NUL.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#define OK 0
#define ERR_GENERAL 1
#define ERR_MEMORY 2
#define ERR_NO_TABLE 3
#define ERR_BUFFER 16

#define CODE_START 0x1C
#define CODE_END 0x1F
#define FULL_CELL 63

/* ASCII braille: the sign of cell U+2800 + n, where dot d is bit d-1 of n. */
static const char cellSigns[] = " A1B'K2L@CIF/MSP\"E3H9O6R^DJG>NTQ,*5<-U8V.%[$+X!&;:4\\0Z7(_?W]#Y)=";

typedef struct {
    int brailleIn;
    int brailleOut;
    uint16_t *lastOut;
    uint16_t *lastPos;
    size_t lastLen;
} Engine;

static int cellOf(uint16_t c)
{
    if (c >= 0x2800 && c <= 0x28FF) return c & 0x3F;
    if (c >= 'a' && c <= 'z') c -= 32;
    else if (c == '{' || c == '|' || c == '}' || c == '~' || c == '`') c -= 32;
    const char *p = (c > ' ' && c < 0x7F) ? strchr(cellSigns, (char)c) : NULL;
    return c == ' ' ? 0 : p ? (int)(p - cellSigns) : -1;
}

static uint16_t backOf(int cell)
{
    char s = cellSigns[cell];
    if (s >= 'A' && s <= 'Z') return s + 32;
    if (s == '[' || s == ']') return s + 32;
    return (uint16_t)s;
}

static uint16_t convert(const Engine *e, uint16_t c)
{
    int cell = cellOf(c);
    if (e->brailleIn) return cell < 0 ? c : backOf(cell);
    if (cell < 0 && c < ' ') return c;
    if (cell < 0) cell = FULL_CELL;
    return e->brailleOut ? (uint16_t)(0x2800 + cell) : (uint16_t)cellSigns[cell];
}

static int startsWith(const uint16_t *s, const char *prefix)
{
    for (; *prefix; s++, prefix++)
        if (*s != (uint16_t)*prefix) return 0;
    return 1;
}

/* Translates in into out (and pos, when given), n characters without the NUL. */
static int translate(const Engine *e, const uint16_t *in, uint16_t *out, uint16_t *pos, size_t size,
                     size_t *n, unsigned *end)
{
    size_t i = 0, k = 0, len = 0;
    unsigned p = 0;
    uint16_t emitted[4];
    if (!size) return ERR_BUFFER;
    while (in[i]) {
        size_t take = 1, count = 1;
        unsigned width = 1;
        if (in[i] == CODE_START && startsWith(in + i + 1, ".-5")) { take = 4; width = 7; count = 0; }
        else if (in[i] == CODE_START && startsWith(in + i + 1, ".  ")) { take = 4; width = 8; count = 0; }
        else if (in[i] == CODE_START && startsWith(in + i + 1, "!#")) {
            for (k = i + 3; in[k] && !(in[k] == '#' && in[k + 1] == '!'); k++) ;
            if (!in[k]) return ERR_GENERAL;
            for (; i < k + 2; i++, p++) {
                if (len + 1 >= size) return ERR_BUFFER;
                out[len] = in[i];
                if (pos) pos[len] = (uint16_t)p;
                len++;
            }
            continue;
        }
        else if (in[i] == CODE_START) {
            emitted[0] = CODE_START; emitted[1] = 'g'; emitted[2] = '1'; emitted[3] = CODE_END;
            count = 4; width = 5;
        }
        else emitted[0] = convert(e, in[i]);
        for (k = 0; k < count; k++) {
            if (len + 1 >= size) return ERR_BUFFER;
            out[len] = emitted[k];
            if (pos) pos[len] = (uint16_t)p;
            len++;
        }
        i += take;
        p += width;
    }
    out[len] = 0;
    if (pos) pos[len] = (uint16_t)p;
    *n = len;
    *end = p;
    return OK;
}

static uint16_t create(int hasTable, intptr_t *lpHandleRet)
{
    if (!lpHandleRet) return ERR_GENERAL;
    if (!hasTable) return ERR_NO_TABLE;
    Engine *e = calloc(1, sizeof(Engine));
    if (!e) return ERR_MEMORY;
    *lpHandleRet = (intptr_t)e;
    return OK;
}

uint16_t BRLTRN_Version(uint16_t *lpVersionMajor, uint16_t *lpVersionMinor)
{
    *lpVersionMajor = 1;
    *lpVersionMinor = 0;
    return OK;
}

uint16_t BRLTRN_CreateA(const char *lpTranslationTable, const char *lpScanningTable, intptr_t *lpHandleRet,
                        const char *lpLicenseFile, const char *lpChiTab)
{
    return create(lpTranslationTable && *lpTranslationTable, lpHandleRet);
}

uint16_t BRLTRN_CreateW(const uint16_t *lpTranslationTable, const uint16_t *lpScanningTable, intptr_t *lpHandleRet,
                        const uint16_t *lpLicenseFile, const uint16_t *lpChiTab)
{
    return create(lpTranslationTable && *lpTranslationTable, lpHandleRet);
}

uint16_t BRLTRN_TranslateString(intptr_t hEngine, const uint16_t *lpInput, uint16_t *lpOutput, uint16_t wOutputSize,
                                uint16_t wInputCursorPos, uint16_t *pwOutputCursorPos)
{
    Engine *e = (Engine *)hEngine;
    if (!e || !lpInput || !lpOutput) return ERR_GENERAL;
    uint16_t *pos = malloc(((size_t)wOutputSize + 1) * sizeof(uint16_t));
    if (!pos) return ERR_MEMORY;
    size_t n = 0, k = 0;
    unsigned end = 0;
    int res = translate(e, lpInput, lpOutput, pos, wOutputSize, &n, &end);
    if (res == OK && pwOutputCursorPos) {
        while (k < n && pos[k] < wInputCursorPos) k++;
        *pwOutputCursorPos = (uint16_t)k;
    }
    free(pos);
    return (uint16_t)res;
}

uint16_t BRLTRN_Map2800(intptr_t hEngine, int onInput, int onOutput)
{
    Engine *e = (Engine *)hEngine;
    if (!e) return ERR_GENERAL;
    e->brailleIn = onInput;
    e->brailleOut = onOutput;
    return OK;
}

/* The stand-in keeps no translation state between calls. */
uint16_t BRLTRN_GetStateArraySize(uint16_t *stateArraySize)
{
    *stateArraySize = 0;
    return OK;
}

uint16_t BRLTRN_InputPosFromOutputPos(intptr_t hEngine, const uint16_t *lpInput, uint16_t wOutputPos,
                                      uint16_t *wInputPosRet)
{
    Engine *e = (Engine *)hEngine;
    if (!e || !lpInput) return ERR_GENERAL;
    size_t size = 4 * (size_t)65536, n = 0;
    unsigned end = 0;
    uint16_t *out = malloc(size * sizeof(uint16_t)), *pos = malloc(size * sizeof(uint16_t));
    int res = out && pos ? translate(e, lpInput, out, pos, size, &n, &end) : ERR_MEMORY;
    if (res == OK) *wInputPosRet = wOutputPos < n ? pos[wOutputPos] : (uint16_t)end;
    free(out);
    free(pos);
    return (uint16_t)res;
}

uint16_t BRLTRN_Destroy(intptr_t hEngine)
{
    Engine *e = (Engine *)hEngine;
    if (!e) return ERR_GENERAL;
    free(e->lastOut);
    free(e->lastPos);
    free(e);
    return OK;
}

uint16_t BRLTRN_TranslateStringEx(intptr_t hEngine, int64_t *state, const uint16_t *lpInput, uint16_t *lpOutput,
                                  uint16_t *inputPositions, uint16_t outputSize, uint16_t *outputLen)
{
    Engine *e = (Engine *)hEngine;
    if (!e || !lpInput || !lpOutput || !inputPositions) return ERR_GENERAL;
    size_t n = 0;
    unsigned end = 0;
    int res = translate(e, lpInput, lpOutput, inputPositions, outputSize, &n, &end);
    if (res != OK) return (uint16_t)res;
    *outputLen = (uint16_t)(n + 1);
    free(e->lastOut);
    free(e->lastPos);
    e->lastOut = malloc((n + 1) * sizeof(uint16_t));
    e->lastPos = malloc((n + 1) * sizeof(uint16_t));
    if (!e->lastOut || !e->lastPos) { e->lastLen = 0; return ERR_MEMORY; }
    memcpy(e->lastOut, lpOutput, (n + 1) * sizeof(uint16_t));
    memcpy(e->lastPos, inputPositions, (n + 1) * sizeof(uint16_t));
    e->lastLen = n + 1;
    return OK;
}

/* Copies the results of the handle's last BRLTRN_TranslateStringEx again. */
uint16_t BRLTRN_CopyDynamicResults(intptr_t hEngine, uint16_t *lpOutput, uint16_t *inputPositions, uint16_t outputSize)
{
    Engine *e = (Engine *)hEngine;
    if (!e || !e->lastLen) return ERR_GENERAL;
    if (outputSize < e->lastLen) return ERR_BUFFER;
    memcpy(lpOutput, e->lastOut, e->lastLen * sizeof(uint16_t));
    memcpy(inputPositions, e->lastPos, e->lastLen * sizeof(uint16_t));
    return OK;
}

/* The mapping is built in, so secondary and scrub tables have nothing to add. */
uint16_t BRLTRN_AddScrub(intptr_t hEngine, const uint16_t *lpTableFile, int stage)
{
    return hEngine ? OK : ERR_GENERAL;
}

uint16_t BRLTRN_AddSecondaryTranslator(intptr_t hEngine, const uint16_t *btb, const uint16_t *sct)
{
    return hEngine ? OK : ERR_GENERAL;
}
