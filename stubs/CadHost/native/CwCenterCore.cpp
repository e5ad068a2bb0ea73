// Stand-in for the CAD host's CwCenterCore.dll (see CadHostNative.h): the module storage that holds the running
// application's information, the native strings the wrappers exchange, and the native components it hands out
// by interface name (NativeComponents.cpp).
#include "CadHostNative.h"
#include <cstdio>

struct ModuleStorage
{
    std::u16string featureVersion;
    std::u16string featureName;
    std::u16string applicationName;
    std::u16string applicationVersion;
    std::u16string buildVersion;
    std::u16string applicationIcon;
    int countLicProtection = 0;
};

namespace
{
    ModuleStorage moduleStorage;
}

CW_EXPORT ModuleStorage* AcrxCoreService_getModuleStorage() { return &moduleStorage; }

CW_EXPORT void IWlModuleStorage_setFeatureVersion(ModuleStorage* storage, const wchar16* value) { storage->featureVersion = FromWide(value); }
CW_EXPORT void IWlModuleStorage_setFeatureName(ModuleStorage* storage, const wchar16* value) { storage->featureName = FromWide(value); }
CW_EXPORT void IWlModuleStorage_setApplicationName(ModuleStorage* storage, const wchar16* value) { storage->applicationName = FromWide(value); }
CW_EXPORT void IWlModuleStorage_setApplicationVersion(ModuleStorage* storage, const wchar16* value) { storage->applicationVersion = FromWide(value); }
CW_EXPORT void IWlModuleStorage_setBuildVersion(ModuleStorage* storage, const wchar16* value) { storage->buildVersion = FromWide(value); }
CW_EXPORT void IWlModuleStorage_setApplicationIcon(ModuleStorage* storage, const wchar16* value) { storage->applicationIcon = FromWide(value); }
CW_EXPORT void IWlModuleStorage_setCountLicProtection(ModuleStorage* storage, int count) { storage->countLicProtection = count; }

// The native strings of the wrappers: an empty one for an "out string", its buffer to read it back.
CW_EXPORT ArxString* getArxStringInstance() { return new ArxString{ new ArxStringData() }; }
CW_EXPORT void deleteArxStringInstance(ArxString* instance) { delete instance->data; delete instance; }
CW_EXPORT const wchar16* getArxStringBuffer(ArxString* instance) { return instance->data->value.c_str(); }
CW_EXPORT ArxStringData* getArxStringDataInstance(const wchar16* value) { return new ArxStringData{ FromWide(value) }; }
CW_EXPORT void deleteArxStringDataInstance(ArxStringData* data) { delete data; }

// The native string that the add-in's callbacks receive (InteropString: the pointer to a native string): its text,
// and freeing it.
CW_EXPORT const wchar16* StrGetData(ArxString* str) { return str->data->value.c_str(); }
CW_EXPORT void StrDestructor(ArxString* str) { deleteArxStringInstance(str); }

// The native arrays of strings, integers and object ids that the wrappers make for array arguments (ArxArrayUtils).
CW_EXPORT ArxArray<ArxString>* CreateCstrArray(int size)
{
    auto array = new ArxArray<ArxString>{ size > 0 ? new ArxString[size] : nullptr, size, size, 8 };
    for (int i = 0; i < size; ++i)
    {
        array->data[i].data = new ArxStringData();
    }
    return array;
}

CW_EXPORT void DeleteCstrArray(ArxArray<ArxString>* array)
{
    for (int i = 0; i < array->size; ++i)
    {
        delete array->data[i].data;
    }
    delete[] array->data;
    delete array;
}

CW_EXPORT ArxArray<int>* CreateIntArray(int size) { return new ArxArray<int>{ size > 0 ? new int[size]() : nullptr, size, size, 8 }; }

CW_EXPORT void DeleteIntArray(ArxArray<int>* array) { delete[] array->data; delete array; }

CW_EXPORT ArxArray<GlobalId>* CreateGlobalIdArray(int size) { return new ArxArray<GlobalId>{ size > 0 ? new GlobalId[size]() : nullptr, size, size, 8 }; }

CW_EXPORT void DeleteGlobalIdArray(ArxArray<GlobalId>* array) { delete[] array->data; delete array; }

// A drawing object's id is the engine's pointer to the object (Prisarix.Acad.ObjectId).

CW_EXPORT ArxArray<void*>* CreateObjectIdArray(int size) { return new ArxArray<void*>{ size > 0 ? new void*[size]() : nullptr, size, size, 8 }; }

CW_EXPORT void DeleteObjectIdArray(ArxArray<void*>* array) { delete[] array->data; delete array; }

CW_EXPORT ArxArray<Point3d>* CreateWlPoint3dArray(int size) { return new ArxArray<Point3d>{ size > 0 ? new Point3d[size]() : nullptr, size, size, 8 }; }

CW_EXPORT void DeleteWlPoint3dArray(ArxArray<Point3d>* array) { delete[] array->data; delete array; }

// The native arrays of the host's records (text styles, block data, contour segments, event data ...) that the
// wrappers exchange. The stand-in does not know the records' layout: an empty array has no data; an array made with
// elements gets a zeroed kilobyte for each (more than any of these records takes) and says so on the error output.
namespace
{
    ArxArray<unsigned char>* CreateRecordArray(const char* record, int size)
    {
        if (size > 0)
        {
            std::fprintf(stderr, "%s arrays with elements are not in the CAD host stand-in\n", record);
        }
        return new ArxArray<unsigned char>{ size > 0 ? new unsigned char[static_cast<std::size_t>(size) * 1024]() : nullptr, size, size, 8 };
    }

    void DeleteRecordArray(ArxArray<unsigned char>* array)
    {
        delete[] array->data;
        delete array;
    }
}

#define RECORD_ARRAY(name) \
    CW_EXPORT ArxArray<unsigned char>* Create##name##Array(int size) { return CreateRecordArray(#name, size); } \
    CW_EXPORT void Delete##name##Array(ArxArray<unsigned char>* array) { DeleteRecordArray(array); }

RECORD_ARRAY(BlockAttr)
RECORD_ARRAY(BlockInfo)
RECORD_ARRAY(GraphNextNode)
RECORD_ARRAY(ReportRecordCollDto)
RECORD_ARRAY(ShellEntityDto)
RECORD_ARRAY(SpdsRoomData)
RECORD_ARRAY(TextStyle)
RECORD_ARRAY(ThreadSegment)
RECORD_ARRAY(WlAcadUgoData)
RECORD_ARRAY(WoCpInfo)
RECORD_ARRAY(WoEventCopied)
RECORD_ARRAY(WoEventErased)
RECORD_ARRAY(WoEventGripped)
RECORD_ARRAY(WoEventMoved)
RECORD_ARRAY(WoLink)
RECORD_ARRAY(ArrayOfStringDto)

// The outline segments the host traces (CadHostNative.h), each with its own array of approximating points, freed with it.
CW_EXPORT ArxArray<ContourSegment>* CreateContourSegmentArray(int size)
{
    return new ArxArray<ContourSegment>{ size > 0 ? new ContourSegment[size]() : nullptr, size, size, 8 };
}

CW_EXPORT void DeleteContourSegmentArray(ArxArray<ContourSegment>* array)
{
    for (int i = 0; i < array->size; ++i) delete[] array->data[i].aproximatedPoints.data;
    delete[] array->data;
    delete array;
}

// The native component that implements the interface of that name (without namespace), null for none.
WlAppModuleComponent* FindComponent(const std::u16string& interfaceName);

CW_EXPORT void* AcrxCoreService_getIface(const wchar16* interfaceName)
{
    auto component = FindComponent(FromWide(interfaceName));
    if (component == nullptr)
    {
        std::string name;
        for (char16_t c : FromWide(interfaceName)) name.push_back(c < 128 ? static_cast<char>(c) : '?');
        std::fprintf(stderr, "%s is not in the CAD host stand-in\n", name.c_str());
    }
    return component;
}
