// Stand-in for the CAD host's native core (the libraries the add-in reaches through DllImport). The CAD program is
// a host and is not rebuilt: this keeps in memory what the add-in hands to the native side (callback tables,
// module information), with only the entry points the add-in calls. Built with g++ by build/test.sh.
#pragma once
#include <cstddef>
#include <cstdint>
#include <utility>
#include <string>
#include <cstdio>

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

// A method of a native interface that the stand-in does not have: it says so on the error output and answers 0. SLOT
// puts one in a vtable slot the add-in does not call, so the slots after it keep their places.
inline long NotInStandIn(const char* member)
{
    std::fprintf(stderr, "%s is not in the CAD host stand-in\n", member);
    return 0;
}

#define SLOT(index, member) virtual long Slot##index() { return ::NotInStandIn(member); }

// The console's text as UTF-8 (characters of the basic plane, as the add-in's texts are).
inline std::string ToUtf8(const std::u16string& text)
{
    std::string result;
    for (char16_t c : text)
    {
        if (c < 0x80)
        {
            result.push_back(static_cast<char>(c));
        }
        else if (c < 0x800)
        {
            result.push_back(static_cast<char>(0xC0 | (c >> 6)));
            result.push_back(static_cast<char>(0x80 | (c & 0x3F)));
        }
        else
        {
            result.push_back(static_cast<char>(0xE0 | (c >> 12)));
            result.push_back(static_cast<char>(0x80 | ((c >> 6) & 0x3F)));
            result.push_back(static_cast<char>(0x80 | (c & 0x3F)));
        }
    }
    return result;
}

// The native string the wrappers exchange (ArxStringInterop): an object whose one field points to its string
// data. For an "out string" the wrapper makes an empty one that the method fills; for a "ref string" it makes one
// around data made from the managed text. The wrapper of an "out string[]" reads each element's data directly in the
// layout of ArxStringDataInterop (reference count, length, buffer), so the data carries that layout before its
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

// The add-in's result codes (Prisarix.Acad.ErrCode), only those the stand-in returns.
enum ErrCode : int
{
    sOK = 1,
    sFALSE = 2,
    eFAIL = 3,
    eNOINTERFACE = 4,
    eNone = 7,
    eAlreadyExist = 10,
    eNotFound = 11,
    eUserCancel = 15,
    eInvalidInput = 16,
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

// An object's id in the host's project: its handle in the drawing and the drawing's paper id (Prisarix.Acad.GlobalId).
struct GlobalId
{
    unsigned int low;
    unsigned int high;
    int paperId;
};

// A point in the drawing: three doubles (Prisarix.Utils.Point3d.Point3d).
struct Point3d
{
    double x, y, z;
};

// The native arrays the wrappers exchange (ArxArrayInterop): data, size, capacity, growth step.
template <typename T>
struct ArxArray
{
    T* data;
    int size;
    int maxSize;
    int growBy;
};

// An object's handle in its drawing (Prisarix.Acad.HandleId): two halves of a 64-bit number.
struct HandleId
{
    unsigned int low;
    unsigned int high;
};

// One segment of an outline the host traces (ContourSegment): its end points, the unit tangents at both ends and
// the points that approximate it (its two ends for a straight segment).
struct ContourSegment
{
    Point3d startPoint, endPoint, startVector, endVector;
    ArxArray<Point3d> aproximatedPoints;
};

// An object's id while its drawing is open (Prisarix.Acad.ObjectId): the engine's pointer to the object. The stand-in's ids
// point to its drawing's objects (Drawing.cpp).
struct ObjectId
{
    void* id;
};

// The stand-in's drawing (Drawing.cpp, in CwWiseObject.dll beside the wise objects' callback tables): the current
// drawing's objects in memory. CwCenterCore's components reach it through these entry points.
struct DrawingObject;

// The host's native wrapper of a wise object (the add-in's IAcadWoWrapDrive), made by IWoWrapFactory.
CW_EXPORT void Drawing_SetPaper(int paperId);
CW_EXPORT void* Drawing_NewWoWrapper();
CW_EXPORT void Drawing_DeleteWoWrapper(void* wrapper);
// The host's native wrapper of a data object (the add-in's IAcadDoWrapDrive), made by IWoWrapFactory too, and whether
// an object is a data object (no wise object: it has no controller, type or deposit id, and no place in the plan).
CW_EXPORT void* Drawing_NewDoWrapper();
CW_EXPORT void Drawing_DeleteDoWrapper(void* wrapper);
CW_EXPORT bool Drawing_IsData(DrawingObject* object);
// The object of that handle in that paper (null for none or erased), the object behind an id (null for none or
// erased), the live wise objects of the paper (0 for every paper) whose deposit id is depId (-1 for any).
CW_EXPORT DrawingObject* Drawing_Find(HandleId handle, int paperId);
CW_EXPORT DrawingObject* Drawing_FromId(ObjectId id);
CW_EXPORT int Drawing_List(int paperId, int depId, GlobalId* ids, int capacity);
// The live object of the current paper at a point of the plan: an element whose insertion point is within the
// tolerance, else a contour that contains the point (null for none).
CW_EXPORT DrawingObject* Drawing_At(const Point3d* point, double tolerance);
// The innermost live contour of the current paper that contains a point of the plan (null for none), and an object's
// vertices as drawn (their count; the pointer stays valid until the object changes).
CW_EXPORT DrawingObject* Drawing_Around(const Point3d* point);
CW_EXPORT int Drawing_Vertices(DrawingObject* object, const Point3d** points);
CW_EXPORT GlobalId Drawing_GlobalId(DrawingObject* object);
CW_EXPORT int Drawing_Type(DrawingObject* object);
CW_EXPORT int Drawing_Erase(DrawingObject* object);
CW_EXPORT void* Drawing_WoDrive(DrawingObject* object);

// An object's vertices as drawn (a contour's points, in order).
CW_EXPORT void Drawing_SetVertices(DrawingObject* object, const Point3d* points, int count);
// An object highlighted in a colour (0xRRGGBB), or no longer (-1).
CW_EXPORT void Drawing_Highlight(DrawingObject* object, int color);

// The host's command line (CommandLine.cpp, in CwWiseObject.dll): the answers typed for the commands' prompts, taken in
// order. Each asks with its prompt and echoes the answer; with no answer left it ends cancelled (eUserCancel), an empty
// answer (Enter) gives eNone. A point is typed "x,y[,z]"; an angle in degrees (given in radians) or as a point, the
// direction to it from the base point.
CW_EXPORT bool CommandLine_Ask(const wchar16* prompt, std::u16string* answer);
CW_EXPORT ErrCode CommandLine_GetPoint(const wchar16* prompt, Point3d* pos);
CW_EXPORT ErrCode CommandLine_GetAngle(const wchar16* prompt, const Point3d* base, double* angle);
// An object picked by a point typed: the live object there (Drawing_At); with none there "No object found." shows and
// the prompt asks again. sOK with the object, eNone for Enter, eUserCancel with no answer left.
CW_EXPORT ErrCode CommandLine_PickObject(const wchar16* prompt, DrawingObject** object);
// Text put on the command line's queue to run after the current command (IAcadCmdService.SendStringToExecute), a line
// at a time ("\n" ends one): the host's command loop runs each as a command once the command that sent it has ended.
CW_EXPORT void CommandLine_Send(const wchar16* text);
