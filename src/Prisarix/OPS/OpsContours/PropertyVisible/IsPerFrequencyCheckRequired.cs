/*
 * Makes a property visible only when the sound pressure extension has a parent object, an acoustic
 * mode is found for it, and that mode requires a per-frequency check. A missing parent or failed
 * lookup hides the property.
 */
namespace Prisarix.OPS.OpsContours.PropertyVisible;

using Acad;
using Kit.Reflection;

public sealed class IsPerFrequencyCheckRequired : IFilterPropertyProvider
{
    private readonly IOpsSoundPressureLevelExtension _extension;

    public IsPerFrequencyCheckRequired(IOpsSoundPressureLevelExtension extension)
    {
        Guard.ThrowIf.Argument.IsNull(extension);

        _extension = extension;
    }

    public bool Visible
    {
        get
        {
            IAcadObject? parentObject = _extension.ParentObject;

            return parentObject is not null
                   && OpsAcousticMode.TryForContour(parentObject, out var mode) 
                   && mode.IsPerFrequencyCheckRequired;
        }
    }
}
