// Stand-in for the CAD host's CwCenterCore.dll (see CadHostNative.h): the module storage that holds the running
// application's information, and the native strings the wrappers exchange.
#include "CadHostNative.h"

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
