/*
 * Registered as a component, it sets up each new ElBox by asking the injected layer setter for the
 * default layer under the key ElBox.
 */
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.Utils;

namespace Prisarix.Electrica
{
    [Component]
    internal sealed class ElBoxDefaultLayerSetter : IDefaultDataSetterT<ElBox>
    {
        private readonly IObjectDefaultLayerSetter _defaultLayerSetter;

        public ElBoxDefaultLayerSetter(IObjectDefaultLayerSetter defaultLayerSetter)
        {
            Guard.ThrowIf.Argument.IsNull(defaultLayerSetter, nameof(defaultLayerSetter));
            _defaultLayerSetter = defaultLayerSetter;
        }

        public void SetupObject(ElBox objToSetup)
        {
            // nameof gives the literal "ElBox", so renaming the class changes the layer key.
            _defaultLayerSetter.SetDefaultLayer(objToSetup, nameof(ElBox));
        }
    }
}
