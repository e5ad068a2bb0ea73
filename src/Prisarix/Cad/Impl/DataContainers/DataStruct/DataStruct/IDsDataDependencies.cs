using Prisarix.Cad.Impl.DataContainers.DataStruct.DsFactory;
using Prisarix.Cad.Impl.DataContainers.DataStruct.FarLinks;
using Prisarix.Cad.Impl.DataContainers.DataStruct.VersionNames;

namespace Prisarix.Cad.Impl.DataContainers.DataStruct.DataStruct
{
    /// <summary>
    /// The services a data structure needs: cloning of nested structures, the field layout of a
    /// data name and version, the values of those fields, and far links to other sheets.
    /// </summary>
    public interface IDsDataDependencies
    {
        IDsFactory DsFactory { get; }

        IDsFieldsResolver DsResolver { get; }

        IDsFieldsFactory DsFieldsFactory { get; }

        IDsFarLinkService DsFarLinkService { get; }
    }
}
