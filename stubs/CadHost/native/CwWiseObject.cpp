// Stand-in for the CAD host's CwWiseObject.dll (see CadHostNative.h): the callback tables through which the
// native wise objects reach their managed controllers and data.
#include "CadHostNative.h"

namespace
{
    CallbackTable<33> woControllerDelegates = {};
    CallbackTable<37> woDataDelegates = {};
    void* getTooltip = nullptr;
}

CW_EXPORT void RegisterWoControllerDelegates(CallbackTable<33> delegates) { woControllerDelegates = delegates; }

CW_EXPORT void RegisterWoDataDelegates(CallbackTable<37> delegates) { woDataDelegates = delegates; }

CW_EXPORT void IWiseObjectTooltipService_SetGetTooltipFuncPtr(void* function) { getTooltip = function; }
