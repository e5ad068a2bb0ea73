/*
 * Puts each new ScsVericalTrace on the "ScsTrace" layer by handing it to an injected default-layer
 * setter.
 */
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.Common.Guard;
using Prisarix.Utils;

namespace Prisarix.SCS
{
    [Component]
    internal sealed class ScsVericalTraceDefaultLayerSetter : IDefaultDataSetterT<ScsVericalTrace>
    {
        private readonly IObjectDefaultLayerSetter _defaultLayerSetter;

        public ScsVericalTraceDefaultLayerSetter(IObjectDefaultLayerSetter defaultLayerSetter)
        {
            // Fails at construction when the dependency is null, so SetupObject can call it
            // without a check.
            Guard.ThrowIf.Argument.IsNull(defaultLayerSetter, nameof(defaultLayerSetter));
            _defaultLayerSetter = defaultLayerSetter;
        }

        public void SetupObject(ScsVericalTrace objToSetup) => _defaultLayerSetter.SetDefaultLayer(objToSetup, "ScsTrace");
    }
}
