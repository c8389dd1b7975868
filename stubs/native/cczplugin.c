/* Stand-in for the native phone plugin cczplugin (alerts, confirm, local notifications, busy indicator,
   network status, URL open, OS version, pairing). The phone's state and its user are environment variables,
   read at each call: CCZ_OFFLINE, CCZ_CONFIRM, CCZ_OS_VER, CCZ_BUMP_PEERS (name|gameid|iconurl;...). */
#include <string.h>
#include "out.h"

void _LocalNotifCansel(void) { say("notif cancel"); }
void _LocalNotif(const char *dtime, const char *message) { say("notif %s %s", dtime, message); }
void _LocalNotifSet(int id, const char *dtime, const char *message) { say("notif set %d %s %s", id, dtime, message); }
void _LocalNotifGo(void) { say("notif go"); }
void _AlertWin(const char *title, const char *message) { say("alert %s: %s", title, message); }
void _IndicatorMake(void) { say("indicator open"); }
void _IndicatorClose(void) { say("indicator close"); }
void _URLOpen(const char *url) { say("url %s", url); }
int _GetOsVer(void) { return env_int("CCZ_OS_VER", 9); }

/* The user answers the confirm dialog with the button index CCZ_CONFIRM (0, OK, by default). */
void _AlertConf(const char *title, const char *message, const char *obj, const char *mes)
{
    char answer[16];
    say("confirm %s: %s", title, message);
    snprintf(answer, sizeof answer, "%d", env_int("CCZ_CONFIRM", 0));
    UnitySendMessage(obj, mes, answer);
}

int _NetConnectStatus(int notif, int playmode)
{
    if (env_int("CCZ_OFFLINE", 0) != 1) return 1;
    if (notif) say("alert network: %s", playmode ? "offline (play mode)" : "offline");
    return 0;
}

static int bumping;

/* Pairing answers "Ready Bump", then "Started <name>" and "MsgRecv <game id><icon url>" for each peer met. */
int _BumpStart(const char *uname, const char *icon, const char *gid, const char *obj, const char *mes)
{
    char peers[4096], line[1200];
    const char *env = getenv("CCZ_BUMP_PEERS");
    say("bump start %s %s %s", uname, gid, icon);
    bumping = 1;
    UnitySendMessage(obj, mes, "Ready Bump");
    snprintf(peers, sizeof peers, "%s", env ? env : "");
    for (char *save, *peer = strtok_r(peers, ";", &save); peer && bumping; peer = strtok_r(NULL, ";", &save)) {
        char *f, *name = strtok_r(peer, "|", &f), *game = strtok_r(NULL, "|", &f), *url = strtok_r(NULL, "|", &f);
        if (!name || !game) continue;
        snprintf(line, sizeof line, "Started %s", name);
        UnitySendMessage(obj, mes, line);
        snprintf(line, sizeof line, "MsgRecv %s%s", game, url ? url : "");
        UnitySendMessage(obj, mes, line);
    }
    return 1;
}

void _BumpStop(void)
{
    bumping = 0;
    say("bump stop");
}
