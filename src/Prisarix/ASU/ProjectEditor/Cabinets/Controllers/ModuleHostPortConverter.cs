using System.Collections.Generic;
using System.Linq;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.Studio;

namespace Prisarix.ASU.ProjectEditor.Cabinets.Controllers;

/// <summary>The value list a module's Host Port property offers: the
/// ports its host controller offers for the module's device.</summary>
public sealed class ModuleHostPortConverter :
    ValueListConverter<ModuleProperties, string>
{
    protected override List<string> GetValues(ModuleProperties properties)
    {
        Guard.ThrowIf.Argument.IsNull(properties);
        // Copies the choices into a fresh list; with no catalog device the list is empty.
        return properties.HostPortChoices.ToList();
    }
}
