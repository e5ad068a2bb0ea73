// Stand-in for the CAD host's CwWiseObject.dll (see CadHostNative.h): the callback tables through which the
// native wise objects reach their managed controllers and data.
#include "CadHostNative.h"

namespace
{
    CallbackTable<33> woControllerDelegates = {};
    CallbackTable<37> woDataDelegates = {};
    void* getTooltip = nullptr;
    // The add-in's filers of its data in the drawing file (read, write, and their extended forms), which the host
    // calls when it reads or saves a drawing; the stand-in host keeps them.
    CallbackTable<4> dataSerializerDelegates = {};
    // The add-in's factory of managed wise-object controllers and data (create a controller, create data, release),
    // the data objects' (DsData) members and the connection data's members, which the native wise objects call.
    CallbackTable<3> woFactoryDelegates = {};
    CallbackTable<15> dsDataDelegates = {};
    CallbackTable<34> woConnectionDataDelegates = {};
}

CW_EXPORT void RegisterWoControllerDelegates(CallbackTable<33> delegates) { woControllerDelegates = delegates; }

CW_EXPORT void RegisterWoDataDelegates(CallbackTable<37> delegates) { woDataDelegates = delegates; }

CW_EXPORT void IWiseObjectTooltipService_SetGetTooltipFuncPtr(void* function) { getTooltip = function; }

CW_EXPORT void RegisterDataSerializerDelegates(CallbackTable<4> delegates) { dataSerializerDelegates = delegates; }

CW_EXPORT void RegisterInteropWoFactoryDelegates(CallbackTable<3> delegates) { woFactoryDelegates = delegates; }

CW_EXPORT void RegisterDsDataDelegates(CallbackTable<15> delegates) { dsDataDelegates = delegates; }

CW_EXPORT void RegisterWoConnectionDataDelegates(CallbackTable<34> delegates) { woConnectionDataDelegates = delegates; }
