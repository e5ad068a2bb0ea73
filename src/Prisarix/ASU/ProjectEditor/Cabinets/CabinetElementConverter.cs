using System.Collections.Generic;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.Studio;

namespace Prisarix.ASU.ProjectEditor.Cabinets;

/// <summary>
///     Supplies the <see cref="CabinetProperties.Element"/> of a cabinet the titles
///     of the model's system elements, so the property grid offers the elements
///     the cabinet may stand in instead of a bare text box.
/// </summary>
public sealed class CabinetElementConverter : ValueListConverter<CabinetProperties, string>
{
    /// <summary>
    ///     Gets the titles of every system element the model has.
    /// </summary>
    /// <param name="properties">The properties the grid edits.</param>
    protected override List<string> GetValues(CabinetProperties properties)
    {
        Guard.ThrowIf.Argument.IsNull(properties);

        // The list is ElementChoices, so the grid's choices and the Element setter's lookup both
        // use ElementTitle.
        return properties.ElementChoices.ToList();
    }
}
