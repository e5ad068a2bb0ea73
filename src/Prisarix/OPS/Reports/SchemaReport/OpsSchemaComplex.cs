using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.CAE.Localization;

namespace Prisarix.OPS.Reports.SchemaReport;

/// <summary>
/// Элемент схемы, который показывает соединение коммуникаций
/// </summary>
[UgoType(5036, Text = CaeProjectLocalizationDictionary.ConnectorOpsElement, IsVisibleInUgoEditor = false, Version = Version)]
public sealed class OpsSchemaComplex : AcadComplex, ISchemaObject
{
    /// <summary>
    /// Schema version stored with the drawing element; change it whenever persisted properties
    /// change.
    /// </summary>
    public const int Version = 3;
    /// <summary>
    /// Создает экземпляр
    /// </summary>
    /// <param name="net">Сеть</param>
    public OpsSchemaComplex(IAcadNet net) : base(net)
    {
    }
}
