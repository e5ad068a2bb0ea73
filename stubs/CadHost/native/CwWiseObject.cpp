// Stand-in for the CAD host's CwWiseObject.dll (see CadHostNative.h): the callback tables through which the
// native wise objects reach their managed controllers and data; the drawing's objects are in Drawing.cpp.
#include "CadHostNative.h"

namespace
{
    CallbackTable<37> woDataDelegates = {};
    void* getTooltip = nullptr;
    // The add-in's filers of its data in the drawing file (read, write, and their extended forms), which the host
    // calls when it reads or saves a drawing; the stand-in host keeps them.
    CallbackTable<4> dataSerializerDelegates = {};
    CallbackTable<34> woConnectionDataDelegates = {};
}

// The add-in's factory of managed wise-object controllers and data (create a controller, create data, release), the
// controllers' members and the data objects' (DsData) members, which the drawing's wise objects call (Drawing.cpp).
CallbackTable<33> woControllerDelegatesTable = {};
CallbackTable<3> woFactoryDelegatesTable = {};
CallbackTable<15> dsDataDelegatesTable = {};

CW_EXPORT void RegisterWoControllerDelegates(CallbackTable<33> delegates) { woControllerDelegatesTable = delegates; }

CW_EXPORT void RegisterWoDataDelegates(CallbackTable<37> delegates) { woDataDelegates = delegates; }

CW_EXPORT void IWiseObjectTooltipService_SetGetTooltipFuncPtr(void* function) { getTooltip = function; }

CW_EXPORT void RegisterDataSerializerDelegates(CallbackTable<4> delegates) { dataSerializerDelegates = delegates; }

CW_EXPORT void RegisterInteropWoFactoryDelegates(CallbackTable<3> delegates) { woFactoryDelegatesTable = delegates; }

CW_EXPORT void RegisterDsDataDelegates(CallbackTable<15> delegates) { dsDataDelegatesTable = delegates; }

CW_EXPORT void RegisterWoConnectionDataDelegates(CallbackTable<34> delegates) { woConnectionDataDelegates = delegates; }
