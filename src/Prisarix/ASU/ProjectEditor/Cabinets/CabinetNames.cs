using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.ProjectEditor.Cabinets;

/// <summary>
///     Captions of cabinets as a user sees them when placing one onto the scheme
///     or daubing wires in the cabinet editor.
/// </summary>
public static class CabinetNames
{
    /// <summary>
    ///     The caption of a cabinet: its position followed by the full number of
    ///     its element, or the position alone when the cabinet names no element.
    /// </summary>
    /// <param name="model">The project model.</param>
    /// <param name="cabinet">The cabinet.</param>
    public static string CabinetCaption(this AsuProjectModel model, DbAsuCabinet cabinet)
    {
        Guard.ThrowIf.Argument.IsNull(model);
        Guard.ThrowIf.Argument.IsNull(cabinet);

        // With no element, only the position is used. Trim removes the trailing space the format
        // would otherwise leave, for example "A1 " becomes "A1".
        string element = cabinet.Element is null ? string.Empty : model.Systems.FullNumber(cabinet.Element);

        return $"{cabinet.Position} {element}".Trim();
    }

    /// <summary>
    ///     The title of a system element.
    /// </summary>
    /// <param name="model">The project model.</param>
    /// <param name="element">The element.</param>
    public static string ElementTitle(this AsuProjectModel model, DbAsuSystemElement element)
    {
        Guard.ThrowIf.Argument.IsNull(model);
        Guard.ThrowIf.Argument.IsNull(element);

        return model.Systems.TitleOf(element);
    }
}
