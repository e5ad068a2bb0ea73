/*
 * Schema report settings service: creates and removes SchemaConfigItem configurations and exposes
 * the CaeSchemaRootItem root.
 */
using Prisarix.CAE;

namespace Prisarix.SCS.Reports.SchemaReport
{
    public interface ISchemaReportSettings : IAppProjectService
    {
        SchemaConfigItem CreateNewConfiguration();
        void Remove(SchemaConfigItem item);

        CaeSchemaRootItem RootItem { get; }
    }

    /// <summary>
    /// out T allows covariance; T needs a parameterless constructor.
    /// </summary>
    public interface ISchemaReportSettingsT<out T> : ISchemaReportSettings, IAppProjectService
        where T : SchemaConfigItem, new()
    {
        T GetDimension();
    }
}
