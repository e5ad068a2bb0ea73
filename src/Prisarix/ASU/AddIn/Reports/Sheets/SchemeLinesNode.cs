using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.ASU.AddIn.Localization;

namespace Prisarix.ASU.AddIn.Reports.Sheets;

/// <summary>Узел, несущий рисунок канала схемы: отрезки и окружности дуг.</summary>
[UgoType(7202, Text = AsuAddinLocalizationDictionary.ЛинииСвязиСхемы, Version = Version,
    IsVisibleInUgoEditor = false)]
public sealed class SchemeLinesNode : AcadComplex, ISchemaObject
{
    /// <summary>Версия схемы объекта.</summary>
    public const int Version = 3;

    /// <inheritdoc cref="AcadComplex(IAcadNet)"/>
    public SchemeLinesNode(IAcadNet net) : base(net)
    {
        // Nodes are created through the object factory; the check stops a null net before the base
        // constructor uses it.
        Guard.ThrowIf.Argument.IsNull(net);
    }
}
