// Stand-in for the library loader of the host process's system (kernel32.dll), as Mono on Linux lacks it: the
// add-in loads the host's libraries and finds their functions by name (051 Utils/NativeMethods.cs, used by 021's
// ArxArrayUtils). A library is looked for among those loaded, then beside this one. Built as CadHostKernel32.dll,
// which Prisarix.dll.config names for these two functions.
#include "CadHostNative.h"
#include <dlfcn.h>

namespace
{
    std::string ToNarrow(const wchar16* text)
    {
        std::string result;
        for (; text != nullptr && *text != 0; ++text)
        {
            result.push_back(static_cast<char>(*text));
        }
        return result;
    }
}

CW_EXPORT void* LoadLibrary(const wchar16* fileName)
{
    auto name = ToNarrow(fileName);
    if (void* handle = dlopen(name.c_str(), RTLD_NOW | RTLD_NOLOAD))
    {
        return handle;
    }

    Dl_info self = {};
    dladdr(reinterpret_cast<void*>(&LoadLibrary), &self);
    std::string folder = self.dli_fname != nullptr ? self.dli_fname : "";
    folder = folder.substr(0, folder.find_last_of('/') + 1);
    return dlopen((folder + name).c_str(), RTLD_NOW);
}

CW_EXPORT void* GetProcAddress(void* module, const char* procName)
{
    return module == nullptr ? nullptr : dlsym(module, procName);
}
