/* Stand-in for fisLanTestDLL.dll, the factory MAC-address database client that
 * Ipe300Common.MacSNManager calls (DlgLogin, StartDB, GetMACForVenusSMT, StopDB). The real
 * library and its database cannot be had here. This one logs in and starts without a server,
 * and hands out MAC addresses counting up from 02:00:00:00:00:01 (a locally administered
 * range) as 12 upper-case hex characters. Every call returns 0 (success) and writes "OK" to
 * the message buffer; GetMACForVenusSMT returns 1 when the database was not started. */
#include <stdio.h>
#include <string.h>

static int started = 0;
static unsigned long long next_mac = 0x020000000001ULL;

static int ok(char *msg)
{
    if (msg) strcpy(msg, "OK");
    return 0;
}

int DlgLogin(char *msg) { return ok(msg); }

int StartDB(char *msg)
{
    started = 1;
    return ok(msg);
}

int GetMACForVenusSMT(char *mac, char *msg)
{
    char text[13];
    if (!started)
    {
        if (msg) strcpy(msg, "Database not started");
        return 1;
    }
    snprintf(text, sizeof text, "%012llX", next_mac++);
    memcpy(mac, text, 12);
    return ok(msg);
}

int StopDB(char *msg)
{
    started = 0;
    return ok(msg);
}
