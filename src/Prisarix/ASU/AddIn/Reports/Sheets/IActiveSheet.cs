using System.Collections.Immutable;
using Prisarix.Acad;

namespace Prisarix.ASU.AddIn.Reports.Sheets;

/// <summary>
/// Активный лист чертежа.
/// </summary>
public interface IActiveSheet
{
    /// <summary>
    /// Номер листа схемы.
    /// </summary>
    int PaperId { get; }

    /// <summary>
    /// Масштаб.
    /// </summary>
    double Scale { get; }

    /// <summary>
    /// Объекты заданного типа.
    /// </summary>
    ImmutableArray<GlobalId> ObjectsOf(int type);

    /// <summary>
    /// Показывает все объекты.
    /// </summary>
    void ShowAll();
}
