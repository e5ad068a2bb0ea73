// Stand-in for the host process's system functions of user32.dll that Mono on Linux lacks: the message box, in which
// the add-in shows start errors (Prisarix.Platform's WinMessageBox), the clipboard and the input hooks. The host has no
// screen: the text goes to the error output and the box answers OK.
#include "CadHostNative.h"
#include <cstdio>

CW_EXPORT int MessageBox(int, const char* text, const char* caption, unsigned int)
{
    std::fprintf(stderr, "message box: %s: %s\n", caption != nullptr ? caption : "", text != nullptr ? text : "");
    return 1;
}

// The clipboard of the host's system. The host has no clipboard here: registering a format fails (0), which the chat
// palette (WindowsClipboard) takes as "no PNG on the clipboard".
CW_EXPORT unsigned int RegisterClipboardFormat(const char16_t*)
{
    return 0;
}

// The system's input hooks (Prisarix.Acad.Module's UserActivityHook hooks the keyboard while a command places objects). The
// host has no keyboard or mouse of its own: a hook is installed (it gets an id) and is never called.
CW_EXPORT void* SetWindowsHookEx(int, void*, void*, int)
{
    static long lastHook = 0;
    return reinterpret_cast<void*>(++lastHook);
}

CW_EXPORT int UnhookWindowsHookEx(void* hook)
{
    return hook != nullptr ? 1 : 0;
}

CW_EXPORT void* CallNextHookEx(void*, int, void*, void*)
{
    return nullptr;
}
