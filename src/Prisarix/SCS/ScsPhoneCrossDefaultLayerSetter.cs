/*
 * Gives phone cross objects the "ScsPhoneCross" default layer through a shared layer setter, which
 * the constructor requires to be non-null.
 */
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.Utils;
using JetBrains.Annotations;
using Guard;

namespace Prisarix.SCS;

[Component]
internal sealed class ScsPhoneCrossDefaultLayerSetter : IDefaultDataSetterT<ScsPhoneCross>
{
    private readonly IObjectDefaultLayerSetter _defaultLayerSetter;

    public ScsPhoneCrossDefaultLayerSetter([NotNull] IObjectDefaultLayerSetter defaultLayerSetter)
    {
        ThrowIf.Argument.IsNull(defaultLayerSetter, nameof(defaultLayerSetter));
        _defaultLayerSetter = defaultLayerSetter;
    }

    public void SetupObject(ScsPhoneCross objToSetup)
    {
        _defaultLayerSetter.SetDefaultLayer(objToSetup, "ScsPhoneCross");
    }
}
