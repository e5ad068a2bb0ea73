// Stand-in for the CAD host's native core (the libraries the add-in reaches through DllImport). The CAD program is
// a host and is not rebuilt: this keeps in memory what the add-in hands to the native side (callback tables,
// module information), with only the entry points the add-in calls. Built with g++ by build/test.sh.
#pragma once
#include <cstddef>
#include <cstdint>
#include <utility>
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

// The native string the wrappers exchange (021 ArxStringInterop): an object whose one field points to its string
// data. For an "out string" the wrapper makes an empty one that the method fills; for a "ref string" it makes one
// around data made from the managed text. The wrapper of an "out string[]" reads each element's data directly in the
// layout of 021's ArxStringDataInterop (reference count, length, buffer), so the data carries that layout before its
// text; data made from a text points its buffer at it.
struct ArxStringData
{
    std::intptr_t refCount = 1;
    std::intptr_t length = 0;
    const char16_t* buffer = u"";
    std::u16string value;

    ArxStringData() = default;
    explicit ArxStringData(std::u16string text) : value(std::move(text))
    {
        length = static_cast<std::intptr_t>(value.size());
        buffer = value.c_str();
    }
};

struct ArxString
{
    ArxStringData* data;
};

// The add-in's result codes (028 ERRCODE.cs), only those the stand-in returns.
enum ErrCode : int
{
    sOK = 1,
    eFAIL = 3,
    eNOINTERFACE = 4,
    eUserCancel = 15,
};

// The base of every native component (the add-in's IWlAppModuleComponent, vtable slots 0-4 in its order).
struct WlAppModuleComponent
{
    virtual void GetComponentModuleName(ArxString* name) = 0;
    virtual void GetComponentName(ArxString* name) = 0;
    virtual ErrCode GetComponentSupportIfaces(void* ifaceNames) = 0;
    virtual ErrCode Initialize() = 0;
    virtual void* GetIfaceByName(ArxString* ifaceName) = 0;
};

// An object's id in the host's project: its handle in the drawing and the drawing's paper id (028 GlobalId).
struct GlobalId
{
    unsigned int low;
    unsigned int high;
    int paperId;
};

// A point in the drawing: three doubles (018 Point3d).
struct Point3d
{
    double x, y, z;
};

// The native arrays the wrappers exchange (021 ArxArrayInterop): data, size, capacity, growth step.
template <typename T>
struct ArxArray
{
    T* data;
    int size;
    int maxSize;
    int growBy;
};
