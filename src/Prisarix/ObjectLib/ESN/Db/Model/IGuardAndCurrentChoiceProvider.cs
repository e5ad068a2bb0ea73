/*
 * Groups the current choice and instant current choice with heat and Kz guard flags; the automat
 * contracts inherit it.
 */
using Prisarix.ObjectLib.ESN.Db.ElsEnums;

namespace Prisarix.ObjectLib.ESN.Db.Model
{
    public interface IGuardAndCurrentChoiceProvider
    {
        ElCurrentChoiseEnum CurrentChoice { get; }

        ElInstantKzCurrentChoiseEnum InstantCurrentChoice { get; }

        bool IsHeatGuard { get; }

        bool IsKzGuard { get; }
    }

}
