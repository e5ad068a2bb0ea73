// Stand-in for the CAD host's native core (the libraries the add-in reaches through DllImport). The CAD program is
// a host and is not rebuilt: this keeps in memory what the add-in hands to the native side (callback tables,
// module information), with only the entry points the add-in calls. Built with g++ by build/test.sh.
#pragma once
#include <cstddef>
#include <string>

#define CW_EXPORT extern "C" __attribute__((visibility("default")))

// A table of function pointers that the add-in passes by value, field by field as the managed struct declares them.
template <std::size_t N>
struct CallbackTable
{
    void* functions[N];
};

typedef char16_t wchar16;

inline std::u16string FromWide(const wchar16* text)
{
    return text == nullptr ? std::u16string() : std::u16string(text);
}
