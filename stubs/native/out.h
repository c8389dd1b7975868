/* Shared by the phone plugin stand-ins: one printed line per event (to the file named by CCZ_LOG when set),
   and the engine's UnitySendMessage. */
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>

void UnitySendMessage(const char *obj, const char *method, const char *msg);

static void say(const char *fmt, ...)
{
    const char *path = getenv("CCZ_LOG");
    FILE *f = path && *path ? fopen(path, "a") : stdout;
    va_list ap;
    va_start(ap, fmt);
    vfprintf(f, fmt, ap);
    va_end(ap);
    fputc('\n', f);
    if (f == stdout) fflush(f); else fclose(f);
}

static int env_int(const char *name, int fallback)
{
    const char *v = getenv(name);
    return v && *v ? atoi(v) : fallback;
}
