// Stand-in for the CAD host's CwWoEngine.dll (see CadHostNative.h): the wise-object engine's settings and the
// callback tables the add-in registers with it.
#include "CadHostNative.h"

namespace
{
    bool layerVisibilityFlag = false;
    CallbackTable<1> woUpServiceMethods = {};
    CallbackTable<2> paperManagerDelegates = {};
}

// The paper data the engine owns; WoPaperData_Set fills one from the add-in's old paper data.
struct WoPaperData
{
    int paperId;
    double acadUnit;
    double paperScale;
    std::u16string paperName;
};

CW_EXPORT void ICwCadLayerManager_setLayerVisibilityFlag(bool flag) { layerVisibilityFlag = flag; }

CW_EXPORT void IWoUpService_setMethods(CallbackTable<1> methods) { woUpServiceMethods = methods; }

CW_EXPORT void RegisterWoPaperManagerDelegates(CallbackTable<2> delegates) { paperManagerDelegates = delegates; }

CW_EXPORT void WoPaperData_Set(WoPaperData* paperData, int paperId, double acadUnit, double paperScale, const wchar16* paperName)
{
    paperData->paperId = paperId;
    paperData->acadUnit = acadUnit;
    paperData->paperScale = paperScale;
    paperData->paperName = FromWide(paperName);
}
