/*
 * Registered as a component that sets up each new ElTransformer by giving it the default layer
 * keyed by "ElTransformer", through an injected IObjectDefaultLayerSetter that the constructor
 * rejects when null.
 */
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.Utils;

namespace Prisarix.Electrica
{
    [Component]
    internal sealed class ElTransformerDefaultLayerSetter : IDefaultDataSetterT<ElTransformer>
    {
        private readonly IObjectDefaultLayerSetter _defaultLayerSetter;

        public ElTransformerDefaultLayerSetter([NotNull] IObjectDefaultLayerSetter defaultLayerSetter)
        {
            Guard.ThrowIf.Argument.IsNull(defaultLayerSetter, nameof(defaultLayerSetter));
            _defaultLayerSetter = defaultLayerSetter;
        }

        public void SetupObject(ElTransformer objToSetup)
        {
            _defaultLayerSetter.SetDefaultLayer(objToSetup, "ElTransformer");
        }
    }
}
