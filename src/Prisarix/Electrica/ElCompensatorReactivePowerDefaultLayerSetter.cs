/*
 * Gives each new ElCompensatorReactivePower object a default layer. SetupObject asks the injected
 * IObjectDefaultLayerSetter to create a layer named after the type, using the object's
 * AcId.paperId.
 */
using Prisarix.Utils;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.Guard;

namespace Prisarix.Electrica;

[Component]
internal sealed class ElCompensatorReactivePowerDefaultLayerSetter :
    IDefaultDataSetterT<ElCompensatorReactivePower>
{
    private readonly IObjectDefaultLayerSetter _defaultLayerSetter;

    public ElCompensatorReactivePowerDefaultLayerSetter(
        IObjectDefaultLayerSetter defaultLayerSetter)
    {
        // Rejecting a null setter here lets SetupObject call it without a check.
        Guard.ThrowIf.Argument.IsNull(
            defaultLayerSetter, nameof(defaultLayerSetter));

        _defaultLayerSetter = defaultLayerSetter;
    }

    public void SetupObject(ElCompensatorReactivePower objToSetup)
    {
        var name = nameof(ElCompensatorReactivePower);
        _defaultLayerSetter.CreateLayer(objToSetup.AcId.paperId, name);
    }
}
