/*
 * Gives workplace cross objects the "ScsPhoneCrossWp" default layer through a shared layer setter,
 * which the constructor requires to be non-null.
 */
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.Utils;
using JetBrains.Annotations;
using Guard;

namespace Prisarix.SCS;

[Component]
internal sealed class ScsPhoneCrossWpDefaultLayerSetter : IDefaultDataSetterT<ScsPhoneCrossWp>
{
    private readonly IObjectDefaultLayerSetter _defaultLayerSetter;

    public ScsPhoneCrossWpDefaultLayerSetter([NotNull] IObjectDefaultLayerSetter defaultLayerSetter)
    {
        ThrowIf.Argument.IsNull(defaultLayerSetter, nameof(defaultLayerSetter));
        _defaultLayerSetter = defaultLayerSetter;
    }

    public void SetupObject(ScsPhoneCrossWp objToSetup)
    {
        _defaultLayerSetter.SetDefaultLayer(objToSetup, "ScsPhoneCrossWp");
    }
}
