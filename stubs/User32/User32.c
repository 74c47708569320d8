/* Stand-in for the Windows libraries User32.dll and Kernel32.dll as far as DraviTia (010) calls them
 * (WindowsMessageForm, WindowsMessageCustom, WindowsMessageCustomForm, WindowFormInterface,
 * OSControlManager) and Ipe300Common (004) calls LoadLibrary (SNManager_selector). Under Mono these
 * Win32 entry points do not exist. There is no Win32 window system here and no robot handler
 * program listening on the registered messages, so:
 * - RegisterWindowMessage gives each message name a number in 0xC000..0xFFFF, the same number for
 *   the same name in every process (as Windows does within a session);
 * - SendMessage and SendNotifyMessage are delivered to no window: SendMessage returns 0,
 *   SendNotifyMessage reports success;
 * - IsWindow takes no handle for a window: a window of another program (the launcher's, given on
 *   DraviTia's command line) cannot be looked up here, nor own a WinForms dialog under Mono;
 *   ShowWindow, SetForegroundWindow and SystemParametersInfo (screen saver on/off) have no window
 *   system to act on and report success;
 * - SetThreadExecutionState keeps the requested state and returns the previous one, as Windows does;
 * - LoadLibrary loads the library file with dlopen (Windows path separators taken as '/') and gives
 *   its handle, or 0 when it does not load. */
#include <stdint.h>
#include <string.h>
#include <dlfcn.h>

int RegisterWindowMessage(const char *name)
{
    uint32_t hash = 2166136261u; /* FNV-1a over the name */
    if (name == 0 || *name == 0)
        return 0;
    for (; *name; name++)
    {
        hash ^= (unsigned char)*name;
        hash *= 16777619u;
    }
    return 0xC000 + (int)(hash % 0x4000);
}

intptr_t SendMessage(intptr_t hWnd, int msg, intptr_t wParam, intptr_t lParam)
{
    return 0;
}

int SendNotifyMessage(intptr_t hWnd, int msg, intptr_t wParam, intptr_t lParam)
{
    return 1;
}

int IsWindow(intptr_t hWnd)
{
    return 0;
}

int ShowWindow(intptr_t hWnd, int nCmdShow)
{
    return hWnd != 0;
}

int SetForegroundWindow(intptr_t hWnd)
{
    return hWnd != 0;
}

int SystemParametersInfo(unsigned int uiAction, unsigned int uiParam, void *pvParam, unsigned int fWinIni)
{
    return 1;
}

static unsigned int execution_state = 0x80000000u; /* ES_CONTINUOUS */

unsigned int SetThreadExecutionState(unsigned int esFlags)
{
    unsigned int previous = execution_state;
    execution_state = esFlags;
    return previous;
}

void *LoadLibrary(const char *fileName)
{
    char path[4096];
    size_t i;
    if (fileName == 0 || strlen(fileName) >= sizeof(path))
        return 0;
    for (i = 0; fileName[i]; i++)
        path[i] = fileName[i] == '\\' ? '/' : fileName[i];
    path[i] = 0;
    return dlopen(path, RTLD_NOW);
}
