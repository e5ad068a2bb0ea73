// Stand-in for the message box of the host process's system (user32.dll), as Mono on Linux lacks it: the add-in
// shows start errors in one (051 Platform/WinMessageBox.cs). The host has no screen: the text goes to the error
// output and the box answers OK.
#include "CadHostNative.h"
#include <cstdio>

CW_EXPORT int MessageBox(int, const char* text, const char* caption, unsigned int)
{
    std::fprintf(stderr, "message box: %s: %s\n", caption != nullptr ? caption : "", text != nullptr ? text : "");
    return 1;
}
