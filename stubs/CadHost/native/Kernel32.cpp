// Stand-in for the library loader of the host process's system (kernel32.dll), as Mono on Linux lacks it: the
// add-in loads the host's libraries and finds their functions by name (Prisarix.Utils' NativeMethods, used by
// ArxArrayUtils). A library is looked for among those loaded, then beside this one. The add-in also reads the version
// of the process's main module from its file (Prisarix.Acad.Module's MainModuleInfo, GetModuleFileName with no module): that
// is the CAD program, the exe that Mono runs. Built as CadHostKernel32.dll, which Prisarix.dll.config names for
// these functions, and for the handle of a loaded module.
#include "CadHostNative.h"
#include <climits>
#include <cstdlib>
#include <cstring>
#include <dlfcn.h>
#include <fstream>
#include <iterator>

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

// The path of the process's main module: the first argument on Mono's command line that is not an option, i.e. the
// CAD program's exe, made absolute (empty when it is not known).
static std::string MainModulePath()
{
    std::ifstream cmdline("/proc/self/cmdline", std::ios::binary);
    std::string all((std::istreambuf_iterator<char>(cmdline)), std::istreambuf_iterator<char>());
    std::string exe;
    bool first = true;
    for (std::size_t start = 0; start < all.size();)
    {
        std::size_t end = all.find('\0', start);
        if (end == std::string::npos)
        {
            end = all.size();
        }

        std::string arg = all.substr(start, end - start);
        start = end + 1;
        if (first)
        {
            first = false;
            continue;
        }

        if (!arg.empty() && arg[0] != '-')
        {
            exe = arg;
            break;
        }
    }

    char absolute[PATH_MAX];
    if (!exe.empty() && realpath(exe.c_str(), absolute) != nullptr)
    {
        exe = absolute;
    }

    return exe;
}

// The path of the process's main module (module null only). ANSI, as the add-in declares it; the result is cut to
// size - 1 characters and ended with a null, and its length is returned (0 when it is not known).
CW_EXPORT unsigned int GetModuleFileName(void* module, char* fileName, int size)
{
    if (module != nullptr || fileName == nullptr || size <= 0)
    {
        return 0;
    }

    std::string exe = MainModulePath();
    if (exe.empty())
    {
        fileName[0] = 0;
        return 0;
    }

    std::size_t length = exe.size() < static_cast<std::size_t>(size - 1) ? exe.size() : static_cast<std::size_t>(size - 1);
    std::memcpy(fileName, exe.data(), length);
    fileName[length] = 0;
    return static_cast<unsigned int>(length);
}

// The handle of a module loaded in the process (Prisarix.Acad.Module's UserActivityHook names the main module when it installs
// its keyboard hook): no name or the main module's file name gives the process's own handle, another name a library
// loaded under it, else null. The name comes narrow (the add-in's CharSet.Auto, which Mono on Linux passes as UTF-8).
CW_EXPORT void* GetModuleHandle(const char* moduleName)
{
    std::string main = MainModulePath();
    std::string mainName = main.substr(main.find_last_of('/') + 1);
    if (moduleName == nullptr || (!mainName.empty() && mainName == moduleName))
    {
        return dlopen(nullptr, RTLD_NOW);
    }

    return dlopen(moduleName, RTLD_NOW | RTLD_NOLOAD);
}
