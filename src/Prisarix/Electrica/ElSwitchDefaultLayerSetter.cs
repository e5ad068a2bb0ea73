/*
 * Component that gives an ElSwitch being set up its default layer. It delegates to the injected
 * layer setter and uses the type name ElSwitch as the key.
 */
using Prisarix.Acad;
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.Utils;

namespace Prisarix.Electrica
{
    [Component]
    internal sealed class ElSwitchDefaultLayerSetter : IDefaultDataSetterT<ElSwitch>
    {
        private readonly IObjectDefaultLayerSetter _defaultLayerSetter;

        public ElSwitchDefaultLayerSetter(IObjectDefaultLayerSetter defaultLayerSetter)
        {
            Guard.ThrowIf.Argument.IsNull(defaultLayerSetter, nameof(defaultLayerSetter));
            _defaultLayerSetter = defaultLayerSetter;
        }

        public void SetupObject(ElSwitch objToSetup)
        {
            // The key is the literal class name, so renaming ElSwitch changes which default layer
            // is looked up.
            _defaultLayerSetter.SetDefaultLayer(objToSetup,nameof(ElSwitch));
        }
    }
}
