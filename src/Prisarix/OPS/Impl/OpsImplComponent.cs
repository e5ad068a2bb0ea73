/*
 * Passes six numeric type codes to the injected data bank's exclusion call
 * (AddTypeToExludeTypeNameFromUgoBase), so they are registered as soon as the component is
 * constructed and before any later use of the bank.
 */
using Prisarix.Acad;
using Prisarix.ModuleBase;
using Prisarix.Utils;

namespace Prisarix.OPS.Impl
{
    [Component]
    public sealed class OpsImplComponent : CwComponent
    {
        public OpsImplComponent(IUgoDataBankComponent ugoDataBankComponent)
        {
            ugoDataBankComponent.AddTypeToExludeTypeNameFromUgoBase(5023);
            ugoDataBankComponent.AddTypeToExludeTypeNameFromUgoBase(5026);
            ugoDataBankComponent.AddTypeToExludeTypeNameFromUgoBase(5009);
            ugoDataBankComponent.AddTypeToExludeTypeNameFromUgoBase(5010);
            ugoDataBankComponent.AddTypeToExludeTypeNameFromUgoBase(5002);
            ugoDataBankComponent.AddTypeToExludeTypeNameFromUgoBase(5004);
        }
    }
}
