/* Stand-in for the native Twitter PIN web view (mgstwitter): prints the page address; once a page was started,
   the user's PIN is the environment variable TWITTER_PIN. */
#include <string.h>
#include "out.h"

static int started;

int _TwitterPinStart(const char *url)
{
    say("twitter page %s", url);
    started = 1;
    return 1;
}

int _TwitterPinGet(void)
{
    const char *pin = getenv("TWITTER_PIN");
    return started && pin && *pin;
}

/* The caller frees the returned string; NULL when no PIN was entered. */
char *_TwitterPin(void)
{
    const char *pin = getenv("TWITTER_PIN");
    return _TwitterPinGet() ? strdup(pin) : NULL;
}

void _TwitterOAuthStart(void) { say("twitter oauth start"); }
