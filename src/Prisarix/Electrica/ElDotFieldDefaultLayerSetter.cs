/*
 * Gives each new ElDotField its default layer through the shared IObjectDefaultLayerSetter,
 * registered as an IDefaultDataSetterT component.
 */
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.Common.Guard;
using Prisarix.Utils;

namespace Prisarix.Electrica;

[Component]
internal sealed class ElDotFieldDefaultLayerSetter : IDefaultDataSetterT<ElDotField>
{
    private readonly IObjectDefaultLayerSetter _defaultLayerSetter;

    public ElDotFieldDefaultLayerSetter(IObjectDefaultLayerSetter defaultLayerSetter)
    {
        Guard.ThrowIf.Argument.IsNull(defaultLayerSetter, nameof(defaultLayerSetter));

        _defaultLayerSetter = defaultLayerSetter;
    }

    public void SetupObject(ElDotField objToSetup)
    {
        // The layer is keyed by the type name ElDotField.
        _defaultLayerSetter.SetDefaultLayer(objToSetup, nameof(ElDotField));
    }
}
