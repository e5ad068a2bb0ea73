/*
 * Sets the default layer for each ElShieldingUnit passed to SetupObject by handing it to the
 * injected layer setter with the fixed key "ElShieldingUnit".
 */
namespace Prisarix.Electrica
{
    using Prisarix.Acad.Objects.DefaultDataSetter;
    using Prisarix.Common.Guard;
    using Prisarix.Utils;

    [Component]
    internal sealed class ElShieldingUnitDefaultLayerSetter : IDefaultDataSetterT<ElShieldingUnit>
    {
        private readonly IObjectDefaultLayerSetter _defaultLayerSetter;

        public ElShieldingUnitDefaultLayerSetter(IObjectDefaultLayerSetter defaultLayerSetter)
        {
            // The constructor rejects a null layer setter, so SetupObject can use it without a
            // check.
            Guard.ThrowIf.Argument.IsNull(defaultLayerSetter, nameof(defaultLayerSetter));

            _defaultLayerSetter = defaultLayerSetter;
        }

        public void SetupObject(ElShieldingUnit objToSetup)
        {
            _defaultLayerSetter.SetDefaultLayer(objToSetup, "ElShieldingUnit");
        }
    }
}
