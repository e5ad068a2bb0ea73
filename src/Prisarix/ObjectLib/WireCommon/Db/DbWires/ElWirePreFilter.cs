/*
 * Applies to ElWire objects the same category rules ElWireMarkPreFilter applies to marks:
 * Electrica drops OPTIC, SCS drops POWER and CONTROL, everything else passes.
 */
using Prisarix.Data;
using Prisarix.Studio;
using Prisarix.Studio.Utils;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWires
{
    public sealed class ElWirePreFilter : IDataTypePreFilter
    {
        public bool DataTypeFilter(object dbObj)
        {
            // Any other object, including null, fails this pattern and is accepted.
            if (dbObj is not ElWire wire)
            {
                return true;
            }
            switch (ApplicationInformation.ApplicationType)
            {
                case ApplicationTypeEnum.Electrica:
                    if (wire.WireCategory == DbWireCategory.OPTIC)
                    {
                        return false;
                    }
                    break;
                // Two separate checks; a PAIR or OPTIC wire reaches the final true.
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
