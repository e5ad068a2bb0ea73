/*
 * Registers a data name with its field infos and a version. Fields, versions and known names can
 * then be looked up by name.
 */
using Cad.Impl.DataContainers;
using System.Collections.Generic;

namespace Prisarix.Acad;

public interface IMngDataFieldRegisterService
{
    IEnumerable<DsFields> GetRegisteredDsFields();
    ErrCode RegisterData(string dataName, DF_INFO[] fields, int version);
    DsFields GetDsFields(string dataName);
    int GetDataVersionId(string dataName);
    bool IsDataName(string dataName);
}
