/*
 * When default data is set up for a ScsTraceBreak, this component puts it on the "ScsTrace"
 * default layer through the injected layer setter service. The constructor rejects a null service.
 */
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.WireCommon.Traces.Trace;

[Component]
internal sealed class ScsTraceBreakDefaultLayerSetter : IDefaultDataSetterT<ScsTraceBreak>
{
    private readonly IObjectDefaultLayerSetter _defaultLayerSetter;

    public ScsTraceBreakDefaultLayerSetter(IObjectDefaultLayerSetter defaultLayerSetter)
    {
        Guard.ThrowIf.Argument.IsNull(defaultLayerSetter, nameof(defaultLayerSetter));
        _defaultLayerSetter = defaultLayerSetter;
    }

    public void SetupObject(ScsTraceBreak objToSetup)
    {
        _defaultLayerSetter.SetDefaultLayer(objToSetup, "ScsTrace");
    }
}
