// Stand-in for the CAD host's CwDocService.dll (see CadHostNative.h): the application events the add-in listens to.
#include "CadHostNative.h"

namespace
{
    CallbackTable<5> appEventerMethods = {};
}

CW_EXPORT void IAcadAppEventer_setMethods(CallbackTable<5> methods) { appEventerMethods = methods; }
