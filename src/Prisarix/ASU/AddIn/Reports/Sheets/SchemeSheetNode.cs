/*
 * Declares the node type 7200 that carries a sheet's picture, a complex element at schema version
 * 3 hidden from the symbol editor, whose constructor rejects a null net before the base class
 * takes it.
 */
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.ASU.AddIn.Localization;

namespace Prisarix.ASU.AddIn.Reports.Sheets;

/// <summary>Узел, несущий рисунок листа схемы.</summary>
[UgoType(7200, Text = AsuAddinLocalizationDictionary.ЛистСхемы, Version = Version, IsVisibleInUgoEditor = false)]
public sealed class SchemeSheetNode : AcadComplex, ISchemaObject
{
    /// <summary>Версия схемы объекта.</summary>
    public const int Version = 3;

    /// <inheritdoc cref="AcadComplex(IAcadNet)"/>
    public SchemeSheetNode(IAcadNet net) : base(net)
    {
        Guard.ThrowIf.Argument.IsNull(net);
    }
}
