/*
 * Gives a newly set up ScsTraceWireBlocker its default layer. The work is delegated to the
 * injected IObjectDefaultLayerSetter, which is resolved as a component.
 */
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.WireCommon.Traces.Trace
{
    [Component]
    internal sealed class ScsTraceWireBlockerDefaultLayerSetter : IDefaultDataSetterT<ScsTraceWireBlocker>
    {
        private readonly IObjectDefaultLayerSetter _defaultLayerSetter;

        public ScsTraceWireBlockerDefaultLayerSetter(IObjectDefaultLayerSetter defaultLayerSetter)
        {
            // The layer setter is required. Construction fails without it.
            Guard.ThrowIf.Argument.IsNull(defaultLayerSetter, nameof(defaultLayerSetter));
            _defaultLayerSetter = defaultLayerSetter;
        }

        public void SetupObject(ScsTraceWireBlocker objToSetup)
        {
            // The layer key is the literal type name "ScsTraceWireBlocker".
            _defaultLayerSetter.SetDefaultLayer(objToSetup, nameof(ScsTraceWireBlocker));
        }
    }
}
