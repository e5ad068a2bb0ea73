/*
 * Decides whether a stored object may be offered in the current application: anything that is not
 * an ElWireMark passes, Electrica rejects optic marks, SCS rejects power and control marks, and
 * other application types accept all.
 */
using Prisarix.Data;
using Prisarix.Studio;
using Prisarix.Studio.Utils;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWires
{
    public sealed class ElWireMarkPreFilter: IDataTypePreFilter
    {
        public bool DataTypeFilter(object dbObj)
        {
            if (dbObj is not ElWireMark wire)
            {
                return true;
            }
            // OPS and any other type have no case here and fall through to true.
            switch (ApplicationInformation.ApplicationType)
            {
                case ApplicationTypeEnum.Electrica:
                    //Для защиты от выбора марок кабелей и проводов не из конкретного типа кабелей и проводов
                    if (wire.WireCategory == DbWireCategory.OPTIC)
                    {
                        return false;
                    }
                    break;
                case ApplicationTypeEnum.SCS:
                    if (wire.WireCategory == DbWireCategory.POWER)
                    {
                        return false;
                    }
                    if (wire.WireCategory == DbWireCategory.CONTROL)
                    {
                        return false;
                    }
                    break;
            }
            return true;
        }
    }
}
