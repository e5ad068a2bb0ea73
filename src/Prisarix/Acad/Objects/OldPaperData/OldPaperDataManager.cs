/*
 * Reads legacy paper settings stored in a "WoPaperData" object with "PaperDoNames" data.
 * IsOldPaperData reports whether the wrapper can work with that object. GetOldPaperData opens the
 * object, copies four stored fields into a PaperData value and closes it again.
 */
using System;
using Prisarix.Cad.DataContainers;
using Prisarix.Utils;

namespace Prisarix.Acad.Objects.OldPaperData;

[Obsolete]
[Component]
public sealed class OldPaperDataManager : IOldPaperDataManager
{
    private readonly IWoFactory _doFactory;

    public OldPaperDataManager(IWoFactory doFactory)
    {
        _doFactory = doFactory;
    }

    public bool IsOldPaperData()
    {
        using (var wsDoWrapper = _doFactory.GetWsDoWrapper())
        {
            return wsDoWrapper.WorkWith("WoPaperData", "PaperDoNames") == ErrCode.ERR_OK;
        }
    }

    public PaperData GetOldPaperData()
    {
        PaperData result = default;
        using (var wsDoWrapper = _doFactory.GetWsDoWrapper())
        {
            if (wsDoWrapper.WorkWith("WoPaperData", "PaperDoNames") != ErrCode.ERR_OK)
            {
                // When the legacy object is absent, the caller gets the default PaperData with no
                // field filled in.
                return result;
            }
            // Open must come before DsData is read, and Close follows once the fields are copied.
            wsDoWrapper.Open();
            IDsData dsData = wsDoWrapper.DsData;
            result.PaperId = dsData.GetValueT<int>("paperId");
            result.AcadUnit = dsData.GetValueT<double>("acadUnit");
            result.PaperScale = dsData.GetValueT<double>("paperScale");
            // The name comes from the stored "paperNameDesc" field, not from "paperName".
            result.PaperName = dsData.GetValueT<string>("paperNameDesc");
            // The view id is not read from storage; it is always set to PaperDataView.
            result.PaperViewId = ViewsEnum.PaperDataView;
            wsDoWrapper.Close();
            return result;
        }
    }
}
